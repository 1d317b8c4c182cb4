/*
 * Maps one row of CE_ErpDesignerFinishRate through Castle ActiveRecord. Each row holds
 * per-designer counts (all orders, waiting, in design, finished) plus a statistics time CTime.
 * Amount, FinalizationRate and PayPrice are stored as strings, so callers format and parse them;
 * nothing here computes any of these values. Del removes one row by its numeric id.
 */
using Castle.ActiveRecord;
using System;
using System.Text;

namespace IxteNix
{
    /// <summary>
    /// 设计师完成率
    /// </summary>
    [ActiveRecord("CE_ErpDesignerFinishRate")]
    public class CeErpDesignerFinishRate : ComBase<CeErpDesignerFinishRate>
    {
        /// <summary>
        /// 主键
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Native)]
        virtual public int ID { get; set; }

        /// <summary>
        /// 设计师ID
        /// </summary>
        [Property]
        virtual public int did
        {
            get { return _did; }
            set { _did = value; }
        }
        /// <summary>
        /// Designer id; no relation mapping is declared, so it is stored as a plain integer.
        /// </summary>
        private int _did = 0;
        #region 接单数量 - 接单数量
        /// <summary>
        /// 接单数量 - 接单数量
        /// </summary>
        [Property]
        virtual public string Amount
        {
            get { return _amount; }
            set { _amount = value; }
        }
        /// <summary>
        /// Held as text, unlike the integer counts beside it.
        /// </summary>
        private string _amount = "";
        #endregion
        /// <summary>
        /// 总订单数
        /// </summary>
        [Property]
        virtual public int AllOrder
        {
            get { return _allOrder; }
            set { _allOrder = value; }
        }
        private int _allOrder = 0;
        /// <summary>
        /// 待设计数
        /// </summary>
        [Property]
        virtual public int WaitDesign
        {
            get { return _waitDesign; }
            set { _waitDesign = value; }
        }
        private int _waitDesign = 0;
        /// <summary>
        /// 设计中数
        /// </summary>
        [Property]
        virtual public int Designing
        {
            get { return _designing; }
            set { _designing = value; }
        }
        private int _designing = 0;
        /// <summary>
        /// 设计完成数
        /// </summary>
        [Property]
        virtual public int DesignFinish
        {
            get { return _designFinish; }
            set { _designFinish = value; }
        }
        private int _designFinish = 0;

        #region 完成率 - 完成率
        /// <summary>
        /// 完成率 - 完成率
        /// </summary>
        [Property]
        virtual public string FinalizationRate
        {
            get { return _finalizationRate; }
            set { _finalizationRate = value; }
        }
        /// <summary>
        /// Stored as text, so any percentage formatting is whatever the writer stored.
        /// </summary>
        private string _finalizationRate = "";
        #endregion

        #region 应付金额 - 应付金额
        /// <summary>
        /// 应付金额 - 应付金额
        /// </summary>
        [Property]
        virtual public string PayPrice
        {
            get { return _payPrice; }
            set { _payPrice = value; }
        }
        private string _payPrice = "";
        #endregion

        #region 统计时间 - 统计时间
        /// <summary>
        /// 统计时间 - 统计时间
        /// </summary>
        [Property]
        virtual public DateTime? CTime { get; set; }
        #endregion

        #region 删除CeErpDesignerFinishRate对象
        /// <summary>
        /// 删除CeErpDesignerFinishRate对象
        /// </summary>
        public static void Del(object id)
        {
            // A null or non-numeric id returns without running any SQL. Only a parsed long is
            // placed into the DELETE, which removes the row outright.
            long key;
            if (!long.TryParse(Convert.ToString(id), out key)) { return; }
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("delete from CE_ErpDesignerFinishRate where id=" + key);
            ExecuteNonQuery(strSql.ToString());
        }
        #endregion
    }
}
