/*
 * Maps the CE_ErpPersuade table to an ActiveRecord entity whose columns take the property names,
 * and adds a lookup by ctid and a delete by ID. GetByCtid uses an NHibernate equality criterion,
 * while Del sends hand-built SQL that does not go through an entity instance.
 */
using NHibernate.Criterion;
using SQLData;
using System;
using System.Text;

namespace IxteNix
{

	[Castle.ActiveRecord.ActiveRecordAttribute(@"CE_ErpPersuade")]
    public partial class CeErpPersuade : ComBase<CeErpPersuade>
    {


		[Castle.ActiveRecord.PrimaryKeyAttribute(Castle.ActiveRecord.PrimaryKeyType.Native)]
		public int ID
		{
			get;
			set;
		}

        /// <summary>
        /// String columns start as empty strings, so a new record saved without setting them writes
        /// "" rather than NULL; the DateTime? columns do stay NULL.
        /// </summary>
        private string _ctid = "";
		[Castle.ActiveRecord.PropertyAttribute()]
		public string ctid
		{
			get { return _ctid; }
			set { _ctid = value; }
		}

        private string _rtype = "";
		[Castle.ActiveRecord.PropertyAttribute()]
		public string rtype
		{
			get { return _rtype; }
			set { _rtype = value; }
		}

		[Castle.ActiveRecord.PropertyAttribute()]
		public DateTime? created
		{ get; set; }

        private string _con = "";
		[Castle.ActiveRecord.PropertyAttribute()]
		public string con
		{
			get { return _con; }
			set { _con = value; }
		}

        /// <summary>
        /// verifyuserid, applyuserid and pstate are plain ints, so an unset value is saved as 0
        /// rather than NULL.
        /// </summary>
        private int _verifyuserid;
		[Castle.ActiveRecord.PropertyAttribute()]
		public int verifyuserid
		{
			get { return _verifyuserid; }
			set { _verifyuserid = value; }
		}

        private int _applyuserid;
		[Castle.ActiveRecord.PropertyAttribute()]
		public int applyuserid
		{
			get { return _applyuserid; }
			set { _applyuserid = value; }
		}

        private int _pstate;
		[Castle.ActiveRecord.PropertyAttribute()]
		public int pstate
		{
			get { return _pstate; }
			set { _pstate = value; }
		}

		[Castle.ActiveRecord.PropertyAttribute()]
		public DateTime? verifytime
		{ get; set; }

        private string _backreason = "";
		[Castle.ActiveRecord.PropertyAttribute()]
		public string backreason
		{
			get { return _backreason; }
			set { _backreason = value; }
		}

        private string _img = "";
		[Castle.ActiveRecord.PropertyAttribute()]
		public string img
		{
			get { return _img; }
			set { _img = value; }
		}


        #region **********公开方法***********

        /// <summary>
        /// 获取指定ctid的CeErpPersuade对象
        /// </summary>
        /// <param name="ctid">ctid</param>
        /// <returns>CeErpPersuade对象实体</returns>
        public static CeErpPersuade GetByCtid(string ctid)
        {
            // The criterion names the mapped property ctid rather than a column.
            return FindFirst(Expression.Eq("ctid", ctid));
        }

        public static void Del(Object id)
        {
          
            StringBuilder strSql = new StringBuilder();
            // The id is concatenated in before AppendFormat runs. An integer has no braces, so the
            // format pass leaves the text unchanged, and a null id converts to 0.
            strSql.AppendFormat(@"delete from CE_ErpPersuade where id=" + Convert.ToInt32(id));
            ExecuteNonQuery(strSql.ToString());
        }

        #endregion
    }

}
