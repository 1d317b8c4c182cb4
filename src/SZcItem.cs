/*
 * Castle ActiveRecord entity for the S_ZcItem table, holding an item's owner user ID, name, code,
 * model, department, dates, state and amount. Reads and writes go through the ComBase helpers it
 * inherits, and the only extra member is a static delete by id.
 */
using System;
using System.Text;
using Castle.ActiveRecord;
using NHibernate;
using NHibernate.Criterion;

namespace IxteNix
{
    [ActiveRecord("S_ZcItem")]
    public class SZcItem:ComBase<SZcItem>
    {
        #region  成员变量
        /// <summary>
        /// String backing fields start as "", so a new object's string properties read as empty,
        /// while the nullable dates start as null.
        /// </summary>
        private int _userID;
        private int _state;
        private string _name = "";
        private string _code = "";
        private string _model = "";
        private string _dept = "";
        /// <summary>
        /// Stored as a double, so amounts are binary floating point rather than exact decimals.
        /// </summary>
        private double _amount;
        public SZcItem() { }
        #endregion

        #region 属性


        [PrimaryKey(PrimaryKeyType.Identity)]
        public  int ID { get; set; }

        [Property]
        public int UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        [Property]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [Property]
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        [Property]
        public string Model
        {
            get { return _model; }
            set { _model = value; }
        }

        [Property]
        public string Dept
        {
            get { return _dept; }
            set { _dept = value; }
        }

        [Property]
        public DateTime? GetTime { get; set; }

        [Property]
        public DateTime? LastTerm { get; set; }

        [Property]
        public int State
        {
            get { return _state; }
            set { _state = value; }
        }

        [Property]
        public DateTime? AddTime { get; set; }

        [Property]
        public double Amount
        {
            get { return _amount; }
            set { _amount = value; }
        }

        #endregion
        #region 静态方法

        /// <summary>
        /// 删除对象
        /// </summary>
        /// <param name="id"></param>
        public static void Del(object id)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            // The id is converted to an int first, so only a number goes into the SQL; a null id
            // becomes 0 and a non-numeric one throws.
            strSql.AppendFormat("delete from S_ZcItem where id=" + Convert.ToInt32(id));
            ExecuteNonQuery(strSql.ToString());
        }

 

        #endregion
    }
}
