/*
 * Models parameter types in CE_ErpOpt as a DicSysBase tree with an extra PCode string for the
 * parent type. GetTable returns every row.
 */
using System.Data;
using Castle.ActiveRecord;
namespace IxteNix
{
    /// <summary>
    /// 参数表
    /// </summary>
    [ActiveRecord("CE_ErpOpt")]
    public class CeErpOpt : DicSysBase
    {
        public CeErpOpt()
        {
            rootName = "参数类型";
            titleName = "参数类型";
            tableName = "CE_ErpOpt";

        }

        #region 父类型
        /// <summary>
        /// 父类型
        /// </summary> 
        [Property]
        virtual public string PCode
        {
            get { return _pCode; }
            set { _pCode = value; }
        }
        private string _pCode = "";
        #endregion


        /// <summary>
        /// 获取数据表
        /// </summary>
        /// <returns></returns>
        public static DataTable GetTable()
        {
            // There is no isdel or ordering filter, so deleted rows are included and the row order
            // is whatever the database returns.
            return DbConn.ExecuteDataset("select * from CE_ErpOpt ;").Tables[0];
        }

        
    }
}
