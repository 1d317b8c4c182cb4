/*
 * Maps table SupplierLog, a record of a change made by a user that holds the old and new content
 * and the time of the change. Del removes one row by numeric id through raw SQL.
 */
using System;
using System.Text;
using NHibernate.Criterion;
using Castle.ActiveRecord;

namespace IxteNix
{
    /// <summary>
    /// ORM映射实体类[SupplierLog]的实体类
    /// </summary>
    [ActiveRecord("SupplierLog")]
    public class SupplierLog : ComBase<SupplierLog>
    {
        /// <summary>
        /// NHibernate needs a public parameterless constructor to create instances when it loads
        /// rows.
        /// </summary>
        public SupplierLog() { }
        #region Model
        private int _userID;
        private string _userName = "";
        private string _oldContent = "";
        private string _newContent = "";
        [PrimaryKey(PrimaryKeyType.Native)]
        public int ID { get; set; }
        [Property]
        public int UserID
        {
            set { _userID = value; }
            get { return _userID; }
        }
        [Property]
        public string UserName
        {
            set { _userName = value; }
            get { return _userName; }
        }
        [Property]
        public string OldContent
        {
            set { _oldContent = value; }
            get { return _oldContent; }
        }
        [Property]
        public string NewContent
        {
            set { _newContent = value; }
            get { return _newContent; }
        }
        [Property]
        public DateTime? ModifyTime { get; set; }
        #endregion
        #region 自定义附加方法

        /// <summary>
        /// 删除
        /// </summary>
        public static void Del(object id)
        {
            // Only the parsed long goes into the SQL. A null, empty or non-numeric id returns
            // without running a statement, and for "5" the statement is delete from SupplierLog
            // where id=5.
            long key;
            if (!long.TryParse(Convert.ToString(id), out key))
                return;
            StringBuilder strSql = new StringBuilder();

            strSql.AppendFormat(
                @"delete from SupplierLog where id={0}", key);
            ExecuteNonQuery(strSql.ToString());
        }

        #endregion
    }
}
