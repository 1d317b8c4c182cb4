/*
 * Maps one row of the CE_ErpTradeCell table to an ActiveRecord entity, keyed by an
 * application-assigned string ctid, and adds static helpers that read and write that table. Most
 * columns are plain properties whose backing fields start at "", 0 or false, so a new object holds
 * those values until set; the DateTime? columns start null. The finders build NHibernate criteria
 * from small SQL fragments and return the first matching row. The delete helpers and
 * UpdateRelationOrder send raw SQL through ExecuteNonQuery, so they act on the database directly
 * and do not change entities already loaded in memory.
 */
using System;
using Castle.ActiveRecord;
using Castle.ActiveRecord.Queries;
using System.Text;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Type;
using System.Data.SqlClient;

namespace IxteNix
{
	/// <summary>
	/// Entity for table CE_ErpTradeCell; the static helpers below call FindFirst and
	/// ExecuteNonQuery, which are not defined here and are reached through the
	/// ComBase&lt;CeErpTradeCell&gt; base type.
	/// </summary>
	[ActiveRecord("CE_ErpTradeCell")]
	public class CeErpTradeCell : ComBase<CeErpTradeCell> , ICloneable //主键-交易编号
	{
		#region Method
		/// <summary>
		/// MemberwiseClone makes a shallow copy: value fields and nullable dates are copied, while
		/// the copy and the original share the same _trade object reference.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}
		#endregion

		/// <summary>
		/// Insert = false and Update = false mean NHibernate never writes this column, so the value
		/// only comes from rows read back from the database; a new unsaved object keeps 0 here.
		/// Get(int) looks rows up by this property.
		/// </summary>
		[Property(Insert = false, Update = false, Unique = true)]
		public int ID
		{
			get;
			set;
		}

		/// <summary>
		/// Backing field for the tid property, not for ctid; starting at "" means an unset tid is
		/// saved as an empty string rather than NULL.
		/// </summary>
		private string _tid="";
		/// <summary>
		/// With PrimaryKeyType.Assigned, NHibernate generates no key, so ctid must be set before
		/// the object is saved. GetByCtid and DelByCtid match on this column.
		/// </summary>
		[PrimaryKey(PrimaryKeyType.Assigned)]
		public string ctid
		{
			get;
			set;
		}

        /// <summary>
        /// 外表关联
        /// </summary>
        public CeErpTrade _trade;
        /// <summary>
        /// Reads the tid column as a link to CeErpTrade. Insert and Update are false because the
        /// tid property below already writes that column. Cascade None means saving this cell does
        /// not save the trade. NotFoundBehaviour.Ignore leaves Trade null when no CeErpTrade
        /// matches the tid instead of raising an error.
        /// </summary>
        [BelongsTo("tid", Insert = false, Update = false, Cascade = CascadeEnum.None, NotFoundBehaviour = NotFoundBehaviour.Ignore)]
        public CeErpTrade Trade { get { return _trade; } set { _trade = value; } }

		/// <summary>
		/// The writable mapping for the column that Trade also reads; assigning Trade does not
		/// change this value, and assigning this value does not change the Trade object held in
		/// memory.
		/// </summary>
		[Property]
		public string tid
		{
            get { return _tid; }
			set 
            {
                _tid = value;
            }
		}

		/// <summary>
		/// Like the fields below it, this string starts at "", so an object saved without setting
		/// it writes an empty string to the column.
		/// </summary>
		private string _seller_memo="";
		[Property]
		public string seller_memo
		{
            get { return _seller_memo; }
			set 
            {
                _seller_memo = value;
            }
		}

		private int _designUserId=0;
		[Property]
		public int DesignUserId
		{
            get { return _designUserId; }
			set 
            {
                _designUserId = value;
            }
		}

		/// <summary>
		/// 1待平台确认，2待商家确认，3待设计，4待下单，5下单中 ,6完成
        /// 7上传资料，8待确认设计稿，9印刷中，10已发货，11退货/退款，12问题订单，13订单关闭
		/// </summary>		
		private int _orderState=0;
		/// <summary>
		/// 1待平台确认，2待商家确认，3待设计，4待下单，5下单中 ,6完成
        /// 7上传资料，8待确认设计稿，9印刷中，10已发货，11退货/退款，12问题订单，13订单关闭
		/// </summary>
		[Property]
		public int OrderState
		{
            get { return _orderState; }
			// The setter stores any int without checking it against the states listed above, so
			// out-of-range values are saved as given.
			set 
            {
                _orderState = value;
            }
		}

