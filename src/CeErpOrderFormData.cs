/*
 * Maps CE_ErpOrderFormData rows, each holding content text and a userId for a tid. GetByTid
 * fetches one row by tid, DelByTid removes all rows for a tid, and Del removes one row by its
 * numeric id.
 */
using System;
using System.Linq;
using System.Text;
using Castle.ActiveRecord;
using NHibernate.Criterion;

namespace IxteNix
{
	#region CeErpOrderFormData
	/// <summary>
	/// CE_ErpOrderFormData  
	/// </summary>
    [ActiveRecord("CE_ErpOrderFormData")]
    public class CeErpOrderFormData:ComBase<CeErpOrderFormData>
    {
        #region 属性
        /// <summary>
        /// ID
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID { get; set; }
        private string _tid="";
		/// <summary>
		/// tid 
		/// </summary>
		[Property]
        public string tid
		{
			get { return _tid; }
			set { _tid=value; }
		}
		
        public string _content="";
		/// <summary>
		/// content 
		/// </summary>
		[Property]
        public string content
		{
			get { return _content; }
			set { _content=value; }
		}
		
        public int _userId;
		/// <summary>
		/// userId 
		/// </summary>
		[Property]
        public int userId
		{
			get { return _userId; }
			set { _userId=value; }
		}
		
		#endregion

        #region 查询
        public static CeErpOrderFormData GetByTid(string tid)
        {
            // Returns the first row with an equal tid; if several rows share it, which one comes
            // first is up to the database.
            return FindFirst(Expression.Eq("tid", tid));
        }
        #endregion
        #region  增、删、改
        public static void DelByTid(Object tid)
        {

            StringBuilder strSql = new StringBuilder();
            // Removes every row with this tid; quotes are doubled so the value stays one literal,
            // and a null tid becomes empty text.
            strSql.Append("delete from CE_ErpOrderFormData where tid='" + Convert.ToString(tid).Replace("'", "''") + "'");

            ExecuteNonQuery(strSql.ToString());
        }
        public static void Del(Object id)
        {
            int recordId;
            // Input that is not integer text, such as null, 12a or 3.5, makes the method return
            // without touching the table; 42 or "42" both delete id 42.
            if (!int.TryParse(Convert.ToString(id), out recordId))
            {
                return;
            }

            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("delete from CE_ErpOrderFormData where id=" + recordId);

            ExecuteNonQuery(strSql.ToString());
        }
        #endregion
    }
    #endregion
}
