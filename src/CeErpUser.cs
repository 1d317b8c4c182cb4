/*
 * Maps a system user account row of CE_ErpUser: login name and password, login ticket and times,
 * open or frozen state, permission strings, and team and organisation ids. Person is a read-only
 * many-to-one view of the CeErpUserInfo row named by InfoID. Static helpers handle login lookups,
 * password resets, opening, freezing and hard deletion. Most of them build SQL text directly,
 * doubling single quotes in string arguments through SqlEscape and inserting integer ids as
 * numbers. Get(uId, pwd) instead uses HQL with bound parameters.
 */
using Castle.ActiveRecord;
using NHibernate.Criterion;
using System;
using System.Linq;
using System.Text;

namespace IxteNix
{
	/// <summary>
	/// 系统用户[CE_ErpUser]
	/// </summary>
	[ActiveRecord("CE_ErpUser")]
	public class CeErpUser : ComBase<CeErpUser>
    {

        #region 属性
        [PrimaryKey(PrimaryKeyType.Native)]
		public int ID { get; set; } 
		private CeErpUserInfo _person;
		/// <summary>
		/// BelongsTo maps the same InfoID column as the InfoID property. With Insert and Update
		/// false, that column is written only through InfoID, so assigning Person alone changes
		/// nothing on save. NotFoundBehaviour.Ignore yields a null Person when no info row matches
		/// instead of throwing. Cascade None means saving a user never saves its info row.
		/// </summary>
		[BelongsTo("InfoID",Insert=false,NotFoundBehaviour =NotFoundBehaviour.Ignore,Cascade=CascadeEnum.None,Update=false)]
		public CeErpUserInfo Person 
		{
			get { return _person; }
			set { _person = value; }
		}
        private int _infoID;
		/// <summary>
		/// 用户信息ID
		/// </summary>
        [Property]
		public int InfoID
        {
			get { return _infoID; }
			set { _infoID = value; }
		}
        private string _account = "";
		/// <summary>
		/// 登录账户名
		/// </summary>
        [Property]
		public string Account
        {
			get { return _account; }
			set { _account = value; }
		}
		private string _passWord = "";
		/// <summary>
		/// 登录密码
		/// </summary>
		[Property]
		public string PassWord
		{
			get { return _passWord; }
			set { _passWord = value; }
		}
		[Property]
		public DateTime? CreateTime { get; set; }
		[Property]
		public DateTime? PreLoginTime { get; set; }
		[Property]
		public DateTime? CurLoginTime { get; set; }
		private string _loginIP = "";
		/// <summary>
		/// 登录IP
		/// </summary>
		[Property]
		public string LoginIP
		{
			get { return _loginIP; }
			set { _loginIP = value; }
		}
		private string _ticket = "";
		/// <summary>
		/// 登录凭证
		/// </summary>
		[Property]
		public string Ticket
		{
			get { return _ticket; }
			set { _ticket = value; }
		}
		/// <summary>
		/// OpenAccount sets isopen 1 and state 0, and FreezeAccount sets isopen 0 and state 1.
		/// Changing one of these properties alone leaves the pair out of step with what those
		/// helpers write.
		/// </summary>
		private int _state = 0;
		[Property]
		public int State
		{
			get { return _state; }
			set { _state = value; }
		}
        private string _station = "";
        /// <summary>
        /// 原岗位类型，废弃（[1:店铺管理][2:店员][3:外贸订单处理][4:库管][5:采购][6:摄影师][8:美工设计][9:经理][10:文员]）
        /// </summary>
        [Property]
        public string Station
        {
            get { return _station; }
            set { _station = value; }
        }
        private string _Name="";
        [Property]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        private int _isApp = 0;
        /// <summary>
        /// 是否APP人员，会计审核要用，只能看到非总经理被APP单号过来的订单
        /// </summary>
        [Property]
        public int isApp
        {
            get { return _isApp; }
            set { _isApp = value; }
        }
        private string _Code = "";
        /// <summary>
        /// 用户编号
        /// </summary>
        [Property]
        public string Code
        {
            get { return _Code; }
            set { _Code = value; }
        }
        /// <summary>
        /// A user built in code starts open (true). The helpers below write this column as 1 or 0.
        /// </summary>
        private bool _isOpen = true;
        /// <summary>
        /// 是否开启账户
        /// </summary>
        [Property]
        public bool isOpen
        {
            get { return _isOpen; }
            set { _isOpen = value; }
        }
        private string _pemShop = "";
        /// <summary>
        /// 店铺管理模块权限
        /// </summary>
        [Property]
        public string pemShop
        {
            get { return _pemShop; }
            set { _pemShop = value; }
        }
        private string _pemDesign = "";

