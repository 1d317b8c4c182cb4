/*
 * Maps one row of the Ce_ErpTradeCellExtend table to a Castle ActiveRecord entity holding extra
 * per-order data keyed by ctid: sizes and units, category, scene and material names with their
 * ids, several amounts and predicted finish times. Most properties wrap a private field whose
 * initializer gives a new object an empty string, zero, or 10 for orderFrom and orderType. Only
 * the three nullable DateTime properties start out null. createInfo inserts a row carrying just
 * the ctid and the two type codes, and getByTid reads a row back by that same ctid; together they
 * form the create-then-look-up path for this record.
 */
using System;

using Castle.ActiveRecord;
using NHibernate;
using NHibernate.Criterion;

namespace IxteNix
{
    /// <summary>
    /// The attribute binds the class to the named table; every property marked [Property] becomes a
    /// column of the same name when ActiveRecord loads or saves the object.
    /// </summary>
    [ActiveRecord("Ce_ErpTradeCellExtend")]
    public class CeErpTradeCellExtend : ComBase<CeErpTradeCellExtend>
    {
        #region Property

         /// <summary>
         /// Native lets the database generate the key on insert, so ID stays 0 on a new object
         /// until Create has run.
         /// </summary>
         [PrimaryKey(PrimaryKeyType.Native)]
         public int ID { get; set; }


         /// <summary>
         /// Starting at an empty string rather than null means a row written from a new object
         /// stores empty text in columns that were never set; a NULL read back from the database
         /// still arrives as null through the setter.
         /// </summary>
         private string _ctid = "";
         [Property]
         public string ctid
         {
             get { return _ctid; }
             set { _ctid = value; }
         }

         private int _supState = 0;
         [Property]
         public int SupState
         {
             get { return _supState; }
             set { _supState = value; }
         }

         private double _payment_cyt = 0;
         [Property]
         public double payment_cyt
         {
             get { return _payment_cyt; }
             set { _payment_cyt = value; }
         }

         private double _urgentCharge = 0;
         [Property]
         public double urgentCharge
         {
             get { return _urgentCharge; }
             set { _urgentCharge = value; }
         }


         private string _spu_id = "";
         [Property]
         public string spu_id
         {
             get { return _spu_id; }
             set { _spu_id = value; }
         }


         private string _modExpressCom = "";
         [Property]
         public string modExpressCom
         {
             get { return _modExpressCom; }
             set { _modExpressCom = value; }
         }


         private string _modExpressNo = "";
         [Property]
         public string modExpressNo
         {
             get { return _modExpressNo; }
             set { _modExpressNo = value; }
         }

         private int _readMod = 0;
         [Property]
         public int readMod
         {
             get { return _readMod; }
             set { _readMod = value; }
         }

         private int _returnVisit = 0;
         [Property]
         public int returnVisit
         {
             get { return _returnVisit; }
             set { _returnVisit = value; }
         }

         /// <summary>
         /// The three predicted finish times have no backing field, so unlike the other columns
         /// they are null on a new object and are written as NULL unless a caller sets them.
         /// </summary>
         [Property]
         public System.DateTime? predictFinishDesignTime { get; set; }

         [Property]
         public System.DateTime? predictFinishPlaceTime { get; set; }

         [Property]
         public System.DateTime? predictFinishSendTime { get; set; }


         private string _cate1 = "";
         [Property]
         public string cate1
         {
             get { return _cate1; }
             set { _cate1 = value; }
         }

         private string _cate2 = "";
         [Property]
         public string cate2
         {
             get { return _cate2; }
             set { _cate2 = value; }
         }

         private string _scene = "";
         [Property]
         public string scene
         {
             get { return _scene; }
             set { _scene = value; }
         }

         private string _material = "";
         [Property]
         public string material
         {
             get { return _material; }
             set { _material = value; }
         }

         private double _offerAmount = 0;
         [Property]
         public double offerAmount
         {
             get { return _offerAmount; }
             set { _offerAmount = value; }
         }

         private int _numbers = 0;
         [Property]
         public int numbers
         {
             get { return _numbers; }
             set { _numbers = value; }
         }

         private string _typeScene = "";
         [Property]
         public string typeScene
         {
             get { return _typeScene; }
             set { _typeScene = value; }
         }

         private string _opScene = "";
         [Property]
         public string opScene
         {
             get { return _opScene; }
             set { _opScene = value; }
         }
         private string _craft = "";
         [Property]
         public string craft
         {
             get { return _craft; }
             set { _craft = value; }
         }

