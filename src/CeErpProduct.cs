/*
 * Maps one CE_ErpProduct row to an ActiveRecord entity based on ComBase<CeErpProduct>. The row
 * holds category, type, name, material, craft, unit, price, picture path, lock, delete and audit
 * columns plus a FormJson string. Three static helpers reach the same table in different ways. Del
 * sends raw SQL through the inherited ExecuteNonQuery, and GetById builds an NHibernate criterion
 * for FindFirst and returns a mapped entity. Get reads every row through DbConn as an untyped
 * DataTable. Each property passes straight through to its backing field.
 */
using Castle.ActiveRecord;
using System;
using System.Linq;
using System.Text;
using System.Data;
using NHibernate.Criterion;
using System.Web;
namespace IxteNix
{
    /// <summary>
    /// CeErpProduct 的摘要说明
    /// </summary>
    [ActiveRecord("CE_ErpProduct")]
    public class CeErpProduct : ComBase<CeErpProduct>
    {

        #region 构造函数
        public CeErpProduct()
        {
        }
        #region 字段属性
        /// <summary>
        /// Every string field starts as an empty string and every number at 0, so a newly
        /// constructed product has no null text columns.
        /// </summary>
        private int _pCategory;
        private string _pCategoryText="";
        private string _pSupTypeId="";
        private string _pSupType="";
        private string _pTypeId="";
        private string _pType="";
        private string _spu="";
        private string _pNo="";
        private string _pName="";
        private string _shortName="";
        private string _pNum="";
        private string _pMaterial="";
        private string _pCraft="";
        /// <summary>
        /// These flags are held as int rather than bool, so any integer can be stored; nothing here
        /// limits them to 0 and 1.
        /// </summary>
        private int _isAutoDistribute;
        private int _isNeedDesignPrice;
        private double _chang;
        private double _kuang;
        private double _gao;
        private string _chiCunUnit="";
        /// <summary>
        /// Each double here has a unit string beside it with a matching name, such as MianJi and
        /// MianJiUnit. Values and units are stored separately, and nothing converts between them.
        /// </summary>
        private double _mianJi;
        private string _mianJiUnit="";
        private double _tiJi;
        private string _tiJiUnit="";
        private double _weight;
        private string _weightUnit="";
        private string _color="";
        private string _spec="";
        private string _stockUnit="";
        private string _logoPicPath="";
        private string _picPath="";
        /// <summary>
        /// Prices are held as double and written to their columns exactly as assigned; nothing in
        /// this class rounds or checks them.
        /// </summary>
        private double _jiZunPrice;
        private double _chengBenPrice;
        private double _diaoPaiPrice;
        private int _isLock;
        private int _isDel;
        private string _remark="";
        private int _createUid;
        private string _createUserName="";
        private int _updateUid;
        private string _updateUserName="";
        private int _isAllDesignerSelect;
        /// <summary>
        /// _formJson is public, so it can be changed directly as well as through FormJson. The
        /// [Property] mapping sits on FormJson.
        /// </summary>
        public string _formJson = "";

    /// <summary>
    /// Native leaves key generation to the database, so ID is 0 on a new instance until it is
    /// saved.
    /// </summary>
    [PrimaryKey(PrimaryKeyType.Native)]
        public int ID { get; set; }

        [Property]
        public int PCategory
        {
            get { return _pCategory; }
            set { _pCategory = value; }
        }
        [Property]
        public string PCategoryText
        {
            get { return _pCategoryText; }
            set { _pCategoryText = value; }
        }

