using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;

namespace Cysafen.Knight.Core.Database
{
    /// <summary>
    /// MsSQL数据库操作(本机默认实例,Windows身份验证)
    /// </summary>
    public class MsSqlController : DataBaseController
    {
        private const string ConnectionString = "Data Source=(local);Initial Catalog=master;Integrated Security=SSPI;Connect Timeout=5";

        protected override string ServiceName { get { return "MSSQLSERVER"; } }

        private static string QuoteName(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// 不能用参数的地方(如CREATE DATABASE的文件名)所用的字符串
        /// </summary>
        private static string Literal(string value)
        {
            return "N'" + value.Replace("'", "''") + "'";
        }

        /// <summary>
        /// 到指定数据库的连接
        /// </summary>
        private static SqlConnection Connection(string database)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(ConnectionString);
            builder.InitialCatalog = database;
            return new SqlConnection(builder.ConnectionString);
        }

        /// <summary>
        /// 执行SQL,参数依次为@p0,@p1...
        /// </summary>
        private static object Execute(string database, string sql, bool scalar, params object[] values)
        {
            using (SqlConnection conn = Connection(database))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                cmd.CommandTimeout = 0;
                conn.Open();
                return scalar ? cmd.ExecuteScalar() : cmd.ExecuteNonQuery();
            }
        }

        private static bool TryExecute(string database, string sql, params object[] values)
        {
            try
            {
                Execute(database, sql, false, values);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 在指定数据库上执行查询
        /// </summary>
        public DataTable GetDataTable(string database, string sql)
        {
            using (SqlConnection conn = Connection(database))
            using (SqlDataAdapter adapter = new SqlDataAdapter(sql, conn))
            {
                DataTable table = new DataTable();
                adapter.Fill(table);
                return table;
            }
        }

        public override DataSet Databases()
        {
            DataSet ds = new DataSet();
            ds.Tables.Add(GetDataTable("master", "select name from sys.databases order by name"));
            return ds;
        }

        public override string DataBasePath()
        {
            return Path.GetDirectoryName(Convert.ToString(Execute("master", "select physical_name from sys.master_files where database_id=1 and file_id=1", true)));
        }

        public override bool DataBaseCrt(string dbName, int dbSize, string path, int logSize)
        {
            string sql = string.Format("create database {0} on (name={1}, filename={2}, size={3}MB) log on (name={4}, filename={5}, size={6}MB)",
                QuoteName(dbName), QuoteName(dbName + "_data"), Literal(Path.Combine(path, dbName + ".mdf")), dbSize,
                QuoteName(dbName + "_log"), Literal(Path.Combine(path, dbName + "_log.ldf")), logSize);
            return TryExecute("master", sql);
        }

        public override bool DataBaseAttach(string dbName, string path)
        {
            return TryExecute("master", "create database " + QuoteName(dbName) + " on (filename=" + Literal(path) + ") for attach");
        }

        public override bool DataBaseBak(string dbName, string file, bool flag)
        {
            return TryExecute("master", "backup database " + QuoteName(dbName) + " to disk=@p0" + (flag ? " with differential" : " with init"), file);
        }

        public override bool DataBaseRecover(string dbName, string file)
        {
            return TryExecute("master", "restore database " + QuoteName(dbName) + " from disk=@p0 with replace", file);
        }

        public override bool ExecNonQuery(string sql)
        {
            return TryExecute("master", sql);
        }

        public override bool DataBaseZip(string dbName)
        {
            return TryExecute("master", "dbcc shrinkdatabase(@p0)", dbName);
        }

        public override bool DataBaseExists(string dbName)
        {
            try
            {
                return Convert.ToInt32(Execute("master", "select count(*) from sys.databases where name=@p0", true, dbName)) > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override bool DataBaseUserCrt(string userName, string pwd, string dbName)
        {
            return TryExecute("master", "create login " + QuoteName(userName) + " with password=" + Literal(pwd))
                && TryExecute(dbName, "create user " + QuoteName(userName) + " for login " + QuoteName(userName) + "; exec sp_addrolemember 'db_owner', @p0", userName);
        }
    }
}
