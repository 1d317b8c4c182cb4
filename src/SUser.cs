/*
 * Maps the S_User table through Castle ActiveRecord and gathers the static lookups used for
 * sign-in, WeChat binding, account checks and SMS verification. Most finders build an NHibernate
 * SQL or criteria filter and return the first matching SUser, or null when none matches. A few
 * methods instead send raw SQL through DbConn or ExecuteNonQuery, and some of those query lc_user
 * rather than S_User. Login state is shared through the LoginIP and Ticket columns: UserLogin and
 * UserSave write them, and GetUserByCookie later matches on the stored Ticket.
 */
using System;
using System.Text;
using Castle.ActiveRecord;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Type;

namespace IxteNix
{
    [ActiveRecord("S_User")]
    public class SUser:ComBase<SUser>
    {
        #region  成员变量
        private int _sex;
        private int _state;
        private int _expertID;
        /// <summary>
        /// The string backing fields start as empty strings, so the properties of a new, unsaved
        /// SUser read as "" rather than null.
        /// </summary>
        private string _lgName = "";
        private string _nickName = "";
        private string _realName = "";
        private string _mobile = "";
        private string _lgPwd = "";
        private string _userPic = "";
        private string _miniopenid = "";
        private string _openid = "";
        private string _unionid = "";
        private string _loginIP = "";
        private string _userName = "";
        private string _email = "";
        private string _passWord = "";
        private string _ticket = "";
        public SUser() { }
        #endregion

        #region 属性


