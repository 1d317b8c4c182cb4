/*
 * Maps CE_ErpPlaceRegister rows to an ActiveRecord entity with a database-generated key, several
 * nullable timestamps, integer counters and IDs, and string fields. The class itself holds no
 * query logic. Its only method is a static Del that removes one row by ID with raw SQL.
 */
using NHibernate.Criterion;
using SQLData;
using System;
using System.Text;

namespace IxteNix
{

	[Castle.ActiveRecord.ActiveRecordAttribute(@"CE_ErpPlaceRegister")]
    public partial class CeErpPlaceRegister : ComBase<CeErpPlaceRegister>
    {


		[Castle.ActiveRecord.PrimaryKeyAttribute(Castle.ActiveRecord.PrimaryKeyType.Native)]
		public int ID
		{
			get;
			set;
		}

		/// <summary>
		/// PlactTime, DeliveryTime, CreateTime and PreOutTime are nullable, so an unset time is
		/// stored as NULL instead of DateTime.MinValue.
		/// </summary>
		[Castle.ActiveRecord.PropertyAttribute()]
		public DateTime? PlactTime
		{ get; set; }

		[Castle.ActiveRecord.PropertyAttribute()]
		public DateTime? DeliveryTime
		{ get; set; }

        /// <summary>
        /// The counts are non-nullable ints, so unset values save as 0.
        /// </summary>
        private int _deliveryCount;
		[Castle.ActiveRecord.PropertyAttribute()]
		public int DeliveryCount
		{
			get { return _deliveryCount; }
			set { _deliveryCount = value; }
		}

        private int _receiveCount;
		[Castle.ActiveRecord.PropertyAttribute()]
		public int ReceiveCount
		{
			get { return _receiveCount; }
			set { _receiveCount = value; }
		}

        /// <summary>
        /// As with the other string columns here, the "" initializer means a new row writes empty
        /// text rather than NULL unless the property is set.
        /// </summary>
        private string _outSid = "";
		[Castle.ActiveRecord.PropertyAttribute()]
		public string OutSid
		{
			get { return _outSid; }
			set { _outSid = value; }
		}

        private string _fileName = "";
		[Castle.ActiveRecord.PropertyAttribute()]
		public string FileName
		{
			get { return _fileName; }
			set { _fileName = value; }
		}

        private string _memo = "";
		[Castle.ActiveRecord.PropertyAttribute()]
		public string Memo
		{
			get { return _memo; }
			set { _memo = value; }
		}

        private string _img = "";
		[Castle.ActiveRecord.PropertyAttribute()]
		public string Img
		{
			get { return _img; }
			set { _img = value; }
		}

        private int _addUserId;
		[Castle.ActiveRecord.PropertyAttribute()]
		public int AddUserId
		{
			get { return _addUserId; }
			set { _addUserId = value; }
		}

		[Castle.ActiveRecord.PropertyAttribute()]
		public DateTime? CreateTime
		{ get; set; }

		[Castle.ActiveRecord.PropertyAttribute()]
		public DateTime? PreOutTime
		{ get; set; }

        /// <summary>
        /// Supplier is stored as an integer, not as text, and defaults to 0.
        /// </summary>
        private int _supplier;
		[Castle.ActiveRecord.PropertyAttribute()]
		public int Supplier
		{
			get { return _supplier; }
			set { _supplier = value; }
		}

        private string _did = "";
		[Castle.ActiveRecord.PropertyAttribute()]
		public string Did
		{
			get { return _did; }
			set { _did = value; }
		}

        private int _outLate;
		[Castle.ActiveRecord.PropertyAttribute()]
		public int OutLate
		{
			get { return _outLate; }
			set { _outLate = value; }
		}

        private int _surplus;
		[Castle.ActiveRecord.PropertyAttribute()]
		public int Surplus
		{
			get { return _surplus; }
			set { _surplus = value; }
		}

        private string _tid = "";
		[Castle.ActiveRecord.PropertyAttribute()]
		public string tid
		{
			get { return _tid; }
			set { _tid = value; }
		}

        private string _splitTag = "";
		[Castle.ActiveRecord.PropertyAttribute()]
		public string splitTag
		{
			get { return _splitTag; }
			set { _splitTag = value; }
		}

        private string _curState = "";
		[Castle.ActiveRecord.PropertyAttribute()]
		public string CurState
		{
			get { return _curState; }
			set { _curState = value; }
		}


        #region
        public static void Del(Object id)
        {
          
            StringBuilder strSql = new StringBuilder();
            // Convert.ToInt32 runs first, so a value like "12a" throws FormatException and no
            // delete is sent. A value of "12" deletes the row with ID 12, and null becomes 0.
            strSql.AppendFormat(@"delete from CE_ErpPlaceRegister where id=" + Convert.ToInt32(id));
            ExecuteNonQuery(strSql.ToString());
        }
        #endregion

    }

}
