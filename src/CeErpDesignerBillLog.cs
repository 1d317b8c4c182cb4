/*
 * Maps one row of CE_ErpDesignerBillLog through Castle ActiveRecord. Each row ties an order tid to
 * an orderState value, a text note, the entering user's id and name, and a creation time. Del
 * removes one row by its numeric id.
 */
using Castle.ActiveRecord;
using System;
using System.Text;

namespace IxteNix
{
    /// <summary>
    /// 186.设计 - 16.设计师订单处理情况
    /// </summary>
    [ActiveRecord("CE_ErpDesignerBillLog")]
    public class CeErpDesignerBillLog : ComBase<CeErpDesignerBillLog>
    {
        /// <summary>
        /// 主键
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Native)]
        virtual public int ID { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        [Property]
        virtual public string tid
        {
            get { return _tid; }
            set { _tid = value; }
        }
        private string _tid = "";
        /// <summary>
        /// 订单状态
        /// </summary>
        [Property]
        virtual public int orderState
        {
            get { return _orderState; }
            set { _orderState = value; }
        }
        private int _orderState = 0;
        /// <summary>
        /// 录入时间
        /// </summary>
        [Property]
        virtual public DateTime? create_time { get; set; }
        #region 说明 - 说明
        /// <summary>
        /// 说明 - 说明
        /// </summary>
        [Property]
        virtual public string cont
        {
            get { return _cont; }
            set { _cont = value; }
        }
        private string _cont = "";
        #endregion
        /// <summary>
        /// 录入人
        /// </summary>
        [Property]
        virtual public int uId
        {
            get { return _uId; }
            set { _uId = value; }
        }
        private int _uId = 0;
        #region 录入人 - 录入人
        /// <summary>
        /// 录入人 - 录入人
        /// </summary>
        [Property]
        virtual public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        private string _userName = "";
        #endregion

        #region 删除CeErpDesignerBillLog对象
        /// <summary>
        /// 删除CeErpDesignerBillLog对象
        /// </summary>
        public static void Del(object id)
        {
            // The id is turned into text and parsed as a long. A null or non-numeric id returns
            // without running any SQL, so only a parsed number reaches the DELETE string. The row
            // is removed outright, not flagged.
            long key;
            if (!long.TryParse(Convert.ToString(id), out key)) { return; }
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("delete from CE_ErpDesignerBillLog where id=" + key);
            ExecuteNonQuery(strSql.ToString());
        }
        #endregion
    }
}
