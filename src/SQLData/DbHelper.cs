/*
 * Gives the library its SQL Server access: the caller sets one connection string at start-up, and
 * each read of DbConn builds a new SqlDataAccess from the string's value at that moment.
 * SqlDataAccess opens a new connection for each call and disposes of it before returning, so no
 * connection or transaction carries over from one call to the next.
 */
using System.Data;
using System.Data.SqlClient;

namespace SQLData
{
    /// <summary>
    /// 数据库帮助类：调用方在启动时设置连接串
    /// </summary>
    public static class DbHelper
    {
        /// <summary>
        /// 连接串，调用方启动时设置（与 ActiveRecordStarter.Initialize 同一数据库）
        /// </summary>
        public static string ConnectionString { get; set; }

        /// <summary>
        /// ConnectionString must be set before this is used; if it is unset, each call fails when
        /// it opens the connection.
        /// </summary>
        public static IDataAccess DbConn
        {
            get { return new SqlDataAccess(ConnectionString); }
        }

        public static DbTrans DbTran
        {
            get { return new DbTrans(); }
        }
    }

    /// <summary>
    /// 事务对象（无成员调用）
    /// </summary>
    public class DbTrans
    {
    }

    /// <summary>
    /// 基于 System.Data.SqlClient 的数据访问，每次调用打开并关闭连接
    /// </summary>
    public class SqlDataAccess : IDataAccess
    {
        private readonly string connectionString;

        public SqlDataAccess(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public DataSet ExecuteDataset(string sql)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            using (SqlDataAdapter adapter = new SqlDataAdapter(sql, conn))
            {
                DataSet ds = new DataSet();
                // Fill opens the closed connection itself and closes it again afterwards, which is
                // why no Open call comes before it.
                adapter.Fill(ds);
                return ds;
            }
        }

        public int ExecuteNonQuery(string sql)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                conn.Open();
                return cmd.ExecuteNonQuery();
            }
        }

        public object ExecuteScalar(string sql)
        {
            return ExecuteScalar(CommandType.Text, sql);
        }

        public object ExecuteScalar(CommandType commandType, string commandText, params SqlParameter[] parameters)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand(commandText, conn))
            {
                cmd.CommandType = commandType;
                if (parameters != null) cmd.Parameters.AddRange(parameters);
                conn.Open();
                object result = cmd.ExecuteScalar();
                // Clearing releases the SqlParameter objects from this command, so the caller can
                // still read output values and reuse the same parameters on another command;
                // adding them while they still belong to this one would throw.
                cmd.Parameters.Clear();
                return result;
            }
        }
    }
}
