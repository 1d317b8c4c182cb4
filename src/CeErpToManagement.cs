/*
 * Maps CE_ErpToManagement rows keyed by tid, each linking a tid to a ctid with an integer type.
 * The key is Assigned, so tid must be filled in before a new object is saved, because the database
 * does not generate it.
 */
using Castle.ActiveRecord;
using NHibernate.Criterion;

namespace IxteNix
{
	#region CeErpToManagement
	/// <summary>
	/// CE_ErpToManagement  
	/// </summary>
    [ActiveRecord("CE_ErpToManagement")]
    public class CeErpToManagement:ComBase<CeErpToManagement>
    {
        #region 属性
        /// <summary>
        /// tid
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Assigned)]
        public string tid { get; set; }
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

        
    }
    #endregion
}
