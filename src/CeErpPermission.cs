/*
 * Reads and rewrites rows that link a menu module to an organization and, optionally, a post,
 * mapped through Castle ActiveRecord to the CE_ErpPermission table. Reads send raw SQL to
 * view_erppermission or ce_erpmodular and return the first DataTable of the result. Writes build
 * one batch of SQL text that first deletes the existing rows of an organization or post and then
 * inserts one row per module ID. Each ID that arrives as a string or object goes through
 * Convert.ToInt32 before it is formatted into the SQL.
 */
using NHibernate.Criterion;
using SQLData;
using System;
using System.Data;
using System.Text;

namespace IxteNix
{

	[Castle.ActiveRecord.ActiveRecordAttribute(@"CE_ErpPermission ")]
    public partial class CeErpPermission : ComBase<CeErpPermission>
    {


		/// <summary>
		/// Native key generation leaves the ID value to the database on insert.
		/// </summary>
		[Castle.ActiveRecord.PrimaryKeyAttribute(Castle.ActiveRecord.PrimaryKeyType.Native)]
		public int ID
		{
			get;
			set;
		}

        private int _orgID;
		[Castle.ActiveRecord.PropertyAttribute()]
		public int OrgID
		{
			get { return _orgID; }
			set { _orgID = value; }
		}

        /// <summary>
        /// Zero here marks a row that belongs to the organization as a whole, since
        /// SaveOrgPermission deletes and rewrites exactly the OrgID rows whose PostID is 0.
        /// </summary>
        private int _postID;
		[Castle.ActiveRecord.PropertyAttribute()]
		public int PostID
		{
			get { return _postID; }
			set { _postID = value; }
		}

        private int _modularID;
		[Castle.ActiveRecord.PropertyAttribute()]
		public int ModularID
		{
			get { return _modularID; }
			set { _modularID = value; }
		}


        #region **********公开方法***********

        /// <summary>
        /// 获取登录帐号的权限(过滤了不显示菜单，重复菜单)
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public static System.Data.DataTable GetErpPermission(object uid)
        {
            // Aliasing ModularID as ID gives these rows the same ID column name as
            // GetErpAllPermission's rows. uid is matched against PostID, and a null uid converts
            // to 0.
            return ExecuteDataset(string.Format("select ModularID as ID,Name,code,Tag,Url,Icon,ParentID,IsOperate from view_erppermission where PostID={0} and isDel=0 order by sort asc ", Convert.ToInt32(uid))).Tables[0];
        }

        /// <summary>
        /// 获取所有系统菜单(ce_erpmodular)
        /// </summary>
        /// <returns></returns>
        public static System.Data.DataTable GetErpAllPermission()
        {
            return ExecuteDataset(string.Format("select ID,Name,Tag,Url,Icon,ParentID,IsOperate from ce_erpmodular where isDel=0 order by sort asc ")).Tables[0];
        }

        public static System.Data.DataTable GetPermission(string pId, string oId)
        {
            // Placeholder 0 is the organization and 1 the post, so the arguments below are passed
            // as oId then pId, the reverse of the parameter order.
            string sql = "select ModularID as ID from view_erppermission where orgid={0} and postID={1} and isDel=0 ";
            return DbConn.ExecuteDataset(string.Format(sql, Convert.ToInt32(oId), Convert.ToInt32(pId))).Tables[0];

        }

        /// <summary>
        /// 保存组织权限
        /// </summary>
        /// <param name="oId"></param>
        /// <param name="v"></param>
        public static void SaveOrgPermission(string oId, string v)
        {
            StringBuilder s = new StringBuilder();
            // Deleting first makes the call a full replacement: an empty v leaves the organization
            // with no PostID 0 module rows at all.
            s.AppendFormat("delete from Ce_ErpPermission where OrgID={0} and PostID=0 ;", Convert.ToInt32(oId));
            if (v.Length > 0)
            {
                // For oId "3" and v "5,7" the batch is one delete for OrgID 3 followed by inserts
                // of (3,5) and (3,7). An empty item, as in "5,,7", makes Convert.ToInt32 throw
                // before any SQL is sent.
                foreach (string s1 in v.Split(','))
                {
                    s.AppendFormat("insert into Ce_ErpPermission(OrgID,ModularID) Values({0},{1}); ", Convert.ToInt32(oId), Convert.ToInt32(s1));
                }
            }

            try
            {
                // All statements go out in a single call, and any exception reaches the caller
                // unchanged.
                DbConn.ExecuteNonQuery(s.ToString());
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 保存职位权限
        /// </summary>
        /// <param name="pId"></param>
        /// <param name="oId"></param>
        /// <param name="v"></param>
        public static void SavePostPermission(string pId, string oId, string v)
        {
            
            StringBuilder s = new StringBuilder();
            // Only rows for this exact organization and post pair are removed, so the
            // organization's PostID 0 rows stay as they are.
            s.AppendFormat("delete from Ce_ErpPermission where OrgID={0} and PostID={1} ;", Convert.ToInt32(oId), Convert.ToInt32(pId));
            if (v.Length > 0)
            {
                foreach (string s1 in v.Split(','))
                {
                    s.AppendFormat("insert into Ce_ErpPermission(OrgID,PostID,ModularID) Values({0},{1},{2}); ", Convert.ToInt32(oId), Convert.ToInt32(pId), Convert.ToInt32(s1));
                }
            }

            try
            {
                DbConn.ExecuteNonQuery(s.ToString());
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion
    }

}
