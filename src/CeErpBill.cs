/*
 * Maps two tables through Castle ActiveRecord: CE_ErpBill, one row per bill keyed by a native
 * identity ID and looked up by its tid text, and CE_ErpCustomer, one row per buyer record holding
 * purchase counts and totals plus the seller_nick it belongs to. Both classes inherit ComBase, so
 * single-row lookups go through NHibernate criteria via FindFirst. Deletes are plain SQL strings
 * passed to ComBase.ExecuteNonQuery, which logs them, opens its own session and joins that
 * session's transaction when one is active. String properties read backing fields that start as
 * empty strings; the timestamp properties are nullable auto-properties.
 */
using System;
using System.Text;
using Castle.ActiveRecord;
using NHibernate.SqlTypes;
using System.Data.OleDb;
using System.Data.SqlClient;
using NHibernate.Criterion;
using log4net;
namespace IxteNix
{
    #region CeErpBill 表
    /// <summary>
    /// ComBase reads the table name from this attribute's Table value, and Query derives a view
    /// name from it; CE_ErpBill starts with neither X_ nor S_, so Query for this type reads
    /// CE_ErpBill itself.
    /// </summary>
    [ActiveRecord("CE_ErpBill")]
    public class CeErpBill : ComBase<CeErpBill>
    {
        /// <summary>
        /// ID
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID { get; set; }
        /// <summary>
        /// tid
        /// </summary>
        [Property]
        public String tid { get { return _tid; } set { _tid = value; } }
        /// <summary>
        /// title
        /// </summary>
        [Property]
        public String title { get { return _title; } set { _title = value; } }
        /// <summary>
        /// tax
        /// </summary>
        [Property]
        public String tax { get { return _tax; } set { _tax = value; } }
        /// <summary>
        /// bank
        /// </summary>
        [Property]
        public String bank { get { return _bank; } set { _bank = value; } }
        /// <summary>
        /// bankac
        /// </summary>
        [Property]
        public String bankac { get { return _bankac; } set { _bankac = value; } }
        /// <summary>
        /// address
        /// </summary>
        [Property]
        public String address { get { return _address; } set { _address = value; } }
        /// <summary>
        /// phone
        /// </summary>
        [Property]
        public String phone { get { return _phone; } set { _phone = value; } }
        /// <summary>
        /// price
        /// </summary>
        [Property]
        public string price { get { return _price; } set { _price = value; } }
        /// <summary>
        /// productId
        /// </summary>
        [Property]
        public Int32 productId { get { return _productId; } set { _productId = value; } }
        /// <summary>
        /// num
        /// </summary>
        [Property]
        public Int32 num { get { return _num; } set { _num = value; } }
        /// <summary>
        /// type
        /// </summary>
        [Property]
        public String type { get { return _type; } set { _type = value; } }
        /// <summary>
        /// sendType
        /// </summary>
        [Property]
        public String sendType { get { return _sendType; } set { _sendType = value; } }
        /// <summary>
        /// email
        /// </summary>
        [Property]
        public String email { get { return _email; } set { _email = value; } }
        /// <summary>
        /// shopName
        /// </summary>
        [Property]
        public String shopName { get { return _shopName; } set { _shopName = value; } }
        /// <summary>
        /// buyer_nick
        /// </summary>
        [Property]
        public String buyer_nick { get { return _buyer_nick; } set { _buyer_nick = value; } }
        /// <summary>
        /// createTime
        /// </summary>
        [Property]
        public DateTime? createTime { get; set; }
        /// <summary>
        /// executeTime
        /// </summary>
        [Property]
        public DateTime? executeTime { get; set; }
        /// <summary>
        /// state
        /// </summary>
        [Property]
        public Int32 state { get { return _state; } set { _state = value; } }
        /// <summary>
        /// userId
        /// </summary>
        [Property]
        public Int32 userId { get { return _userId; } set { _userId = value; } }
        /// <summary>
        /// returnReason
        /// </summary>
        [Property]
        public String returnReason { get { return _returnReason; } set { _returnReason = value; } }
        /// <summary>
        /// modifyTime
        /// </summary>
        [Property]
        public DateTime? modifyTime { get; set; }
        /// <summary>
        /// comId
        /// </summary>
        [Property]
        public Int32 comId { get { return _comId; } set { _comId = value; } }
        /// <summary>
        /// fplsh
        /// </summary>
        [Property]
        public String fplsh { get { return _fplsh; } set { _fplsh = value; } }
        /// <summary>
        /// fpdm
        /// </summary>
        [Property]
        public String fpdm { get { return _fpdm; } set { _fpdm = value; } }
        /// <summary>
        /// fphm
        /// </summary>
        [Property]
        public String fphm { get { return _fphm; } set { _fphm = value; } }
        /// <summary>
        /// failerror
        /// </summary>
        [Property]
        public String failerror { get { return _failerror; } set { _failerror = value; } }
        /// <summary>
        /// img
        /// </summary>
        [Property]
        public String img { get { return _img; } set { _img = value; } }
        /// <summary>
        /// applymemo
        /// </summary>
        [Property]
        public String applymemo { get { return _applymemo; } set { _applymemo = value; } }
        /// <summary>
        /// executeUser
        /// </summary>
        [Property]
        public String executeUser { get { return _executeUser; } set { _executeUser = value; } }
        /// <summary>
        /// billOrderId
        /// </summary>
        [Property]
        public String billOrderId { get { return _billOrderId; } set { _billOrderId = value; } }
        /// <summary>
        /// unit
        /// </summary>
        [Property]
        public String unit { get { return _unit; } set { _unit = value; } }









