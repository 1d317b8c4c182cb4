/*
 * Maps one invoicing-details row of CE_ErpInvoicingInfo through Castle ActiveRecord. A row holds
 * company name, customer name, taxpayer id, registered address, phone, bank and account, plus
 * BillKey, legal, taxrate and LimitPrice. Every field except LimitPrice is a string defaulting to
 * "". Del removes a row by numeric id.
 */
using Castle.ActiveRecord;
using System;
using System.Text;

namespace IxteNix
{
    /// <summary>
    /// 51.订单开票信息
    /// </summary>
    [ActiveRecord("CE_ErpInvoicingInfo")]
    public class CeErpInvoicingInfo : ComBase<CeErpInvoicingInfo>
    {
        /// <summary>
        /// 主键
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Native)]
        virtual public int ID { get; set; }

        #region 公司名称 - 公司名称
        /// <summary>
        /// 公司名称 - 公司名称
        /// </summary>
        [Property]
        virtual public string ComName
        {
            get { return _comName; }
            set { _comName = value; }
        }
        private string _comName = "";
        #endregion

        #region 客人姓名 - 客人姓名
        /// <summary>
        /// 客人姓名 - 客人姓名
        /// </summary>
        [Property]
        virtual public string CName
        {
            get { return _cName; }
            set { _cName = value; }
        }
        private string _cName = "";
        #endregion

        #region 纳税人识别码 - 纳税人识别码
        /// <summary>
        /// 纳税人识别码 - 纳税人识别码
        /// </summary>
        [Property]
        virtual public string Tax
        {
            get { return _tax; }
            set { _tax = value; }
        }
        /// <summary>
        /// The taxpayer identification code, kept as text so leading zeros and letters survive.
        /// </summary>
        private string _tax = "";
        #endregion

        #region 注册地址 - 注册地址
        /// <summary>
        /// 注册地址 - 注册地址
        /// </summary>
        [Property]
        virtual public string Address
        {
            get { return _address; }
            set { _address = value; }
        }
        private string _address = "";
        #endregion

        #region 公司电话 - 公司电话
        /// <summary>
        /// 公司电话 - 公司电话
        /// </summary>
        [Property]
        virtual public string Phone
        {
            get { return _phone; }
            set { _phone = value; }
        }
        private string _phone = "";
        #endregion

        #region 注册银行名称 - 注册银行名称
        /// <summary>
        /// 注册银行名称 - 注册银行名称
        /// </summary>
        [Property]
        virtual public string Bank
        {
            get { return _bank; }
            set { _bank = value; }
        }
        private string _bank = "";
        #endregion

        #region 银行账号 - 银行账号
        /// <summary>
        /// 银行账号 - 银行账号
        /// </summary>
        [Property]
        virtual public string BankAcc
        {
            get { return _bankAcc; }
            set { _bankAcc = value; }
        }
        /// <summary>
        /// The account number is text, not a number, so long digit strings are not rounded.
        /// </summary>
        private string _bankAcc = "";
        #endregion

        /// <summary>
        /// BillKey
        /// </summary>
        [Property]
        virtual public string BillKey
        {
            get { return _billKey; }
            set { _billKey = value; }
        }
        private string _billKey = "";

        /// <summary>
        /// legal
        /// </summary>
        [Property]
        virtual public string legal
        {
            get { return _legal; }
            set { _legal = value; }
        }
        private string _legal = "";
        #region taxrate
        /// <summary>
        /// taxrate
        /// </summary>
        [Property]
        virtual public string taxrate
        {
            get { return _taxrate; }
            set { _taxrate = value; }
        }
        /// <summary>
        /// The tax rate is stored as a string; nothing here parses it.
        /// </summary>
        private string _taxrate = "";
        #endregion

        #region LimitPrice
        /// <summary>
        /// LimitPrice
        /// </summary>
        [Property]
        virtual public double LimitPrice
        {
            get { return _limitPrice; }
            set { _limitPrice = value; }
        }
        /// <summary>
        /// The only numeric field besides ID, starting at 0 until set.
        /// </summary>
        private double _limitPrice = 0;
        #endregion

        #region 删除CeErpInvoicingInfo对象
        /// <summary>
        /// 删除CeErpInvoicingInfo对象
        /// </summary>
        public static void Del(object id)
        {
            // A null or non-numeric id returns without running any SQL. Only a parsed long enters
            // the DELETE, which removes the row outright.
            long key;
            if (!long.TryParse(Convert.ToString(id), out key)) { return; }
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("delete from CE_ErpInvoicingInfo where id=" + key);
            ExecuteNonQuery(strSql.ToString());
        }
        #endregion
    }
}