		private int _customerUserId=0;
		[Property]
		public int CustomerUserId
		{
            get { return _customerUserId; }
			set 
            {
                _customerUserId = value;
            }
		}

		private bool _isUrgency=false;
		[Property]
		public bool IsUrgency
		{
            get { return _isUrgency; }
			set 
            {
                _isUrgency = value;
            }
		}

		private int _isRefund=0;
		[Property]
		public int IsRefund
		{
            get { return _isRefund; }
			set 
            {
                _isRefund = value;
            }
		}

		private int _isReturn=0;
		[Property]
		public int IsReturn
		{
            get { return _isReturn; }
			set 
            {
                _isReturn = value;
            }
		}

		private int _isNeedBill=0;
		[Property]
		public int IsNeedBill
		{
            get { return _isNeedBill; }
			set 
            {
                _isNeedBill = value;
            }
		}

		private int _supplierId=0;
		[Property]
		public int SupplierId
		{
            get { return _supplierId; }
			set 
            {
                _supplierId = value;
            }
		}

		private string _deliveryAddress="";
		[Property]
		public string DeliveryAddress
		{
            get { return _deliveryAddress; }
			set 
            {
                _deliveryAddress = value;
            }
		}

		private int _callTimes=0;
		[Property]
		public int CallTimes
		{
            get { return _callTimes; }
			set 
            {
                _callTimes = value;
            }
		}

		private int _noteTimes=0;
		[Property]
		public int NoteTimes
		{
            get { return _noteTimes; }
			set 
            {
                _noteTimes = value;
            }
		}

		private double _overtimeUserId=0;
		[Property]
		public double OvertimeUserId
		{
            get { return _overtimeUserId; }
			set 
            {
                _overtimeUserId = value;
            }
		}

		private int _unusualTag=0;
		[Property]
		public int UnusualTag
		{
            get { return _unusualTag; }
			set 
            {
                _unusualTag = value;
            }
		}

		private string _unusualCon="";
		[Property]
		public string UnusualCon
		{
            get { return _unusualCon; }
			set 
            {
                _unusualCon = value;
            }
		}

		private string _returnReason="";
		[Property]
		public string ReturnReason
		{
            get { return _returnReason; }
			set 
            {
                _returnReason = value;
            }
		}

		private int _memoOpt=0;
		[Property]
		public int MemoOpt
		{
            get { return _memoOpt; }
			set 
            {
                _memoOpt = value;
            }
		}

		/// <summary>
		/// Nullable auto-property with no backing default: it stays null, and is stored as NULL,
		/// until assigned. The other DateTime? properties behave the same way.
		/// </summary>
		[Property]
		public DateTime? AfterSaleTime
		{
			get;
			set;
		}

		private int _afterSaleUserId=0;
		[Property]
		public int AfterSaleUserId
		{
            get { return _afterSaleUserId; }
			set 
            {
                _afterSaleUserId = value;
            }
		}

		private string _afterSaleReason="";
		[Property]
		public string AfterSaleReason
		{
            get { return _afterSaleReason; }
			set 
            {
                _afterSaleReason = value;
            }
		}

		private int _placeUserId=0;
		[Property]
		public int PlaceUserId
		{
            get { return _placeUserId; }
			set 
            {
                _placeUserId = value;
            }
		}

		private int _afterSaleState=0;
		[Property]
		public int AfterSaleState
		{
            get { return _afterSaleState; }
			set 
            {
                _afterSaleState = value;
            }
		}

		private string _afterSaleMethod="";
		[Property]
		public string AfterSaleMethod
		{
            get { return _afterSaleMethod; }
			set 
            {
                _afterSaleMethod = value;
            }
		}

		private string _afterSaleMemo="";
		[Property]
		public string AfterSaleMemo
		{
            get { return _afterSaleMemo; }
			set 
            {
                _afterSaleMemo = value;
            }
		}

