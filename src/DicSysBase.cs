/*
 * Models tree-shaped dictionary records kept in a SQL table, where each row has a ParentID, a Sort
 * order within its parent and a Path that lists its ancestor ids between '|' characters. The
 * methods build SQL text and run it through DbConn or the inherited ExecuteDataset,
 * ExecuteNonQuery and TransExecuteNonQuery helpers. List queries order rows by ParentID and then
 * Sort. Moving, path rebuilding and subtree deletion all depend on the Path format that UpdatePath
 * produces. GetEntity copies one row into the current instance and returns that instance.
 */
using System;
using System.Text;
using System.Data;
using SQLData;

using Castle.ActiveRecord;
using NHibernate.Cfg;
using log4net;
namespace IxteNix
{
    public class DicSysBase:ComBase<DicSysBase>
    {
        #region 实体
        [PrimaryKey(PrimaryKeyType.Identity)]
        public int ID { get; set; }
        /// <summary>
        /// Zero marks a root node; UpdatePath and the path format both treat parentid 0 as having
        /// no ancestors.
        /// </summary>
        [Property]
        public int ParentID { get; set; }
        private string _name = "";
        [Property]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        private string _code = "";
        [Property]
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        public bool _oldOrder = false;
        [Property]
        public bool OldOrder
        {
            get { return _oldOrder; }
            set { _oldOrder = value; }
        }

        /// <summary>
        /// Holds the ancestor ids, each followed by '|', and starts with '|'. For example, "|3|7|"
        /// means the parent is 7 and 7's parent is the root 3. The node's own id is not included.
        /// </summary>
        private string _path = "";
        [Property]
        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }
        /// <summary>
        /// Orders siblings; GetDataTable and GetTable sort by ParentID first and then by this
        /// value.
        /// </summary>
        [Property]
        public int Sort { get; set; }
        [Property]
        public bool IsDel { get; set; }
        private string _memo = "";
        [Property]
        public string Memo
        {
            get { return _memo; }
            set { _memo = value; }
        } 
        #endregion

