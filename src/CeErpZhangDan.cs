/*
 * Maps table CE_ErpZhangDan, a statement row for a trade tid. It holds quantity, price, total,
 * batch, logistics data, weight, source file, province, supplier, anomaly text, shop, state, and
 * import, accounting and finish dates. Del deletes by parsed numeric id through raw SQL, GetById
 * and GetBytid read one row through FindFirst, and Clone gives a field-by-field copy.
 */
using System;
using System.Text;
using NHibernate.Criterion;
using Castle.ActiveRecord;

namespace IxteNix
{
	/// <summary>
	/// ORM映射实体类[CE_ErpZhangDan]的实体类
	/// 对账单
	/// </summary>
	[ActiveRecord("CE_ErpZhangDan")]
	public class CeErpZhangDan : ComBase<CeErpZhangDan>, ICloneable
	{
		#region Model
		private string _tid = "";
		private int _num;
		private double _price;
		/// <summary>
		/// total is stored as given; nothing here derives it from num and price.
		/// </summary>
		private double _total;
		private string _batchNo = "";
		private string _logistics = "";
		private string _logisticsNo = "";
		private double _logisticsAmount;
		private double _weight;
		private string _fileName = "";
		private string _province = "";
		private string _supplierName = "";
		private string _unusual = "";
		private string _explain = "";
		private int _shopId;
		private int _state;

		[PrimaryKey(PrimaryKeyType.Native)]
		public int ID { get; set; }

		[Property]
		public string tid
		{
			set { _tid = value; }
			get { return _tid; }
		}
		[Property]
		public int num
		{
			set { _num = value; }
			get { return _num; }
		}
		[Property]
		public double price
		{
			set { _price = value; }
			get { return _price; }
		}
		[Property]
		public double total
		{
			set { _total = value; }
			get { return _total; }
		}
		[Property]
		public string batchNo
		{
			set { _batchNo = value; }
			get { return _batchNo; }
		}
		[Property]
		public string logistics
		{
			set { _logistics = value; }
			get { return _logistics; }
		}
		[Property]
		public string logisticsNo
		{
			set { _logisticsNo = value; }
			get { return _logisticsNo; }
		}
		[Property]
		public double logisticsAmount
		{
			set { _logisticsAmount = value; }
			get { return _logisticsAmount; }
		}
		[Property]
		public double weight
		{
			set { _weight = value; }
			get { return _weight; }
		}
		[Property]
		public string fileName
		{
			set { _fileName = value; }
			get { return _fileName; }
		}
		[Property]
		public string province
		{
			set { _province = value; }
			get { return _province; }
		}
		[Property]
		public string supplierName
		{
			set { _supplierName = value; }
			get { return _supplierName; }
		}
		[Property]
		public string unusual
		{
			set { _unusual = value; }
			get { return _unusual; }
		}
		[Property]
		public string explain
		{
			set { _explain = value; }
			get { return _explain; }
		}
		/// <summary>
		/// The three dates are nullable, so a row can lack an import, accounting or finish time;
		/// importUserId has no backing field and starts at 0.
		/// </summary>
		[Property]
		public DateTime? importDate { get; set; }
		[Property]
		public DateTime? accountedDate { get; set; }
		[Property]
		public int importUserId { get; set; }
		[Property]
		public int shopId
		{
			set { _shopId = value; }
			get { return _shopId; }
		}
		[Property]
		public int state
		{
			set { _state = value; }
			get { return _state; }
		}
		[Property]
		public DateTime? finishDate { get; set; }
		#endregion
		#region 自定义附加方法

		/// <summary>
		/// 删除
		/// </summary>
		public static void Del(object id)
		{
			// A null, empty or non-numeric id returns before any SQL is built; only the parsed
			// long reaches the statement.
			long key;
			if (!long.TryParse(Convert.ToString(id), out key))
				return;
			StringBuilder strSql = new StringBuilder();

			strSql.AppendFormat(
				@"delete from CE_ErpZhangDan where id={0}", key);
			ExecuteNonQuery(strSql.ToString());
		}

		/// <summary>
		/// 获取Id
		/// </summary>
		public static CeErpZhangDan GetById(int id)
		{
			return FindFirst(
				Expression.Eq("ID", id)
				);
		}

        /// <summary>
        /// 根据tid获取
        /// </summary>
        public static CeErpZhangDan GetBytid(string tid)
        {
            // Nothing here makes tid unique, and FindFirst is given no order, so if several rows
            // share a tid, which one comes back is not fixed here.
            return FindFirst(
                Expression.Eq("tid", tid)
                );
        }

        /// <summary>复制对象</summary>
        public object Clone()
        {
            // MemberwiseClone copies every field, ID included, so the copy carries the same key as
            // the source until ID is changed. All fields are value types or strings, so later
            // edits to either object do not show in the other.
            return this.MemberwiseClone();
        }


		#endregion
	}
}
