/*
 * Models menu modules in CE_ErpModular as a tree on top of DicSysBase, adding a URL, tag, operate
 * flag and icon. Static queries return module tables: all modules, an organization's modules,
 * non-operation modules, or a role's resources. BuilderOperate adds four operation children (view,
 * add, edit, delete) under a module. AddPermission then grants a new module to every organization
 * and post pair that already holds its parent. So BuilderOperate creates operation nodes, and
 * AddPermission copies the parent's grants onto a node.
 */
using System.Data;
using System.Text;
using Castle.ActiveRecord;
namespace IxteNix
{
    /// <summary>
    /// 系统菜单模块
    /// </summary>
    [ActiveRecord("CE_ErpModular")]
    public class CeErpModular : DicSysBase
    {
        /// <summary>
        /// Sets the base class's rootName, titleName and tableName so the shared tree code works on
        /// this table.
        /// </summary>
        public CeErpModular()
        {
            rootName = "系统模块";
            titleName = "系统模块根结点";
            tableName = "CE_ErpModular";

        }

        #region 模块访问地址
        /// <summary>
		/// 模块访问地址
		/// </summary>
		[Property]
        override public string Url
        {
            get { return _url; }
            set { _url = value; }
        }
        private string _url = "";
        #endregion

        #region 标识符
        /// <summary>
		/// 标识符
        /// 若是根节点则是对应aCommon表code为fs_moldular_root；
        /// 非跟节点则是 aCommon表code为fs_moldular_root 下的子节点
		/// </summary>
		[Property]
        override public string Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }
        private string _tag = "";
        #endregion

        /// <summary>
		/// 模块节点 操作菜单 =1菜单作用 =0菜单作用
		/// </summary>
		[Property]
        override public bool isOperate
        {
            get { return _isOperate; }
            set { _isOperate = value; }
        }
        private bool _isOperate;

        #region 模块图标
        /// <summary>
		/// 模块图标
		/// </summary>
		[Property]
        virtual public string Icon
        {
            get { return _icon; }
            set { _icon = value; }
        }
        private string _icon = "";
        #endregion

        /// <summary>
        /// 获取所有菜单模块
        /// </summary>
        /// <returns></returns>
        public static DataTable GetModular()
        {
            // Only rows with isdel=0, ordered by sort.
            string sql = "select * from CE_ErpModular where isdel=0 order by sort asc";
            return DbConn.ExecuteDataset(sql).Tables[0];
        }
        /// <summary>
        /// 获取角色的菜单模块
        /// </summary>
        /// <returns></returns>
        public static DataTable GetOrgModular(string oId)
        {
            long orgId;
            long.TryParse(oId, out orgId);
            // An unparsable oId leaves orgId at 0, so the query still runs, with orgid=0. postID=0
            // limits it to grants made at organization level.
            string sql = "select * from CE_ErpModular where ID in( select ModularID from ce_erppermission where orgid=" + orgId + " and postID=0) and isDel=0 order by sort asc";
            return DbConn.ExecuteDataset(sql).Tables[0];
        }

        /// <summary>
        /// 用户登录获取所有非操作权限
        /// </summary>
        /// <returns></returns>
        public static DataTable GetModularNoOperate()
        {
            // Ordering by path first keeps each branch's rows together, then orders siblings by
            // sort.
            string strSql = "select * from CE_ErpModular where isdel=0 and isoperate=0 order by path asc, sort asc";

            return DbConn.ExecuteDataset(strSql).Tables[0];
        }

        /// <summary>
        /// 根据角色获取菜单资源
        /// </summary>
        /// <param name="roleId"></param>
        /// <returns></returns>
        public static DataTable GetResourceByRoleID(int roleId)
        {

            string sql = "select * from CE_ErpModular where Code in(select ResCode from LC_SysRoleToResource where RoleID={0}) and IsDel=0 order by parentid,ordernum ";

            // roleId is an int, so formatting it into the SQL adds only digits.
            return DbConn.ExecuteDataset(string.Format(sql, roleId)).Tables[0];

        }