		private string _afterSaleResponsible="";
		[Property]
		public string AfterSaleResponsible
		{
            get { return _afterSaleResponsible; }
			set 
            {
                _afterSaleResponsible = value;
            }
		}

		private double _deductFee=0;
		[Property]
		public double DeductFee
		{
            get { return _deductFee; }
			set 
            {
                _deductFee = value;
            }
		}

		private double _refundFee=0;
		[Property]
		public double RefundFee
		{
            get { return _refundFee; }
			set 
            {
                _refundFee = value;
            }
		}

		[Property]
		public DateTime? HandleTime
		{
			get ;
			set ;
		}

		private int _isHaveNewOrder=0;
		[Property]
		public int IsHaveNewOrder
		{
            get { return _isHaveNewOrder; }
			set 
            {
                _isHaveNewOrder = value;
            }
		}

		private string _responsibleUserId="";
		[Property]
		public string ResponsibleUserId
		{
            get { return _responsibleUserId; }
			set 
            {
                _responsibleUserId = value;
            }
		}

		/// <summary>
		/// UpdateRelationOrder selects rows by this column, comparing it to a ctid with "C1_"
		/// removed.
		/// </summary>
		private string _ptid="";
		[Property]
		public string ptid
		{
            get { return _ptid; }
			set 
            {
                _ptid = value;
            }
		}

		private int _isPreDelivery=0;
		[Property]
		public int IsPreDelivery
		{
            get { return _isPreDelivery; }
			set 
            {
                _isPreDelivery = value;
            }
		}

		private int _isSample=0;
		[Property]
		public int IsSample
		{
            get { return _isSample; }
			set 
            {
                _isSample = value;
            }
		}

		private int _productId=0;
		[Property]
		public int ProductId
		{
            get { return _productId; }
			set 
            {
                _productId = value;
            }
		}

		[Property]
		public DateTime? WaitDesignTime
		{
			get ;
			set ;
		}

		[Property]
		public DateTime? StartDesignTime
		{
			get ;
			set ;
		}

		[Property]
		public DateTime? FinishDesignTime
		{
			get ;
			set ;
		}

		[Property]
		public DateTime? FinishPlaceTime
		{
			get ;
			set ;
		}

		[Property]
		public DateTime? FinishDeliveryTime
		{
			get ;
			set ;
		}

		private string _designSelfMemo="";
		[Property]
		public string DesignSelfMemo
		{
            get { return _designSelfMemo; }
			set 
            {
                _designSelfMemo = value;
            }
		}

		private double _designPrice=0;
		[Property]
		public double DesignPrice
		{
            get { return _designPrice; }
			set 
            {
                _designPrice = value;
            }
		}

		private string _material="";
		[Property]
		public string Material
		{
            get { return _material; }
			set 
            {
                _material = value;
            }
		}

		private string _craft="";
		[Property]
		public string Craft
		{
            get { return _craft; }
			set 
            {
                _craft = value;
            }
		}

		private string _productSize="";
		[Property]
		public string ProductSize
		{
            get { return _productSize; }
			set 
            {
                _productSize = value;
            }
		}

		private string _productCount="";
		[Property]
		public string ProductCount
		{
            get { return _productCount; }
			set 
            {
                _productCount = value;
            }
		}

		[Property]
		public DateTime? UnusualTime
		{
			get ;
			set ;
		}

		private bool _IsAutoDispatch=false;
		[Property]
		public bool IsAutoDispatch
		{
            get { return _IsAutoDispatch; }
			set 
            {
                _IsAutoDispatch = value;
            }
		}

		private bool _isVerifyToSupplier=false;
		[Property]
		public bool IsVerifyToSupplier
		{
            get { return _isVerifyToSupplier; }
			set 
            {
                _isVerifyToSupplier = value;
            }
		}

		private string _customerMemo="";
		[Property]
		public string CustomerMemo
		{
            get { return _customerMemo; }
			set 
            {
                _customerMemo = value;
            }
		}

		private double _payment=0;
		[Property]
		public double payment
		{
            get { return _payment; }
			set 
            {
                _payment = value;
            }
		}

		private string _outSid="";
		[Property]
		public string OutSid
		{
            get { return _outSid; }
			set 
            {
                _outSid = value;
            }
		}

