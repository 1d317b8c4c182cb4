/*
 * Maps one line-item (sub-order) row of CE_ErpTradeOrder, keyed by the string oid, with tid
 * carried as an ordinary column. It holds per-item price, quantity and fee fields, SKU and store
 * details, and bag size, count and name fields. Rows are fetched by oid with GetByOid and deleted
 * by oid with Del, whose hand-built statement doubles single quotes through the class's own
 * SqlEscape. No relation mapping ties it to CeErpTrade, so loading or deleting a header does
 * nothing to its items.
 */
using Castle.ActiveRecord;
using NHibernate.Criterion;
using System.Linq;
using System.Text;
namespace IxteNix
{
    /// <summary>
    /// Unlike CeErpTrade, this class does not implement ICloneable and has no finder by tid. Both
    /// lookups here go through oid.
    /// </summary>
    [ActiveRecord("CE_ErpTradeOrder")]
    public class CeErpTradeOrder : ComBase<CeErpTradeOrder>
    {
        #region 属性
        /// <summary>
        /// Plain string column with no foreign-key mapping. It defaults to empty, so an item saved
        /// without setting it carries tid ''.
        /// </summary>
        private string _tid = "";
        [Property]
        public string tid
        {
            get { return _tid; }
            set { _tid = value; }
        }

        private string _buyer_nick = "";
        [Property]
        public string buyer_nick
        {
            get { return _buyer_nick; }
            set { _buyer_nick = value; }
        }
        private string _refund_status = "";
        [Property]
        public string refund_status
        {
            get { return _refund_status; }
            set { _refund_status = value; }
        }
        private bool _buyer_rate = false;
        /// <summary>
        /// 买家是否已评价。可选值:true(已评价),false(未评价)
        /// </summary>
        [Property]
        public bool buyer_rate
        {
            get { return _buyer_rate; }
            set { _buyer_rate = value; }
        }
        private bool _seller_rate = false;
        /// <summary>
        /// 卖家是否已评价。可选值:true(已评价),false(未评价)
        /// </summary>
        [Property]
        public bool seller_rate
        {
            get { return _seller_rate; }
            set { _seller_rate = value; }
        }
        private string _seller_type = "";
        [Property]
        public string seller_type
        {
            get { return _seller_type; }
            set { _seller_type = value; }
        }

