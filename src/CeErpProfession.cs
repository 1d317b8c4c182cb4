/*
 * Maps CE_ErpProfession rows, each with a parent ID in PID, a name and an add time, and deletes a
 * single row by ID through raw SQL.
 */
using NHibernate.Criterion;
using SQLData;
using System;
using System.Text;

namespace IxteNix
{

	[Castle.ActiveRecord.ActiveRecordAttribute(@"CE_ErpProfession")]
    public partial class CeErpProfession : ComBase<CeErpProfession>
    {


		[Castle.ActiveRecord.PrimaryKeyAttribute(Castle.ActiveRecord.PrimaryKeyType.Native)]
		public int ID
		{
			get;
			set;
		}

        /// <summary>
        /// PID is a plain int, so an unset parent saves as 0.
        /// </summary>
        private int _pID;
		[Castle.ActiveRecord.PropertyAttribute()]
		public int PID
		{
			get { return _pID; }
			set { _pID = value; }
		}

        private string _name = "";
		[Castle.ActiveRecord.PropertyAttribute()]
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		[Castle.ActiveRecord.PropertyAttribute()]
		public DateTime? AddTime
		{ get; set; }

  

        #region 

        public static void Del(Object id)
        {
          
            StringBuilder strSql = new StringBuilder();
            // Non-numeric input throws before the delete is sent.
            strSql.AppendFormat(@"delete from CE_ErpProfession where id=" + Convert.ToInt32(id));
            ExecuteNonQuery(strSql.ToString());
        }

        #endregion


    }
}