        /// <summary>
        /// Text backing fields start as "", so a newly constructed bill reports an empty string
        /// rather than null for every text column until it is assigned.
        /// </summary>
        private string _tid = "";
        private string _title = "";
        private string _tax = "";
        private string _bank = "";
        private string _bankac = "";
        private string _address = "";
        private string _phone = "";
        /// <summary>
        /// price is kept as text, so no numeric parsing or rounding of the amount happens in this
        /// class.
        /// </summary>
        private string _price = "";
        /// <summary>
        /// productId, num, state, userId and comId start at 0, and that 0 is what gets saved if
        /// they are never assigned.
        /// </summary>
        private Int32 _productId;
        private Int32 _num;
        private string _type = "";
        private string _sendType = "";
        private string _email = "";
        private string _shopName = "";
        private string _buyer_nick = "";
        private Int32 _state;
        private Int32 _userId;
        private string _returnReason = "";
        private Int32 _comId;
        private string _fplsh = "";
        private string _fpdm = "";
        private string _fphm = "";
        private string _failerror = "";
        private string _img = "";
        private string _applymemo = "";
        private string _executeUser = "";
        private string _billOrderId = "";
        private string _unit = "";





        /// <summary>
        /// Builds an NHibernate equality criterion on the mapped tid property and returns the first
        /// matching bill; when several rows share a tid, nothing here fixes which of them comes
        /// first.
        /// </summary>
        public static CeErpBill GetByTid(string tid)
        {
            return FindFirst(Expression.Eq("tid", tid));
        }
        /// <summary>
        /// Deletes every row whose tid matches, not just one. The value goes through ToString and
        /// each single quote is doubled, so a'b is written as a''b inside the literal; a null tid
        /// concatenates as nothing, giving tid='' and removing the rows whose tid is empty.
        /// </summary>
        public static void DelByTid(object tid)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("delete from CE_ErpBill where tid='" + (tid != null ? tid.ToString().Replace("'", "''") : null) + "'");
            // ExecuteNonQuery logs the statement first and enlists it in the session transaction
            // when one is active; its affected-row count is discarded here.
            ExecuteNonQuery(sql.ToString());
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public static void Del(object id)
        {
            // Convert.ToInt32 runs before any SQL is built, so "15" yields id=15, a null id yields
            // id=0, and a non-numeric string throws FormatException before anything reaches the
            // database.
            StringBuilder sql = new StringBuilder();
            // AppendFormat receives an already concatenated string; the digits of an int contain
            // no braces, so no format placeholder is ever parsed out of it.
            sql.AppendFormat("delete from CE_ErpBill where id=" + Convert.ToInt32(id));
            ExecuteNonQuery(sql.ToString());
        }
    }
    #endregion model

