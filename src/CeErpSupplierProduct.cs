/*
 * Maps CE_ErpSupplierProduct rows, each tying a supplier to a product through the integer columns
 * SupplierID and ProductID, together with craft text, quantity bounds, area and two size values.
 * The two IDs are plain ints, not relation mappings. Nothing here loads or checks the referenced
 * supplier or product, and deleting a supplier through CeErpSupplier.Del leaves these rows in
 * place. Del removes one row by its own ID.
 */
using Castle.ActiveRecord;
using NHibernate.Criterion;
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace IxteNix
{
    /// <summary>
    /// 供应商关联产品工艺
    /// </summary>
    [ActiveRecord("CE_ErpSupplierProduct")]
    public class CeErpSupplierProduct : ComBase<CeErpSupplierProduct>
    {
        /// <summary>
        /// Database-generated key. This is the value that Del expects.
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID { get; set; }
        private int _supplierID;
        [Property]
        public int SupplierID
        {
            get { return _supplierID; }
            set { _supplierID = value; }
        }
        private int _productID;
        [Property]
        public int ProductID
        {
            get { return _productID; }
            set { _productID = value; }
        }
        private string _productCrafts="";
        [Property]
        public string ProductCrafts
        {
            get { return _productCrafts; }
            set { _productCrafts = value; }
        }
        /// <summary>
        /// MinNum and MaxNum are stored as assigned. No code here checks them against each other or
        /// against any order quantity.
        /// </summary>
        private int _minNum;
        [Property]
        public int MinNum
        {
            get { return _minNum; }
            set { _minNum = value; }
        }
        private int _maxNum;
        [Property]
        public int MaxNum
        {
            get { return _maxNum; }
            set { _maxNum = value; }
        }
        private string _area = "";
        [Property]
        public string Area
        {
            get { return _area; }
            set { _area = value; }
        }
        private double _sizeL;
        [Property]
        /// <summary>
        /// 尺寸
        /// 杯：直径
        /// 钥匙牌///卡牌：长度
        /// </summary>
        public double SizeL
        {
            get { return _sizeL; }
            set { _sizeL = value; }
        }
        double _sizeW;
        [Property]
        /// <summary>
        /// 尺寸
        /// 杯：高度
        /// 钥匙牌/卡牌：宽度
        /// </summary>
        public double SizeW
        {
            get { return _sizeW; }
            set { _sizeW = value; }
        }
        private int _bsort;
        //杯：标准高度：9.8cm
        //钥匙牌/卡牌：标准尺寸：长: 5.8cm 宽: 3.9cm
        [Property]
        /// <summary>
        /// 杯：标准高度
        /// 钥匙牌/卡牌：标准尺寸
        /// </summary>
        public int Bsort
        {
            get { return _bsort; }
            set { _bsort = value; }
        }

        private string _crafts = "";
        /// <summary>
        /// 工艺
        /// </summary>
        [Property]
        public string Crafts
        {
            get { return _crafts; }
            set { _crafts = value; }
        }
        private string _productText = "";
        [Property]
        /// <summary>
        /// 存备注:商品款号+尺码+可用数
        /// </summary>
        public string ProductText { get => _productText; set => _productText = value; }
        /// <summary>
        /// ProductIds keeps several ids in a single string column, so any splitting or joining is
        /// left to the callers that read or write it.
        /// </summary>
        private string _productIds = "";
        [Property]
        /// <summary>
        /// 存有产品尺码的ids
        /// </summary>
        public string ProductIds { get => _productIds; set => _productIds = value; }

        /// <summary>
        /// Uses the same integer conversion as CeErpSupplier.Del. id is parsed with the invariant
        /// culture, so only a number reaches the SQL, and a null id deletes where id=0.
        /// </summary>
        public static void Del(object id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("delete from CE_ErpSupplierProduct where id={0}", Convert.ToInt32(id, CultureInfo.InvariantCulture));
            CeErpSupplierProduct.ExecuteNonQuery(strSql.ToString());
        }
    }
}
