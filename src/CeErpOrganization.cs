/*
 * Models the organization tree in CE_ErpOrganization on top of DicSysBase, adding a pemShop string
 * per node. Static queries return the whole tree, one node with its descendants found through the
 * path column, or the top-level sites.
 */
using System.Data;
using Castle.ActiveRecord;
namespace IxteNix
{
    /// <summary>
    /// 组织机构
    /// </summary>
    [ActiveRecord("CE_ErpOrganization")]
    public class CeErpOrganization : DicSysBase
    {
        public CeErpOrganization()
        {
            rootName = "组织机构";
            titleName = "组织机构根结点";
            tableName = "CE_ErpOrganization";
        }
        #region 配货店铺
        /// <summary>
		/// 配货站点不同显示不同店铺
		/// </summary>
		[Property]
        virtual public string pemShop
        {
            get { return _pemShop; }
            set { _pemShop = value; }
        }
        private string _pemShop = "";
        #endregion

        #region 获取机构表
        /// <summary>
        /// 获取机构表
        /// </summary>
        /// <returns></returns>
        public static DataTable Get()
        {
            // Returns every row, deleted ones included, grouped by parentid and then sorted.
            string sql = "select * from ce_erporganization order by  parentid,sort asc";
            return DbConn.ExecuteDataset(sql).Tables[0];
        }
        #endregion
        #region //获取指定id结点及下级结点_Parent
        /// <summary>
        /// 获取指定id结点及下级结点
        /// </summary>
        /// <returns></returns>
        public static DataTable Get(int orgId)
        {
            // A node's descendants carry "|id|" somewhere in their path. For orgId 3, a path such
            // as "|1|3|7|" matches. orgId is an int, so only digits enter the LIKE pattern.
            string sql = string.Format("select * from ce_erporganization where id={0} or path like '%|{0}|%' order by  parentid,sort asc", orgId);
            return DbConn.ExecuteDataset(sql).Tables[0];
        }
        #endregion

        /// <summary>
        /// 获取站点
        /// </summary>
        /// <returns></returns>
        public static DataTable GetSite()
        {
            // Nodes with parentid=0 are treated as sites, and only their id and name are returned.
            string sql = "select id,name from ce_erporganization where parentid=0 order by sort asc";
            return DbConn.ExecuteDataset(sql).Tables[0];
        }
    }
}
