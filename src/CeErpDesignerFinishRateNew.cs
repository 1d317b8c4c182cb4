/*
 * Maps Ce_ErpDesignerFinishRateNew rows. Each row carries a did, name and orgid, a set of counters
 * and rates, and the Createtime and ctime timestamps. Rows are read and written through the mapped
 * properties, and Del removes every row sharing one ctime value in a single statement. Amount,
 * onRefund and onFinalizationRate are kept as text while the other figures are integers, so
 * arithmetic on those three needs parsing first.
 */
using System;
using System.Linq;
using System.Text;
using Castle.ActiveRecord;
using NHibernate.Criterion;

namespace IxteNix
{
	#region CeErpDesignerFinishRateNew
	/// <summary>
	/// Ce_ErpDesignerFinishRateNew  
	/// </summary>
    [ActiveRecord("Ce_ErpDesignerFinishRateNew")]
    public class CeErpDesignerFinishRateNew:ComBase<CeErpDesignerFinishRateNew>
    {
        #region 属性
        /// <summary>
        /// ID
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID { get; set; }
        
        private int _did;
		/// <summary>
		/// did 
		/// </summary>
		[Property]
        public int did
		{
			get { return _did; }
			set { _did=value; }
		}
		
        /// <summary>
        /// Held as text, not a number, and empty rather than null on a new object.
        /// </summary>
        private string _amount="";
		/// <summary>
		/// Amount 
		/// </summary>
		[Property]
        public string Amount
		{
			get { return _amount; }
			set { _amount=value; }
		}
		
        private int _allOrder;
		/// <summary>
		/// AllOrder 
		/// </summary>
		[Property]
        public int AllOrder
		{
			get { return _allOrder; }
			set { _allOrder=value; }
		}
		
        private int _orgid;
		/// <summary>
		/// orgid 
		/// </summary>
		[Property]
        public int orgid
		{
			get { return _orgid; }
			set { _orgid=value; }
		}
		
        private string _name="";
		/// <summary>
		/// name 
		/// </summary>
		[Property]
        public string name
		{
			get { return _name; }
			set { _name=value; }
		}
		
        /// <summary>
        /// Both finalization rates are whole numbers, so a fractional value cannot be stored
        /// without scaling or rounding it first.
        /// </summary>
        private int _FinalizationRate;
		/// <summary>
		/// FinalizationRate 
		/// </summary>
		[Property]
        public int FinalizationRate
		{
			get { return _FinalizationRate; }
			set { _FinalizationRate=value; }
		}
		
        private int _FinalizationRate2;
		/// <summary>
		/// FinalizationRate2 
		/// </summary>
		[Property]
        public int FinalizationRate2
		{
			get { return _FinalizationRate2; }
			set { _FinalizationRate2=value; }
		}
		
        /// <summary>
        /// The afterSaleSum, resolutionSum, splitSum, refund and csplitum counters are plain
        /// integers that start at zero on a new object.
        /// </summary>
        private int _afterSaleSum;
		/// <summary>
		/// afterSaleSum 
		/// </summary>
		[Property]
        public int afterSaleSum
		{
			get { return _afterSaleSum; }
			set { _afterSaleSum=value; }
		}
		
        private int _resolutionSum;
		/// <summary>
		/// resolutionSum 
		/// </summary>
		[Property]
        public int resolutionSum
		{
			get { return _resolutionSum; }
			set { _resolutionSum=value; }
		}
		
        private int _splitSum;
		/// <summary>
		/// splitSum 
		/// </summary>
		[Property]
        public int splitSum
		{
			get { return _splitSum; }
			set { _splitSum=value; }
		}
		
        private int _refund;
		/// <summary>
		/// refund 
		/// </summary>
		[Property]
        public int refund
		{
			get { return _refund; }
			set { _refund=value; }
		}
		
        /// <summary>
        /// Stored as text, empty by default, unlike the integer refund beside it.
        /// </summary>
        private string _onRefund="";
		/// <summary>
		/// onRefund 
		/// </summary>
		[Property]
        public string onRefund
		{
			get { return _onRefund; }
			set { _onRefund=value; }
		}
		
        private int _csplitum;
		/// <summary>
		/// csplitum 
		/// </summary>
		[Property]
        public int csplitum
		{
			get { return _csplitum; }
			set { _csplitum=value; }
		}
		
		/// <summary>
		/// Createtime 
		/// </summary>
		[Property]
        public DateTime? Createtime{get;set;}
		
		/// <summary>
		/// ctime 
		/// </summary>
		[Property]
        public DateTime? ctime{get;set;}
		
        private int _designFinish;
        private string _onFinalizationRate="";
		/// <summary>
		/// onFinalizationRate 
		/// </summary>
		[Property]
        public string onFinalizationRate
		{
			get { return _onFinalizationRate; }
			set { _onFinalizationRate=value; }
		}
		
		#endregion
        #region  增、删、改
        /// <summary>
        /// Deletes every row whose ctime equals the given value turned into text. Convert.ToString
        /// formats a DateTime with the current culture and turns a null into empty text, so the
        /// database must be able to read that text as a date.
        /// </summary>
        public static void Del(Object id)
        {

            StringBuilder strSql = new StringBuilder();
            // Quotes in the text are doubled so the value stays one literal.
            strSql.Append("delete from Ce_ErpDesignerFinishRateNew where ctime = '" + Convert.ToString(id).Replace("'", "''") + "'");

            ExecuteNonQuery(strSql.ToString());
        }
        #endregion
    }
    #endregion
}
