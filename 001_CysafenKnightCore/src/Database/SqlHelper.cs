using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Mono.Data.Sqlite;

namespace Cysafen.Knight.Core.Database
{
    /// <summary>
    /// 本程序自己的数据库(SQLite)
    /// </summary>
    public class SqlHelper
    {
        private static readonly object SyncRoot = new object();
        private static readonly List<string> _created = new List<string>();

        /// <summary>
        /// 数据库文件:KnightService的RootPath(没有则为程序目录)下的App_Data\Knight.db
        /// </summary>
        public static string StorePath = Path.Combine(GetRootPath(), "App_Data", "Knight.db");

        private static string GetRootPath()
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\KnightService");
            object root = key == null ? null : key.GetValue("RootPath");
            if (key != null)
                key.Close();
            return root == null ? AppDomain.CurrentDomain.BaseDirectory : root.ToString();
        }

        private static SqliteConnection Open()
        {
            string path = StorePath;
            SqliteConnection conn = new SqliteConnection("Data Source=" + path + ";Version=3;Default Timeout=30");
            lock (SyncRoot)
            {
                if (!_created.Contains(path))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    conn.Open();
                    using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cysafen.Knight.Core.Config.Knight.sql"))
                    using (StreamReader reader = new StreamReader(stream))
                    using (SqliteCommand cmd = new SqliteCommand(reader.ReadToEnd(), conn))
                    {
                        cmd.ExecuteNonQuery();
                    }
                    _created.Add(path);
                    return conn;
                }
            }
            conn.Open();
            return conn;
        }

        private static SqliteCommand CreateCommand(SqliteConnection conn, string sql, object[] values)
        {
            SqliteCommand cmd = new SqliteCommand(sql, conn);
            for (int i = 0; i < values.Length; i++)
            {
                cmd.Parameters.AddWithValue("@p" + i, values[i]);
            }
            return cmd;
        }

        /// <summary>
        /// 执行SQL,返回受影响的行数;参数依次为@p0,@p1...
        /// </summary>
        public static int executeAccessSql(string sql, params object[] values)
        {
            using (SqliteConnection conn = Open())
            using (SqliteCommand cmd = CreateCommand(conn, sql, values))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 执行SQL,返回第一行第一列的值
        /// </summary>
        public static string executeAccessSqlReValue(string sql, params object[] values)
        {
            using (SqliteConnection conn = Open())
            using (SqliteCommand cmd = CreateCommand(conn, sql, values))
            {
                return Convert.ToString(cmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// 执行SQL,返回结果表
        /// </summary>
        public static DataTable executeAccessDataTable(string sql, params object[] values)
        {
            using (SqliteConnection conn = Open())
            using (SqliteCommand cmd = CreateCommand(conn, sql, values))
            using (SqliteDataReader reader = cmd.ExecuteReader())
            {
                DataTable table = new DataTable();
                table.Load(reader);
                return table;
            }
        }
    }
}