        /// <summary>
        /// 美工设计模块权限
        /// </summary>
        [Property]
        public string pemDesign
        {
            get { return _pemDesign; }
            set { _pemDesign = value; }
        }
        private string _pemVend = "";

        /// <summary>
        /// 采购模块权限
        /// </summary>
        [Property]
        public string pemVend
        {
            get { return _pemVend; }
            set { _pemVend = value; }
        }
        private int _isMultiLogin = 0;
        /// <summary>
        /// 是否允许多账户同时登录：0(不允许)1(允许)
        /// </summary>
        [Property]
        public int IsMultiLogin
        {
            get { return _isMultiLogin; }
            set { _isMultiLogin = value; }
        }

        [Property]
        public DateTime? OnDutyTime { get; set; }

        /// <summary>
        /// TeamIds and TeamNames are separate strings. Nothing here keeps their entries aligned.
        /// </summary>
        private string _teamIds = "";
        [Property]
        public string TeamIds
        {
            get { return _teamIds; }
            set { _teamIds = value; }
        }
        private string _teamNames = "";

        [Property]
        public string TeamNames
        {
            get { return _teamNames; }
            set { _teamNames = value; }
        }

        [Property]
        public DateTime? OffDutyTime { get; set; }
        private string _pemExpress = "";
        /// <summary>
        /// 快递模块权限
        /// </summary>
        [Property]
        public string pemExpress
        {
            get { return _pemExpress; }
            set { _pemExpress = value; }
        }

        /// <summary>
        /// 所属组织机构
        /// </summary>
        [Property]
        public string ManageOrgIds { get => _manageOrgIds; set => _manageOrgIds = value; }
        private string _manageOrgIds = "";
        #endregion

        /// <summary>
        /// 根据网名(旺旺)
        /// </summary>
        /// <param name="username"></param>
        /// <returns></returns>
        public static CeErpUser GetByUserName(string username)
        {
            // Matches the Name column, not Account, through a raw SQL fragment; quote doubling
            // keeps the value inside the literal. FindFirst returns null when nobody matches, and
            // a single user when several share the name.
            return CeErpUser.FindFirst(Expression.Sql(string.Format("Name='{0}' ", SqlEscape(username))));
        }
        /// <summary>
        /// 登录判断
        /// </summary>
        /// <param name="uId"></param>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public static CeErpUser Get(int uId, string pwd)
        {
            // uId and pwd are passed as positional HQL parameters rather than spliced in, so no
            // escaping is done. The password is compared exactly as stored, and an empty result
            // returns null.
            CeErpUser[] lst = CeErpUser.ExecuteQuery(new Castle.ActiveRecord.Queries.SimpleQuery(
                   typeof(CeErpUser), "from CeErpUser user where user.ID = ? and user.PassWord = ?", uId, pwd)) as CeErpUser[];
            if (lst.Length > 0)
                return lst[0];
            else
                return null;
        }
        