        /// <summary>
        /// Identity key: the database assigns ID on Create, so it stays 0 on a new object until it
        /// is saved.
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Identity)]
        public  int ID { get; set; }

        [Property]
        public string lgName
        {
            get { return _lgName; }
            set { _lgName = value; }
        }

        [Property]
        public string NickName
        {
            get { return _nickName; }
            set { _nickName = value; }
        }

        [Property]
        public string RealName
        {
            get { return _realName; }
            set { _realName = value; }
        }

        [Property]
        public string Mobile
        {
            get { return _mobile; }
            set { _mobile = value; }
        }

        /// <summary>
        /// Compared as stored by Get together with lgName; a separate PassWord column is used by
        /// the mobile/email login path.
        /// </summary>
        [Property]
        public string lgPwd
        {
            get { return _lgPwd; }
            set { _lgPwd = value; }
        }

        [Property]
        public string UserPic
        {
            get { return _userPic; }
            set { _userPic = value; }
        }

        [Property]
        public string miniopenid
        {
            get { return _miniopenid; }
            set { _miniopenid = value; }
        }

        [Property]
        public string openid
        {
            get { return _openid; }
            set { _openid = value; }
        }

        [Property]
        public string unionid
        {
            get { return _unionid; }
            set { _unionid = value; }
        }





        [Property]
        public int Sex
        {
            get { return _sex; }
            set { _sex = value; }
        }

        [Property]
        public string LoginIP
        {
            get { return _loginIP; }
            set { _loginIP = value; }
        }

        /// <summary>
        /// Plain int status; no method in this class sets or checks a particular value.
        /// </summary>
        [Property]
        public int State
        {
            get { return _state; }
            set { _state = value; }
        }

        [Property]
        public int ExpertID
        {
            get { return _expertID; }
            set { _expertID = value; }
        }

        [Property]
        public DateTime? AddTime { get; set; }

        [Property]
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        [Property]
        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }

        [Property]
        public string PassWord
        {
            get { return _passWord; }
            set { _passWord = value; }
        }

        [Property]
        public string Ticket
        {
            get { return _ticket; }
            set { _ticket = value; }
        }




        #endregion
        #region 静态方法

        /// <summary>
        /// 删除对象
        /// </summary>
        /// <param name="id"></param>
        public static void Del(object id)
        {
            // Convert.ToInt32 means only an integer reaches the SQL text; a non-numeric id throws
            // before anything runs, and a null id converts to 0, so the statement targets id=0.
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.AppendFormat("delete from S_User where id=" + Convert.ToInt32(id));
            ExecuteNonQuery(strSql.ToString());
        }
        #endregion



        public static SUser GetByWeixin(string unionid)
        {
            // The unionid<>'' clause stops an empty argument from matching rows whose unionid is
            // blank; for example GetByWeixin("") finds nothing even if many users have no unionid.
            return SUser.FindFirst(Expression.Sql("unionid=? and unionid<>''", unionid, NHibernateUtil.String));
        }

        public static SUser Get(string uname,string pwd)
        {
            // Matches lgName and lgPwd exactly as stored; both values go in as typed string
            // parameters, not concatenated text.
            return SUser.FindFirst(Expression.Sql("lgName=? and lgPwd=?", new object[] { uname, pwd }, new IType[] { NHibernateUtil.String, NHibernateUtil.String }));
        }



        public static SUser GetByWeixinMiniOpenId(string uid,string opid)
        {
            // Either condition is enough, so the union id and the mini-program openid can match
            // two different rows; FindFirst then returns just one of them with no ordering
            // applied.
            return SUser.FindFirst(Expression.Sql("(unionid=? and unionid<>'') or miniopenid=?", new object[] { uid, opid }, new IType[] { NHibernateUtil.String, NHibernateUtil.String }));
        }

        public static SUser GetByWeixinMiniOpenId(string opid)
        {
            return SUser.FindFirst(Expression.Sql("miniopenid=?", opid, NHibernateUtil.String));
        }





        public static void UserSave(SUser user, string ip, string ticket)
        {
            // Shorthand that passes isFeed as true to the four-argument overload.
            UserSave(user, true, ip, ticket);
        }
        
        public static void UserSave(SUser user, bool isFeed, string ip, string ticket)
        {
            // LoginIP and Ticket are stamped before Create so the inserted row already carries the
            // ticket that GetUserByCookie looks for.
            user.LoginIP = ip;
            user.Ticket = ticket;
            // Create inserts a new row; calling this with an already-saved user does not update
            // it.
            user.Create();
        }

        #region 收集管理


        /// <summary>
        /// 用户账户余额
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public static double GetUserMoney(int userId)
        {
            double result = Convert.ToDouble(DbConn.ExecuteScalar("select usermoney from s_user where ID=" + userId));
            return result;
        }
        /// <summary>
        /// 用户小程序openid
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public static string GetOpenId(int userId)
        {   
            // A null scalar becomes ""; a DBNull value also turns into "" through ToString.
            object result = DbConn.ExecuteScalar("select miniopenid from s_user where ID=" + userId);
            if (result != null)
                return result.ToString();
            else
                return "";
        }


        /// <summary>
        /// 检查账户是否存在
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public static bool CheckExitsUser(string userName)
        {
            // Checks the UserName column of S_User through CheckExits.
            return CheckExits("UserName", userName);
        }
        /// <summary>
        /// 账户合并检查账号昵称是否存在
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static bool CheckExitsNickName(string name)
        {
            // Counts rows in lc_user where either column equals the name; the same @name parameter
            // is bound to both, and a null name is sent as "".
            string strSql = "select count(0) from lc_user where username=@name or nickname=@name";
            object result = DbConn.ExecuteScalar(System.Data.CommandType.Text, strSql, new System.Data.SqlClient.SqlParameter[] { new System.Data.SqlClient.SqlParameter("@name", name ?? "") });
            if (result == null)
                return false;
            // Any count above zero means the name is taken; for example a count of 2 still returns
            // true.
            if (Convert.ToInt32(result) > 0)
                return true;
            return false;
        }


        /// <summary>
        /// 检查账户是否存在
        /// </summary>
        /// <param name="sWhere"></param>
        /// <param name="parms"></param>
        /// <returns></returns>
        public static bool CheckExitsByWhere(string sWhere, string parms)
        {
            // The where text is passed as given; each ? in it is filled from parms in order.
            string _where = sWhere;
            // parms is split on commas, so "tom,13800000000" supplies two string values for
            // "UserName=? and Mobile=?"; a value cannot itself contain a comma, and the piece
            // count must equal the number of placeholders.
            object[] objParms = parms.Split(',');
            return ActiveRecordBase<SUser>.Exists(_where, objParms);
        }
        /// <summary>
        /// 检查是否存在
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
        public static bool CheckExits(string fieldName, string fieldValue)
        {
            // fieldName is joined into the filter text while fieldValue is bound as the single
            // positional parameter.
            return ActiveRecordBase<SUser>.Exists(fieldName + "=?", fieldValue);
        }
        /// <summary>
        /// 检查账户是否存在（登录名、邮箱/手机二者其一）
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static bool CheckUser(string key)
        {
            // One @key parameter is compared against userName, mobile and email in lc_user, so a
            // hit in any of the three counts; null is sent as "".
            string strSql = "select count(0) from lc_user where userName=@key or mobile=@key or email=@key";
            object result = DbConn.ExecuteScalar(System.Data.CommandType.Text, strSql, new System.Data.SqlClient.SqlParameter[] { new System.Data.SqlClient.SqlParameter("@key", key ?? "") });
            if (result != null && Convert.ToInt32(result) > 0)
                return true;
            return false;
        }

        public static SUser GetUserBySomeCondition(string user, string mail, string mobile)
        {
            user = user == ""?"$$$":user;
            mobile = mobile == ""?"$$$":mobile;
            mail = mail == ""?"$$$":mail;
            // The parameter array order is user, mobile, mail to line up with UserName, Mobile,
            // Email in the SQL.
            return SUser.FindFirst(Expression.Sql("UserName=? or Mobile=? or Email=?", new object[] { user, mobile, mail }, new IType[] { NHibernateUtil.String, NHibernateUtil.String, NHibernateUtil.String }));
        }


        /// <summary>
        /// 用户标识返回
        /// </summary>
        /// <param name="user"></param>
        /// <param name="email"></param>
        /// <returns></returns>
        public static SUser GetByUserMail(string user,string email)
        {
            // Both Email and UserName must be equal for a row to match.
            return SUser.FindFirst(
                Restrictions.And(Restrictions.Eq("Email", email), Restrictions.Eq("UserName", user))
            );
        }
        public static SUser GetByIdMail(int id, string email)
        {
            // Matches on the identity key plus Email, so it returns at most that one user, and
            // only when the email agrees.
            return SUser.FindFirst(
                Restrictions.And(Restrictions.Eq("Email", email), Restrictions.Eq("ID", id))
            );
        }
        /// <summary>
        /// 用户标识返回
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public static SUser GetByMail(string user)
        {
            // The same value is tried as Email or as Mobile; these are the same criteria as
            // GetUser.
            return SUser.FindFirst(
                Restrictions.Or(Restrictions.Eq("Email", user), Restrictions.Eq("Mobile", user))
            );
        }
        /// <summary>
        /// 用户标识返回
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public static SUser GetUser(string user)
        {            
            return SUser.FindFirst(Restrictions.Or(Restrictions.Eq("Email",user),Restrictions.Eq("Mobile",user)));
        }
        /// <summary>
        /// COOKIE返回标识
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="ticket"></param>
        /// <returns></returns>
        public static SUser GetUserByCookie(string userName, string ticket)
        {
            // userName is bound twice, once for Mobile and once for Email, and the row must also
            // hold the ticket last written by UserLogin or UserSave.
            return SUser.FindFirst(Expression.Sql("(Mobile=? or Email=?) and Ticket=?", new object[] { userName, userName, ticket }, new IType[] { NHibernateUtil.String, NHibernateUtil.String, NHibernateUtil.String }));
        }
        /// <summary>
        /// 用户标识返回
        /// </summary>
        /// <param name="key"></param>
        /// <param name="passWrod"></param>
        /// <returns></returns>
        public static SUser GetUserByPassWord(string key, string passWrod)
        {
            // key is bound twice, so it may be either the mobile number or the email; the password
            // is compared as stored in PassWord.
            return SUser.FindFirst(Expression.Sql("(Mobile=? or Email=?) and PassWord=?", new object[] { key, key, passWrod }, new IType[] { NHibernateUtil.String, NHibernateUtil.String, NHibernateUtil.String }));
        }
        /// <summary>
        /// 用户标识返回
        /// </summary>
        /// <param name="UserId"></param>
        /// <param name="passWrod"></param>
        /// <returns></returns>
        public static SUser GetUserByUserId(string UserId, string passWrod)
        {
            // UserId is bound as a string type against the ID column, leaving the conversion to
            // the database.
            return SUser.FindFirst(Expression.Sql("ID=? and PassWord=?", new object[] { UserId, passWrod }, new IType[] { NHibernateUtil.String, NHibernateUtil.String }));
        }
        /// <summary>
        /// 检查用户
        /// </summary>
        /// <param name="UserId"></param>
        /// <returns></returns>
        public static SUser GetUserByUserId(string UserId)
        {
            // Same lookup without the password check; the string id is compared with ID by the
            // database.
            return SUser.FindFirst(Expression.Sql("ID=?", UserId, NHibernateUtil.String));
        }

        /// <summary>
        /// 用户标识返回
        /// </summary>
        /// <param name="mobile"></param>
        /// <returns></returns>
        public static SUser GetUserByMobile(string mobile)
        {
            // Exact match on Mobile; FindFirst returns one row even if several share the number.
            return SUser.FindFirst(Expression.Sql("Mobile=?", mobile, NHibernateUtil.String));
        }
        /// <summary>
        /// 重置密码
        /// </summary>
        /// <param name="userIds"></param>
        public static void ResetPwd(string userIds)
        {
            // Each comma piece is trimmed and parsed, so " 3, 7" becomes "3,7"; a blank or
            // non-numeric piece throws FormatException before the update is sent.
            string userId = string.Join(",", Array.ConvertAll(userIds.Split(','), s => Convert.ToInt32(s.Trim()).ToString()));
            // Every listed ID in Lc_User gets the same fixed PassWord value written into it.
            string strSql = "Update Lc_User set PassWord='4kTUiQQOdDM=' where ID in(" + userId + ")";
            DbConn.ExecuteNonQuery(strSql);
        }
        /// <summary>
        /// 验证手机
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="mobile"></param>
        /// <param name="verifyCode"></param>
        /// <returns></returns>
        public static string VerifyMobile(int userId, string mobile, string verifyCode)
        {
            // Parameter sizes are declared here: mobile up to 20 characters, verifyCode up to 10,
            // and the @errMsg output up to 100.
            System.Data.SqlClient.SqlParameter[] parms = new System.Data.SqlClient.SqlParameter[]{
            new System.Data.SqlClient.SqlParameter("@userId",System.Data.SqlDbType.Int,4),
            new System.Data.SqlClient.SqlParameter("@mobile",System.Data.SqlDbType.VarChar,20),
            new System.Data.SqlClient.SqlParameter("@verifyCode",System.Data.SqlDbType.VarChar,10),
            new System.Data.SqlClient.SqlParameter("@errMsg",System.Data.SqlDbType.VarChar,100),};
            parms[0].Value = userId;
            parms[1].Value = mobile;
            parms[2].Value = verifyCode;
            // @errMsg is output-only; the stored procedure fills it and the method returns its
            // text after the call.
            parms[3].Direction = System.Data.ParameterDirection.Output;
            // The scalar result is ignored; only the output parameter is read.
            DbConn.ExecuteScalar(System.Data.CommandType.StoredProcedure, "sp_VerifyMobile", parms);
            return parms[3].Value.ToString();
        }
        /// <summary>
        /// 发送验证短信
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="mobile"></param>
        /// <param name="verifyCode"></param>
        /// <returns></returns>
        public static string SendSmsVerify(int userId, string mobile, string verifyCode)
        {
            // Same parameter layout as VerifyMobile, but sent to sp_SendSms.
            System.Data.SqlClient.SqlParameter[] parms = new System.Data.SqlClient.SqlParameter[]{
            new System.Data.SqlClient.SqlParameter("@userId",System.Data.SqlDbType.Int,4),
            new System.Data.SqlClient.SqlParameter("@mobile",System.Data.SqlDbType.VarChar,20),
            new System.Data.SqlClient.SqlParameter("@verifyCode",System.Data.SqlDbType.VarChar,10),
            new System.Data.SqlClient.SqlParameter("@errMsg",System.Data.SqlDbType.VarChar,100),};
            parms[0].Value = userId;
            parms[1].Value =  mobile;
            parms[2].Value = verifyCode;
            parms[3].Direction = System.Data.ParameterDirection.Output;
            DbConn.ExecuteScalar(System.Data.CommandType.StoredProcedure, "sp_SendSms", parms);
            // The returned string is whatever sp_SendSms put into @errMsg.
            return parms[3].Value.ToString();
        }
        #endregion
        /// <summary>
        /// 用户登录
        /// </summary>
        /// <param name="key"></param>
        /// <param name="passWrod"></param>
        /// <param name="ip"></param>
        /// <param name="ticket"></param>
        /// <returns></returns>
        public static SUser UserLogin(string key, string passWrod, string ip,string ticket)
        {
            // Credentials are checked by GetUserByPassWord, so key may be the mobile number or the
            // email.
            SUser user = GetUserByPassWord(key,passWrod);
            if(user==null)//登录失败返回
                return null;
            // On success the new IP and ticket are written and saved with Update, which lets
            // GetUserByCookie recognise the same ticket later.
            user.LoginIP = ip;
            user.Ticket = ticket;
             user.Update();
            return user;
        }

    }
}
