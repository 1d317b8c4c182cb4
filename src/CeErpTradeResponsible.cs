/*
 * Keeps per-order responsibility entries in CE_ErpTradeResponsible, each tying an order id to a
 * user with a verify state, arbitration and flow flags, a back count and a refund fee. VerifyState
 * -1 marks a row as removed: Del sets it, and DelByTid and DelById only touch rows above -1, so
 * those two methods leave a row alone once it reaches -1. Other raw updates set BackNum or
 * VerifyTime for all rows of an order, and the finders return the first row matching parameterized
 * criteria.
 */
using System;
using System.Text;

using Castle.ActiveRecord;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Type;

namespace IxteNix
{
    [ActiveRecord("CE_ErpTradeResponsible")]
    public class CeErpTradeResponsible : ComBase<CeErpTradeResponsible>
    {
        #region Property

         [PrimaryKey(PrimaryKeyType.Native)]
         public int ID { get; set; }

         private string _tid = "";
         [Property]
         public string tid
         {
             get { return _tid; }
             set { _tid = value; }
         }

         private int _userId = 0;
         [Property]
         public int UserId
         {
             get { return _userId; }
             set { _userId = value; }
         }

         private int _verifyState = 0;
         [Property]
         public int VerifyState
         {
             get { return _verifyState; }
             set { _verifyState = value; }
         }

         [Property]
         public System.DateTime? VerifyTime { get; set; }

         [Property]
         public System.DateTime? createdTime { get; set; }

         private int _isArbitrate = 0;
         [Property]
         public int IsArbitrate
         {
             get { return _isArbitrate; }
             set { _isArbitrate = value; }
         }

         private int _isSup = 0;
         [Property]
         public int IsSup
         {
             get { return _isSup; }
             set { _isSup = value; }
         }
         private int _isFlow = 0;
         [Property]
         public int IsFlow
         {
             get { return _isFlow; }
             set { _isFlow = value; }
         }

         private string _arbitradeMemo = "";
         [Property]
         public string ArbitradeMemo
         {
             get { return _arbitradeMemo; }
             set { _arbitradeMemo = value; }
         }

         private int _backNum = 0;
         [Property]
         public int BackNum
         {
             get { return _backNum; }
             set { _backNum = value; }
         }

         private double _refundFee = 0;
         [Property]
         public double RefundFee
         {
             get { return _refundFee; }
             set { _refundFee = value; }
         }

        #endregion

        #region Mothad
        /// <summary>
        /// Soft delete: the row is kept and only VerifyState becomes -1, which the state updates
        /// below then skip.
        /// </summary>
        public static void Del(object id)
         {
             StringBuilder sb = new StringBuilder();
             sb.Append("update CE_ErpTradeResponsible set VerifyState = -1 where id='" + Convert.ToString(id).Replace("'", "''") + "'");

             CeErpTradeResponsible.ExecuteNonQuery(sb.ToString());
         }

        /// <summary>
        /// 根据订单编号更新
        /// </summary>
         public static void DelByTid(object id, int state)
         {
             StringBuilder sb = new StringBuilder();
             // Sets the new state and stamps VerifyTime with the database server's clock for every
             // live row of the order. For example, state 2 on tid 'A1' changes all A1 rows whose
             // VerifyState is 0 or higher, while passing -1 soft-deletes them all.
             sb.Append("update CE_ErpTradeResponsible set VerifyState = " + state + ", VerifyTime=GETDATE() where tid='" + Convert.ToString(id).Replace("'", "''") + "' and VerifyState > -1");

             CeErpTradeResponsible.ExecuteNonQuery(sb.ToString());
         }

         public static void DelById(object id, int state)
         {
             StringBuilder sb = new StringBuilder();
             // Same update as DelByTid, but for a single row chosen by ID.
             sb.Append("update CE_ErpTradeResponsible set VerifyState = " + state + ", VerifyTime=GETDATE() where ID='" + Convert.ToString(id).Replace("'", "''") + "' and VerifyState > -1");

             CeErpTradeResponsible.ExecuteNonQuery(sb.ToString());
         }

         public static void NumByTid(int backNum,object tid)
         {                

             StringBuilder sb = new StringBuilder();
             // Writes backNum into every row of the order, including rows already marked -1.
             sb.AppendFormat(string.Format("update CE_ErpTradeResponsible set BackNum={0} where tid='{1}'",backNum, Convert.ToString(tid).Replace("'", "''")));

             CeErpTradeResponsible.ExecuteNonQuery(sb.ToString());
         }


         public static void dateByTid(string tid)
         {

             StringBuilder sb = new StringBuilder();
             // Refreshes VerifyTime for all rows of the order without changing VerifyState, again
             // regardless of the -1 mark.
             sb.AppendFormat(string.Format("update CE_ErpTradeResponsible set VerifyTime=GETDATE() where tid='{0}'", (tid ?? "").Replace("'", "''")));

             CeErpTradeResponsible.ExecuteNonQuery(sb.ToString());
         }

        //获取当前用户
         public static CeErpTradeResponsible GetByUserId(string ctid, int userId,int isSup,int isFlow)
         {
             // Four positional parameters: the values and their types must keep the order tid,
             // UserId, IsSup, IsFlow to line up with the placeholders.
             return (CeErpTradeResponsible)CeErpTradeResponsible.FindFirst(Expression.Sql("tid=? and UserId=? and IsSup=? and IsFlow = ?", new object[] { ctid ?? "", userId, isSup, isFlow }, new IType[] { NHibernateUtil.String, NHibernateUtil.Int32, NHibernateUtil.Int32, NHibernateUtil.Int32 }));
         }

        /// <summary>
        /// 根据ctid获取
        /// </summary>
         public static CeErpTradeResponsible GetByCtid(string ctid)
         {
             return (CeErpTradeResponsible)CeErpTradeResponsible.FindFirst(Expression.Sql("tid=?", ctid ?? "", NHibernateUtil.String));
         }

         public static CeErpTradeResponsible GetById(string id)
         {
             // The id arrives as text and is bound as a string parameter against the ID column; a
             // null id becomes an empty string.
             return (CeErpTradeResponsible)CeErpTradeResponsible.FindFirst(Expression.Sql("ID=?", id ?? "", NHibernateUtil.String));
         }

        #endregion
    }
}
