/*
 * Maps table CE_ErpProductPrice, a price row per product type with a ws value, a material text and
 * modify and design prices. Del removes a row by numeric id through raw SQL. The two GetByPType
 * overloads look up one row by pType together with either an exact ws or a material substring, and
 * pass the query to FindOneAndCache.
 */
using System;
using System.Text;
using NHibernate;
using NHibernate.Criterion;
using Castle.ActiveRecord;

namespace IxteNix
{
	/// <summary>
	/// ORM映射实体类[CE_ErpProductPrice]的实体类
	/// </summary>
	[ActiveRecord("CE_ErpProductPrice")]
	public class CeErpProductPrice : ComBase<CeErpProductPrice> 
	{
		#region Model
		private int _pClass;
		private string _pClassText = "";
		private int _pType;
		private string _pTypeText = "";
		private double _ws;
		private string _pMaterial = "";
		private double _modifyPrice;
		private double _designPrice;

		[PrimaryKey(PrimaryKeyType.Native)]
		public int ID { get; set; }

		[Property]
		public int pClass
		{
			set { _pClass = value; }
			get { return _pClass; }
		}
		[Property]
		public string pClassText
		{
			set { _pClassText = value; }
			get { return _pClassText; }
		}
		[Property]
		public int pType
		{
			set { _pType = value; }
			get { return _pType; }
		}
		[Property]
		public string pTypeText
		{
			set { _pTypeText = value; }
			get { return _pTypeText; }
		}
		[Property]
		public double ws
		{
			set { _ws = value; }
			get { return _ws; }
		}
		[Property]
		public string pMaterial
		{
			set { _pMaterial = value; }
			get { return _pMaterial; }
		}
		[Property]
		public double modifyPrice
		{
			set { _modifyPrice = value; }
			get { return _modifyPrice; }
		}
		[Property]
		public double designPrice
		{
			set { _designPrice = value; }
			get { return _designPrice; }
		}
		#endregion
		#region 自定义附加方法

		/// <summary>
		/// 删除
		/// </summary>
		public static void Del(object id)
		{
			// Only the parsed long reaches the SQL, so a null, empty or non-numeric id returns
			// without running anything; for id "12" the statement is delete from
			// CE_ErpProductPrice where id=12.
			long key;
			if (!long.TryParse(Convert.ToString(id), out key))
				return;
			StringBuilder strSql = new StringBuilder();

			strSql.AppendFormat(
				@"delete from CE_ErpProductPrice where id={0}", key);
			ExecuteNonQuery(strSql.ToString());
		}

        internal static CeErpProductPrice GetByPType(int pid, double ws)
        {
            // ws is passed as a bound parameter. Matching a double with = needs the stored value
            // to be exactly equal.
            return FindOneAndCache(
                   Expression.Sql(String.Format(
                   "pType={0} and ws = ?", pid), ws, NHibernateUtil.Double)
                   );
        }

        internal static CeErpProductPrice GetByPType(int pid, string bz)
        {
            // bz is wrapped as %bz% and bound, so any pMaterial containing it matches; a null bz
            // concatenates to %%, which matches every non-null pMaterial for that pType. The int
            // pid is formatted into the SQL text.
            return FindOneAndCache(
                   Expression.Sql(String.Format(
                   "pType={0} and pMaterial like ?", pid), "%" + bz + "%", NHibernateUtil.String)
                   );
        }

		#endregion
	}
}
