/*
 * Maps CE_ErpProcessList rows to an ActiveRecord entity with a title, content text, a creation
 * time, and creator and organization IDs. A static Del deletes one row by ID through hand-built
 * SQL.
 */
using NHibernate.Criterion;
using SQLData;
using System;
using System.Text;

namespace IxteNix
{

	[Castle.ActiveRecord.ActiveRecordAttribute(@"CE_ErpProcessList")]
    public partial class CeErpProcessList : ComBase<CeErpProcessList>
    {


		[Castle.ActiveRecord.PrimaryKeyAttribute(Castle.ActiveRecord.PrimaryKeyType.Native)]
		public int ID
		{
			get;
			set;
		}

        private string _title = "";
		[Castle.ActiveRecord.PropertyAttribute()]
		public string Title
		{
			get { return _title; }
			set { _title = value; }
		}

        private string _con = "";
		[Castle.ActiveRecord.PropertyAttribute()]
		public string Con
		{
			get { return _con; }
			set { _con = value; }
		}

		/// <summary>
		/// Nullable, so a record saved without a creation time stores NULL.
		/// </summary>
		[Castle.ActiveRecord.PropertyAttribute()]
		public DateTime? CreatedTime
		{ get; set; }

        private int _createUserId;
		[Castle.ActiveRecord.PropertyAttribute()]
		public int CreateUserId
		{
			get { return _createUserId; }
			set { _createUserId = value; }
		}

        private int _orgId;
		[Castle.ActiveRecord.PropertyAttribute()]
		public int OrgId
		{
			get { return _orgId; }
			set { _orgId = value; }
		}


        #region
        public static void Del(Object id)
        {
          
            StringBuilder strSql = new StringBuilder();
            // A null id converts to 0, so the statement then targets ID 0. Non-numeric text throws
            // before anything is sent.
            strSql.AppendFormat(@"delete from CE_ErpProcessList where id=" + Convert.ToInt32(id));
            ExecuteNonQuery(strSql.ToString());
        }
        #endregion

    }
}
