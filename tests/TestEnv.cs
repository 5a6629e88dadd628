/*
 * Shared helpers for the test classes: temp folders, a fresh or live store for SqlHelper, a MySQL
 * statement runner and a count of the shutdown log's lines.
 */
using System;
using System.IO;
using Cysafen.Knight.Core.Database;
using MySqlConnector;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Cysafen.Knight.Tests
{
    /// <summary>
    /// A fresh store, a scratch folder and the MySQL connection that stubs/setup leaves (root/root on 3306).
    /// </summary>
    public static class TestEnv
    {
        public const string MySqlConnection = "server=127.0.0.1;port=3306;user id=root;password=root;Allow User Variables=true";
        public const string ShutdownLog = "/var/run/knight-sc/shutdown.log";

        /// <summary>
        /// The store that the started service uses (RootPath of the KnightService key).
        /// </summary>
        private static readonly string LiveStore = SqlHelper.StorePath;

        /// <summary>
        /// LiveStore is captured when TestEnv is first used, before NewStore moves StorePath; this
        /// method restores it.
        /// </summary>
        public static void UseLiveStore()
        {
            SqlHelper.StorePath = LiveStore;
        }

        public static int ShutdownRequests()
        {
            // Returns zero when the log does not exist yet.
            return File.Exists(ShutdownLog) ? File.ReadAllLines(ShutdownLog).Length : 0;
        }

        public static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "knight-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static void NewStore()
        {
            // Each call gives Knight.db in a new folder and adds one local MySQL server row.
            SqlHelper.StorePath = Path.Combine(NewDir(), "Knight.db");
            SqlHelper.executeAccessSql("insert into mysqlconfig(server,username,password,port,name) values('127.0.0.1','root','root',3306,'local')");
        }

        public static void MySql(string sql)
        {
            // Runs one statement as root and discards any result.
            using (var conn = new MySqlConnection(MySqlConnection))
            using (var cmd = new MySqlCommand(sql, conn))
            {
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }
    }
}
