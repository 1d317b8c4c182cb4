/*
 * Maps one Taobao trade (order header) row of CE_ErpTrade, keyed by the string tid. Amounts,
 * timestamps, buyer and receiver details and status fields are held as mapped properties. Callers
 * assign tid themselves before saving, then read rows back with Get by tid or GetByName by buyer
 * nickname; both use NHibernate criteria with bound values. Del removes a header by tid with a
 * hand-built statement whose quotes are doubled by SqlEscape. It touches only CE_ErpTrade, so
 * CE_ErpTradeOrder rows carrying the same tid remain. Clone gives a shallow copy of every field.
 */
using Castle.ActiveRecord;
using NHibernate.Criterion;
using System;
using System.Linq;
using System.Text;
namespace IxteNix
{
    /// <summary>
    /// 淘宝订单实体
    /// </summary>
    [ActiveRecord("CE_ErpTrade")]
    public class CeErpTrade : ComBase<CeErpTrade>, ICloneable
    {
        #region 属性

        /// <summary>
        /// Assigned means ActiveRecord never generates this key, so tid must be set before saving.
        /// Because it is a string, lookups and deletes match it as exact text: "123" and " 123" are
        /// different trades.
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Assigned)]
        public string tid { get; set; }
        /// <summary>
        /// The codes documented below are numbers, but the column is a string, so they are stored
        /// and compared as text. In a string ordering "100" sorts before "20", and numeric range
        /// checks need a conversion first.
        /// </summary>
        private string _status = "";
        /// <summary>
        /// 10-未知(在csp系统中订单已拉取，但是未处理);
        /// 20-订单创建(买家拍下时创建，此时订单处于这个状态下);
        /// 30-订单支付(买家已经完成支付，此时订单状态从订单创建，变为订单支付);
        /// 40-发货中(买家先收货，到确认发货时间这段时间，订单处于发货中);
        /// 50-发货成功(卖家已经确认发货，这时间确认发货时间的订单都处于发货成功);
        /// 60-签收成功(系统在确认发货|快递反馈已经成功签收，订单处于签收成功);
        /// 70-交易关闭(款到发货，买退货成功，没有赠品，属于将订单关闭;回填信息失败超过10次。);
        /// 80-已完成(淘宝交易成功，订单已完成);
        /// 90-锁定订单(订单正在进行某种操作或等待某种操作，不允许进行人工操作);
        /// 100-短信下发(发送短信成功);
        /// 110-分享卡生成(分享卡生成成功);
        /// 120-重试上传(回填订单信息重试上传);
        /// 130-合并订单(发货的合并订，只有发货合并的用，系统在回填订单信息前会进行回填合并订单，保证确认发货前订单处于打印状态);
        /// 140-分流(暂时只有拍乐乐的商品用);
        /// 150-审核(当商品设置成刷单审核时，商品会从生成，直接变为审核);
        /// 160-刷单订单，当商品配置成刷单时，商品会从创建阶段变成刷单订单阶段，进行人审;
        /// 170-假单审核。当订单被强制下载，系统会将其标记为假单进行审核;
        /// 180-快递回拦截：快递反馈拦截的问题件定时任务会将订单置为快递回拦截，需要业务员处理;
        /// 190-金额审核。订单订单核对时，支付宝和淘宝金额不一致时将订单置为金额审核，需要手动联系买家或卖家，使淘宝和支付宝金额一致;
        /// 200-直连创建：直接连接代表是企业直连，企业直连需要进行一些额外的判断(不支持明细退款，卖家备注是否需进行处理需要手动进行判断);
        /// 210-微信定向.银泰微信订单拉取后首先将订单置为微信定向等待审核;
        /// 220-金额退审，当金额审核金额处理后，已经同意买家退款，将订单置为退款审核，需要回退物料促发微信通知买家退款;
        /// 230-微信拉取失败，当从微信拉取订单失败之后，就将订单置为微信拉取失败，系统重复5次重新拉取订单，如果实在拉取不到再交由客服手动处理;
        /// 240-留言审核。主要是用于推送;
        /// 250-破损报单。乐天商品和易购商品下载后会将订单置为破损报单，让客服电话联系买家处理商品破损的问题;
        /// 260-现货审核。拍乐乐商品下载后会将订单置为现货审核，让客服处理现货订单很少，很少，不多见;
        /// 270-冻结订单.当订单进行了退货退款，会将订单置为冻结订单;
        /// 280-牛皮癣订单。当订单因为优惠券被合并到一个订单上时，需要拆出来的订单;
        /// 290-售前取消等待打款。当订单已经在售前取消超过10分钟还不能回款，会将订单置为售前取消等待打款状态;
        /// 300-售前取消等待打款。当订单已经在售前取消超过10分钟还不能回款，会将订单置为售前取消等待打款状态;
        /// 310-旧前缀订单.当旧单号被使用了，系统就会将订单置售旧前缀订单状态，打印的时候进行人工处理;
        /// 320-待审核订单.订单未通过客服审核的订单;
        /// 330-新勾选授权。订单经过了客服审核之后，系统重新拉择订单(主要用于京东和拍拍);
        /// 340-微信OPENID缺失。杰士德商城和微盟商城下载订单时没有拉取到OPENID，则将订单置为微信OPENID缺失状态;
        /// 350-协同审核，同一个订单同开始其中之一的订单需要审核;
        /// 360-若客户在协同确认前退货且原单商品都已退货,此订单关闭;
        /// 370-拣货中:无纸化拣货模块拣货开始的状态;
        /// 380-重要订单:带了预约发货标签的订单会被置为这个状态;
        /// 390-拣货已完成:无纸化拣货完成的状态;
        /// 400-配货完成:运营审核之后生成，主要用于无纸化拣货;
        /// 410-包装完成:当订单打包发送给物流，在系统里面就会被设置为打包完成状态 9/12请求确认发货接口的时候 调用完成发货 订单状态被改为打包完成
        /// 420-配订单打印:一般用于无纸化拣货;
        /// 430-配订单发货:无纸化拣货模块中，仓库管理员点击发货显示的状态;
        /// 440-取消成功:主要用于无纸化拣货，订单拣货的时候，仓库管理员选择取消这个订单，这个订单就转化为这个状态。或者新品订单被砍单后也会转为这个状态;
        /// 450-盘点订单:设置这个状态用于暂停掉订单。只会用于卖家沟通无货订单等特殊订单;
        /// 460-COD无效订单:COD物流问题件反馈取消的订单将转为COD无效订单;
        /// 470-COD无效订单退回:COD物流快件反馈妥投后，会创建退回的订单。如果没有问题件反馈指定退回的订单，订单就会转为COD无效订单退回这个状态;
        /// 480-COD无效订单破损:订单在物流反馈的时候发现是破损的，订单就被放在这个状态;
        /// 490-未确认订单:线下渠道订单未确认，不允许操作;
        /// </summary>
        [Property]
        public string status
        {
            get { return _status; }
            set { _status = value; }
        }
        private string _type = "";
        /// <summary>
        /// 交易类型
        /// </summary>
        [Property]
        public string type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// A double rather than an int, matching the two-decimal precision in the summary. It
        /// defaults to 0 on a new trade, although the documented range starts at 1.
        /// </summary>
        private double _num = 0;
        /// <summary>
        /// 购买数量 精确到2位小数;取值范围:[1-100000] 注：taobao.trade.get获取的子订单商品购买数量
        /// </summary>
        [Property]
        public double num
        {
            get { return _num; }
            set { _num = value; }
        }
        private double _price = 0;
        /// <summary>
        /// 交易商品的价格(优惠前) 精确到2位小数;取值范围:[0.01-100000000]
        /// </summary>
        [Property]
        public double price
        {
            get { return _price; }
            set { _price = value; }
        }
        /// <summary>
        /// Every money field here is a double, so a value such as 200.07 is held as the nearest
        /// binary fraction. Sums of several fees can differ from the exact decimal result in the
        /// last places, so rounding to two decimals is needed before equality checks or display.
        /// </summary>
        private double _discount_fee = 0;
        /// <summary>
        /// 整单优惠金额 精确到2位小数;单位:元。如:200.07，表示:200元7分 注：不包括子订单上的优惠金额
        /// </summary>
        [Property]
        public double discount_fee
        {
            get { return _discount_fee; }
            set { _discount_fee = value; }
        }
        private double _total_fee = 0;
        /// <summary>
        /// 商品金额（商品价格乘以数量的总金额） 精确到2位小数;单位:元。如:200.07，表示:200元7分
        /// </summary>
        [Property]
        public double total_fee
        {
            get { return _total_fee; }
            set { _total_fee = value; }
        }
        /// <summary>
        /// All timestamps are nullable DateTime, so an unset time stays null rather than
        /// DateTime.MinValue, and the mapped columns have to accept NULL.
        /// </summary>
        [Property]
        public DateTime? create_time { get; set; }
        [Property]
        public DateTime? created { get; set; }
        [Property]
        public DateTime? pay_time { get; set; }
        [Property]
        public DateTime? modified { get; set; }
        [Property]
        public DateTime? end_time { get; set; }
        /// <summary>
        /// Not unique per trade. GetByName looks trades up by this value and returns only one of
        /// possibly many.
        /// </summary>
        private string _buyer_nick = "";
        /// <summary>
        /// 买家昵称
        /// </summary>
        [Property]
        public string buyer_nick
        {
            get { return _buyer_nick; }
            set { _buyer_nick = value; }
        }
        /// <summary>
        /// Holds the platform's text codes listed above as they arrive. Nothing here converts them
        /// or checks them against that list.
        /// </summary>
        private string _step_trade_status = "";
        /// <summary>
        /// 万人拿货子订单状态
        /// WAIT_PAY_FRONT, 等待付定金	WAIT_PAY_REST,等待付尾款	SUCCESS,发货中	FINISH,交易完成	FAIL,交易失败
        /// </summary>
        [Property]
        public string step_trade_status
        {
            get { return _step_trade_status; }
            set { _step_trade_status = value; }
        }
        private double _step_paid_fee = 0;
        /// <summary>
        /// 万人拿货子订单状态
        /// 万人拿货已付金额
        /// </summary>
        [Property]
        public double step_paid_fee
        {
            get { return _step_paid_fee; }
            set { _step_paid_fee = value; }
        }
        private string _shipping_type = "";
        /// <summary>
        /// 配送方式
        /// </summary>
        [Property]
        public string shipping_type
        {
            get { return _shipping_type; }
            set { _shipping_type = value; }
        }
        private double _adjust_fee = 0;
        /// <summary>
        /// 调整金额 卖家手动修改订单时产生 精确到2位小数;单位:元。如:15.07，表示:15元7分
        /// </summary>
        [Property]
        public double adjust_fee
        {
            get { return _adjust_fee; }
            set { _adjust_fee = value; }
        }
        private string _trade_from = "";
        /// <summary>
        /// 交易来源
        /// 交易来源:WAP(手机)、HITAO(嗨淘)、TOP(其他TOP平台)
        /// </summary>
        [Property]
        public string trade_from
        {
            get { return _trade_from; }
            set { _trade_from = value; }
        }
        private string _seller_flag = "";
        /// <summary>
        /// seller 旗帜
        /// </summary>
        [Property]
        public string seller_flag
        {
            get { return _seller_flag; }
            set { _seller_flag = value; }
        }
        private string _seller_nick = "";
        /// <summary>
        /// 卖家昵称
        /// </summary>
        [Property]
        public string seller_nick
        {
            get { return _seller_nick; }
            set { _seller_nick = value; }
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
        /// <summary>
        /// Mapped bool, false until set. CeErpTradeOrder has its own seller_rate per line item, and
        /// nothing here keeps the two in step.
        /// </summary>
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
        private double _post_fee = 0;
        /// <summary>
        /// 邮费 精确到2位小数;单位:元。如:10.07，表示:10元7分
        /// </summary>
        [Property]
        public double post_fee
        {
            get { return _post_fee; }
            set { _post_fee = value; }
        }
        /// <summary>
        /// The receiver fields may hold encrypted text, as the summaries note. The entity stores
        /// whatever string it is given and does no decryption itself.
        /// </summary>
        private string _receiver_name = "";
        /// <summary>
        /// 收货人的姓名,如果包含AES加密了内容需要调用解密接口进行解密。最长可传100个字符
        /// </summary>
        [Property]
        public string receiver_name
        {
            get { return _receiver_name; }
            set { _receiver_name = value; }
        }
        private string _receiver_country = "";
        /// <summary>
        /// 国家
        /// </summary>
        [Property]
        public string receiver_country
        {
            get { return _receiver_country; }
            set { _receiver_country = value; }
        }
        private string _receiver_state = "";
        /// <summary>
        /// 省份
        /// </summary>
        [Property]
        public string receiver_state
        {
            get { return _receiver_state; }
            set { _receiver_state = value; }
        }
        private string _receiver_city = "";
        /// <summary>
        /// 城市
        /// </summary>
        [Property]
        public string receiver_city
        {
            get { return _receiver_city; }
            set { _receiver_city = value; }
        }
        private string _receiver_town = "";
        /// <summary>
        /// 区
        /// </summary>
        [Property]
        public string receiver_town
        {
            get { return _receiver_town; }
            set { _receiver_town = value; }
        }
        private string _receiver_district = "";
        /// <summary>
        /// 已经废弃，请勿再使用。地区
        /// </summary>
        [Property]
        public string receiver_district
        {
            get { return _receiver_district; }
            set { _receiver_district = value; }
        }
        private string _receiver_address = "";
        /// <summary>
        /// 收货人的详细地址,如果包含AES加密了内容需要调用解密接口进行解密。最长可传300个字符
        /// </summary>
        [Property]
        public string receiver_address
        {
            get { return _receiver_address; }
            set { _receiver_address = value; }
        }
        private string _receiver_zip = "";
        /// <summary>
        /// 收货人的邮编
        /// </summary>
        [Property]
        public string receiver_zip
        {
            get { return _receiver_zip; }
            set { _receiver_zip = value; }
        }
        private string _receiver_mobile = "";
        /// <summary>
        /// 收货人的手机号码,如果包含AES加密了内容需要调用解密接口进行解密。最长可传超过11位
        /// </summary>
        [Property]
        public string receiver_mobile
        {
            get { return _receiver_mobile; }
            set { _receiver_mobile = value; }
        }
        private string _receiver_phone = "";
        /// <summary>
        /// 收货人的电话号码,如果包含AES加密了内容需要调用解密接口进行解密。最长可传超过11位
        /// </summary>
        [Property]
        public string receiver_phone
        {
            get { return _receiver_phone; }
            set { _receiver_phone = value; }
        }
        [Property]
        public DateTime? consign_time { get; set; }
        /// <summary>
        /// Separate from payment. The entity does not compute either value from total_fee,
        /// discount_fee, adjust_fee or post_fee, so each holds whatever is assigned.
        /// </summary>
        private double _received_payment = 0;
        /// <summary>
        /// 卖家实际收到的支付宝打款金额(由于部分买家使用季节性打折، 该金额可能会小于卖家后台交易额)， 精确到2位小数， 单位:元。如:200.07，表示:200元7分
        /// </summary>
        [Property]
        public double received_payment
        {
            get { return _received_payment; }
            set { _received_payment = value; }
        }
        /// <summary>
        /// 快递公司开始揽件时间
        /// </summary>
        [Property]
        public DateTime? delivery_time { get; set; }
        /// <summary>
        /// 快递公司接单将交易置为买家已付款时间
        /// </summary>
        [Property]
        public DateTime? collect_time { get; set; }
        /// <summary>
        /// 快递公司将交易置为买家已签收时间
        /// </summary>
        [Property]
        public DateTime? sign_time { get; set; }
        private string _buyer_message = "";
        /// <summary>
        /// 该字段已废弃
        /// </summary>
        [Property]
        public string buyer_message
        {
            get { return _buyer_message; }
            set { _buyer_message = value; }
        }
        private string _buyer_memo = "";
        /// <summary>
        /// 交易备注,商家对订单的备注，对应商家平台“订单备注”，最长可传600个字符
        /// </summary>
        [Property]
        public string buyer_memo
        {
            get { return _buyer_memo; }
            set { _buyer_memo = value; }
        }
        private string _seller_memo = "";
        /// <summary>
        /// 买家留言备注
        /// </summary>
        [Property]
        public string seller_memo
        {
            get { return _seller_memo; }
            set { _seller_memo = value; }
        }
        /// <summary>
        /// POS编号
        /// </summary>
        [Property]
        public string posCode { get => _posCode; set => _posCode = value; }
        /// <summary>
        /// The backing fields for posCode and buyer_id sit after their properties. Like the other
        /// text fields, they start as empty strings.
        /// </summary>
        private string _posCode = "";
        /// <summary>
        /// 买家支付宝账号
        /// </summary>
        [Property]
        public string buyer_id { get => _buyer_id; set => _buyer_id = value; }
        private string _buyer_id = "";
        /// <summary>
        /// Plain bool mapped to the column IsNew. It defaults to false on a new trade, and its
        /// meaning is given only by the summary below.
        /// </summary>
        private bool _isNew = false;
        /// <summary>
        /// 订单是否已经退款.当订单生成一个退款服务后，系统会去判断除了已经退款和正在退款的退款服务外，
        /// 还有没有未处理的（即：描述为买家请求退款，买家请求退货退款的）退款服务，如果没有的话，
        /// 就会将订单更改为已经退款标识。（true.已退款，false.未退款）
        /// </summary>
        [Property]
        public bool IsNew { get => _isNew; set => _isNew = value; }
        /// <summary>
        /// Defaults to 0. It is not derived here from payment or any refund data, so callers have
        /// to set it.
        /// </summary>
        private double _unrefundedAmount = 0;
        /// <summary>
        /// 未退款部分金额
        /// </summary>
        [Property]
        public double unrefundedAmount
        {
            get { return _unrefundedAmount; }
            set { _unrefundedAmount = value; }
        }
        /// <summary>
        /// orderFrom and orderType both default to 10, the ordinary-order code in their summaries.
        /// A trade built without setting them counts as a normal order.
        /// </summary>
        private int _orderFrom = 10;
        /// <summary>
        /// 订单来源(10普通、20预售、30直播、40合并订单、50拆分订单)
        /// </summary>
        [Property]
        public int orderFrom
        {
            get { return _orderFrom; }
            set { _orderFrom = value; }
        }
        private int _orderType = 10;
        /// <summary>
        /// 订单类型(10普通订单、20预售订单、30直播订单、40合并订单、50拆分订单)
        /// </summary>
        [Property]
        public int orderType
        {
            get { return _orderType; }
            set { _orderType = value; }
        }
        /// <summary>
        /// 付款时间(淘宝的订单付款时间)
        /// </summary>
        [Property]
        public DateTime? confirmTime { get; set; }
        #endregion
        #region ICloneable 成员

        /// <summary>
        /// MemberwiseClone copies every field, including tid, so the copy carries the same key as
        /// the original. The fields are strings, numbers, bools and nullable DateTimes, so the copy
        /// shares no mutable objects with the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// 按订单ID删除一个淘宝订单实体
        /// </summary>
        /// <param name="id"></param>
        public static void Del(object id)
        {
            // id is turned into text with ToString, and its single quotes are doubled before it
            // goes inside the quoted literal, so "A'1" becomes tid='A''1'. A null id gives
            // SqlEscape(null), which concatenates as an empty string and deletes where tid=''.
            // Only the header row is removed.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from CE_ErpTrade where tid='" + SqlEscape(id == null ? null : id.ToString()) + "'");
            CeErpTrade.ExecuteNonQuery(strSql.ToString());
        }
        #endregion
        /// <summary>
        /// 按订单ID获取一个淘宝订单实体
        /// </summary>
        /// <param name="tid"></param>
        public static CeErpTrade Get(string tid)
        {
            // Expression.Eq binds tid as a parameter, so no escaping is needed here. FindFirst
            // returns null when no trade matches.
            return CeErpTrade.FindFirst(Expression.Eq("tid", tid));
        }
        /// <summary>
        /// 按买家昵称获取一个淘宝订单实体
        /// </summary>
        /// <param name="name"></param>
        public static CeErpTrade GetByName(string name)
        {
            // buyer_nick is not a key, so several trades can match. FindFirst is called with no
            // ordering, so which of them comes back is left to the database.
            return CeErpTrade.FindFirst(Expression.Eq("buyer_nick", name));
        }

        /// <summary>
        /// Doubles each single quote so the value stays one SQL string literal when placed between
        /// quotes: a'b becomes a''b. Null passes through as null. Here it is used only by Del,
        /// since the finders bind their values.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
