/*
 * Maps CE_ErpTmcLog log rows to an ActiveRecord entity holding a nullable time, a type string and
 * a content string. A static Del removes one row by ID through raw SQL.
 */
using NHibernate.Criterion;
using SQLData;
using System;
using System.Text;

namespace IxteNix
{

	[Castle.ActiveRecord.ActiveRecordAttribute(@"CE_ErpTmcLog")]
    public partial class CeErpTmcLog : ComBase<CeErpTmcLog>
    {


		[Castle.ActiveRecord.PrimaryKeyAttribute(Castle.ActiveRecord.PrimaryKeyType.Native)]
		public int ID
		{
			get;
			set;
		}

		[Castle.ActiveRecord.PropertyAttribute()]
		public DateTime? tmctime
		{ get; set; }

        private string _tmctype = "";
		[Castle.ActiveRecord.PropertyAttribute()]
		public string tmctype
		{
			get { return _tmctype; }
			set { _tmctype = value; }
		}

        private string _tmccon = "";
		[Castle.ActiveRecord.PropertyAttribute()]
		public string tmccon
		{
			get { return _tmccon; }
			set { _tmccon = value; }
		}

        #region 


        public static void Del(Object id)
        {

            StringBuilder strSql = new StringBuilder();
            // A null id converts to 0 before the statement is built; non-numeric text throws
            // first.
            strSql.AppendFormat(@"delete from CE_ErpTmcLog where id=" + Convert.ToInt32(id));
            ExecuteNonQuery(strSql.ToString());
        }

        #endregion

    }
}