		[Property]
		public DateTime? FinishAfterSaleTime
		{
			get ;
			set ;
		}

		[Property]
		public DateTime? AfterSalePreTime
		{
			get ;
			set ;
		}

		private double _afterSalePayment=0;
		[Property]
		public double AfterSalePayment
		{
            get { return _afterSalePayment; }
			set 
            {
                _afterSalePayment = value;
            }
		}

		private int _shopId=0;
		[Property]
		public int ShopId
		{
            get { return _shopId; }
			set 
            {
                _shopId = value;
            }
		}

		private string _splitTag="";
		[Property]
		public string SplitTag
		{
            get { return _splitTag; }
			set 
            {
                _splitTag = value;
            }
		}

		private int _isAfterSaleOrder=0;
		[Property]
		public int isAfterSaleOrder
		{
            get { return _isAfterSaleOrder; }
			set 
            {
                _isAfterSaleOrder = value;
            }
		}

		private int _isDianziOrder=0;
		[Property]
		public int isDianziOrder
		{
            get { return _isDianziOrder; }
			set 
            {
                _isDianziOrder = value;
            }
		}

		private string _lastBillCpCode="";
		[Property]
		public string LastBillCpCode
		{
            get { return _lastBillCpCode; }
			set 
            {
                _lastBillCpCode = value;
            }
		}

		private string _lastBillWaybillCode="";
		[Property]
		public string LastBillWaybillCode
		{
            get { return _lastBillWaybillCode; }
			set 
            {
                _lastBillWaybillCode = value;
            }
		}

		[Property]
		public DateTime? pay_time
		{
			get ;
			set ;
		}

		private int _isSF=0;
		[Property]
		public int IsSF
		{
            get { return _isSF; }
			set 
            {
                _isSF = value;
            }
		}

		private int _isXianHuo=0;
		[Property]
		public int IsXianHuo
		{
            get { return _isXianHuo; }
			set 
            {
                _isXianHuo = value;
            }
		}

		[Property]
		public DateTime? ReturnTime
		{
			get ;
			set ;
		}

		private string _otherMemo="";
		[Property]
		public string OtherMemo
		{
            get { return _otherMemo; }
			set 
            {
                _otherMemo = value;
            }
		}

		private string _afterSaleBackReason="";
		[Property]
		public string AfterSaleBackReason
		{
            get { return _afterSaleBackReason; }
			set 
            {
                _afterSaleBackReason = value;
            }
		}

		private string _checkMemo="";
		[Property]
		public string CheckMemo
		{
            get { return _checkMemo; }
			set 
            {
                _checkMemo = value;
            }
		}

		private int _isOldCustomer=0;
		[Property]
		public int IsOldCustomer
		{
            get { return _isOldCustomer; }
			set 
            {
                _isOldCustomer = value;
            }
		}

		private int _isSupplierRefund=0;
		[Property]
		public int IsSupplierRefund
		{
            get { return _isSupplierRefund; }
			set 
            {
                _isSupplierRefund = value;
            }
		}

		private int _isReadTag=0;
		[Property]
		public int IsReadTag
		{
            get { return _isReadTag; }
			set 
            {
                _isReadTag = value;
            }
		}

		private string _afterSaleMemoType="";
		[Property]
		public string AfterSaleMemoType
		{
            get { return _afterSaleMemoType; }
			set 
            {
                _afterSaleMemoType = value;
            }
		}

		[Property]
		public DateTime? UrgencyTime
		{
			get ;
			set ;
		}

		private int _isOffLineOrder=0;
		[Property]
		public int IsOffLineOrder
		{
            get { return _isOffLineOrder; }
			set 
            {
                _isOffLineOrder = value;
            }
		}

		private string _payProofImg="";
		[Property]
		public string PayProofImg
		{
            get { return _payProofImg; }
			set 
            {
                _payProofImg = value;
            }
		}

		private int _wechatTag=0;
		[Property]
		public int wechatTag
		{
            get { return _wechatTag; }
			set 
            {
                _wechatTag = value;
            }
		}

		private string _makeSupplier="";
		[Property]
		public string MakeSupplier
		{
            get { return _makeSupplier; }
			set 
            {
                _makeSupplier = value;
            }
		}

