/*
 * Maps Ce_ErpSpecialRefund rows, each pairing a refoid with stored refxml text and an integer
 * whethernotify. Rows are looked up by refoid.
 */
using Castle.ActiveRecord;
using NHibernate.Criterion;

namespace IxteNix
{
	#region CeErpSpecialRefund
	/// <summary>
	/// Ce_ErpSpecialRefund  
	/// </summary>
    [ActiveRecord("Ce_ErpSpecialRefund")]
    public class CeErpSpecialRefund:ComBase<CeErpSpecialRefund>
    {
        #region 属性
        /// <summary>
        /// ID
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID { get; set; }
        private string _refoid="";
		/// <summary>
		/// refoid 
		/// </summary>
		[Property]
        public string refoid
		{
			get { return _refoid; }
			set { _refoid=value; }
		}
		
        private string _refxml="";
		/// <summary>
		/// refxml 
		/// </summary>
		[Property]
        public string refxml
		{
			get { return _refxml; }
			set { _refxml=value; }
		}
		
        /// <summary>
        /// An integer, not a bool, so it can hold values other than 0 and 1; it is zero on a new
        /// object.
        /// </summary>
        private int _whethernotify;
		/// <summary>
		/// whethernotify 
		/// </summary>
		[Property]
        public int whethernotify
		{
			get { return _whethernotify; }
			set { _whethernotify=value; }
		}
		#endregion
		#region 查询
        public static CeErpSpecialRefund GetByTid(string tid)
        {
            // The parameter is named tid but is compared with the refoid column; the first exact
            // match is returned.
            return FindFirst(Expression.Eq("refoid", tid));
        }
        #endregion
    }
    #endregion
}
