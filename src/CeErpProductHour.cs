/*
 * Maps one CE_ErpProductHour row to an ActiveRecord entity based on ComBase<CeErpProductHour>. The
 * row holds an integer ProductID, five integer time fields, and Material and Craft strings. A
 * static Del deletes a row by id through raw SQL.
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
    /// CeErpProductHour 的摘要说明
    /// </summary>
    [ActiveRecord("CE_ErpProductHour")]
    public class CeErpProductHour : ComBase<CeErpProductHour>
    {

        #region 构造函数
        public CeErpProductHour()
        {
        }
        #region 字段属性
        /// <summary>
        /// The time fields are plain ints starting at 0, with no unit or range check here. Material
        /// and Craft start as empty strings.
        /// </summary>
        private int _productID;
        private int _kfTime;
        private int _dsjTime;
        private int _sjzTime;
        private int _xdTime;
        private int _fhTime;
        private string _material="";
        private string _craft="";

        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID { get; set; }
        /// <summary>
        /// ProductID is a plain int; nothing in this class checks it against CE_ErpProduct.
        /// </summary>
        [Property]
        public int ProductID
        {
            get { return _productID; }
            set { _productID = value; }
        }
        [Property]
        public int kfTime
        {
            get { return _kfTime; }
            set { _kfTime = value; }
        }
        [Property]
        public int dsjTime
        {
            get { return _dsjTime; }
            set { _dsjTime = value; }
        }
        [Property]
        public int sjzTime
        {
            get { return _sjzTime; }
            set { _sjzTime = value; }
        }
        [Property]
        public int xdTime
        {
            get { return _xdTime; }
            set { _xdTime = value; }
        }
        [Property]
        public int fhTime
        {
            get { return _fhTime; }
            set { _fhTime = value; }
        }
        [Property]
        public string Material
        {
            get { return _material; }
            set { _material = value; }
        }
        [Property]
        public string Craft
        {
            get { return _craft; }
            set { _craft = value; }
        }

        #endregion

        /// <summary>
        /// Deletes the row whose id matches, doubling single quotes so 1'2 becomes 1''2 inside the
        /// literal. The row count from ExecuteNonQuery is discarded.
        /// </summary>
        public static void Del(object id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from CE_ErpProductHour where id='" + Convert.ToString(id).Replace("'", "''") + "'");
            ExecuteNonQuery(strSql.ToString());
        }

        #endregion
    }
}