		private string _afterSaleSupplierImg="";
		[Property]
		public string AfterSaleSupplierImg
		{
            get { return _afterSaleSupplierImg; }
			set 
            {
                _afterSaleSupplierImg = value;
            }
		}

		private int _afterSaleResSupId=0;
		[Property]
		public int AfterSaleResSupId
		{
            get { return _afterSaleResSupId; }
			set 
            {
                _afterSaleResSupId = value;
            }
		}

		private int _afterSaleSupplierState=0;
		[Property]
		public int AfterSaleSupplierState
		{
            get { return _afterSaleSupplierState; }
			set 
            {
                _afterSaleSupplierState = value;
            }
		}

		private string _afterSaleSupplierMemo="";
		[Property]
		public string AfterSaleSupplierMemo
		{
            get { return _afterSaleSupplierMemo; }
			set 
            {
                _afterSaleSupplierMemo = value;
            }
		}

		private int _isOldCustomerMore=0;
		[Property]
		public int IsOldCustomerMore
		{
            get { return _isOldCustomerMore; }
			set 
            {
                _isOldCustomerMore = value;
            }
		}

		private int _isGift=0;
		[Property]
		public int IsGift
		{
            get { return _isGift; }
			set 
            {
                _isGift = value;
            }
		}

		[Property]
		public DateTime? OldCustomerTime
		{
			get ;
			set ;
		}

		private int _isSendGift=0;
		[Property]
		public int IsSendGift
		{
            get { return _isSendGift; }
			set 
            {
                _isSendGift = value;
            }
		}

		private int _parentProfessionId=0;
		[Property]
		public int ParentProfessionId
		{
            get { return _parentProfessionId; }
			set 
            {
                _parentProfessionId = value;
            }
		}

		private int _professionId=0;
		[Property]
		public int ProfessionId
		{
            get { return _professionId; }
			set 
            {
                _professionId = value;
            }
		}

		private int _isAddWechat=0;
		[Property]
		public int IsAddWechat
		{
            get { return _isAddWechat; }
			set 
            {
                _isAddWechat = value;
            }
		}

		private string _supRefundType="";
		[Property]
		public string supRefundType
		{
            get { return _supRefundType; }
			set 
            {
                _supRefundType = value;
            }
		}

		private int _isArbitrate=0;
		[Property]
		public int IsArbitrate
		{
            get { return _isArbitrate; }
			set 
            {
                _isArbitrate = value;
            }
		}

		private string _fileMd5="";
		[Property]
		public string FileMd5
		{
            get { return _fileMd5; }
			set 
            {
                _fileMd5 = value;
            }
		}

		[Property]
		public DateTime? CheckOrderTime
		{
			get ;
			set ;
		}

		private int _returnUserType=0;
		[Property]
		public int ReturnUserType
		{
            get { return _returnUserType; }
			set 
            {
                _returnUserType = value;
            }
		}

		private int _dispatchSort=0;
		[Property]
		public int DispatchSort
		{
            get { return _dispatchSort; }
			set 
            {
                _dispatchSort = value;
            }
		}

		/// <summary>
		/// The column that GetByCode searches.
		/// </summary>
		private string _orderSn="";
		[Property]
		public string OrderSn
		{
            get { return _orderSn; }
			set 
            {
                _orderSn = value;
            }
		}

		private string _ParentSplitNo="";
		/// <summary>
		/// 按ctid生成拆分单号
		/// </summary>
		[Property]
		public string ParentSplitNo
		{
            get { return _ParentSplitNo; }
			set 
            {
                _ParentSplitNo = value;
            }
		}



        /// <summary>
        /// "this_" is the alias NHibernate gives the root entity in a criteria query, so the
        /// fragment qualifies tid against this table. A null tid becomes "" and matches rows with
        /// an empty tid. tid is not the key, so several rows can match; FindFirst returns one of
        /// them, and no ordering is set here.
        /// </summary>
        public static CeErpTradeCell GetByTid(string tid)
        {
            return FindFirst(Expression.Sql("this_.tid=?", tid ?? "", NHibernateUtil.String));
        }

        /// <summary>
        /// ctid is the primary key, so at most one row can match; a null argument searches for ctid
        /// = "".
        /// </summary>
        public static CeErpTradeCell GetByCtid(string ctid)
        {

            return FindFirst(Expression.Sql("ctid=?", ctid ?? "", NHibernateUtil.String));
        }

