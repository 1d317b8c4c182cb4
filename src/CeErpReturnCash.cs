/*
 * Maps one CE_ErpReturnCash row to an ActiveRecord entity based on ComBase<CeErpReturnCash>. The
 * row is keyed by a database-generated ID but can also be looked up by its tid string. GetByTid
 * uses an NHibernate criterion and returns a mapped entity. Del removes a row by ID with raw SQL
 * through the inherited ExecuteNonQuery.
 */
using Castle.ActiveRecord;
using System;
using System.Linq;
using System.Text;
using NHibernate.Criterion;
using System.Web;
namespace IxteNix
{
    /// <summary>
    /// CeErpReturnCash 的摘要说明
    /// </summary>
    [ActiveRecord("CE_ErpReturnCash")]
    public class CeErpReturnCash : ComBase<CeErpReturnCash>
    {

        #region 构造函数
        public CeErpReturnCash()
        {
        }
        #region 字段属性
        /// <summary>
        /// String fields start as empty strings and the three amounts at 0, so a new record has no
        /// null text or amounts before they are assigned.
        /// </summary>
        private string _tid = "";
        private string _rtype = "";
        private double _price;
        private string _buyer_nick = "";
        private double _payment;
        private double _returnprice;
        private string _con = "";
        /// <summary>
        /// The two user id fields and cashstate are ints; nothing here enforces a range or a set of
        /// allowed values.
        /// </summary>
        private int _verifyuserid;
        private int _applyuserid;
        private int _cashstate;
        private string _seller_nick = "";
        private string _backreason = "";
        private string _img = "";
        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID { get; set; }

        [Property]
        public string tid
        {
            get { return _tid; }
            set { _tid = value; }
        }
        [Property]
        public string rtype
        {
            get { return _rtype; }
            set { _rtype = value; }
        }
        [Property]
        public double price
        {
            get { return _price; }
            set { _price = value; }
        }
        /// <summary>
        /// created and verifytime are nullable, so a row without a value maps to null instead of
        /// DateTime.MinValue.
        /// </summary>
        [Property]
        public DateTime? created { get; set; }
        [Property]
        public DateTime? verifytime { get; set; }

        [Property]
        public string buyer_nick
        {
            get { return _buyer_nick; }
            set { _buyer_nick = value; }
        }
        [Property]
        public double payment
        {
            get { return _payment; }
            set { _payment = value; }
        }
        [Property]
        public double returnprice
        {
            get { return _returnprice; }
            set { _returnprice = value; }
        }
        [Property]
        public string con
        {
            get { return _con; }
            set { _con = value; }
        }
        [Property]
        public int verifyuserid
        {
            get { return _verifyuserid; }
            set { _verifyuserid = value; }
        }
        [Property]
        public int applyuserid
        {
            get { return _applyuserid; }
            set { _applyuserid = value; }
        }
        [Property]
        public int cashstate
        {
            get { return _cashstate; }
            set { _cashstate = value; }
        }
        [Property]
        public string seller_nick
        {
            get { return _seller_nick; }
            set { _seller_nick = value; }
        }
        [Property]
        public string backreason
        {
            get { return _backreason; }
            set { _backreason = value; }
        }
        [Property]
        public string img
        {
            get { return _img; }
            set { _img = value; }
        }

        #endregion

        /// <summary>
        /// Single quotes in the id are doubled before it goes into the quoted literal; for example,
        /// 1'2 becomes 1''2. The affected row count is discarded.
        /// </summary>
        public static void Del(object id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from CE_ErpReturnCash where id='" + Convert.ToString(id).Replace("'", "''") + "'");
            ExecuteNonQuery(strSql.ToString());
        }

        /// <summary>
        /// Matches on tid, not on the key. If several rows share a tid, only one is returned, and
        /// no ordering here decides which.
        /// </summary>
        public static CeErpReturnCash GetByTid(string tid)
        {
            return FindFirst(Restrictions.Eq("tid", tid));
        }

        #endregion
    }
}
