/*
 * Maps table Log_Login, one row per login attempt with user name, IP, outcome, error text and
 * time. The static Save builds a row from its arguments and passes it to the inherited instance
 * Save.
 */
using System;
using NHibernate.Criterion;
using Castle.ActiveRecord;
using IxteNix;

namespace IxteNix
{
    /// <summary> 
    /// ORM对象实体类[Log_Login]的实体类 
    /// </summary> 
	[ActiveRecord("Log_Login")]
	public class Log_Login : ComBase<Log_Login>
	{
		private string _id = "";
		private string _user_name = "";
		private string _login_ip = "";
		private int _is_success;
		private string _err_msg = "";

        #region 属性

        [PrimaryKey(PrimaryKeyType.Assigned)]
        public string id
        {
            set { _id = value; }
            get { return _id; }
        }
        [Property]
        public string user_name
        {
            set { _user_name = value; }
            get { return _user_name; }
        }
        [Property]
        public string login_ip
        {
            set { _login_ip = value; }
            get { return _login_ip; }
        }
        [Property]
        public int is_success
        {
            set { _is_success = value; }
            get { return _is_success; }
        }
        [Property]
        public string err_msg
        {
            set { _err_msg = value; }
            get { return _err_msg; }
        }

        [Property]
        public DateTime? login_time { get; set; }
        #endregion

        /// <summary>
        /// 保存不同状态登陆记录
        /// </summary>
        public static void Save(string userName, string ip, bool isSucess, string msg)
        {
            // The key is Assigned, so a new GUID string is set as id. The bool becomes is_success
            // 1 or 0, and login_time is local DateTime.Now; a failed attempt with message m gives
            // is_success 0 and err_msg m.
            new Log_Login() { user_name = userName, login_ip = ip, is_success = isSucess == true ? 1 : 0, err_msg = msg, id = Guid.NewGuid().ToString(), login_time = DateTime.Now }.Save();
        }
	}
}
