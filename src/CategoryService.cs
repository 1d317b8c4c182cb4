/*
 * Runs name-only category maintenance against a table the caller names. SaveCategory inserts or
 * renames a row, DelCategory removes a row by id, and GetCategory reads rows. Each one builds SQL
 * text and hands it to DbHelper.DbConn.
 */
using System;
using System.Text;
using System.Data;
using SQLData;

namespace IxteNix
{
    /// <summary>
    /// 操作服务类
    /// </summary>
    public class CategoryService
    {
        #region 设置信息

        public static void SaveCategory(string table, string name, int id)
        {
            StringBuilder sb = new StringBuilder();
            // Null becomes empty and each single quote is doubled, so O'Neil is written as
            // 'O''Neil' inside the literal.
            string safeName = (name ?? "").Replace("'", "''");
            // An id of zero or below means a new row; the insert lists only name, so the table
            // must supply the id itself.
            if (id > 0)
            {
                sb.AppendFormat("update {0} set name='{1}' where id={2} ;", table, safeName, id);
            }
            else
            {
                sb.AppendFormat("insert into {0}(name) values('{1}') ;", table, safeName);
            }
            DbHelper.DbConn.ExecuteNonQuery(sb.ToString());
        }

        public static void DelCategory(string table, int id)
        {
            string sql = string.Format("delete from {0} where id={1} ;", table, id);
            DbHelper.DbConn.ExecuteNonQuery(sql);
        }

        public static DataTable GetCategory(string table, string where)
        {
            string sql = "";
            // Only an exact empty string drops the filter; any other text is placed verbatim after
            // where.
            if (where == "")
            {
                sql = string.Format("select * from {0}  ;", table);
            }
            else
            {
                sql = string.Format("select * from {0} where {1} ;", table, where);
            }
            // Only the first table of the returned set is used.
            return DbHelper.DbConn.ExecuteDataset(sql).Tables[0];
        }

        #endregion
    }
}
