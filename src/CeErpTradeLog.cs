/*
 * Records a history of order state changes in CE_ErpTradeLog. Each AddLog call inserts one row
 * with the order id, state, user and optional text, stamped with the local time. GetByTidAndStatus
 * checks whether a given state was ever logged for an order, and Del removes one row by id.
 */
using System;
using System.Text;

using Castle.ActiveRecord;
using NHibernate.Criterion;

namespace IxteNix
{
    [ActiveRecord("CE_ErpTradeLog")]
    public class CeErpTradeLog : ComBase<CeErpTradeLog>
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

         private int _orderState = 0;
         [Property]
         public int OrderState
         {
             get { return _orderState; }
             set { _orderState = value; }
         }

         private int _userId = 0;
         [Property]
         public int UserId
         {
             get { return _userId; }
             set { _userId = value; }
         }

         [Property]
         public System.DateTime? OperateTime { get; set; }

         private string _con = "";
         [Property]
         public string Con
         {
             get { return _con; }
             set { _con = value; }
         }

         private int _afterSaleState = 0;
         [Property]
         public int AfterSaleState
         {
             get { return _afterSaleState; }
             set { _afterSaleState = value; }
         }


        #endregion

        #region Mothad
        public static void Del(object id)
         {
             StringBuilder sb = new StringBuilder();
             // The id is turned into a string and quoted, with single quotes doubled, so it is
             // compared to the id column as a text literal.
             sb.Append("delete from CE_ErpTradeLog where id='" + Convert.ToString(id).Replace("'", "''") + "'");

             CeErpTradeLog.ExecuteNonQuery(sb.ToString());
         }

        //订单信息记录
        public static void AddLog(string tid,int ostate,int uid)
        {
            // Shorter overload that logs with empty content text.
            AddLog(tid, ostate, uid, "");
        }

         public static void AddLog(string tid, int ostate, int uid, string con)
         {
             // Any exception from building or inserting the row is caught and discarded, so the
             // caller gets no signal when no log row was written.
             try
             {
                 CeErpTradeLog tlog = new CeErpTradeLog();
                 tlog.tid = tid;
                 tlog.OrderState = ostate;
                 tlog.UserId = uid;
                 tlog.Con = con;
                 // OperateTime takes the application server's local time from DateTime.Now;
                 // AfterSaleState is never set here and stays 0.
                 tlog.OperateTime = System.DateTime.Now;
                 tlog.Create();

             }
             catch
             {

             }
         }

        public static int GetByTidAndStatus(string tid,int status)
         {
             string sql = "select top 1 * from CE_ErpTradeLog where tid = '"+(tid ?? "").Replace("'", "''")+"' and OrderState =" + status + " ;";
             // Because the query selects top 1, the row count is either 0 or 1, which makes the
             // result a yes/no test. For example, tid 'A1' with status 3 returns 1 once any log
             // row for A1 has OrderState 3.
             return CeErpTradeLog.DbConn.ExecuteDataset(sql).Tables[0].Rows.Count;
         }

        #endregion
    }
}
