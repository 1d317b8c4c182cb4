/*
 * Maps table LogOperate, a record of a page a user opened, with IP, page, user id, user name and
 * time, keyed by an assigned string id. Its static Save writes these values as one line to the
 * log4net logger named LogOperate and does not create a row in the table.
 */
using System;
using NHibernate.Criterion;
using Castle.ActiveRecord;
using log4net;

namespace IxteNix
{
    /// <summary> 
    /// ORM对象实体类[LogOperate]的实体类 
    /// </summary> 
    [ActiveRecord("LogOperate")]
    public class LogOperate : ComBase<LogOperate>
    {
        private string _id = "";
        private string _operate_ip = "";
        private string _operate_page = "";
        private int _create_uid;
        private string _user_name = "";

        /// <summary>
        /// The logger is static, so one instance serves all calls; where the line ends up depends
        /// on how log4net is configured for the LogOperate name.
        /// </summary>
        private static ILog logger = LogManager.GetLogger("LogOperate");

        [PrimaryKey(PrimaryKeyType.Assigned)]
        public string id
        {
            set { _id = value; }
            get { return _id; }
        }
        [Property]
        public string operate_ip
        {
            set { _operate_ip = value; }
            get { return _operate_ip; }
        }
        /// <summary>
        /// 未存地址
        /// </summary>
        [Property]
        public string operate_page
        {
            set { _operate_page = value; }
            get { return _operate_page; }
        }
        [Property]
        public DateTime? create_time { get; set; }
        [Property]
        public int create_uid
        {
            set { _create_uid = value; }
            get { return _create_uid; }
        }
        [Property]
        public string user_name
        {
            set { _user_name = value; }
            get { return _user_name; }
        }

        public static void Save(int uId, string userName, string ip, string pagePath)
        {
            logger.Info("uId:" + uId + " userName:" + userName + " ip:" + ip + " pagePath:" + pagePath);
        }
    }
}
