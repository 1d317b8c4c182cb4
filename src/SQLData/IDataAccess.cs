/*
 * Declares the calls DbHelper.DbConn offers: fill a DataSet, run a statement for its affected-row
 * count, or get the first row's first column.
 */
using System.Data;
using System.Data.SqlClient;

namespace SQLData
{
    /// <summary>
    /// 数据访问接口：在一个数据库连接上执行 SQL
    /// </summary>
    public interface IDataAccess
    {
        DataSet ExecuteDataset(string sql);

        int ExecuteNonQuery(string sql);

        object ExecuteScalar(string sql);

        /// <summary>
        /// 执行命令（文本或存储过程），返回首行首列；输出参数在返回后填好
        /// </summary>
        object ExecuteScalar(CommandType commandType, string commandText, params SqlParameter[] parameters);
    }
}
