/*
 * Maps CE_ErpSampleCustomer rows, each holding a buyer's nick, userId, phone and address. A row
 * also records the seller_nick and shopId it is filed under, plus the time and tid of the last
 * purchase. Rows are written through the mapped properties, and the only lookup finds a customer
 * by exact buyer_nick.
 */
using System;
using Castle.ActiveRecord;
using NHibernate.Criterion;

namespace IxteNix
{
	#region CeErpSampleCustomer
	/// <summary>
	/// CE_ErpSampleCustomer  
	/// </summary>
    [ActiveRecord("CE_ErpSampleCustomer")]
    public class CeErpSampleCustomer:ComBase<CeErpSampleCustomer>
    {
        #region 属性
        /// <summary>
        /// ID
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID { get; set; }
        private string _buyer_nick="";
		/// <summary>
		/// buyer_nick 
		/// </summary>
		[Property]
        public string buyer_nick
		{
			get { return _buyer_nick; }
			set { _buyer_nick=value; }
		}
		
        /// <summary>
        /// userId is text here, unlike the integer userId fields of the other records in this
        /// namespace.
        /// </summary>
        private string _userId="";
		/// <summary>
		/// userId 
		/// </summary>
		[Property]
        public string userId
		{
			get { return _userId; }
			set { _userId=value; }
		}
		
        private string _phone="";
		/// <summary>
		/// phone 
		/// </summary>
		[Property]
        public string phone
		{
			get { return _phone; }
			set { _phone=value; }
		}
		
        private string _address="";
		/// <summary>
		/// address 
		/// </summary>
		[Property]
        public string address
		{
			get { return _address; }
			set { _address=value; }
		}
		
		/// <summary>
		/// lastbuy_time 
		/// </summary>
		[Property]
        public DateTime? lastbuy_time{get;set;}
		
        private string _seller_nick="";
		/// <summary>
		/// seller_nick 
		/// </summary>
		[Property]
        public string seller_nick
		{
			get { return _seller_nick; }
			set { _seller_nick=value; }
		}
		
        /// <summary>
        /// lastTid and lastbuy_time are separate columns that nothing in this class keeps in step,
        /// so whoever writes one must set the other too.
        /// </summary>
        private string _lastTid="";
		/// <summary>
		/// lastTid 
		/// </summary>
		[Property]
        public string lastTid
		{
			get { return _lastTid; }
			set { _lastTid=value; }
		}
		
        private int _shopId;
		/// <summary>
		/// shopId 
		/// </summary>
		[Property]
        public int shopId
		{
			get { return _shopId; }
			set { _shopId=value; }
		}
		
		#endregion
		#region 查询
        public static CeErpSampleCustomer GetByNick(string nick)
        {
            // Matches buyer_nick exactly and returns the first such row; with duplicate nicks,
            // which row comes back is up to the database.
            return FindFirst(Expression.Eq("buyer_nick", nick));
        }
        #endregion
    }
    #endregion
}
