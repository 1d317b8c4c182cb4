/*
 * Maps per-order sample records in CE_ErpTradeSample, holding dates, the sampling user and several
 * money amounts that all start at 0. GetBytid finds a record by its ctid through a property-based
 * criterion, and Del removes one row by id with raw SQL.
 */
using System;
using System.Text;

using Castle.ActiveRecord;
using NHibernate.Criterion;

namespace IxteNix
{
     [ActiveRecord("CE_ErpTradeSample")]
    public class CeErpTradeSample : ComBase<CeErpTradeSample>
     {
         #region Property

         [PrimaryKey(PrimaryKeyType.Native)]
         public int ID { get; set; }

         private string _ctid = "";
         [Property]
         public string ctid
         {
             get { return _ctid; }
             set { _ctid = value; }
         }

         [Property]
         public System.DateTime? ReceiveDate { get; set; }


         /// <summary>
         /// Each amount defaults to 0, so a record created without fees stores zeros rather than
         /// NULL.
         /// </summary>
         private double _advanceFee = 0;
         [Property]
         public double AdvanceFee
         {
             get { return _advanceFee; }
             set { _advanceFee = value; }
         }

         private double _refund = 0;
         [Property]
         public double Refund
         {
             get { return _refund; }
             set { _refund = value; }
         }

         private double _commission = 0;
         [Property]
         public double Commission
         {
             get { return _commission; }
             set { _commission = value; }
         }

         private double _serviceFee = 0;
         [Property]
         public double ServiceFee
         {
             get { return _serviceFee; }
             set { _serviceFee = value; }
         }

         private double _logisticsFee = 0;
         [Property]
         public double LogisticsFee
         {
             get { return _logisticsFee; }
             set { _logisticsFee = value; }
         }

         [Property]
         public System.DateTime? SampleDate { get; set; }

         private int _sampleUserId = 0;
         [Property]
         public int SampleUserId
         {
             get { return _sampleUserId; }
             set { _sampleUserId = value; }
         }
         #endregion

         #region Mothad
         public static void Del(object id)
         {
             StringBuilder sb = new StringBuilder();
             // The id is converted to text and quoted with single quotes doubled, so the
             // comparison with the id column uses a string literal.
             sb.Append("delete from CE_ErpTradeSample where id='" + Convert.ToString(id).Replace("'", "''") + "'");

             CeErpTradeSample.ExecuteNonQuery(sb.ToString());
         }

         public static CeErpTradeSample GetBytid(string tid)
         {
             // Restrictions.Eq names the mapped property ctid rather than a column. Unlike the
             // finders built on Expression.Sql, it passes the argument on as given, without
             // turning null into an empty string.
             return (CeErpTradeSample)CeErpTradeSample.FindFirst(Restrictions.Eq("ctid", tid));           
         }
        #endregion
     }
}
