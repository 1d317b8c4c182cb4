/*
 * Maps one rejection-reason row of CE_ErpMethod, holding reason text and an add time. Del removes
 * a row by numeric id.
 */
using Castle.ActiveRecord;
using System;
using System.Text;

namespace IxteNix
{
    /// <summary>
    /// 打回理由
    /// </summary>
    [ActiveRecord("CE_ErpMethod")]
    public class CeErpMethod : ComBase<CeErpMethod>
    {
        /// <summary>
        /// 主键
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Native)]
        virtual public int id { get; set; }

        #region 内容 - 内容
        /// <summary>
        /// 内容 - 内容
        /// </summary>
        [Property]
        virtual public string con
        {
            get { return _con; }
            set { _con = value; }
        }
        private string _con = "";
        #endregion
        /// <summary>
        /// addTime
        /// </summary>
        [Property]
        virtual public DateTime? addTime { get; set; }

        #region 删除CeErpMethod对象
        /// <summary>
        /// 删除CeErpMethod对象
        /// </summary>
        public static void Del(object id)
        {
            // Unparsable ids return without running any SQL.
            long key;
            if (!long.TryParse(Convert.ToString(id), out key)) { return; }
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("delete from CE_ErpMethod where id=" + key);
            ExecuteNonQuery(strSql.ToString());
        }
        #endregion
    }
}
