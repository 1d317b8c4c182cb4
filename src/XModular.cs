/*
 * System-module dictionary entity mapped to X_Modular, adding URL, tag, operation flag and icon
 * columns to the inherited dictionary fields. Static helpers read module rows as DataTables, for
 * all modules, for one organisation's grants or for one role's resources. BuilderOperate adds four
 * operation child rows under a module, deriving their tag and path from the parent row.
 */
using System;
using System.Text;
using Castle.ActiveRecord;

namespace IxteNix
{
    /// <summary>
    /// 系统模块
    /// </summary>
    [ActiveRecord("X_Modular")]
    public class XModular : DicSysBase
    {
        /// <summary>
        /// 构造函数,字典的根类名
        /// </summary>
        public XModular()
        {
            rootName = "系统模块";
            titleName = "系统模块根结点";
            tableName = "X_Modular";
        }

        #region 属性
        /// <summary>
        /// Overrides the inherited property and maps it with [Property]; the getter and setter use
        /// the inherited _url field.
        /// </summary>
        [Property]
        public override string Url
        {
            get { return _url; }
            set { _url = value; }
        }
        [Property]
        public override string Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }
        /// <summary>
        /// Operation rows carry true here; BuilderOperate inserts them with isoperate=1, and
        /// GetModularNoOperate keeps only rows with 0.
        /// </summary>
        [Property]
        public override bool isOperate
        {
            get { return _isOperate; }
            set { _isOperate = value; }
        }
        [Property]
        public string Icon
        {
            get { return _icon; }
            set { _icon = value; }
        }
        #endregion 属性
        /// <summary>
        /// 获取权限模块菜单名称
        /// </summary>
        /// <returns></returns>
        public static System.Data.DataTable GetModular()
        {
            // Only rows with isdel=0 are returned, ordered by sort.
            string strSql = "select * from X_Modular where isdel=0 order by sort asc";
            return DbConn.ExecuteDataset(strSql).Tables[0];
        }
        /// <summary>
        /// 获取权限模块菜单名称
        /// </summary>
        /// <returns></returns>
        public static System.Data.DataTable GetOrgModular(string oId)
        {
            // oId is parsed to an int first, so a non-numeric value throws; only grants with
            // postID=0 in ce_erppermission are included.
            string strSql = "select * from X_Modular where ID in( select ModularID from ce_erppermission where orgid=" + Convert.ToInt32(oId) + " and postID=0) and isDel=0 order by sort asc";
            return DbConn.ExecuteDataset(strSql).Tables[0];
        }

        /// <summary>
        /// 获取模块菜单名称非操作
        /// </summary>
        /// <returns></returns>
        public static System.Data.DataTable GetModularNoOperate()
        {
            // Ordering by path and then by sort keeps modules under the same path together.
            string strSql = "select * from X_Modular where isdel=0 and isoperate=0 order by path asc, sort asc";
            return DbConn.ExecuteDataset(strSql).Tables[0];
        }
        /// <summary>
        /// 获取角色对应资源
        /// </summary>
        /// <param name="roleId"></param>
        /// <returns></returns>
        public static System.Data.DataTable GetResourceByRoleID(int roleId)
        {
            string strSql = "select * from X_Modular where Code in(select ResCode from LC_SysRoleToResource where RoleID={0})" +
                            " and IsDel=0 order by parentid,ordernum ";
            // roleId is an int, so string.Format only ever places a number in the SQL.
            return DbConn.ExecuteDataset(string.Format(strSql,roleId)).Tables[0];
        }
        /// <summary>
        /// 建立模块对应操作
        /// </summary>
        /// <param name="mId"></param>
        public static void BuilderOperate(string mId)
        {
            System.Text.StringBuilder _strSql = new System.Text.StringBuilder();
            // mId is parsed here, so a non-numeric value throws before any insert is built.
            System.Data.DataTable dt = DbConn.ExecuteDataset("select * from X_Modular where id=" + Convert.ToInt32(mId)).Tables[0];
            // An unknown id returns without inserting anything.
            if (dt == null || dt.Rows.Count < 1)
                return;
            System.Data.DataRow model = dt.Rows[0];
            string eTag = model["Tag"].ToString();
            // The child path is the parent's Path followed by the parent id and "|"; for example
            // Path "|1|" and mId "5" give "|1|5|". A DBNull Path contributes "", giving "5|".
            string ePath = model["Path"] + mId + "|";
            // Four rows are built with sort 0 to 3 and tags made from the parent tag, for example
            // "order" gives order_view, order_add, order_edit and order_del; nothing checks for
            // existing operation rows, so a second call adds another four.
            _strSql.AppendFormat("insert into X_Modular(parentid,name,tag,path,sort,isoperate) Values({0},'{1}','{2}','{3}',{4},1) ;", mId, "查看", eTag+"_view",ePath, 0);
            _strSql.AppendFormat("insert into X_Modular(parentid,name,tag,path,sort,isoperate) Values({0},'{1}','{2}','{3}',{4},1) ;", mId, "添加", eTag+"_add",ePath, 1);
            _strSql.AppendFormat("insert into X_Modular(parentid,name,tag,path,sort,isoperate) Values({0},'{1}','{2}','{3}',{4},1) ;", mId, "修改", eTag+"_edit",ePath, 2);
            _strSql.AppendFormat("insert into X_Modular(parentid,name,tag,path,sort,isoperate) Values({0},'{1}','{2}','{3}',{4},1) ;", mId, "删除", eTag+"_del",ePath, 3);
            // All four inserts go as one batch through TransExecuteNonQuery.
            TransExecuteNonQuery(_strSql.ToString());
        }
    }
}