         private string _numberType = "";
         [Property]
         public string numberType
         {
             get { return _numberType; }
             set { _numberType = value; }
         }

         private string _cate1Id = "";
         [Property]
         public string cate1Id
         {
             get { return _cate1Id; }
             set { _cate1Id = value; }
         }

         private string _cate2Id = "";
         [Property]
         public string cate2Id
         {
             get { return _cate2Id; }
             set { _cate2Id = value; }
         }

         private string _cate3Id = "";
         [Property]
         public string cate3Id
         {
             get { return _cate3Id; }
             set { _cate3Id = value; }
         }

         private string _sceneId = "";
         [Property]
         public string sceneId
         {
             get { return _sceneId; }
             set { _sceneId = value; }
         }

         private string _typeSceneId = "";
         [Property]
         public string typeSceneId
         {
             get { return _typeSceneId; }
             set { _typeSceneId = value; }
         }

         private string _opSceneId = "";
         [Property]
         public string opSceneId
         {
             get { return _opSceneId; }
             set { _opSceneId = value; }
         }

         private string _materialId = "";
         [Property]
         public string materialId
         {
             get { return _materialId; }
             set { _materialId = value; }
         }

         private double _width = 0;
         [Property]
         public double width
         {
             get { return _width; }
             set { _width = value; }
         }

         

         private double _height = 0;
         [Property]
         public double height
         {
             get { return _height; }
             set { _height = value; }
         }

         private double _length = 0;
         [Property]
         public double length
         {
             get { return _length; }
             set { _length = value; }
         }

         private string _recSize = "";
         [Property]
         public string recSize
         {
             get { return _recSize; }
             set { _recSize = value; }
         }

         private string _sizeUnit = "";
         [Property]
         public string sizeUnit
         {
             get { return _sizeUnit; }
             set { _sizeUnit = value; }
         }

         private string _numberUnit = "";
         [Property]
         public string numberUnit
         {
             get { return _numberUnit; }
             set { _numberUnit = value; }
         }

         /// <summary>
         /// orderFrom and orderType both default to 10, the same value createInfo uses for its
         /// optional parameters, so a record built either way gets 10 unless told otherwise.
         /// </summary>
         private int _orderFrom = 10;
         [Property]
         public int orderFrom
         {
             get { return _orderFrom; }
             set { _orderFrom = value; }
         }

         private int _quantity = 0;
         [Property]
         public int quantity
         {
             get { return _quantity; }
             set { _quantity = value; }
         }

         private double _discountAmount = 0;
         [Property]
         public double discountAmount
         {
             get { return _discountAmount; }
             set { _discountAmount = value; }
         }

         private double _differentAmount = 0;
         [Property]
         public double differentAmount
         {
             get { return _differentAmount; }
             set { _differentAmount = value; }
         }

         private string _differentSplitNo = "";
         [Property]
         public string differentSplitNo
         {
             get { return _differentSplitNo; }
             set { _differentSplitNo = value; }
         }

         private int _orderType = 10;
         [Property]
         public int orderType
         {
             get { return _orderType; }
             set { _orderType = value; }
         }

         private string _parentOrderSn = "";
         [Property]
         public string parentOrderSn
         {
             get { return _parentOrderSn; }
             set { _parentOrderSn = value; }
         }
        #endregion

        /// <summary>
        /// Returns the first row whose ctid column equals the argument. Expression.Sql passes its
        /// text straight into the generated WHERE clause and binds the value to the ? placeholder
        /// as a string parameter, so ctid here is a column name, not a property path.
        /// </summary>
        public static CeErpTradeCellExtend getByTid(string ctid)
        {
           // A null argument is turned into an empty string, so getByTid(null) looks for rows with
           // an empty ctid rather than matching NULL; the cast passes a null result through
           // unchanged.
           return  (CeErpTradeCellExtend)CeErpTradeCellExtend.FindFirst(Expression.Sql("ctid=?", ctid ?? "", NHibernateUtil.String));
        }


        /// <summary>
        /// Inserts a new record for tid with the given order type and origin codes; every other
        /// column keeps the defaults from the field initializers. Nothing here looks for an
        /// existing row first, so each call adds another row, and getByTid afterwards returns
        /// whichever one FindFirst yields.
        /// </summary>
        public static void createInfo(string tid,int type=10,int from=10)
        {
                CeErpTradeCellExtend info = new CeErpTradeCellExtend();
                info.ctid = tid;
                info.orderFrom = from;
                info.orderType = type;

                // Create issues the INSERT; only after it returns does info.ID hold the
                // database-generated key, though the object is not handed back to the caller.
                info.Create();
        }
    }
}
