/*
 * Maps Ce_ErpTradeAfterSaleLog rows to an ActiveRecord entity with a database-generated key. Its
 * columns are integer IDs for the responsible and acting users, a tid string, content, a type
 * code, a nullable creation time, and after-sale back reason and image strings. The class only
 * declares the mapping and has no methods of its own.
 */
using NHibernate.Criterion;
using SQLData;
using System;

namespace IxteNix
{

	[Castle.ActiveRecord.ActiveRecordAttribute(@"Ce_ErpTradeAfterSaleLog")]
    public partial class CeErpTradeAfterSaleLog : ComBase<CeErpTradeAfterSaleLog>
    {


		[Castle.ActiveRecord.PrimaryKeyAttribute(Castle.ActiveRecord.PrimaryKeyType.Native)]
		public int ID
		{
			get;
			set;
		}

        /// <summary>
        /// ResponsibleId, UserId and Type are non-nullable ints, so they save as 0 when not set.
        /// </summary>
        private int _responsibleId;
		[Castle.ActiveRecord.PropertyAttribute()]
		public int ResponsibleId
		{
			get { return _responsibleId; }
			set { _responsibleId = value; }
		}

        private string _tid = "";
		[Castle.ActiveRecord.PropertyAttribute()]
		public string tid
		{
			get { return _tid; }
			set { _tid = value; }
		}

        private string _con = "";
		[Castle.ActiveRecord.PropertyAttribute()]
		public string Con
		{
			get { return _con; }
			set { _con = value; }
		}

        private int _userId;
		[Castle.ActiveRecord.PropertyAttribute()]
		public int UserId
		{
			get { return _userId; }
			set { _userId = value; }
		}

		/// <summary>
		/// Nullable, so a log saved without a time stores NULL.
		/// </summary>
		[Castle.ActiveRecord.PropertyAttribute()]
		public DateTime? createdTime
		{ get; set; }

        private int _type;
		[Castle.ActiveRecord.PropertyAttribute()]
		public int Type
		{
			get { return _type; }
			set { _type = value; }
		}

        /// <summary>
        /// Like the other strings here, these default to "" so a new row writes empty text, not
        /// NULL.
        /// </summary>
        private string _afterSaleBackReason = "";
		[Castle.ActiveRecord.PropertyAttribute()]
		public string AfterSaleBackReason
		{
			get { return _afterSaleBackReason; }
			set { _afterSaleBackReason = value; }
		}

        private string _afterSaleBackImg = "";
		[Castle.ActiveRecord.PropertyAttribute()]
		public string AfterSaleBackImg
		{
			get { return _afterSaleBackImg; }
			set { _afterSaleBackImg = value; }
		}

  
    }
}
