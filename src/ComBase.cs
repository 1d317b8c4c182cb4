/*
 * Gives each ActiveRecord entity a set of static helpers over its own table. Table names come from
 * the class's ActiveRecordAttribute and are cached per type; SimpleQuery selects from that table,
 * Query from a view name derived from it, and both run their text on DbHelper.DbConn. The Execute
 * helpers instead open a fresh NHibernate session per call, create a command on its connection,
 * enlist it when the session transaction is active and dispose the session afterwards. Code
 * generators either read the current maximum code and add one, or call a stored procedure and read
 * its output parameter. Every statement is logged at Info before it runs.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using NHibernate;
using NHibernate.Criterion;
using System.Data;
using SQLData;
using NHibernate.SqlTypes;
using System.Data.SqlClient;
using Castle.ActiveRecord;
using log4net;
using System.Text.RegularExpressions;
using NHibernate.Util;

namespace IxteNix
{
    /// <summary>
    /// Static members of a generic class exist once per closed type, so ComBase&lt;CeErpBill&gt;
    /// and ComBase&lt;CeErpCustomer&gt; each have their own _dicTable, lock objects and logger
    /// field.
    /// </summary>
    public class ComBase<T> : ActiveRecordBase<T>
    {
        /// <summary>
        /// Instance shortcut to GetTableName, so it follows the runtime type of the object, which
        /// may be a subclass of T.
        /// </summary>
        public string TName
        {
            get
            {
                return GetTableName();
            }
        }




        /// <summary>
        /// SimpleQuery, MultiQuery and Query run on this connection, whereas the Execute helpers
        /// below use a connection taken from a new NHibernate session.
        /// </summary>
        public static IDataAccess DbConn
        {
            get
            {
                return DbHelper.DbConn;
            }
        }

        public static DbTrans DbTran
        {
            get
            {
                return DbHelper.DbTran;
            }
        }

        #region 获取实体的表名

        /// <summary>
        /// Caches table names by Type so the attribute reflection runs once per type;
        /// ConcurrentDictionary lets the unlocked ContainsKey and indexer reads run alongside a
        /// TryAdd from another thread.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, string> _dicTable = new ConcurrentDictionary<Type, string>();
        /// <summary>
        /// Boxed int used only as the lock target while filling _dicTable; being a static of the
        /// generic class, there is one per closed type.
        /// </summary>
        private static object dicTable_Flag = 1;

        /// <summary>
        /// 获取数据库的表名，通过ActiveRecord特性获取(硬编码)
        /// </summary>
        public virtual string GetTableName()
        {
            // Keys on the runtime type, whereas GetName keys on typeof(T); for a plain entity both
            // are the same Type and share one cache entry.
            Type atType = this.GetType();
            if (!_dicTable.ContainsKey(atType))
            {
                lock (dicTable_Flag)
                {
                    // The second check inside the lock stops two threads that both missed the
                    // first check from looking the attribute up twice.
                    if (!_dicTable.ContainsKey(atType))
                    {
                        // If the type has no ActiveRecordAttribute, atr is null and reading Table
                        // throws NullReferenceException, so every class used here must carry the
                        // attribute.
                        ActiveRecordAttribute atr = GetAttribute<ActiveRecordAttribute>(atType);
                        _dicTable.TryAdd(atType, atr.Table);
                    }
                }
            }
            return _dicTable[atType];
        }
        /// <summary>
        /// Compares exact types with ==, so an attribute of a class derived from T0 is not
        /// returned; GetCustomAttributes(false) skips attributes declared on base classes, and null
        /// comes back when nothing matches.
        /// </summary>
        private T0 GetAttribute<T0>(Type lType) where T0 : Attribute
        {
            object[] atts = lType.GetCustomAttributes(false);
            for (int i = 0; i < atts.Length; i++)
            {
                if (typeof(T0) == atts[i].GetType())
                {
                    return (T0)atts[i];
                }
            }
            return null;
        }

        #endregion

        #region 通用基础方法



        /// <summary>
        /// 获取视图名，将表名开头的 X_、S_ 替换为 view_
        /// </summary>
        public static string GetViewName()
        {
            // Both patterns are anchored at the start and ignore case: X_Order and s_item become
            // view_Order and view_item, CE_ErpBill is unchanged, and X_S_a becomes view_S_a
            // because the second pass no longer sees a leading S_.
            return Regex.Replace(Regex.Replace(GetName(), "^X_", "view_", RegexOptions.IgnoreCase), "^S_", "view_", RegexOptions.IgnoreCase);
        }
        /// <summary>
        /// 获取数据库的表名，通过ActiveRecord特性获取(硬编码)
        /// </summary>
        public static string GetName()
        {
            // Static counterpart of GetTableName, usable without an instance; for T = CeErpBill it
            // returns CE_ErpBill.
            Type atType = typeof(T);
            if (!_dicTable.ContainsKey(atType))
            {
                lock (dicTable_Flag)
                {
                    if (!_dicTable.ContainsKey(atType))
                    {
                        ActiveRecordAttribute atr = GetAttributeByView<ActiveRecordAttribute>(atType);
                        _dicTable.TryAdd(atType, atr.Table);
                    }
                }
            }
            return _dicTable[atType];
        }




        /// <summary>
        /// Same exact-type search as GetAttribute, made static so GetName can call it without an
        /// instance.
        /// </summary>
        private static T0 GetAttributeByView<T0>(Type lType) where T0 : Attribute
        {
            object[] atts = lType.GetCustomAttributes(false);
            for (int i = 0; i < atts.Length; i++)
            {
                if (typeof(T0) == atts[i].GetType())
                {
                    return (T0)atts[i];
                }
            }
            return null;
        }





        public static DataTable SimpleQuery()
        {
            return SimpleQuery(0, "", "", "");
        }
        public static DataTable SimpleQuery(string where)
        {
            return SimpleQuery(0, "", "", where);
        }
        /// <summary>
        /// Placeholder {4} comes first so the top clause lands right after select: top 10, filter
        /// "", orderby "ID desc" and where "state=1" on CeErpBill give select  top 10 * from
        /// CE_ErpBill  where state=1  order by ID desc. A top of 0 or less means no limit.
        /// </summary>
        public static DataTable SimpleQuery(int top, string filter, string orderby, string where)
        {
            string sTop = "";
            if (top > 0) sTop = " top " + top.ToString();
            // Only "" counts as absent for each part; the other values are inserted verbatim, so
            // where and orderby are SQL fragments written by the caller.
            if (filter == "") filter = "*";
            if (orderby != "") orderby = " order by " + orderby;
            if (where != "") where = " where " + where;
            string lstrSql = string.Format("select {4} {0} from {1} {2} {3}", filter, ComBase<T>.GetName(), where, orderby, sTop);
            WirteLog(lstrSql);
            // Only the first result table of the returned DataSet is handed back.
            return DbConn.ExecuteDataset(lstrSql).Tables[0];
        }

        /// <summary>
        /// 执行多份数据集的查询
        /// </summary>
        /// <param name="sql">SQL</param>
        /// <returns></returns>
        public static DataSet MultiQuery(string sql)
        {
            WirteLog(sql);
            // Returns the whole DataSet so callers can read every result set the batch produces,
            // unlike SimpleQuery and Query, which keep only Tables[0].
            return DbConn.ExecuteDataset(sql);
        }

        /// <summary>
        /// Same text as SimpleQuery but the from clause uses GetViewName, so a type mapped to
        /// X_Order reads view_Order, while a name without X_ or S_ reads the table itself.
        /// </summary>
        public static DataTable Query(int top, string filter, string orderby, string where)
        {
            string sTop = "";
            if (top > 0) sTop = " top " + top.ToString();
            if (filter == "") filter = "*";
            if (orderby != "") orderby = " order by " + orderby;
            if (where != "") where = " where " + where;
            string lstrSql = string.Format("select {4} {0} from {1} {2} {3}", filter, ComBase<T>.GetViewName(), where, orderby, sTop);
            WirteLog(lstrSql);
            return DbConn.ExecuteDataset(lstrSql).Tables[0];
        }
        public static DataTable Query(int top, string where)
        {
            return Query(top, "", "", where);
        }
        public static DataTable Query(int topRecord)
        {
            return Query(topRecord, "");
        }
        public static DataTable Query(string filter, string orderby, string where)
        {
            return Query(0, filter, orderby, where);
        }
        /// <summary>
        /// Argument order differs between overloads: this one is orderby then where, while
        /// Query(int, string) is top then where.
        /// </summary>
        public static DataTable Query(string orderby, string where)
        {
            return Query(0, "", orderby, where);
        }
        public static DataTable Query(string where)
        {
            return Query(0, where);
        }
        /// <summary>
        /// Chains Query("") to Query(0, "") to Query(0, "", "", ""), selecting every column of
        /// every row from the view name.
        /// </summary>
        public static DataTable Query()
        {
            return Query("");
        }
        /// <summary>
        /// 事务内执行非查询的SQL语句，异常自动回滚，最后自动递交事务
        /// </summary>
        /// <param name="sql">SQL语句</param>
        public static void TransExecuteNonQuery(string sql)
        {
            WirteLog(sql);
            // The scope is Castle ActiveRecord's TransactionScope; it votes commit only after the
            // statement succeeds, and on any exception votes rollback and rethrows the same
            // exception, so the caller still sees the failure. Disposing the scope at the end of
            // using acts on that vote.
            using (TransactionScope tran = new TransactionScope())
            {
                try
                {
                    ExecuteNonQuery(sql);
                    tran.VoteCommit();
                }
                catch (Exception)
                {
                    tran.VoteRollBack();
                    throw;
                }
            }
        }
        /// <summary>
        /// 生成下一级流水码，方法帮助类
        /// </summary>
        /// <param name="field">字段名</param>
        /// <param name="table">表名</param>
        /// <param name="tag">标记码</param>
        /// <returns></returns>
        public static string CreateCode(string field, string table, string tag)
        {
            // With tag "A" and P for the current yyMM, a highest stored code of A+P+"0041" gives
            // 41 + 1 = 42 and returns A+P+"0042"; with no match isnull yields '' and the result is
            // A+P+"0001". The count restarts when the month changes the prefix, and PadLeft never
            // truncates, so after 9999 the number grows to five digits.
            string prefix = DateTime.Now.ToString("yyMM");
            // field and table are formatted into the text while the like pattern travels as @code;
            // max compares codes as strings, which ranks them numerically only because each is
            // padded to the same width.
            object nextCode = ExecuteScalarWithParams(string.Format("select isnull(max({0}),'') from {1} where {0} like @code + '%'", field, table),
                new SqlParameter[] { new SqlParameter("@code", tag + prefix) });
            if (nextCode != null && nextCode.ToString() != "")
            {
                // Replace removes every occurrence of tag+prefix, not just the leading one; what
                // remains must parse as an int or Convert.ToInt32 throws FormatException.
                int maxCode = Convert.ToInt32(nextCode.ToString().Replace(tag + prefix, "")) + 1;
                return tag + prefix + maxCode.ToString().PadLeft(4, '0');
            }
            else
            {
                return tag + prefix + "0001";
            }
        }

        /// <summary>
        /// Like CreateCode but without the year-month part and with five digits: tag "A" with a
        /// highest code of "A00007" yields "A00008", and no match yields "A00001". The like pattern
        /// matches any code beginning with tag, so codes under a longer tag such as "AB" are also
        /// scanned.
        /// </summary>
        public static string CreateNoPrevCode(string field, string table, string tag)
        {
            DateTime now = DateTime.Now;
            object nextCode = ExecuteScalarWithParams(string.Format("select isnull(max({0}),'') from {1} where {0} like @code + '%'", field, table),
                new SqlParameter[] { new SqlParameter("@code", tag) });
            if (nextCode != null && nextCode.ToString() != "")
            {
                int maxCode = Convert.ToInt32(nextCode.ToString().Replace(tag, "")) + 1;
                return tag + maxCode.ToString().PadLeft(5, '0');
            }
            else
            {
                return tag + "00001";
            }
        }
        /// <summary>
        /// 自动生成流水码
        /// </summary>
        /// <param name="field"></param>
        /// <param name="table"></param>
        /// <param name="tag"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        public static string AutoCode(string field, string table, string tag, int len)
        {
            // Same as CreateNoPrevCode with a caller-chosen width: len 6 starts at tag+"000001",
            // and a highest code of tag+"000099" gives tag+"000100".
            DateTime now = DateTime.Now;
            object nextCode = ExecuteScalarWithParams(string.Format("select isnull(max({0}),'') from {1} where {0} like @code + '%'", field, table),
                new SqlParameter[] { new SqlParameter("@code", tag) });
            if (nextCode != null && nextCode.ToString() != "")
            {
                int maxCode = Convert.ToInt32(nextCode.ToString().Replace(tag, "")) + 1;
                return tag + maxCode.ToString().PadLeft(len, '0');
            }
            else
            {
                return tag + "1".PadLeft(len, '0');
            }
        }
        /// <summary>
        /// 同步GetGenCode 存储过程
        /// </summary>
        /// <param name="tag">一级编码位，很长一段都会有此数据</param>
        /// <param name="prefix">前缀</param>
        /// <param name="len">后部截取长度 用于递归</param>
        /// <returns></returns>
        public static string GetGenCode(string tag, string prefix, int len)
        {
            // Parameter names and sizes have to line up with sp_getgencode; @otag is the only
            // output and is read back from this same SqlParameter object after the call.
            SqlParameter[] pars = new SqlParameter[]{
                new SqlParameter("@tag", SqlDbType.VarChar, 20),
                new SqlParameter("@prefix", SqlDbType.VarChar, 20),
                new SqlParameter("@codelen", SqlDbType.Int, 4),
                new SqlParameter("@otag", SqlDbType.VarChar, 50)
            };
            pars[0].Value = tag;
            pars[1].Value = prefix;
            pars[2].Value = len;
            pars[3].Direction = ParameterDirection.Output;
            // The lock serialises calls through this method within one process only; because
            // genCode is a static of the generic class, each closed ComBase<T> type has its own
            // lock object.
            lock (genCode)
            {
                ExecuteNonQueryStore("sp_getgencode", pars);
                // Read inside the lock after ExecuteNonQueryStore has filled the output parameter;
                // a DBNull output gives "" from ToString.
                return pars[3].Value.ToString();
            }
        }
        /// <summary>
        /// Identical to GetGenCode except that it calls sp_getgencode2 and locks genCode2, so calls
        /// to the two procedures never wait on each other.
        /// </summary>
        public static string GetGenCode2(string tag, string prefix, int len)
        {
            SqlParameter[] pars = new SqlParameter[]{
                new SqlParameter("@tag", SqlDbType.VarChar, 20),
                new SqlParameter("@prefix", SqlDbType.VarChar, 20),
                new SqlParameter("@codelen", SqlDbType.Int, 4),
                new SqlParameter("@otag", SqlDbType.VarChar, 50)
            };
            pars[0].Value = tag;
            pars[1].Value = prefix;
            pars[2].Value = len;
            pars[3].Direction = ParameterDirection.Output;
            lock (genCode2)
            {
                ExecuteNonQueryStore("sp_getgencode2", pars);
                return pars[3].Value.ToString();
            }
        }

        /// <summary>
        /// 根据给定的 tag 值,取得系统序列号
        /// </summary>
        /// <param name="tag">标志尾数</param>
        /// <param name="prefix">前缀</param>
        /// <returns></returns>
        public static string GetHid(string tag, string prefix)
        {
            // Calls gf_GetHid with the fixed values "01" first and "yes" fourth; tag and prefix
            // fill the second and third parameters, and the result comes back through @ls_rhid,
            // declared as 20 characters. Unlike GetGenCode, no lock is taken around the call.
            SqlParameter[] pars = new SqlParameter[]{
                new SqlParameter("@compid", SqlDbType.NVarChar, 10),
                new SqlParameter("@ls_hid", SqlDbType.NVarChar, 10),
                new SqlParameter("@indate", SqlDbType.NVarChar, 10),
                new SqlParameter("@inupd", SqlDbType.NVarChar, 10),
                new SqlParameter("@ls_rhid", SqlDbType.VarChar, 20)
            };
            pars[0].Value = "01";
            pars[1].Value = tag;
            pars[2].Value = prefix;
            pars[3].Value = "yes";
            pars[4].Direction = ParameterDirection.Output;

            ExecuteNonQueryStore("gf_GetHid", pars);

            return pars[4].Value.ToString();
        }


        #endregion

        #region SQL执行相关


        /// <summary>
        /// new By ID
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static T Get(object id)
        {
            // Converts id to int first, so "7" and 7 both find ID 7; a null id becomes 0, and a
            // non-numeric string throws FormatException.
            return FindFirst(Expression.Eq("ID", Convert.ToInt32(id)));
        }

        /// <summary>
        /// 按条件返回第一条（查询标记为可缓存），无则返回 null
        /// </summary>
        /// <param name="criterion"></param>
        /// <returns></returns>
        public static T FindOneAndCache(ICriterion criterion)
        {
            // Opens its own session, separate from any session the caller holds, and disposes it
            // on return; SetCacheable lets NHibernate's query cache answer repeated identical
            // criteria when that cache is enabled, and SetMaxResults(1) keeps UniqueResult from
            // failing when several rows match.
            using (ISession session = ActiveRecordMediator.GetSessionFactoryHolder().CreateSession(typeof(T)))
            {
                return session.CreateCriteria(typeof(T)).Add(criterion).SetCacheable(true).SetMaxResults(1).UniqueResult<T>();
            }
        }

        /// <summary>
        /// 执行有返回数据
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public static DataSet ExecuteDataset(string sql)
        {
            WirteLog(sql);
            // Each call opens a new session for T and disposes it after Fill, so the DataSet is
            // fully loaded in memory before the session goes away.
            using (ISession session = ActiveRecordMediator.GetSessionFactoryHolder().CreateSession(typeof(T)))
            {
                IDbCommand cmd = session.Connection.CreateCommand();
                cmd.CommandText = sql;
                // Enlisting attaches the command to the session's active transaction, which
                // SqlCommand needs when its connection has a pending local transaction.
                if (session.Transaction.IsActive)
                {
                    session.Transaction.Enlist(cmd as System.Data.Common.DbCommand);
                }
                // The cast to SqlCommand ties this helper to the SQL Server provider, and Fill
                // runs on the session's connection.
                SqlDataAdapter aApt = new SqlDataAdapter(cmd as SqlCommand);
                DataSet ds = new DataSet();
                aApt.Fill(ds);
                return ds;
            }
        }
        /// <summary>
        /// 执行无返回
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public static int ExecuteNonQuery(string sql)
        {
            WirteLog(sql);
            using (ISession session = ActiveRecordMediator.GetSessionFactoryHolder().CreateSession(typeof(T)))
            {
                IDbCommand cmd = session.Connection.CreateCommand();
                cmd.CommandText = sql;
                if (session.Transaction.IsActive)
                {
                    session.Transaction.Enlist(cmd as System.Data.Common.DbCommand);
                }
                // Returns the affected-row count reported by the provider.
                return cmd.ExecuteNonQuery();
            }
        }

        #region Execute Store

        /// <summary>
        /// NewStoreDataSet
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public static DataSet ExecuteDataSetStore(string sql, SqlParameter[] paras)
        {
            // sql here is the stored procedure name rather than statement text; it is still logged
            // the same way.
            WirteLog(sql);
            using (ISession session = ActiveRecordMediator.GetSessionFactoryHolder().CreateSession(typeof(T)))
            {
                IDbCommand cmd = session.Connection.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                // paras may be null for a procedure without arguments; each SqlParameter object is
                // attached to this command, so output values are written back into the caller's
                // own objects.
                if (paras != null)
                {
                    for (int i = 0; i < paras.Length; i++)
                    {
                        cmd.Parameters.Add(paras[i]);
                    }
                }
                cmd.CommandText = sql;
                if (session.Transaction.IsActive)
                {
                    session.Transaction.Enlist(cmd as System.Data.Common.DbCommand);
                }
                SqlDataAdapter aApt = new SqlDataAdapter(cmd as SqlCommand);
                DataSet ds = new DataSet();
                aApt.Fill(ds);
                return ds;
            }
        }

        /// <summary>
        /// GetGenCode, GetGenCode2 and GetHid call this, then read their output parameter from the
        /// array they passed in.
        /// </summary>
        public static int ExecuteNonQueryStore(string sql, SqlParameter[] paras)
        {
            WirteLog(sql);
            using (ISession session = ActiveRecordMediator.GetSessionFactoryHolder().CreateSession(typeof(T)))
            {
                IDbCommand cmd = session.Connection.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                if (paras != null)
                {
                    for (int i = 0; i < paras.Length; i++)
                    {
                        cmd.Parameters.Add(paras[i]);
                    }
                }
                cmd.CommandText = sql;
                if (session.Transaction.IsActive)
                {
                    session.Transaction.Enlist(cmd as System.Data.Common.DbCommand);
                }
                return cmd.ExecuteNonQuery();
            }
        }
        #endregion
        /// <summary>
        /// 执行并返回单值
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public static object ExecuteScalar(string sql)
        {
            WirteLog(sql);
            using (ISession session = ActiveRecordMediator.GetSessionFactoryHolder().CreateSession(typeof(T)))
            {
                IDbCommand cmd = session.Connection.CreateCommand();
                cmd.CommandText = sql;
                if (session.Transaction.IsActive)
                {
                    session.Transaction.Enlist(cmd as System.Data.Common.DbCommand);
                }
                // Returns the first column of the first row; when the query produces no rows the
                // provider returns null.
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Used by the code generators; unlike the stored-procedure helpers it loops over paras
        /// without a null check, so paras must be an array, possibly empty.
        /// </summary>
        private static object ExecuteScalarWithParams(string sql, SqlParameter[] paras)
        {
            WirteLog(sql);
            using (ISession session = ActiveRecordMediator.GetSessionFactoryHolder().CreateSession(typeof(T)))
            {
                IDbCommand cmd = session.Connection.CreateCommand();
                cmd.CommandText = sql;
                for (int i = 0; i < paras.Length; i++)
                {
                    cmd.Parameters.Add(paras[i]);
                }
                if (session.Transaction.IsActive)
                {
                    session.Transaction.Enlist(cmd as System.Data.Common.DbCommand);
                }
                return cmd.ExecuteScalar();
            }
        }
        #endregion

        /// <summary>
        /// log
        /// </summary>
        /// <param name="text"></param>
        private static void WirteLog(string text)
        {
            // Writes at Info through the logger named ComBase; each helper here calls this before
            // executing, so a statement is logged even when it then fails.
            logger.Info(text);
        }

        /// <summary>
        /// Lock objects for GetGenCode and GetGenCode2; they are public, so other code can lock on
        /// the same objects.
        /// </summary>
        public static object genCode = new object();
        public static object genCode2 = new object();
        private static ILog logger = LogManager.GetLogger("ComBase");


    }

}
