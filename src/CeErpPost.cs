/*
 * Maps one CE_ErpPost row to an ActiveRecord entity and adds a static delete that can be limited
 * to one organization. Loading and saving go through the mapping inherited via ComBase<CeErpPost>.
 * Del instead builds raw SQL and hands it to the inherited ExecuteNonQuery, without using any
 * loaded instance.
 */
using Castle.ActiveRecord;
using System;
using System.Linq;
using NHibernate.Criterion;
using System.Web;
using System.Security.Cryptography;

namespace IxteNix
{
    /// <summary>
    /// CeErpPost 的摘要说明
    /// </summary>
    [ActiveRecord("CE_ErpPost")]
    public class CeErpPost : ComBase<CeErpPost>
    {

        #region 构造函数
        public CeErpPost()
        {
        }

        #region 字段属性
        private int _orgID;
        private int _sort;
        private int _defaultPageModuleID;
        private int _indexPageReport;
        private int _orderAmountLimit;
        private int _orderDesignLimit;
        private int _dayOrderLimit;

        private string _name = "";
        private string _code = "";
        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID { get; set; }

        [Property]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        [Property]
        public int OrgID
        {
            get { return _orgID; }
            set { _orgID = value; }
        }
        [Property]
        public int Sort
        {
            get { return _sort; }
            set { _sort = value; }
        }
        [Property]
        public int DefaultPageModuleID
        {
            get { return _defaultPageModuleID; }
            set { _defaultPageModuleID = value; }
        }
        [Property]
        public int IndexPageReport
        {
            get { return _indexPageReport; }
            set { _indexPageReport = value; }
        }
        [Property]
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }
        [Property]
        public int OrderAmountLimit
        {
            get { return _orderAmountLimit; }
            set { _orderAmountLimit = value; }
        }
        [Property]
        public int OrderDesignLimit
        {
            get { return _orderDesignLimit; }
            set { _orderDesignLimit = value; }
        }
        [Property]
        public int DayOrderLimit
        {
            get { return _dayOrderLimit; }
            set { _dayOrderLimit = value; }
        }

        #endregion


        #region 函数块
        /// <summary>
        /// Deletes by id and returns whatever ExecuteNonQuery gives back. When oId is positive, the
        /// row must also carry that OrgID; otherwise the id alone decides.
        /// </summary>
        public static int Del(object id,int oId)
        {
            // Single quotes are doubled so the id stays inside the quoted SQL literal; for
            // example, 1'2 becomes 1''2.
            string sId = Convert.ToString(id).Replace("'", "''");
            if (oId > 0)
            {
                // oId is an int, so its text needs no quoting. With id 7 and oId 3 this runs
                // delete from ce_erppost where id='7' and OrgID=3.
                return ExecuteNonQuery("delete from ce_erppost where id='" + sId + "' and OrgID="+oId.ToString());
            }
            else
            {
                // Reached for an oId of 0 or below, so the row is removed whatever organization it
                // belongs to.
                return ExecuteNonQuery("delete from ce_erppost where id='" + sId + "'");
            }

        }

        #endregion 函数块
        #endregion
    }
}