        /// <summary>
        /// Matches either the plain ctid or the same value with the "C1_" prefix. For example,
        /// "123" matches a row with ctid "123" or "C1_123". When both rows exist, no ordering
        /// decides which one FindFirst returns. A null argument searches for "" or "C1_".
        /// </summary>
        public static CeErpTradeCell GetByCtid_M(string ctid)
        {

            return FindFirst(Expression.Sql("(ctid=? or ctid=?)", new object[] { ctid ?? "", "C1_" + ctid }, new IType[] { NHibernateUtil.String, NHibernateUtil.String }));
        }

        public static CeErpTradeCell GetByCode(string code)
        {
            return FindFirst(Expression.Sql("OrderSn=?", code ?? "", NHibernateUtil.String));
        }

        /// <summary>
        /// Expression.Eq takes the mapped property name, and NHibernate turns it into a condition
        /// on the column behind ID; because ID is marked unique, at most one row matches.
        /// </summary>
        public static CeErpTradeCell Get(int id)
        {
            // Searches by the mapped ID property; "id" would mean the identifier, ctid.
            return FindFirst(Expression.Eq("ID", id));
        }

        /// <summary>
        /// Deletes by the ID column, not by the ctid key. The argument is turned into a string and
        /// parsed as a long; null, empty or non-numeric input returns without running any SQL. For
        /// example, "42" produces "delete from CE_ErpTradeCell where id=42".
        /// </summary>
        public static void Del(object id)
        {
            long idValue;
            if (!long.TryParse(Convert.ToString(id), out idValue))
                return;
            StringBuilder sbSql = new StringBuilder();
            sbSql.AppendFormat("delete from CE_ErpTradeCell where id=" + idValue);
            ExecuteNonQuery(sbSql.ToString());
        }
        /// <summary>
        /// Single quotes in the value are doubled so it stays inside the SQL string literal; for
        /// example, O'Neil becomes 'O''Neil'. A null argument becomes "" and deletes the rows whose
        /// ctid is empty.
        /// </summary>
        public static void DelByCtid(object ctid)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("delete from CE_ErpTradeCell where ctid='" + Convert.ToString(ctid).Replace("'", "''") + "'");
            ExecuteNonQuery(sbSql.ToString());
        }
        private static object uprOrder = new Object();
        /// <summary>
        /// Copies a ctid into S_BuChaJia once for each CE_ErpTradeCell row whose ptid matches that
        /// ctid with any "C1_" removed. An empty ctid returns at once, before the try block.
        /// </summary>
        public static void UpdateRelationOrder(string ctid)
        {
            if (ctid.Length <= 0)
                return;
            try
            {

                // IndexOf looks for "S_" anywhere in the string, not only at the start, so any
                // ctid that contains it is skipped.
                if (ctid.IndexOf("S_") != -1)          //S_开头的是没关联的，我们直接排除。
                    return;
                StringBuilder strSql = new StringBuilder();
                String ptid = ctid;
                // The test looks for "C1" anywhere, but only the exact text "C1_" is removed, and
                // every occurrence of it is removed. For example, "C1_123" gives ptid "123". A
                // ctid with "C1" but no "C1_" keeps ptid equal to ctid.
                if (ctid.IndexOf("C1") != -1)
                    ptid = ctid.Replace("C1_", "");
                // The insert…select adds one row per matching ce_erptradecell row, each with the
                // original ctid and the database server's getdate(); when no row has that ptid,
                // nothing is inserted. Quotes are doubled in both values so they stay inside their
                // string literals.
                strSql.AppendFormat("insert into S_BuChaJia(ctid,addtime) select '{0}',getdate() from ce_erptradecell where ptid='{1}'; ", ctid.Replace("'", "''"), ptid.Replace("'", "''"));

                ExecuteNonQuery(strSql.ToString());
            }
            catch (Exception ex)
            {
                // Any exception, including a failed insert, is logged with its message and then
                // swallowed, so the caller gets no sign that nothing was written.
                XLog.SaveLog(0, "CeErpTradeCell,UpdateRelationOrder,insert" + ex.Message);
            }
        }
	}
}
