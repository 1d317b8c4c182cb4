/*
 * ActiveRecord entity for X_Permission, where each row grants one module to one user within one
 * organisation. GetPermission reads a user's granted modules from view_permission. SavePermission
 * replaces a user's grants for an organisation with a new comma-separated list of module ids, sent
 * as a single SQL batch.
 */
using System;
using System.Text;
using Castle.ActiveRecord;
using NHibernate;
using NHibernate.Criterion;

namespace IxteNix
{
    [ActiveRecord("X_Permission")]
    public class XPermission:ComBase<XPermission>
    {

        #region  属性  

        [PrimaryKey(PrimaryKeyType.Identity)]
        public  int ID { get; set; }

        [Property]
        public int OrgID { get; set; }

        [Property]
        public int UserID { get; set; }

        [Property]
        public int ModularID { get; set; }

        #endregion  属性  


        /// <summary>
        /// 删除对象
        /// </summary>
        /// <param name="id"></param>
        public static void Del(object id)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // The id is parsed to an int before it is placed in the SQL; null becomes 0.
            strSql.AppendFormat("delete from X_Permission where id=" + Convert.ToInt32(id));
            ExecuteNonQuery(strSql.ToString());
        }

        /// <summary>
        /// 获取权限模块
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public static System.Data.DataTable GetPermission(string uid)
        {
            // ModularID is renamed to ID so the result has the same ID column as X_Modular rows;
            // deleted modules are filtered out.
            string strSql = "select ModularID as ID,Name,Tag,Url,Icon,ParentID,IsOperate from view_permission where UserID={0} and isDel=0 order by sort asc ";
            // uid is parsed to an int, so non-numeric input throws FormatException.
            return ExecuteDataset(string.Format(strSql, Convert.ToInt32(uid))).Tables[0];
        }
        /// <summary>
        /// 保存权限
        /// </summary>
        /// <param name="uId"></param>
        /// <param name="oId"></param>
        /// <param name="v"></param>
        public static void SavePermission(string uId, string oId, string v)
        {
            System.Text.StringBuilder _strSql = new System.Text.StringBuilder();
            // The delete comes first so the inserts that follow fully replace the old grants
            // rather than adding to them.
            _strSql.AppendFormat("delete from X_Permission where OrgID={0} and UserID={1} ;", Convert.ToInt32(oId), Convert.ToInt32(uId));
            // An empty v leaves only the delete, which clears all grants for that user in that
            // organisation; a null v throws here.
            if (v.Length > 0)
            {
                // "3,8" yields two inserts; a blank piece such as in "3,,8" throws while parsing,
                // before anything is sent, and repeated ids produce repeated rows.
                string[] vId = v.Split(',');
                foreach (string mId in vId)
                {
                     _strSql.AppendFormat("insert into X_Permission(OrgID,UserID,ModularID) Values({0},{1},{2}); ",Convert.ToInt32(oId),Convert.ToInt32(uId),Convert.ToInt32(mId));
                }
            }
            try
            {
                // Delete and inserts run in one ExecuteNonQuery call; any exception is rethrown
                // unchanged to the caller.
                DbConn.ExecuteNonQuery(_strSql.ToString());
            }
            catch (Exception)
            {
                throw;
            }
        }

    }
}
