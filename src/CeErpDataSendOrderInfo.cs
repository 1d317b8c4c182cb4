/*
 * Maps CE_ErpDataSendOrderInfo rows, which track whether the data for one ctid has been sent.
 * createObject registers a ctid or re-queues it by clearing isSync. updateAsync then records a
 * successful send with its JSON, and updateError records a failure message with the JSON. Lookups
 * go by ctid through GetByCtid, while both update methods write raw SQL keyed on ctid instead of
 * going through the mapped object.
 */
using System;
using Castle.ActiveRecord;
using NHibernate.Criterion;

namespace IxteNix
{
	#region CeErpDataSendOrderInfo
	/// <summary>
	/// CE_ErpDataSendOrderInfo  
	/// </summary>
    [ActiveRecord("CE_ErpDataSendOrderInfo")]
    public class CeErpDataSendOrderInfo:ComBase<CeErpDataSendOrderInfo>
    {
        #region 属性
        /// <summary>
        /// ID
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID { get; set; }
        private string _ctid="";
		/// <summary>
		/// ctid 
		/// </summary>
		[Property]
        public string ctid
		{
			get { return _ctid; }
			set { _ctid=value; }
		}
		
        private bool _isSync;
		/// <summary>
		/// isSync 
		/// </summary>
		[Property]
        public bool isSync
		{
			get { return _isSync; }
			set { _isSync=value; }
		}
		
        private string _errorBack="";
		/// <summary>
		/// errorBack 
		/// </summary>
		[Property]
        public string errorBack
		{
			get { return _errorBack; }
			set { _errorBack=value; }
		}
		
		/// <summary>
		/// updateTime 
		/// </summary>
		[Property]
        public DateTime? updateTime{get;set;}
		
        private string _dataJson="";
		/// <summary>
		/// dataJson 
		/// </summary>
		[Property]
        public string dataJson
		{
			get { return _dataJson; }
			set { _dataJson=value; }
		}
		
		#endregion

        #region 查询
        public static CeErpDataSendOrderInfo GetByCtid(string ctid)
        {
            // A null ctid is matched as empty text, and the first row with an equal ctid is
            // returned.
            return FindFirst(Expression.Eq("ctid", ctid ?? ""));
        }
        #endregion
        #region  增、删、改
        public static void createObject(string ctid)
        {
            // A null or empty ctid is ignored and nothing is written.
            if(ctid == null || ctid.Length == 0)
            {
                return;
            }
            var info = GetByCtid(ctid);
            if(info == null)
            {
                info = new CeErpDataSendOrderInfo();
                info.ctid = ctid;
                info.Create();
            }
            else
            {
                // An existing row is only marked unsent again; its earlier dataJson and errorBack
                // stay until the next update call.
                info.isSync = false;
                info.Update();
            }
        }
        public static void updateAsync(string ctid, string json)
        {
            // Sets isSync to 1, stores the JSON, clears errorBack and takes updateTime from the
            // database clock, for every row carrying this ctid.
            ExecuteNonQuery(string.Format("update CE_ErpDataSendOrderInfo set isSync=1,dataJson='{1}',errorBack='',updateTime=GETDATE() where ctid='{0}'", EscapeSql(ctid), EscapeSql(json)));
        }
        public static void updateError(string ctid, string errmsg, string json)
        {
            // Leaves isSync untouched, so a re-queued row stays unsynced while holding the error
            // text and the JSON that was sent.
            ExecuteNonQuery(string.Format("update CE_ErpDataSendOrderInfo set errorBack='{1}',dataJson='{2}',updateTime=GETDATE() where ctid='{0}'", EscapeSql(ctid), EscapeSql(errmsg), EscapeSql(json)));
        }
        private static string EscapeSql(string value)
        {
            // Null becomes empty text and single quotes are doubled, e.g. it's becomes it''s, so
            // the value stays one quoted literal.
            return value == null ? "" : value.Replace("'", "''");
        }
        #endregion
    }
    #endregion
}
