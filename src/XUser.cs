/*
 * ActiveRecord entity for X_User, the back-office account table with role, account name, password,
 * login times, IP, ticket, state and station. Static methods look users up by id and password, by
 * account and password, or by account and ticket. Others change rows directly with SQL: resetting
 * passwords, deleting a user, and opening or freezing accounts. Several statements filter on a
 * personid column that this class does not map, pairing a user row with a person record.
 */
using System;
using System.Text;
using Castle.ActiveRecord;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Type;

namespace IxteNix
{
    [ActiveRecord("X_User")]
    public class XUser:ComBase<XUser>
    {
        #region  成员变量
        private int _roleID;
        private string _account = "";
        private string _passWord = "";
        private string _loginIP = "";
        private string _ticket = "";
        private int _state;
        private string _station = "";
        public XUser() { }
        #endregion

        #region 属性


        /// <summary>
        /// Identity key assigned by the database when the row is created.
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Identity)]
        public  int ID { get; set; }

        [Property]
        public int RoleID
        {
            get { return _roleID; }
            set { _roleID = value; }
        }

        [Property]
        public string Account
        {
            get { return _account; }
            set { _account = value; }
        }

        [Property]
        public string PassWord
        {
            get { return _passWord; }
            set { _passWord = value; }
        }

        /// <summary>
        /// CreateTime, PreLoginTime and CurLoginTime are nullable and stay null unless set.
        /// </summary>
        [Property]
        public DateTime? CreateTime { get; set; }

        [Property]
        public DateTime? PreLoginTime { get; set; }

        [Property]
        public DateTime? CurLoginTime { get; set; }

        [Property]
        public string LoginIP
        {
            get { return _loginIP; }
            set { _loginIP = value; }
        }
        [Property]
        public string Ticket
        {
            get { return _ticket; }
            set { _ticket = value; }
        }

        /// <summary>
        /// OpenAccount sets this column to 0 and FreezeAccount sets it to 1.
        /// </summary>
        [Property]
        public int State
        {
            get { return _state; }
            set { _state = value; }
        }

        [Property]
        public string Station
        {
            get { return _station; }
            set { _station = value; }
        }

        #endregion
        #region 静态方法

        /// <summary>
        /// 删除对象
        /// </summary>
        /// <param name="id"></param>
        public static void Del(object id)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // The id is converted to an int before it enters the SQL; null becomes 0.
            strSql.AppendFormat("delete from X_User where id=" + Convert.ToInt32(id));
            ExecuteNonQuery(strSql.ToString());
        }

        public static XUser Get(int uId, string pwd)
        {
            // HQL query on the mapped XUser entity; the id and password fill the two ?
            // placeholders in order.
            IActiveRecordQuery q = new Castle.ActiveRecord.Queries.SimpleQuery(typeof(XUser), "from XUser user where user.ID = ? and user.PassWord = ?", uId, pwd);
            XUser[] xUsers = (XUser[])ActiveRecordBase.ExecuteQuery(q);
            // Only the first result is used; an empty result gives null.
            if (xUsers.Length > 0)
                return xUsers[0];
            return null;
        }
        #endregion
        /// <summary>
        /// cookie获取权限用户
        /// </summary>
        /// <param name="account"></param>
        /// <param name="ticket"></param>
        /// <returns></returns>
        public static XUser GetUserByCookie(string account, string ticket)
        {
             // Both the account and the stored ticket must match.
             return XUser.FindFirst(Expression.Sql("Account=? and Ticket=?", new object[] { account, ticket }, new IType[] { NHibernateUtil.String, NHibernateUtil.String }));
        }
        /// <summary>
        /// 查找权限用户
        /// </summary>
        /// <param name="account"></param>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public static XUser GetByLogin(string account, string pwd)
        {
            // The password is compared as stored; FindFirst yields one user or null.
            return XUser.FindFirst(Expression.Sql("Account=? and Password=? ", new object[] { account, pwd }, new IType[] { NHibernateUtil.String, NHibernateUtil.String }));
        }
        /// <summary>
        /// 重置密码
        /// </summary>
        /// <param name="id"></param>
        /// <param name="pwd"></param>
        public static void ResetPwd(int id,string pwd)
        {
            // Single quotes are doubled and null becomes "", so "a'b" is written as 'a''b'; id is
            // an int and goes straight into the SQL.
            ComBase<XUser>.ExecuteNonQuery("update x_user set password='"+(pwd ?? "").Replace("'", "''")+"' where id="+id);
        }
         /// <summary>
        /// 重置人事账号
        /// </summary>
        /// <param name="pId"></param>
        /// <param name="pwd"></param>
         public static void ResetPersonPwd(int pId,string pwd)
        {
            // Updates every x_user row linked to that personid, not just one account.
            ComBase<XUser>.ExecuteNonQuery("update x_user set password='"+(pwd ?? "").Replace("'", "''")+"' where personid="+pId);
        }
        /// <summary>
        /// 删除用户
        /// </summary>
        /// <param name="id"></param>
        /// <param name="pId"></param>
         public static int RealDel(int id,int pId)
        {
            System.Text.StringBuilder _strSql = new System.Text.StringBuilder();
            // The row is deleted only when its id and personId both match; otherwise nothing is
            // removed.
            _strSql.AppendFormat("delete from x_user where id={0} and personId={1} ;", id, pId);           
            // The value from ExecuteNonQuery is returned so the caller can check the outcome.
            return ComBase<XUser>.ExecuteNonQuery(_strSql.ToString());
        }
         /// <summary>
         /// 开通人事账号
         /// </summary>
         /// <param name="id"></param>
         /// <param name="pId"></param>
         public static int OpenAccount(int id,int pId)
         {
             System.Text.StringBuilder _strSql = new System.Text.StringBuilder();
             // Sets state to 0 only when the id and PersonID belong to the same row.
             _strSql.AppendFormat("update x_user set state=0 where ID={0} and PersonID={1};", id,pId);
             return ComBase<XUser>.ExecuteNonQuery(_strSql.ToString());
         }
         /// <summary>
         /// 冻结人事账号
         /// </summary>
         /// <param name="id"></param>
         /// <param name="pId"></param>
         public static int FreezeAccount(int id, int pId)
         {
             System.Text.StringBuilder _strSql = new System.Text.StringBuilder();
             // Sets state to 1 under the same id and PersonID match; the int from ExecuteNonQuery
             // is returned to the caller.
             _strSql.AppendFormat("update x_user set state=1 where id={0} and PersonID={1} ;", id, pId);
             return ComBase<XUser>.ExecuteNonQuery(_strSql.ToString());
         }


    }
}