    #region CeErpCustomer 表
    /// <summary>
    /// Mapped to CE_ErpCustomer; the lookups below find a buyer either by buyer_nick or buyer_id
    /// alone, or together with seller_nick, the column the shop name is compared against.
    /// </summary>
    [ActiveRecord("CE_ErpCustomer")]
    public class CeErpCustomer : ComBase<CeErpCustomer>
    {
        /// <summary>
        /// ID
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID { get; set; }
        /// <summary>
        /// buyer_nick
        /// </summary>
        [Property]
        public String buyer_nick { get { return _buyer_nick; } set { _buyer_nick = value; } }
        /// <summary>
        /// star_flag
        /// </summary>
        [Property]
        public String star_flag { get { return _star_flag; } set { _star_flag = value; } }
        /// <summary>
        /// buy_day
        /// </summary>
        [Property]
        public Int32 buy_day { get { return _buy_day; } set { _buy_day = value; } }
        /// <summary>
        /// phone
        /// </summary>
        [Property]
        public String phone { get { return _phone; } set { _phone = value; } }
        /// <summary>
        /// address
        /// </summary>
        [Property]
        public String address { get { return _address; } set { _address = value; } }
        /// <summary>
        /// total_fee
        /// </summary>
        [Property]
        public Double total_fee { get { return _total_fee; } set { _total_fee = value; } }
        /// <summary>
        /// buy_count
        /// </summary>
        [Property]
        public Int32 buy_count { get { return _buy_count; } set { _buy_count = value; } }
        /// <summary>
        /// lastbuy_time
        /// </summary>
        [Property]
        public DateTime? lastbuy_time { get; set; }
        /// <summary>
        /// seller_nick
        /// </summary>
        [Property]
        public String seller_nick { get { return _seller_nick; } set { _seller_nick = value; } }
        /// <summary>
        /// product_count
        /// </summary>
        [Property]
        public Int32 product_count { get { return _product_count; } set { _product_count = value; } }
        /// <summary>
        /// lastTid
        /// </summary>
        [Property]
        public String lastTid { get { return _lastTid; } set { _lastTid = value; } }
        /// <summary>
        /// isMore
        /// </summary>
        [Property]
        public Int32 isMore { get { return _isMore; } set { _isMore = value; } }
        /// <summary>
        /// lastTid2
        /// </summary>
        [Property]
        public String lastTid2 { get { return _lastTid2; } set { _lastTid2 = value; } }
        /// <summary>
        /// buyer_id
        /// </summary>
        [Property]
        public String buyer_id { get { return _buyer_id; } set { _buyer_id = value; } }
        /// <summary>
        /// lastbuy_time2
        /// </summary>
        [Property]
        public DateTime? lastbuy_time2 { get; set; }








        /// <summary>
        /// Text fields start as "" like those of CeErpBill; buy_day, buy_count, product_count and
        /// isMore start at 0.
        /// </summary>
        private string _buyer_nick = "";
        private string _star_flag = "";
        private Int32 _buy_day;
        private string _phone = "";
        private string _address = "";
        /// <summary>
        /// total_fee is a Double, so stored amounts carry binary floating-point rounding; for
        /// example 0.1 + 0.2 is not exactly 0.3 in this type.
        /// </summary>
        private Double _total_fee;
        private Int32 _buy_count;
        private string _seller_nick = "";
        private Int32 _product_count;
        private string _lastTid = "";
        private Int32 _isMore;
        private string _lastTid2 = "";
        private string _buyer_id = "";
        /// <summary>
        /// Matches buyer_nick only, across every seller_nick, so when the same nick exists for
        /// several shops the first row found is returned, whichever shop it belongs to.
        /// </summary>
        public static CeErpCustomer GetByNick(string nick)
        {
            return FindFirst(Expression.Eq("buyer_nick", nick));
        }
        /// <summary>
        /// Both criteria go to FindFirst together and are combined with AND, so the row must match
        /// the nick and also have the shop name in seller_nick.
        /// </summary>
        public static CeErpCustomer GetByNickAndShop(string nick, string shopname)
        {
            return FindFirst(Expression.Eq("buyer_nick", nick), Expression.Eq("seller_nick", shopname));
        }
        /// <summary>
        /// Same as GetByNickAndShop but keyed on buyer_id, which is stored as text; the comparison
        /// is a string match, so "0123" and "123" are different ids.
        /// </summary>
        public static CeErpCustomer GetByIdAndShop(string id, string shopname)
        {
            return FindFirst(Expression.Eq("buyer_id", id), Expression.Eq("seller_nick", shopname));
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public static void Del(object id)
        {
            // Converts the id with Convert.ToInt32 before building the statement, exactly as
            // CeErpBill.Del does; a null id becomes 0.
            StringBuilder sql = new StringBuilder();
            sql.AppendFormat("delete from CE_ErpCustomer where id=" + Convert.ToInt32(id));
            ExecuteNonQuery(sql.ToString());
        }


    }
    #endregion model
}
