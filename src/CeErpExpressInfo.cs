/*
 * Maps one logistics row of CE_ErpExpressInfo through Castle ActiveRecord. Each row links an order
 * tid to a tracking number, courier code and name, an import batch, and the importing user and
 * time. It also carries a print status with its time and user, plus the province and the
 * customer's order memo. GetByCtid fetches one row by tid for batch shipping, and Del removes a
 * row by numeric id. All string fields start as "" and all integer fields as 0, so a new object
 * never holds null text.
 */
using System.Text;
using NHibernate.Criterion;
using Castle.ActiveRecord;
using System;
namespace IxteNix
{
    /// <summary>
    /// 物流信息表
    /// </summary>
    [ActiveRecord("CE_ErpExpressInfo")]
    public class CeErpExpressInfo : ComBase<CeErpExpressInfo>
    {
        /// <summary>
        /// 主键
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Native)]
        virtual public int ID { get; set; }

        #region 订单号 - 订单号
        /// <summary>
        /// 订单号 - 订单号
        /// </summary>
        [Property]
        virtual public string tid
        {
            get { return _tid; }
            set { _tid = value; }
        }
        private string _tid = "";
        #endregion

        #region 物流单号 - 物流单号
        /// <summary>
        /// 物流单号 - 物流单号
        /// </summary>
        [Property]
        virtual public string out_sid
        {
            get { return _out_sid; }
            set { _out_sid = value; }
        }
        /// <summary>
        /// The tracking number, stored as free text.
        /// </summary>
        private string _out_sid = "";
        #endregion

        #region 公司标识 - 公司标识
        /// <summary>
        /// 公司标识 - 公司标识
        /// </summary>
        [Property]
        virtual public string company_code
        {
            get { return _company_code; }
            set { _company_code = value; }
        }
        private string _company_code = "";
        #endregion

        #region 公司名称 - 公司名称
        /// <summary>
        /// 公司名称 - 公司名称
        /// </summary>
        [Property]
        virtual public string company_name
        {
            get { return _company_name; }
            set { _company_name = value; }
        }
        private string _company_name = "";
        #endregion

        #region 批次号 - 批次号
        /// <summary>
        /// 批次号 - 批次号
        /// </summary>
        [Property]
        virtual public string import_file
        {
            get { return _import_file; }
            set { _import_file = value; }
        }
        /// <summary>
        /// The import batch identifier is stored in a column named import_file.
        /// </summary>
        private string _import_file = "";
        #endregion

        #region 供应商账户 - 供应商账户
        /// <summary>
        /// 供应商账户 - 供应商账户
        /// </summary>
        [Property]
        virtual public string supplierUserName
        {
            get { return _supplierUserName; }
            set { _supplierUserName = value; }
        }
        private string _supplierUserName = "";
        #endregion

        #region 状态 - 状态
        /// <summary>
        /// 状态 - 状态
        /// </summary>
        [Property]
        virtual public string state
        {
            get { return _state; }
            set { _state = value; }
        }
        private string _state = "";
        #endregion

        #region 物流备注 - 物流备注
        /// <summary>
        /// 物流备注 - 物流备注
        /// </summary>
        [Property]
        virtual public string delivery_memo
        {
            get { return _delivery_memo; }
            set { _delivery_memo = value; }
        }
        private string _delivery_memo = "";
        #endregion


        /// <summary>
        ///  录入时间
        /// </summary>
        [Property]
        virtual public DateTime? import_time { get; set; }

        /// <summary>
        /// 录入人
        /// </summary>
        [Property]
        virtual public int importUserId
        {
            get { return _importUserId; }
            set { _importUserId = value; }
        }
        private int _importUserId = 0;

        /// <summary>
        /// 打印状态:0未打印；1：已打印
        /// </summary>
        [Property]
        virtual public int print_state
        {
            get { return _print_state; }
            set { _print_state = value; }
        }
        /// <summary>
        /// Only the values 0 and 1 are documented; nothing in this class sets or checks the value.
        /// </summary>
        private int _print_state = 0;
        #region 省份 - 省份
        /// <summary>
        /// 省份 - 省份
        /// </summary>
        [Property]
        virtual public string province
        {
            get { return _province; }
            set { _province = value; }
        }
        private string _province = "";
        #endregion

        #region 客户订单备注 - 客户订单备注
        /// <summary>
        /// 客户订单备注 - 客户订单备注
        /// </summary>
        [Property]
        virtual public string order_memo
        {
            get { return _order_memo; }
            set { _order_memo = value; }
        }
        private string _order_memo = "";
        #endregion
        /// <summary>
        /// 打印时间
        /// </summary>
        [Property]
        virtual public DateTime? print_time { get; set; }
        #region 打印人 - 打印人
        /// <summary>
        /// 打印人 - 打印人
        /// </summary>
        [Property]
        virtual public string printUser
        {
            get { return _printUser; }
            set { _printUser = value; }
        }
        private string _printUser = "";
        #endregion

        #region deliveryType
        /// <summary>
        /// deliveryType
        /// </summary>
        [Property]
        virtual public string deliveryType
        {
            get { return _deliveryType; }
            set { _deliveryType = value; }
        }
        private string _deliveryType = "";
        #endregion

        /// <summary>
        /// 按订单ID多快递标记
        /// </summary>
        [Property]
        virtual public int isMultiDelivery
        {
            get { return _isMultiDelivery; }
            set { _isMultiDelivery = value; }
        }
        /// <summary>
        /// An integer flag; this class neither sets nor reads it.
        /// </summary>
        private int _isMultiDelivery = 0;

        /// <summary>
        /// 批量发货-根据订单号获取对象
        /// 此方法用于 物流批量发货
        /// </summary>
        /// <param name="ctid">订单号</param>
        /// <returns>物流单对象</returns>
        public static CeErpExpressInfo GetByCtid(string ctid)
        {
            // Restrictions.Eq builds a parameterized criterion, so ctid is not spliced into SQL
            // text. The call returns the first row with that tid, or null. When several rows share
            // a tid, only one comes back, and no ordering is applied to choose it.
            CeErpExpressInfo express = FindFirst(Restrictions.Eq("tid", ctid));
            return express;
        }

        #region 删除CeErpExpressInfo对象
        /// <summary>
        /// 删除CeErpExpressInfo对象
        /// </summary>
        public static void Del(object id)
        {
            // A null or non-numeric id returns without running any SQL. Otherwise the row with
            // that id is deleted outright.
            long key;
            if (!long.TryParse(Convert.ToString(id), out key)) { return; }
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("delete from CE_ErpExpressInfo where id=" + key);
            ExecuteNonQuery(strSql.ToString());
        }
        #endregion
    }
}
