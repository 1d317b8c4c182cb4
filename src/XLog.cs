/*
 * ActiveRecord entity for the X_Log table that records a user ID, URL, IP address, message and
 * time. SaveLog builds a row with the user, message and current time and inserts it with Create,
 * catching any failure so that logging never throws back to its caller.
 */
using System;
using System.Text;
using Castle.ActiveRecord;
using NHibernate;
using NHibernate.Criterion;

namespace IxteNix
{
    [ActiveRecord("X_Log")]
    public class XLog:ComBase<XLog>
    {
        #region  成员变量
        private int _userID;
        private string _url = "";
        private string _ipAddress = "";
        private string _msg = "";
        public XLog() { }
        #endregion

        #region 属性


        /// <summary>
        /// Identity key assigned by the database on Create.
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Identity)]
        public  int ID { get; set; }

        [Property]
        public int UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        [Property]
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        [Property]
        public string IpAddress
        {
            get { return _ipAddress; }
            set { _ipAddress = value; }
        }

        [Property]
        public string Msg
        {
            get { return _msg; }
            set { _msg = value; }
        }

        [Property]
        public DateTime? AddTime { get; set; }

        #endregion
        #region 静态方法

        /// <summary>
        /// 删除对象
        /// </summary>
        /// <param name="id"></param>
        public static void Del(object id)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // Convert.ToInt32 turns the id into a number before it reaches the SQL; null becomes
            // 0.
            strSql.AppendFormat("delete from X_Log where id=" + Convert.ToInt32(id));
            ExecuteNonQuery(strSql.ToString());
        }
        #endregion

        /// <summary>
        /// 保存日志
        /// </summary>
        public static void SaveLog(int userID, string message)
        {
            try
            {
                // Only UserID, Msg and AddTime are set, so Url and IpAddress are saved as their ""
                // defaults.
                XLog model = new XLog();
                model.UserID = userID;
                model.Msg = message;
                // AddTime uses local server time from DateTime.Now.
                model.AddTime = DateTime.Now;
                model.Create();
            }
            catch (Exception ex)
            {
                
                string str = ex.Message;
            }
        }
        public static void SaveLog(int userID, string message, Exception ex1)
        {
            try
            {
                XLog model = new XLog();
                model.UserID = userID;
                // The message and the exception text are joined with "|||"; for example "save
                // failed" and "timeout" become "save failed|||timeout". A null ex1 throws here,
                // inside the try, so nothing is saved.
                model.Msg = message + "|||" + ex1.Message;
                model.AddTime = DateTime.Now;
                model.Create();
            }
            catch
            {
            }
        }
    }
}