        #region 自定义字段
        /// <summary>
        /// Members in this region have no [Property] attribute, so ActiveRecord does not map them
        /// to columns. GetEntity sets Url, Tag and isOperate only when the queried table has those
        /// columns.
        /// </summary>
        public string rootName;
        public string titleName;
        public string tableName;
        public string _url = "";
        public virtual string Url
        {
            get { return _url; }
            set { _url = value; }
        }
        public string _tag = "";
        public virtual string Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }
        public string _icon = "";
        public string Icon
        {
            get { return _icon; }
            set { _icon = value; }
        }
        public string _pemShop = "";
        public string pemShop
        {
            get { return _pemShop; }
            set { _pemShop = value; }
        }

        public string _pCode = "";
        public string PCode
        {
            get { return _pCode; }
            set { _pCode = value; }
        }


        public bool _isOperate = false;
        public virtual bool isOperate
        {
            get { return _isOperate; }
            set { _isOperate = value; }
        }

        /// <summary>
        /// 中间类 字段
        /// </summary>
        public string _hostFieldName = "";
        public string HostFieldName
        {
            get { return _hostFieldName; }
            set { _hostFieldName = value; }
        }

        public string _hostName = "";
        public string HostName
        {
            get { return _hostName; }
            set { _hostName = value; }
        }


        public double _maxStock = 0;
        public double MaxStock
        {
            get { return _maxStock; }
            set { _maxStock = value; }
        }
        public double _warningStock = 0;
        public double WarningStock
        {
            get { return _warningStock; }
            set { _warningStock = value; }
        }

        #endregion
        /// <summary>
        /// The base version returns an empty string; derived classes can override it because it is
        /// virtual.
        /// </summary>
        public virtual string GetCode(string pCode, int pId) {
            return "";
        }

        /// <summary>
        /// 事物 父节点修改
        /// </summary>
        /// <param name="id"></param>
        /// <param name="pId"></param>
        /// <param name="sort"></param>
        /// <param name="table"></param>
        public void TransModular(object id, object pId,int sort, string table)
        {
            // If the table name is empty, the method returns without running anything.
            if (table == "") { return; }
            int nodeId = Convert.ToInt32(id);
            int parentId = Convert.ToInt32(pId);
            StringBuilder sbSql = new StringBuilder();
            // Runs as one transactional batch. The old parent is read into @oldid before parentid
            // is overwritten, because the REPLACE step needs it. For example, moving node 7 from
            // parent 3 to parent 5 turns "|1|3|" into "|1|5|" in node 7's path. Every row whose
            // path contains "|7|" has its "|3|" replaced the same way.
            sbSql.AppendFormat("declare @oldid int;");
            sbSql.AppendFormat("select @oldid=parentid from {1} where id={0} ;", nodeId, table);
            sbSql.AppendFormat("update {2} set path=REPLACE(Path,'|'+Convert(varchar,@oldid)+'|','|{0}|') where path like  '%|'+(select Convert(varchar,id) from {2} where ID={1})+'|%' or ID={1} ;",parentId,nodeId, table);
            sbSql.AppendFormat("update {3} set parentid={0},sort={1} where id={2} ;", parentId, sort,nodeId, table);
            TransExecuteNonQuery(sbSql.ToString());
        }

        /// <summary>
        /// 细分 竖行
        /// </summary>
        /// <param name="id"></param>
        /// <param name="prev"></param>
        /// <param name="st"></param>
        /// <param name="et"></param>
        public void SaveLine(object id, string prev,int st,int et, string table)
        {
            int parentId = Convert.ToInt32(id);
            StringBuilder sbSql = new StringBuilder();
            // Inserts et rows with sort values st through st+et-1; an et of zero or less adds
            // nothing. Numbers below 10 are zero-padded, so prev "A", st 8 and et 3 give names
            // A08, A09 and A10. Quotes in the name are doubled for the SQL literal.
            for (int i = st; i < st+et; i++)
            {
                sbSql.AppendFormat("insert into {0}(parentid,name,sort)values({1},'{2}',{3}) ;", table, parentId, (prev +(i<10? "0"+i.ToString():i.ToString())).Replace("'", "''"),i);
            }
            TransExecuteNonQuery(sbSql.ToString());
        }

        #region 常用方法

        /// <summary>
        /// 返回所有节点
        /// </summary>
        /// <returns></returns>
        public DataTable GetDataTable()
        {
            return GetDataTable("");
        }

        /// <summary>
        /// 根据条件返回 节点
        /// </summary>
        /// <param name="sWhere"></param>
        /// <returns></returns>
        public DataTable GetDataTable(string sWhere)
        {
            return GetDataTable(0,sWhere);
        }
        /// <summary>
        /// 根据条件返回 节点 返回项数
        /// </summary>
        /// <param name="top"></param>
        /// <param name="sWhere"></param>
        /// <returns></returns>
        public DataTable GetDataTable(int top,string sWhere)
        {
            // A top of zero or less means no row limit. An empty sWhere omits the WHERE clause.
            // The {2} slot places "Top n" right after select.
            string stop = top > 0 ? "Top " + top.ToString() : "";
            string Sqlstr = "select {2} * from {0} {1} order by ParentID,Sort";
            DataSet ds = DbConn.ExecuteDataset(string.Format(Sqlstr, TName, sWhere == "" ? "" : " where " + sWhere, stop));
            // Returns null when the call yields no dataset or no tables, so callers must check for
            // null.
            if (ds != null && ds.Tables.Count > 0)
            {
                return ds.Tables[0];
            }
            return null;
        }
        /// <summary>
        /// 按照指定名称查询
        /// </summary>
        /// <param name="sName"></param>
        /// <returns></returns>
        public static DataTable GetTable(string sName,string sWhere)
        {
            string Sqlstr = "select * from {0} {1} Order By ParentID,Sort";
            DataSet ds = DbConn.ExecuteDataset(string.Format(Sqlstr, sName, sWhere == "" ? "" : " where " + sWhere));
            if (ds != null && ds.Tables.Count > 0)
            {
                return ds.Tables[0];
            }
            return null;
        }
        /// <summary>
        /// 返回实体
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public object GetEntity(object id)
        {
            // Returns null when no row matches. Otherwise it overwrites this instance's properties
            // and returns this. Code, Path, Sort, IsDel, OldOrder and Memo must exist as columns.
            // Url, Tag and isOperate are optional.
            DataTable _table = GetDataTable("ID=" + Convert.ToInt32(id).ToString());
            if (_table.Rows.Count == 0) { return null; }
            ID = Convert.ToInt32(_table.Rows[0]["ID"]);
            Name = _table.Rows[0]["Name"].ToString();
            ParentID = Convert.ToInt32(_table.Rows[0]["ParentID"]);
            if (_table.Columns.Contains("Url"))
            {
                Url = _table.Rows[0]["Url"].ToString();
            }
            if (_table.Columns.Contains("Tag"))
            {
                Tag = _table.Rows[0]["Tag"].ToString();
            }
            if (_table.Columns.Contains("isOperate"))
            {
                isOperate = Convert.ToBoolean(_table.Rows[0]["isOperate"]);
            }

            Code = _table.Rows[0]["Code"].ToString();
            Path = _table.Rows[0]["Path"].ToString();
            Sort = Convert.ToInt32(_table.Rows[0]["Sort"]);
            IsDel = Convert.ToBoolean(_table.Rows[0]["IsDel"]);
            OldOrder = Convert.ToBoolean(_table.Rows[0]["OldOrder"]);
            Memo= _table.Rows[0]["Memo"].ToString();
            return this;
        }
        /// <summary>
        /// 返回父类名称
        /// </summary>
        /// <param name="pId"></param>
        /// <returns></returns>
        public object GetParentName(int pId)
        {
            string Sqlstr = "select Name from {0} where ID={1}";
            return DbConn.ExecuteScalar(string.Format(Sqlstr, TName, pId));
        }
        /// <summary>
        /// 返回父类路径
        /// </summary>
        /// <param name="pId"></param>
        /// <returns></returns>
        public object GetParentPath(int pId)
        {
            string Sqlstr = "select Path from {0} where ID={1}";
            return DbConn.ExecuteScalar(string.Format(Sqlstr, TName, pId));
        }
        /// <summary>
        /// 根据关键字返回所选字段 返回一行
        /// </summary>
        /// <param name="fields"></param>
        /// <param name="pId"></param>
        /// <returns></returns>
        public DataRow GetParentFields(string fields, int pId)
        {
            // fields is a column list placed into the select as written, for example "Name,Path".
            // Returns null when no row has ID pId.
            DataTable _table = ExecuteDataset(string.Format("select {2} from {0} where ID={1}", TName, pId, fields)).Tables[0];
            if (_table != null && _table.Rows.Count > 0)
            {
                return _table.Rows[0];
            }
            return null;
        }


        /// <summary>
        /// 通过名称返回字段
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static object GetFieldByName(string field,string table, string name)
        {
            // Single quotes in name are doubled so the value stays inside the string literal. The
            // result is whatever the first column of the first matching row holds.
            string Sqlstr =string.Format("select {0} from {1} where Name='{2}'", field, table, name == null ? null : name.Replace("'", "''"));
            return DbConn.ExecuteScalar(Sqlstr);
        }

        public static int GetIDByName(string table, string name)
        {
            object temp = GetFieldByName("ID", table, name);
            if (temp != null)
            {
                // This is an unboxing cast, so it succeeds only when the ID column comes back as a
                // 32-bit int. The method returns 0 when no row matches.
                return (int)temp;
            }
            return 0;
        }

        /// <summary>
        /// 更新路径
        /// </summary>
        /// <param name="table"></param>
        public static void UpdatePath(string table)
        {
            // The whole table is loaded once. dv selects non-root rows whose path is still empty,
            // and dv1 is filtered again for each row to find that row's parent.
            DataTable dt = ExecuteDataset("select * from " + table).Tables[0];
            DataView dv = new DataView(dt);
            DataView dv1 = new DataView(dt);
            dv.RowFilter = "parentid<>0 and path=''";
            StringBuilder sbSql = new StringBuilder();
            string path = "";
            foreach (DataRowView item in dv)
            {
                dv1.RowFilter = "id=" + item["parentid"];//查找父节点
                if (dv1.Count > 0)
                {
                    // When the parent is a root with id 3, the child's path becomes "|3|". When
                    // the parent is 7 with path "|3|", the child's path becomes "|3|7|". Rows
                    // whose parent is not in the table get no update.
                    if (dv1[0]["parentid"].ToString() == "0")
                    {
                        path = "|" + dv1[0]["id"] + "|";
                    }
                    else
                    {
                        path = dv1[0]["path"].ToString() + dv1[0]["id"] + "|";
                    }
                    sbSql.Append("update " + table + " set path ='" + path + "' where id=" + item["id"] + " ;");
                }
                if (sbSql.Length > 0) { ExecuteNonQuery(sbSql.ToString()); }

            }
        }
        /// <summary>
        /// 删除子栏目
        /// </summary>
        /// <param name="id"></param>
        public void DelChild(int id) {
            // Matches every row with "|id|" in its Path, which covers all descendants at any
            // depth. The row with that id is not matched, because its Path holds only its
            // ancestors.
            ExecuteNonQuery(string.Format("delete from {0} where Path like '%|{1}|%' ",TName, id));

        }

        #endregion

    }
}
