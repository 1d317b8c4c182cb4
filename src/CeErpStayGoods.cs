/*
 * Maps CE_ErpStayGoods, whose key is stay_id rather than ID, to an ActiveRecord entity. It
 * provides lookups by t_id and by stay_id, plus a raw-SQL delete by stay_id. Both lookups use
 * NHibernate equality criteria on mapped property names. Those names are also the column names,
 * because no attribute gives a column name.
 */
using NHibernate.Criterion;
using SQLData;
using System;
using System.Text;

namespace IxteNix
{

	[Castle.ActiveRecord.ActiveRecordAttribute(@"CE_ErpStayGoods")]
    public partial class CeErpStayGoods : ComBase<CeErpStayGoods>
    {


		/// <summary>
		/// Because the key property is stay_id, Del and GetStayId both filter on stay_id, not on an
		/// ID column.
		/// </summary>
		[Castle.ActiveRecord.PrimaryKeyAttribute(Castle.ActiveRecord.PrimaryKeyType.Native)]
		public int stay_id
		{
			get;
			set;
		}

        private string _t_id = "";
		[Castle.ActiveRecord.PropertyAttribute()]
		public string t_id
		{
			get { return _t_id; }
			set { _t_id = value; }
		}

        private string _status = "";
		[Castle.ActiveRecord.PropertyAttribute()]
		public string status
		{
			get { return _status; }
			set { _status = value; }
		}

        private string _stay_type = "";
		[Castle.ActiveRecord.PropertyAttribute()]
		public string stay_type
		{
			get { return _stay_type; }
			set { _stay_type = value; }
		}

        private string _shop_name = "";
		[Castle.ActiveRecord.PropertyAttribute()]
		public string shop_name
		{
			get { return _shop_name; }
			set { _shop_name = value; }
		}

        private string _wangwang = "";
		[Castle.ActiveRecord.PropertyAttribute()]
		public string wangwang
		{
			get { return _wangwang; }
			set { _wangwang = value; }
		}

		/// <summary>
		/// The mapped column name follows the property name, so renaming creata_time changes the
		/// column it reads and writes.
		/// </summary>
		[Castle.ActiveRecord.PropertyAttribute()]
		public DateTime? creata_time
		{ get; set; }

        private string _create_u_name = "";
		[Castle.ActiveRecord.PropertyAttribute()]
		public string create_u_name
		{
			get { return _create_u_name; }
			set { _create_u_name = value; }
		}

        /// <summary>
        /// audit_type, create_u_id, audit_u_id and product_id are ints that save as 0 when unset.
        /// </summary>
        private int _audit_type;
		[Castle.ActiveRecord.PropertyAttribute()]
		public int audit_type
		{
			get { return _audit_type; }
			set { _audit_type = value; }
		}

        private int _create_u_id;
		[Castle.ActiveRecord.PropertyAttribute()]
		public int create_u_id
		{
			get { return _create_u_id; }
			set { _create_u_id = value; }
		}

        private int _audit_u_id;
		[Castle.ActiveRecord.PropertyAttribute()]
		public int audit_u_id
		{
			get { return _audit_u_id; }
			set { _audit_u_id = value; }
		}

        private string _audit_u_name = "";
		[Castle.ActiveRecord.PropertyAttribute()]
		public string audit_u_name
		{
			get { return _audit_u_name; }
			set { _audit_u_name = value; }
		}

		[Castle.ActiveRecord.PropertyAttribute()]
		public DateTime? audit_time
		{ get; set; }

        private string _audit_text = "";
		[Castle.ActiveRecord.PropertyAttribute()]
		public string audit_text
		{
			get { return _audit_text; }
			set { _audit_text = value; }
		}

        private int _product_id;
		[Castle.ActiveRecord.PropertyAttribute()]
		public int product_id
		{
			get { return _product_id; }
			set { _product_id = value; }
		}

        #region
        public static CeErpStayGoods GetByTid(string t_id)
        {
            // The criterion uses the property name t_id, which is a string, so the caller's value
            // is compared as text.
            return FindFirst(Expression.Eq("t_id", t_id));
        }

        public static void Del(Object id)
        {

            StringBuilder strSql = new StringBuilder();
            // Non-integer input throws before execution.
            strSql.AppendFormat(@"delete from CE_ErpStayGoods where stay_id=" + Convert.ToInt32(id));
            ExecuteNonQuery(strSql.ToString());
        }

        public static CeErpStayGoods GetStayId(int eid)
        {
            // Filters on the key through a criterion query rather than a primary-key load.
            return FindFirst(Expression.Eq("stay_id", eid));
        }
        #endregion
      
    }
}
