/*
 * Thin wrappers that pass each call to a new controller instance. One lists the users allowed on a
 * named MySQL database, and the other runs SQL against a named MsSQL database and returns a
 * DataTable.
 */
using System.Collections;
using System.Data;
using Cysafen.Knight.Core.Database;

namespace Cysafen.Knight.InnerService
{
    /// <summary>
    /// 数据库的用户和查询
    /// </summary>
    public class DbService
    {
        /// <summary>
        /// 能使用该MySQL数据库的用户
        /// </summary>
        public ArrayList GetDbUser(string database)
        {
            return new MySqlController().GetDbUser(database);
        }

        /// <summary>
        /// 在MsSQL数据库上执行查询
        /// </summary>
        public DataTable GetDataTable(string database, string sql)
        {
            return new MsSqlController().GetDataTable(database, sql);
        }
    }
}
