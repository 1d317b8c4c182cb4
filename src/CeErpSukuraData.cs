/*
 * Maps CE_ErpSukuraData rows, each a tid with an integer type and json text. createInfo inserts a
 * new row at once and leaves json empty. Del removes a row by its numeric id given as text.
 */
using System.Linq;
using System.Text;
using Castle.ActiveRecord;
using NHibernate.Criterion;

namespace IxteNix
{
	#region CeErpSukuraData
	/// <summary>
	/// CE_ErpSukuraData  
	/// </summary>
    [ActiveRecord("CE_ErpSukuraData")]
    public class CeErpSukuraData:ComBase<CeErpSukuraData>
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
		
        private string _json="";
		/// <summary>
		/// json 
		/// </summary>
		[Property]
        public string json
		{
			get { return _json; }
			set { _json=value; }
		}
		
        private int _type;
		/// <summary>
		/// type 
		/// </summary>
		[Property]
        public int type
		{
			get { return _type; }
			set { _type=value; }
		}
		
		#endregion
        #region  增、删、改
        public static void createInfo(string tid, int type)
        {
            // Always inserts a new row, even if one with the same tid and type exists, since no
            // lookup runs first.
            CeErpSukuraData info = new CeErpSukuraData();
            info.tid = tid;
            info.type = type;
            info.Create();
        }
        public static void Del(string id)
        {
            int recordId;
            // Null, empty or text like 7x is not an integer, so nothing is deleted; "7" deletes
            // the row with id 7.
            if (!int.TryParse(id, out recordId))
            {
                return;
            }

            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("delete from CE_ErpSukuraData where id=" + recordId);

            ExecuteNonQuery(strSql.ToString());
        }
        #endregion
    }
    #endregion
}
