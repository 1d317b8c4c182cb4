/*
 * Maps records of CE_ErpTradeSpu, keyed by a generated ID and carrying spuId, tid, category,
 * serialNumber, several other text fields, a shopId and two timestamps. The isSync flag and
 * message sit outside the ActiveRecord mapping, so they are written only by the raw SQL in
 * updateAsync and updateError, which select the row by ID. GetBySpuId finds a record by its spuId.
 */
using System;

using Castle.ActiveRecord;
using NHibernate.Criterion;

namespace IxteNix
{
    [ActiveRecord("CE_ErpTradeSpu")]
    public class CeErpTradeSpu : ComBase<CeErpTradeSpu>
    {
        #region Property

         [PrimaryKey(PrimaryKeyType.Native)]
         public int ID { get; set; }

         [Property]
         public System.DateTime? createTime { get; set; }

         private string _spuId = "";
         [Property]
         public string spuId
         {
             get { return _spuId; }
             set { _spuId = value; }
         }

         private string _tid = "";
         [Property]
         public string tid
         {
             get { return _tid; }
             set { _tid = value; }
         }

         private string _category = "";
         [Property]
         public string category
         {
             get { return _category; }
             set { _category= value; }
         }

         private string _serialNumber = "";
         [Property]
         public string serialNumber
         {
             get { return _serialNumber; }
             set { _serialNumber = value; }
         }

         private string _operate = "";
         [Property]
         public string operate
         {
             get { return _operate; }
             set { _operate = value; }
         }

         private string _designer = "";
         [Property]
         public string designer
         {
             get { return _designer; }
             set { _designer = value; }
         }

         private string _atta = "";
         [Property]
         public string atta
         {
             get { return _atta; }
             set { _atta = value; }
         }

         private int _shopId = 0;
         [Property]
         public int shopId
         {
             get { return _shopId;}
             set { _shopId = value;}
         }

         [Property]
         public System.DateTime? upTime { get; set; }

         /// <summary>
         /// This property and message lack the [Property] attribute, so ActiveRecord neither loads
         /// nor saves them. On a loaded object they hold false and an empty string whatever the
         /// columns contain.
         /// </summary>
         private bool _isSync = false;
         public bool isSync
         {
             get { return _isSync; }
             set { _isSync = value; }
         }


         private string _message = "";
         public string message
         {
             get { return _message; }
             set { _message = value; }
         }
        #endregion

        public static CeErpTradeSpu GetBySpuId(string spuId)
         {
             // Criterion on the mapped spuId property; the argument is passed on unchanged, null
             // included.
             return (CeErpTradeSpu)CeErpTradeSpu.FindFirst(Restrictions.Eq("spuId", spuId));
         }

        public static void updateAsync(string id)
        {
            // Marks the row as synced by setting the isSync column to 1 directly in the database,
            // since the property of the same name is not mapped.
            CeErpTradeSpu.ExecuteNonQuery(string.Format("update CE_ErpTradeSpu set isSync=1 where ID='{0}'", (id ?? "").Replace("'", "''")));
        }

        public static void updateError(string id, string message)
        {
            // Placeholder {0} is the ID and {1} the message text; both have single quotes doubled
            // before they are placed inside quoted SQL literals.
            CeErpTradeSpu.ExecuteNonQuery(string.Format("update CE_ErpTradeSpu set message='{1}' where ID='{0}'", (id ?? "").Replace("'", "''"), (message ?? "").Replace("'", "''")));
        }
    }
}