        [Property]
        public string PSupTypeId
        {
            get { return _pSupTypeId; }
            set { _pSupTypeId = value; }
        }
        [Property]
        public string PSupType
        {
            get { return _pSupType; }
            set { _pSupType = value; }
        }
        [Property]
        public string PTypeId
        {
            get { return _pTypeId; }
            set { _pTypeId = value; }
        }
        [Property]
        public string PType
        {
            get { return _pType; }
            set { _pType = value; }
        }
        [Property]
        public string Spu
        {
            get { return _spu; }
            set { _spu = value; }
        }
        [Property]
        public string PNo
        {
            get { return _pNo; }
            set { _pNo = value; }
        }
        [Property]
        public string PName
        {
            get { return _pName; }
            set { _pName = value; }
        }
        [Property]
        public string ShortName
        {
            get { return _shortName; }
            set { _shortName = value; }
        }
        [Property]
        public string PNum
        {
            get { return _pNum; }
            set { _pNum = value; }
        }
        [Property]
        public string PMaterial
        {
            get { return _pMaterial; }
            set { _pMaterial = value; }
        }
        [Property]
        public string PCraft
        {
            get { return _pCraft; }
            set { _pCraft = value; }
        }
        [Property]
        public int IsAutoDistribute
        {
            get { return _isAutoDistribute; }
            set { _isAutoDistribute = value; }
        }
        [Property]
        public int IsNeedDesignPrice
        {
            get { return _isNeedDesignPrice; }
            set { _isNeedDesignPrice = value; }
        }
        [Property]
        public double Chang
        {
            get { return _chang; }
            set { _chang = value; }
        }
        [Property]
        public double Kuang
        {
            get { return _kuang; }
            set { _kuang = value; }
        }
        [Property]
        public double Gao
        {
            get { return _gao; }
            set { _gao = value; }
        }
        [Property]
        public string ChiCunUnit
        {
            get { return _chiCunUnit; }
            set { _chiCunUnit = value; }
        }
        [Property]
        public double MianJi
        {
            get { return _mianJi; }
            set { _mianJi = value; }
        }
        [Property]
        public string MianJiUnit
        {
            get { return _mianJiUnit; }
            set { _mianJiUnit = value; }
        }
        [Property]
        public double TiJi
        {
            get { return _tiJi; }
            set { _tiJi = value; }
        }
        [Property]
        public string TiJiUnit
        {
            get { return _tiJiUnit; }
            set { _tiJiUnit = value; }
        }
        [Property]
        public double Weight
        {
            get { return _weight; }
            set { _weight = value; }
        }
        [Property]
        public string WeightUnit
        {
            get { return _weightUnit; }
            set { _weightUnit = value; }
        }
        [Property]
        public string Color
        {
            get { return _color; }
            set { _color = value; }
        }
        [Property]
        public string Spec
        {
            get { return _spec; }
            set { _spec = value; }
        }
        [Property]
        public string StockUnit
        {
            get { return _stockUnit; }
            set { _stockUnit = value; }
        }
        [Property]
        public string LogoPicPath
        {
            get { return _logoPicPath; }
            set { _logoPicPath = value; }
        }
        [Property]
        public string PicPath
        {
            get { return _picPath; }
            set { _picPath = value; }
        }
        [Property]
        public double JiZunPrice
        {
            get { return _jiZunPrice; }
            set { _jiZunPrice = value; }
        }
        [Property]
        public double ChengBenPrice
        {
            get { return _chengBenPrice; }
            set { _chengBenPrice = value; }
        }
        [Property]
        public double DiaoPaiPrice
        {
            get { return _diaoPaiPrice; }
            set { _diaoPaiPrice = value; }
        }
        [Property]
        public int IsLock
        {
            get { return _isLock; }
            set { _isLock = value; }
        }
        [Property]
        public int IsDel
        {
            get { return _isDel; }
            set { _isDel = value; }
        }
        [Property]
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        [Property]
        public int CreateUid
        {
            get { return _createUid; }
            set { _createUid = value; }
        }
        [Property]
        public string CreateUserName
        {
            get { return _createUserName; }
            set { _createUserName = value; }
        }
        /// <summary>
        /// CreateTime and UpdateTime are non-nullable, so an instance where they were never set
        /// holds DateTime.MinValue. Nothing in this class fills them in.
        /// </summary>
        [Property]
        public DateTime CreateTime { get; set; }
        [Property]
        public int UpdateUid
        {
            get { return _updateUid; }
            set { _updateUid = value; }
        }
        [Property]
        public string UpdateUserName
        {
            get { return _updateUserName; }
            set { _updateUserName = value; }
        }
        [Property]
        public DateTime UpdateTime { get; set; }
        [Property]
        public int IsAllDesignerSelect
        {
            get { return _isAllDesignerSelect; }
            set { _isAllDesignerSelect = value; }
        }
        [Property]
        public string FormJson
        {
            get { return _formJson; }
            set { _formJson = value; }
        }
        #endregion



        /// <summary>
        /// Removes the row with this id outright rather than setting IsDel, so afterwards neither
        /// GetById nor Get returns it.
        /// </summary>
        public static void Del(object id)
        {
            StringBuilder strSql = new StringBuilder();
            // Single quotes in the id are doubled, so 1'2 becomes 1''2 and stays inside the quoted
            // literal. The id is always written as a quoted literal, even when it is a number.
            strSql.Append("delete from CE_ErpProduct where id='" + Convert.ToString(id).Replace("'", "''") + "'");
            // The value ExecuteNonQuery returns is discarded, so the caller is not told how many
            // rows were removed.
            ExecuteNonQuery(strSql.ToString());
        }

        /// <summary>
        /// Returns the first CE_ErpProduct entity whose mapped ID equals id, found through an
        /// NHibernate equality criterion.
        /// </summary>
        public static CeErpProduct GetById(int id)
        {
            return FindFirst(Restrictions.Eq("ID", id));
        }

        /// <summary>
        /// Reads every product row with all its columns into a DataTable, bypassing the
        /// ActiveRecord mapping. Column names therefore come from the table, not from these
        /// properties.
        /// </summary>
        public static DataTable Get()
        {
            // PTypeId is mapped as a string, so if the column holds text the main order is
            // textual: 10 sorts before 9. Within one PTypeId, rows come in ascending ID order.
            string strSql = "select * from CE_ErpProduct order by PTypeId,ID asc";
            // Only the first table of the returned DataSet is handed back; it holds the result of
            // the single select.
            return DbConn.ExecuteDataset(strSql).Tables[0];
        }

        #endregion
    }
}
