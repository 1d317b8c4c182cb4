/*
 * Maps table Ce_ErpTradeAfterSaleExtend, which holds after-sale details for a trade tid. These are
 * the refund amount as text, voucher image paths, complaint and damage flags, seller shipping
 * state, express number, verify states, and the result of a diff check with its price and
 * responsible supplier. getByTid is the one lookup: it fetches the row for a tid through
 * FindOneAndCache, with the tid bound as a parameter.
 */
using System;
using NHibernate;
using NHibernate.Criterion;
using Castle.ActiveRecord;

namespace IxteNix
{
    /// <summary>
    /// ORM映射实体类[Ce_ErpTradeAfterSaleExtend]的实体类
    /// 
    /// </summary>
    [ActiveRecord("Ce_ErpTradeAfterSaleExtend")]
    public class CeErpTradeAfterSaleExtend : ComBase<CeErpTradeAfterSaleExtend>
    {
        # region Model
        /// <summary>
        /// Most string fields start as empty strings, but _textResult and _diffPhysical have no
        /// initializer, so on a new object TextResult and diffPhysical return null until set;
        /// diffResultPrice starts at 0.
        /// </summary>
        private string _tid = "";
        /// <summary>
        /// RefundFees is a string, so the two-decimal rule in its doc comment is not enforced by
        /// this class; whatever text is assigned is mapped as it is.
        /// </summary>
        private string _RefundFees = "";
        private string _afterSaleBackImg = "";
        private int _isComplain;
        /// <summary>
        /// IsComplain, IsBad and AfterSalSend are plain ints rather than bools or enums; this class
        /// checks no range, so the codes in their doc comments are not enforced and any int is
        /// kept.
        /// </summary>
        private int _isBad;
        private int _afterSalSend;
        private string _expressNo = "";
        private string _verifyStates = "";
        private bool _isOriginal;
        private string _textResult;
        private double _diffResultPrice;
        private string _diffPhysical;
        private string _supplierResponsible = "";
      [PrimaryKey(PrimaryKeyType.Native)]
      public int ID { get; set; }

        [Property]
        public string tid
        {
            set { _tid = value; }
            get { return _tid; }
        }
        /// <summary>
        /// 退款金额，小数2位，不接受“万，亿”等单位。如果退款金额大于实付金额也不允许提交，只需带入实付金额即可。
        /// </summary>
        [Property]
        public string RefundFees
        {
            set { _RefundFees = value; }
            get { return _RefundFees; }
        }
        /// <summary>
        /// 凭证图片地址，仅支持jpg,jpeg,png或bmp格式，大小在1M以内,地址间英文分号“;”分隔
        /// </summary>
        [Property]
        public string AfterSaleBackImg
        {
            set { _afterSaleBackImg = value; }
            get { return _afterSaleBackImg; }
        }
        /// <summary>
        /// 是否在投诉中
        /// </summary>
        [Property]
        public int IsComplain
        {
            set { _isComplain = value; }
            get { return _isComplain; }
        }
        /// <summary>
        /// 是否属于商品质损
        /// </summary>
        [Property]
        public int IsBad
        {
            set { _isBad = value; }
            get { return _isBad; }
        }
        /// <summary>
        /// 卖家是否发货 0-未发货 1-已发货 2-部分发货 
        /// </summary>
        [Property]
        public int AfterSalSend
        {
            set { _afterSalSend = value; }
            get { return _afterSalSend; }
        }
        /// <summary>
        /// 运单号
        /// </summary>
        [Property]
        public string ExpressNo
        {
            set { _expressNo = value; }
            get { return _expressNo; }
        }
        [Property]
        public string VerifyStates
        {
            set { _verifyStates = value; }
            get { return _verifyStates; }
        }
        /// <summary>
        /// 是否包含原始值
        /// </summary>
        [Property]
        public bool IsOriginal
        {
            set { _isOriginal = value; }
            get { return _isOriginal; }
        }
        [Property]
        public string TextResult
        {
            set { _textResult = value; }
            get { return _textResult; }
        }
        [Property]
        public double diffResultPrice
        {
            set { _diffResultPrice = value; }
            get { return _diffResultPrice; }
        }
        [Property]
        public string diffPhysical
        {
            set { _diffPhysical = value; }
            get { return _diffPhysical; }
        }
        [Property]
        public string supplierResponsible
        {
            set { _supplierResponsible = value; }
            get { return _supplierResponsible; }
        }
        #endregion
        #region 自定义附加方法
        /// <summary>
        /// 获取售后数据
        /// </summary>
        public static CeErpTradeAfterSaleExtend getByTid(string tid)
        {
            // tid is bound as a string parameter rather than pasted into the SQL text, so quotes
            // in a tid do not change the query.
            return FindOneAndCache(
                Expression.Sql("tid=?", tid, NHibernateUtil.String)
                );
        }

        #endregion 
    }
}