        public static CeErpUser GetUserByCookie(string account, string ticket)
        {
            // Account and Ticket must both match exactly, and both values are quote-doubled.
            // Returns null when no user has that pair.
            return CeErpUser.FindFirst(Expression.Sql(string.Format("Account='{0}'  and Ticket='{1}'", SqlEscape(account), SqlEscape(ticket))));
        }

        public static CeErpUser GetByLogin(string account, string pwd)
        {
            // Same shape as GetUserByCookie, with PassWord in place of Ticket. The trailing space
            // in the fragment has no effect.
            return CeErpUser.FindFirst(Expression.Sql(string.Format("Account='{0}' and PassWord='{1}' ", SqlEscape(account), SqlEscape(pwd))));
        }
        /// <summary>
        /// 重置密码
        /// </summary>
        /// <param name="id"></param>
        /// <param name="pwd"></param>
        public static void ResetPwd(int id, string pwd)
        {
            // Overwrites the password for one user ID. The int id needs no quoting, and the new
            // password is written as given after quote doubling.
            ExecuteNonQuery("update ce_erpuser set password='" + SqlEscape(pwd) + "' where id=" + id);
        }
        /// <summary>
        /// 带出人重置密码
        /// </summary>
        /// <param name="pId"></param>
        /// <param name="pwd"></param>
        public static void ResetPersonPwd(int pId, string pwd)
        {
            // Filters on infoid, so every user row linked to that info id gets the new password,
            // not just one.
            ExecuteNonQuery("update ce_erpuser set password='" + SqlEscape(pwd) + "' where infoid=" + pId);
        }
        /// <summary>
        /// 开户
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="pwd"></param>
        public static void OpenAccount(int uid, string pwd)
        {
            StringBuilder str = new StringBuilder();
            // T-SQL batch that branches on the stored password. When this user's password is the
            // empty string, it sets isopen 1, state 0 and the new password. Otherwise it sets only
            // isopen and state, leaving the existing password untouched. So a user created with
            // password '' receives pwd, while a frozen user who already has a password keeps it.
            str.AppendFormat("if (select count(0) from ce_erpuser where id={0} and password='')>0 begin ", uid);
            str.AppendFormat(" update ce_erpuser set isopen=1,state=0,password='{1}' where id={0} ", uid, SqlEscape(pwd));
            str.Append(" end else begin ");
            str.AppendFormat(" update ce_erpuser set isopen=1,state=0 where id={0} ", uid, pwd);
            str.Append(" end ");
            ExecuteNonQuery(str.ToString());
        }
        /// <summary>
        /// 冻结
        /// </summary>
        /// <param name="uid"></param>
        public static void FreezeAccount(int uid)
        {
            // Reverses OpenAccount's flags. The password is kept, so a later OpenAccount reopens
            // the account without changing it.
            ExecuteNonQuery("update ce_erpuser set isopen=0,state=1 where id="+uid);
        }
        /// <summary>
        /// 真正删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static int RealDel(int id)
        {
            StringBuilder str = new StringBuilder();
            // The info row is deleted first because its id is found through ce_erpuser.infoid.
            // Deleting the user first would leave the subquery empty and the info row behind.
            str.AppendFormat("delete ce_erpuserinfo where id in(select infoid from ce_erpuser where id={0});", id);
            str.AppendFormat("delete from ce_erpuser where id={0};", id);
            return ExecuteNonQuery(str.ToString());
        }
        /// <summary>
        /// 已上班（0-未上班，1-已上班）
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static int IsOnDuty(int id)
        {
            StringBuilder str = new StringBuilder();
            str.AppendFormat("select OnDuty from view_ErpUser where id = {0};", id);
            // Reads OnDuty from view_ErpUser. A null scalar result converts to 0 through
            // Convert.ToInt32(object).
            return Convert.ToInt32(ExecuteScalar(str.ToString()));
        }

        /// <summary>
        /// Doubles single quotes for the string-literal helpers above. It returns null for null,
        /// which concatenation or string.Format turns into an empty literal.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
