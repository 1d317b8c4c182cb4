/*
 * Maps one CE_ErpShop row to an ActiveRecord entity based on ComBase<CeErpShop>. The row holds
 * shop name, owner, type, state, several text fields and two bool switches. Each static lookup
 * builds one NHibernate equality criterion and returns the first matching entity through
 * FindFirst. Del removes a row by id with raw SQL through the inherited ExecuteNonQuery.
 */
using Castle.ActiveRecord;
using System;
using System.Linq;
using System.Text;
using NHibernate.Criterion;
using System.Web;
namespace IxteNix
{
    /// <summary>
    /// CeErpShop 的摘要说明
    /// </summary>
    [ActiveRecord("CE_ErpShop")]
    public class CeErpShop : ComBase<CeErpShop>
    {

        #region 构造函数
        public CeErpShop()
        {
        }
        #region 字段属性
        /// <summary>
        /// String fields start empty and State at 0, while isTmc and orderAudit start as false on a
        /// new instance.
        /// </summary>
        private int _userID;
        private string _comName="";
        private string _leader="";
        private string _appSecret="";
        private string _shopName="";
        private string _sName="";
        private string _shopType="";
        private int _state;
        private string _summary="";
        private string _refresh_token="";
        private string _taobao_user_nick = "";
        private string _taobao_user_id = "";
        private bool _isTmc;
        private string _design_app_id="";
        private string _design_secret="";
        private bool _orderAudit;
        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID { get; set; }
        [Property]
        public int UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }
        [Property]
        public string ComName
        {
            get { return _comName; }
            set { _comName = value; }
        }
        [Property]
        public string Leader
        {
            get { return _leader; }
            set { _leader = value; }
        }
        [Property]
        public string AppSecret
        {
            get { return _appSecret; }
            set { _appSecret = value; }
        }
        [Property]
        public string ShopName
        {
            get { return _shopName; }
            set { _shopName = value; }
        }
        [Property]
        public string SName
        {
            get { return _sName; }
            set { _sName = value; }
        }
        [Property]
        public string ShopType
        {
            get { return _shopType; }
            set { _shopType = value; }
        }
        [Property]
        public int State
        {
            get { return _state; }
            set { _state = value; }
        }
        /// <summary>
        /// AddTime is nullable, so a shop row without a value loads as null.
        /// </summary>
        [Property]
        public DateTime? AddTime { get; set; }

        [Property]
        public string Summary
        {
            get { return _summary; }
            set { _summary = value; }
        }
        /// <summary>
        /// refresh_token and the taobao_ and design_ fields are stored as plain strings exactly as
        /// assigned; nothing here encodes or validates them.
        /// </summary>
        [Property]
        public string refresh_token
        {
            get { return _refresh_token; }
            set { _refresh_token = value; }
        }

        [Property]
        public string taobao_user_nick
        {
            get { return _taobao_user_nick; }
            set { _taobao_user_nick = value; }
        }
        [Property]
        public string taobao_user_id
        {
            get { return _taobao_user_id; }
            set { _taobao_user_id = value; }
        }
        [Property]
        public bool isTmc
        {
            get { return _isTmc; }
            set { _isTmc = value; }
        }
        [Property]
        public string design_app_id
        {
            get { return _design_app_id; }
            set { _design_app_id = value; }
        }
        [Property]
        public string design_secret
        {
            get { return _design_secret; }
            set { _design_secret = value; }
        }
        [Property]
        public bool orderAudit
        {
            get { return _orderAudit; }
            set { _orderAudit = value; }
        }
        #endregion


        #region 函数块

        /// <summary>
        /// Deletes the shop row with this id outright and discards the row count. Single quotes are
        /// doubled, so 1'2 becomes 1''2 inside the literal.
        /// </summary>
        public static void Del(object id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from CE_ErpShop where id='" + Convert.ToString(id).Replace("'", "''") + "'");
            ExecuteNonQuery(strSql.ToString());
        }

        /// <summary>
        /// Despite the parameter name, the value is compared with ShopName, not ComName. The whole
        /// shop entity is returned, not an id.
        /// </summary>
        public static CeErpShop GetShopIdByName(string ComName)
        {
            return FindFirst(Restrictions.Eq("ShopName", ComName));
        }

        /// <summary>
        /// ComCode is matched against the AppSecret property, and the first matching shop entity is
        /// returned.
        /// </summary>
        public static CeErpShop GetShopIdByCode(string ComCode)
        {
            return FindFirst(Restrictions.Eq("AppSecret", ComCode));
        }

        /// <summary>
        /// Matches ShopId through a criterion on the property name id and returns the first
        /// matching shop entity.
        /// </summary>
        public static CeErpShop GetShopById(int ShopId)
        {
            return FindFirst(Restrictions.Eq("id", ShopId));
        }
        #endregion 函数块
        #endregion
    }
}
