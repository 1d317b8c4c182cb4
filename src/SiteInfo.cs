using System;
using System.Text;
using NHibernate;
using NHibernate.Criterion;
using Castle.ActiveRecord;
using IxteNix;


namespace IxteNix
{
    /// <summary>
    /// ORM映射实体类[SiteInfo]的实体类
    /// 
    /// </summary>
    [ActiveRecord("SiteInfo")]
    public class SiteInfo : ComBase<SiteInfo>
    {
        #region Model
        private string _id = "";
        private string _site_title = "";
        private string _web_domain = "";
        private int _open_ip_white_list;
        private string _ip_white_list = "";
        private string _remark = "";

        /// <summary>
        /// 编号
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Assigned)]
        public string id
        {
            set { _id = value; }
            get { return _id; }
        }
        /// <summary>
        /// 网站标题
        /// </summary>
        [Property]
        public string site_title
        {
            set { _site_title = value; }
            get { return _site_title; }
        }
        /// <summary>
        /// 站点域名
        /// </summary>
        [Property]
        public string web_domain
        {
            set { _web_domain = value; }
            get { return _web_domain; }
        }
        /// <summary>
        /// 0：ip限制，1：ip放行
        /// </summary>
        [Property]
        public int open_ip_white_list
        {
            set { _open_ip_white_list = value; }
            get { return _open_ip_white_list; }
        }
        /// <summary>
        /// IP列表（通过逗号分隔）
        /// </summary> 
        [Property]
        public string ip_white_list
        {
            set { _ip_white_list = value; }
            get { return _ip_white_list; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        [Property]
        public string remark
        {
            set { _remark = value; }
            get { return _remark; }
        }
        #endregion
        #region 自定义附加方法
        public void Update(bool isOpenIpWiteList, string ipWiteList, string remark)
        {
            // The target row is always the one with id "1", whatever this instance holds. Only
            // three fields are set; the rest keep the values stored in that row.
            SiteInfo info = GetSiteInfoById("1");
            info.open_ip_white_list = isOpenIpWiteList ? 1 : 0;
            info.ip_white_list = ipWiteList;
            info.remark = remark;
            Update(info);
        }

        /// <summary>
        /// 获取放行的IP列表
        /// </summary>
        public SiteInfo[] GetSiteInfos()
        {
            // Only rows whose flag is 1 are returned, the ones whose IPs are let through.
            SiteInfo[] res = FindAll(Expression.Eq("open_ip_white_list", 1)); //只获取放行的IP列表

            return res;
        }

        /// <summary>
        /// 根据编号获取实体
        /// </summary>
        public SiteInfo GetSiteInfoById(string id)
        {
            return FindFirst(Expression.Eq("id", id));
        }


        /// <summary>
        /// 修改实体
        /// </summary>
        public override void Update()
        {
            base.Update();
        }

        public static bool isPassIp(string ip)
        {
            if (string.IsNullOrWhiteSpace(ip))
                return false;

            // A 192.168. address, the IPv4 loopback address or the long form of the IPv6 loopback
            // address passes without any database lookup.
            if (ip.StartsWith("192.168.") || "127.0.0.1" == ip || "0:0:0:0:0:0:0:1" == ip)
                return true;

            string[] iparr = ip.Split('.');
            string ip1 = "";
            if (iparr.Length >= 2)
            {
                ip1 = iparr[0] + "." + iparr[1] + ".*.*";
            }

            // An address without a dot (IPv6) gives no range to look up; only a row whose flag is 1
            // lets a listed range through.
            SiteInfo info = ip1 == "" ? null : GetSiteInfoByIp(ip1);
            if (info != null && info.open_ip_white_list == 1)
                return true;

            return false;
        }

        public static SiteInfo GetSiteInfoByIp(string ip)
        {
            // The pattern must be a whole entry of the comma-separated list.
            return FindOneAndCache(
                Expression.Sql("','+ip_white_list+',' like ?", "%," + ip + ",%", NHibernateUtil.String)
                );
        }

        public static void DelById(object id)
        {
            StringBuilder strSql = new StringBuilder();

            strSql.Append(
                @"delete from SiteInfo where id='" + Convert.ToString(id).Replace("'", "''") + "'");
            ExecuteNonQuery(strSql.ToString());
        }
        #endregion 
    }
}
