/*
 * Maps one mailing-address row of CE_ErpMailInfo through Castle ActiveRecord. A row holds a name,
 * an identifier code, a cpCode made up of province, city and district, a creation time, and an
 * isAuth flag. Del removes a row by numeric id.
 */
using Castle.ActiveRecord;
using System;
using System.Text;

namespace IxteNix
{
    /// <summary>
    /// 邮寄地址信息
    /// </summary>
    [ActiveRecord("CE_ErpMailInfo")]
    public class CeErpMailInfo : ComBase<CeErpMailInfo>
    {
        /// <summary>
        /// 主键
        /// </summary>
        [PrimaryKey(PrimaryKeyType.Native)]
        virtual public int ID { get; set; }

        #region 用户名称
        /// <summary>
        /// 用户名称
        /// </summary>
        [Property]
        virtual public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private string _name = "";
        #endregion

        #region 标识号
        /// <summary>
        /// 标识号
        /// </summary>
        [Property]
        virtual public string code
        {
            get { return _code; }
            set { _code = value; }
        }
        private string _code = "";
        #endregion

        #region 构成地址的省 市 区
        /// <summary>
        /// 构成地址的省 市 区
        /// </summary>
        [Property]
        virtual public string cpCode
        {
            get { return _cpCode; }
            set { _cpCode = value; }
        }
        private string _cpCode = "";
        #endregion
        /// <summary>
        /// 创建时间
        /// </summary>
        [Property]
        virtual public DateTime? addTime { get; set; }
        /// <summary>
        /// 是否已经授权
        /// </summary>
        [Property]
        virtual public int isAuth
        {
            get { return _isAuth; }
            set { _isAuth = value; }
        }
        /// <summary>
        /// An integer flag starting at 0; nothing in this class changes it.
        /// </summary>
        private int _isAuth = 0;
        #region 删除CeErpMailInfo对象
        /// <summary>
        /// 删除CeErpMailInfo对象
        /// </summary>
        public static void Del(object id)
        {
            // A null or non-numeric id returns without running any SQL. Otherwise the row is
            // deleted outright.
            long key;
            if (!long.TryParse(Convert.ToString(id), out key)) { return; }
            StringBuilder strSql = new StringBuilder();
            strSql.AppendFormat("delete from CE_ErpMailInfo where id=" + key);
            ExecuteNonQuery(strSql.ToString());
        }
        #endregion
    }
}