        /// <summary>
        /// Assigned key declared in the middle of the properties, so the caller must set oid before
        /// saving. GetByOid and Del both match it exactly as text.
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Assigned)]
        public string oid { get; set; }
        private string _status = "";
        [Property]
        public string status
        {
            get { return _status; }
            set { _status = value; }
        }
        private string _title = "";

        [Property]
        public string title
        {
            get { return _title; }
            set { _title = value; }
        }
        private double _price = 0;
        [Property]
        public double price
        {
            get { return _price; }
            set { _price = value; }
        }
        private double _num = 0;

        [Property]
        public double num
        {
            get { return _num; }
            set { _num = value; }
        }
        /// <summary>
        /// total_fee, payment, discount_fee, adjust_fee and divide_order_fee are all stored
        /// independently. None of them is recalculated here from price and num.
        /// </summary>
        private double _total_fee = 0;

        [Property]
        public double total_fee
        {
            get { return _total_fee; }
            set { _total_fee = value; }
        }
        private double _payment = 0;
        /// <summary>
        /// 买家应付金额 精确到2位小数;单位:元。如:200.07，表示:200元7分
        /// </summary>
        [Property]
        public double payment
        {
            get { return _payment; }
            set { _payment = value; }
        }
        private double _discount_fee = 0;
        /// <summary>
        /// 子单优惠金额 精确到2位小数;单位:元。如:200.07，表示:200元7分
        /// </summary>
        [Property]
        public double discount_fee
        {
            get { return _discount_fee; }
            set { _discount_fee = value; }
        }
        private double _adjust_fee = 0;
        /// <summary>
        /// 手工调整金额。手工调整金额=商品优惠金额+运费+支付优惠+卖家手工调整金额
        /// </summary>
        [Property]
        public double adjust_fee
        {
            get { return _adjust_fee; }
            set { _adjust_fee = value; }
        }
        private bool _is_oversold = false;
        [Property]
        public bool is_oversold
        {
            get { return _is_oversold; }
            set { _is_oversold = value; }
        }
        /// <summary>
        /// 门店编号
        /// </summary>
        [Property]
        public string store_code { get => _store_code; set => _store_code = value; }
        private string _store_code = "";
        /// <summary>
        /// sku_id
        /// </summary>
        [Property]
        public string sku_id { get => _sku_id; set => _sku_id = value; }
        private string _sku_id = "";
        /// <summary>
        /// 字符串格式。商品颜色:白色;商品全国统一规格编码:12;
        /// </summary>
        [Property]
        public string sku_properties_name { get => _sku_properties_name; set => _sku_properties_name = value; }
        private string _sku_properties_name = "";

        private bool _is_sh_ship = false;
        [Property]
        public bool is_sh_ship
        {
            get { return _is_sh_ship; }
            set { _is_sh_ship = value; }
        }
        private double _divide_order_fee = 0;
        /// <summary>
        /// 子订单金额。
        /// </summary>
        [Property]
        public double divide_order_fee
        {
            get { return _divide_order_fee; }
            set { _divide_order_fee = value; }
        }
        /// <summary>
        /// 商品图片
        /// </summary>
        [Property]
        public string pic_path { get => _pic_path; set => _pic_path = value; }
        private string _pic_path = "";
        /// <summary>
        /// bagSize, bagCount and bagName are strings, while bagRealCount and isBagOrder are ints.
        /// bagCount has to be parsed before any arithmetic, whereas bagRealCount is already
        /// numeric.
        /// </summary>
        private string _bagSize = "";
        /// <summary>
        /// 袋型信息
        /// </summary>
        [Property]
        public string bagSize
        {
            get { return _bagSize; }
            set { _bagSize = value; }
        }
        private string _bagCount = "";
        /// <summary>
        /// 袋型数量
        /// </summary>
        [Property]
        public string bagCount
        {
            get { return _bagCount; }
            set { _bagCount = value; }
        }
        private string _bagName = "";
        /// <summary>
        /// 袋型名称
        /// </summary>
        [Property]
        public string bagName
        {
            get { return _bagName; }
            set { _bagName = value; }
        }
        private int _bagRealCount;
        /// <summary>
        /// 实际按尺寸得出的袋型数量
        /// </summary>
        [Property]
        public int bagRealCount { get => _bagRealCount; set => _bagRealCount = value; }
        /// <summary>
        /// Int flag defaulting to 0. The code does not restrict it to 0 or 1.
        /// </summary>
        int _isBagOrder;
        /// <summary>
        /// 是否袋子
        /// </summary>
        [Property]
        public int isBagOrder { get => _isBagOrder; set => _isBagOrder = value; }
        private string _spu_id = "";
        /// <summary>
        /// 子订单scp_id
        /// </summary>
        [Property]
        public string spu_id { get => _spu_id; set => _spu_id = value; }
        #endregion

        /// <summary>
        /// Binds oid as a parameter through Expression.Eq. Since oid is the primary key, at most
        /// one row matches, and null comes back when none does.
        /// </summary>
        public static CeErpTradeOrder GetByOid(string oid)
        {
            return CeErpTradeOrder.FindFirst(Expression.Eq("oid", oid));
        }

        /// <summary>
        /// 按淘宝订单ID删除一个淘宝子订单实体
        /// </summary>
        /// <param name="id"></param>
        public static void Del(object id)
        {
            // Deletes by oid, not by tid, so each call removes at most one line item. The id is
            // formatted with ToString and its quotes doubled, so "7'1" gives oid='7''1'. A null id
            // formats as an empty string, giving oid=''.
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("delete from CE_ErpTradeOrder where oid='{0}'", SqlEscape(id == null ? null : id.ToString()));
            CeErpTradeOrder.ExecuteNonQuery(strSql.ToString());
        }

        /// <summary>
        /// Same quote doubling as in CeErpTrade. Each class keeps its own private copy.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
