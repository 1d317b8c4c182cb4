/*
 * Maps one supplier row of table CE_ErpSupplier through Castle ActiveRecord. Each [Property]
 * member maps a column of the same name. String fields start as empty strings, and the int flags
 * BSort, IsAfterSale and IsClose start at 0 on an instance built in code. The static Del removes a
 * row directly by ID through the inherited ExecuteNonQuery, without loading the entity first.
 */
using Castle.ActiveRecord;
using NHibernate.Criterion;
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace IxteNix
{
	/// <summary>
	/// 供应商表[CE_ErpSupplier]
	/// </summary>
	[ActiveRecord("CE_ErpSupplier")]
	public class CeErpSupplier : ComBase<CeErpSupplier>
	{
        /// <summary>
        /// Native lets the database generate the ID on insert, so a new supplier keeps 0 here until
        /// it has been saved.
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID { get; set; }
        private string _comName = "";
        [Property]
        public string ComName
        {
            get { return _comName; }
            set { _comName = value; }
        }
        private string _leader = "";
        [Property]
        public string Leader
        {
            get { return _leader; }
            set { _leader = value; }
        }
        private string _sType = "";
        [Property]
        public string SType
        {
            get { return _sType; }
            set { _sType = value; }
        }
        private string _phone = "";
        [Property]
        public string Phone
        {
            get { return _phone; }
            set { _phone = value; }
        }
        private string _address = "";
        [Property]
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }
        private string _summary = "";
        [Property]
        public string Summary
        {
            get { return _summary; }
            set { _summary = value; }
        }
        [Property]
        public DateTime? AddTime { get; set; }
        /// <summary>
        /// The int flags take any int the caller assigns. Nothing here limits them to the values
        /// listed in their summaries.
        /// </summary>
        private int _bSort = 0;
        /// <summary>
        /// 0-未结算 1-已结算
        /// </summary>
        [Property]
        public int BSort
        {
            get { return _bSort; }
            set { _bSort = value; }
        }
        private int _isAfterSale = 0;
        /// <summary>
        /// 售后供应商
        /// </summary>
        [Property]
        public int IsAfterSale
        {
            get { return _isAfterSale; }
            set { _isAfterSale = value; }
        }
        private int _isClose = 0;
        /// <summary>
        /// 是否已禁用
        /// </summary>
        [Property]
        public int IsClose
        {
            get { return _isClose; }
            set { _isClose = value; }
        }
        private string _xianhuoMemo = "";
        /// <summary>
        /// 现货备注
        /// </summary>
        [Property]
        public string XianhuoMemo
        {
            get { return _xianhuoMemo; }
            set { _xianhuoMemo = value; }
        }
        /// <summary>
        /// The id is converted to an int with the invariant culture before it is formatted into the
        /// statement, so the SQL only ever holds an integer. "42" or 42 becomes where id=42, a
        /// non-numeric string throws FormatException before anything runs, and a null id converts
        /// to 0.
        /// </summary>
        public static void Del(object id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("delete from CE_ErpSupplier where id={0}", Convert.ToInt32(id, CultureInfo.InvariantCulture));
            CeErpSupplier.ExecuteNonQuery(strSql.ToString());
        }
    }
}
