using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.IO;
using Cysafen.Knight.Core.Common;
using Cysafen.Knight.Core.System;
using MySqlConnector;

namespace Cysafen.Knight.Core.Database
{
    /// <summary>
    /// MySQL数据库操作
    /// </summary>
    public class MySqlController : DataBaseController
    {
        private const string ServiceName = "MySQL";

        /// <summary>
        /// 取得保存的MySQL连接
        /// </summary>
        private MySqlConnectionStringBuilder GetConnectionString()
        {
            DataTable table = SqlHelper.executeAccessDataTable("select server,username,password,port from mysqlconfig order by id desc limit 1");
            if (table.Rows.Count == 0)
                return null;
            MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder();
            builder.Server = Convert.ToString(table.Rows[0]["server"]);
            builder.UserID = Convert.ToString(table.Rows[0]["username"]);
            builder.Password = Convert.ToString(table.Rows[0]["password"]);
            builder.Port = Convert.ToUInt32(table.Rows[0]["port"]);
            return builder;
        }

        /// <summary>
        /// MySQL的程序目录(由服务取得)
        /// </summary>
        private string GetBinPath()
        {
            string exe = new Register(RegisterType.LocalMachine).GetExecPath2(ServiceName);
            if (string.IsNullOrEmpty(exe))
                return string.Empty;
            return Path.GetDirectoryName(exe.Replace('\\', Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// 能使用该数据库的用户
        /// </summary>
        public ArrayList GetDbUser(string database)
        {
            ArrayList users = new ArrayList();
            using (MySqlConnection conn = new MySqlConnection(GetConnectionString().ConnectionString))
            using (MySqlCommand cmd = new MySqlCommand("select distinct User from mysql.db where @db like Db union select User from mysql.user where Select_priv='Y'", conn))
            {
                cmd.Parameters.AddWithValue("@db", database);
                conn.Open();
                using (MySqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                        users.Add(reader.GetString(0));
                }
            }
            return users;
        }

        public override bool DataBaseBak(string dbName, string file, bool flag)
        {
            try
            {
                MySqlConnectionStringBuilder builder = GetConnectionString();
                if (builder == null)
                    return false;
                using (MySqlConnection conn = new MySqlConnection(builder.ConnectionString))
                using (MySqlCommand cmd = new MySqlCommand("select count(*) from information_schema.SCHEMATA where SCHEMA_NAME=@name", conn))
                {
                    cmd.Parameters.AddWithValue("@name", dbName);
                    conn.Open();
                    if (Convert.ToInt32(cmd.ExecuteScalar()) == 0)
                        return false;
                }

                Process process = new Process();
                process.StartInfo.FileName = Path.Combine(GetBinPath(), "mysqldump.exe");
                process.StartInfo.Arguments = string.Format("--host=\"{0}\" --port={1} --user=\"{2}\" --password=\"{3}\" --result-file=\"{4}\" --databases \"{5}\"",
                    builder.Server, builder.Port, builder.UserID, builder.Password, file, dbName);
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.RedirectStandardError = true;
                process.Start();
                process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0 || !File.Exists(file))
                {
                    if (File.Exists(file))
                        File.Delete(file);
                    return false;
                }
                if (flag)
                {
                    new SevenZipClass().Compress(file, Path.ChangeExtension(file, ".zip"));
                    File.Delete(file);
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