        /// <summary>
        /// 添加二级节点操作菜单
        /// </summary>
        public static void BuilderOperate(string mId)
        {
            long modularId;
            // mId must parse as a long. The raw string, not the parsed number, is then used in the
            // SQL below.
            if (!long.TryParse(mId, out modularId)) { return; }
            StringBuilder sb = new StringBuilder();
            DataTable dt = DbConn.ExecuteDataset("select * from ce_erpmodular where id=" + mId + "").Tables[0];
            if (dt == null || dt.Rows.Count < 1) { return; }
            DataRow dr = dt.Rows[0];
            string tag = dr["Tag"].ToString();
            // The child path is the parent's Path plus its id and a "|". For example, Path "|1|"
            // and mId "5" give "|1|5|".
            string path = dr["Path"] + mId + "|";
            // Each child gets isoperate=1, the parent's tag plus a suffix, and sort values 0 to 3.
            // For tag "order" the children are order_view, order_add, order_edit and order_del.
            // Nothing checks for existing children, so each call inserts four more rows.
            sb.AppendFormat("insert into ce_erpmodular(parentid,name,tag,path,sort,isoperate) Values({0},'{1}','{2}','{3}',{4},1) ;", mId, "查看", tag + "_view", path, 0);
            sb.AppendFormat("insert into ce_erpmodular(parentid,name,tag,path,sort,isoperate) Values({0},'{1}','{2}','{3}',{4},1) ;", mId, "添加", tag + "_add", path, 1);
            sb.AppendFormat("insert into ce_erpmodular(parentid,name,tag,path,sort,isoperate) Values({0},'{1}','{2}','{3}',{4},1) ;", mId, "修改", tag + "_edit", path, 2);
            sb.AppendFormat("insert into ce_erpmodular(parentid,name,tag,path,sort,isoperate) Values({0},'{1}','{2}','{3}',{4},1) ;", mId, "删除", tag + "_del", path, 3);
            // All four INSERTs are sent as one batch through the transactional call.
            TransExecuteNonQuery(sb.ToString());
        }
        /// <summary>
        /// 给自动生成的权限菜单授权
        /// </summary>
        /// <param name="mId">模块ID</param>
        public static void AddPermission(string mId)
        {
            long modularId;
            if (!long.TryParse(mId, out modularId)) { return; }
            StringBuilder sb = new StringBuilder();
            DataTable dt = DbConn.ExecuteDataset("select * from ce_erpmodular where id=" + mId + "").Tables[0];
            if (dt == null || dt.Rows.Count < 1) { return; }
            // Grants are copied from the parent module, not looked up for the module itself.
            string parentId = dt.Rows[0]["ParentID"].ToString();//父级ID
            sb = new StringBuilder();
            // GROUP BY gives one row per distinct organization and post pair holding the parent.
            // OrgID>0 skips rows with no organization.
            sb.AppendFormat("select OrgID,postid from CE_ErpPermission where OrgID>0 and ModularID={0} group by orgid,postid;", parentId);
            dt = DbConn.ExecuteDataset(sb.ToString()).Tables[0];

            sb = new StringBuilder();
            foreach (DataRow dr in dt.Rows)
            {

                // Each INSERT is guarded by a count check, so pairs that already hold the module
                // are skipped and repeated calls add no duplicates.
                sb.AppendFormat("if (select count(0) from CE_ErpPermission where orgid={0} and postid={1} and modularid={2})<1 begin ", dr["orgid"], dr["postid"], mId);
                sb.AppendFormat("insert into CE_ErpPermission(orgid,postid,modularid) values({0},{1},{2}) ; end ", dr["orgid"], dr["postid"], mId);

            }
            // When no pair holds the parent, the builder is empty and no SQL is sent.
            if (sb.Length > 0)
            {
                DbConn.ExecuteNonQuery(sb.ToString());
            }


        }
    }
}
