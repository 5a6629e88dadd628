using System;
using System.Data;
using System.Data.SqlClient;

namespace Cysafen.Knight.Core.Database
{
    /// <summary>
    /// MsSQL数据库操作(本机默认实例,Windows身份验证)
    /// </summary>
    public class MsSqlController : DataBaseController
    {
        private const string ConnectionString = "Data Source=(local);Initial Catalog=master;Integrated Security=SSPI;Connect Timeout=5";

        private static string QuoteName(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// 在指定数据库上执行查询
        /// </summary>
        public DataTable GetDataTable(string database, string sql)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(ConnectionString);
            builder.InitialCatalog = database;
            using (SqlConnection conn = new SqlConnection(builder.ConnectionString))
            using (SqlDataAdapter adapter = new SqlDataAdapter(sql, conn))
            {
                DataTable table = new DataTable();
                adapter.Fill(table);
                return table;
            }
        }

        public override bool DataBaseBak(string dbName, string file, bool flag)
        {
            try
            {
                string sql = "backup database " + QuoteName(dbName) + " to disk=@file" + (flag ? " with differential" : " with init");
                using (SqlConnection conn = new SqlConnection(ConnectionString))
                using (SqlCommand cmd = new SqlCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@file", file);
                    cmd.CommandTimeout = 0;
                    conn.Open();
                    cmd.ExecuteNonQuery();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
