/*
 * Maps refund records of CE_ErpTradeRefund, keyed by a refund_id that the caller assigns. Each
 * record carries order and line ids, buyer and seller names, fee amounts held as strings, status
 * texts, and internal handling fields such as the responsible user and RefundState. The static
 * finders look rows up through parameterized SQL criteria by refund id, by order id, or by both,
 * each returning the first match. Del removes rows by order id with a raw SQL statement.
 */
using System;
using System.Text;

using Castle.ActiveRecord;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Type;

namespace IxteNix
{
    [ActiveRecord("CE_ErpTradeRefund")]
    public class CeErpTradeRefund : ComBase<CeErpTradeRefund>
    {
        #region Property

        /// <summary>
        /// Assigned means the database does not generate this key. refund_id must be set before
        /// Create, and two objects with the same value address the same row.
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Assigned)]
        public string refund_id { get; set; }

        private string _oid = "";
         [Property]
         public string oid
         {
             get { return _oid; }
             set { _oid = value; }
         }

         private string _tid = "";
         [Property]
         public string tid
         {
             get { return _tid; }
             set { _tid = value; }
         }

         /// <summary>
         /// total_fee, refund_fee and payment are stored as text, so any arithmetic on them needs
         /// the caller to parse them first.
         /// </summary>
         private string _total_fee = "";
         [Property]
         public string total_fee
         {
             get { return _total_fee; }
             set { _total_fee = value; }
         }

         private string _buyer_nick = "";
         [Property]
         public string buyer_nick
         {
             get { return _buyer_nick; }
             set { _buyer_nick = value; }
         }

         private string _seller_nick = "";
         [Property]
         public string seller_nick
         {
             get { return _seller_nick; }
             set { _seller_nick = value; }
         }

         [Property]
         public System.DateTime? created { get; set; }

         [Property]
         public System.DateTime? modified { get; set; }

         private string _order_status = "";
         [Property]
         public string order_status
         {
             get { return _order_status; }
             set { _order_status = value; }
         }

         private string _status = "";
         [Property]
         public string status
         {
             get { return _status; }
             set { _status = value; }
         }

         private string _good_status = "";
         [Property]
         public string good_status
         {
             get { return _good_status; }
             set { _good_status = value; }
         }

         private bool _has_good_return = false;
         [Property]
         public bool has_good_return
         {
             get { return _has_good_return; }
             set { _has_good_return = value; }
         }

         private string _refund_fee = "";
         [Property]
         public string refund_fee
         {
             get { return _refund_fee; }
             set { _refund_fee = value; }
         }

         private string _payment = "";
         [Property]
         public string payment
         {
             get { return _payment; }
             set { _payment = value; }
         }

         private string _reason = "";
         [Property]
         public string reason
         {
             get { return _reason; }
             set { _reason = value; }
         }

         private string _describe = "";
         [Property]
         public string describe
         {
             get { return _describe; }
             set { _describe = value; }
         }

         private string _refund_phase = "";
         [Property]
         public string refund_phase
         {
             get { return _refund_phase; }
             set { _refund_phase = value; }
         }

         private string _responsibleUserId = "";
         [Property]
         public string ResponsibleUserId
         {
             get { return _responsibleUserId; }
             set { _responsibleUserId = value; }
         }

         /// <summary>
         /// RefundState and IsPartRefund are plain integer codes that start at 0; nothing in this
         /// class reads or changes them.
         /// </summary>
         private int _refundState = 0;
         [Property]
         public int RefundState
         {
             get { return _refundState; }
             set { _refundState = value; }
         }

         private string _responsibleUserName = "";
         [Property]
         public string ResponsibleUserName
         {
             get { return _responsibleUserName; }
             set { _responsibleUserName = value; }
         }

         private string _memo = "";
         [Property]
         public string Memo
         {
             get { return _memo; }
             set { _memo = value; }
         }

         private int _isPartRefund = 0;
         [Property]
         public int IsPartRefund
         {
             get { return _isPartRefund; }
             set { _isPartRefund = value; }
         }

         private string _refundDesc = "";
         [Property]
         public string refundDesc
         {
             get { return _refundDesc; }
             set { _refundDesc = value; }
         }

         private string _buyer_id = "";
         [Property]
         public string buyer_id
         {
             get { return _buyer_id; }
             set { _buyer_id = value; }
         }


        #endregion

        #region Mothad
        /// <summary>
        /// Although the parameter is called id, the statement filters on the tid column, so it
        /// deletes every refund belonging to that order rather than one refund by refund_id. The
        /// value is quoted with single quotes doubled before it is placed in the SQL.
        /// </summary>
        public static void Del(object id)
         {
             StringBuilder sb = new StringBuilder();
             sb.Append("delete from CE_ErpTradeRefund where tid='"+Convert.ToString(id).Replace("'", "''")+"'");

             CeErpTradeRefund.ExecuteNonQuery(sb.ToString());
         }

        /// <summary>
        /// 获取售后单详细信息
        /// </summary>
        public static CeErpTradeRefund Get(string rid)
        {
            // Looks up by the primary key column through a bound string parameter; a null rid
            // becomes an empty string rather than matching NULL.
            return (CeErpTradeRefund)CeErpTradeRefund.FindFirst(Expression.Sql("refund_id=?", rid ?? "", NHibernateUtil.String));
        }

        /// <summary>
        /// 获取售后单详细信息
        /// </summary>
        public static CeErpTradeRefund GetByTid(string rid)
        {
            // Here the argument is matched against tid, the order id. When an order has several
            // refunds, only the first row FindFirst returns comes back.
            return (CeErpTradeRefund)CeErpTradeRefund.FindFirst(Expression.Sql("tid=?", rid ?? "", NHibernateUtil.String));
        }

        public static CeErpTradeRefund GetByTidAndReId(string rid,string refundid)
        {
            // The value and type arrays are positional and must stay in the same order as the ?
            // placeholders: the first pair binds tid, the second binds refund_id. For example,
            // GetByTidAndReId("T1", "R9") yields the condition tid='T1' and refund_id='R9', with
            // either null turned into an empty string.
            return (CeErpTradeRefund)CeErpTradeRefund.FindFirst(Expression.Sql("tid=? and refund_id = ?", new object[] { rid ?? "", refundid ?? "" }, new IType[] { NHibernateUtil.String, NHibernateUtil.String }));
        }

        #endregion
    }
}
