using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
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
        protected override string ServiceName { get { return "MySQL"; } }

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
            builder.AllowUserVariables = true;
            return builder;
        }

        private MySqlConnection Open()
        {
            MySqlConnection conn = new MySqlConnection(GetConnectionString().ConnectionString);
            conn.Open();
            return conn;
        }

        /// <summary>
        /// 执行SQL,参数依次为@p0,@p1...
        /// </summary>
        private object Execute(string sql, bool scalar, params object[] values)
        {
            using (MySqlConnection conn = Open())
            using (MySqlCommand cmd = new MySqlCommand(sql, conn))
            {
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                return scalar ? cmd.ExecuteScalar() : cmd.ExecuteNonQuery();
            }
        }

        private static string QuoteName(string name)
        {
            return "`" + name.Replace("`", "``") + "`";
        }

        /// <summary>
        /// MySQL的程序路径(由服务取得)
        /// </summary>
        private string GetExePath()
        {
            return new Register(RegisterType.LocalMachine).GetExecPath(ServiceName);
        }

        /// <summary>
        /// MySQL的程序目录
        /// </summary>
        private string GetBinPath()
        {
            string exe = GetExePath();
            if (string.IsNullOrEmpty(exe))
                return string.Empty;
            return Path.GetDirectoryName(exe.Replace('\\', Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// 运行MySQL目录中的程序,返回是否成功;output为它的输出
        /// </summary>
        private bool RunTool(string tool, string arguments, string input, out string output)
        {
            string error;
            return Command.Run(Path.Combine(GetBinPath(), tool), arguments, input, out output, out error);
        }

        private string ConnectionArguments(MySqlConnectionStringBuilder builder)
        {
            return string.Format("--host=\"{0}\" --port={1} --user=\"{2}\" --password=\"{3}\"", builder.Server, builder.Port, builder.UserID, builder.Password);
        }

        /// <summary>
        /// 是否保存了可用的连接(服务未启动时无法验证,只看是否保存)
        /// </summary>
        public bool ConfigureExist()
        {
            try
            {
                if (GetConnectionString() == null)
                    return false;
                if (!State())
                    return true;
                using (Open())
                    return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 连接成功则保存连接
        /// </summary>
        public bool Config(string server, string userName, string pwd, int port, string name)
        {
            MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder();
            builder.Server = server;
            builder.UserID = userName;
            builder.Password = pwd;
            builder.Port = (uint)port;
            try
            {
                using (MySqlConnection conn = new MySqlConnection(builder.ConnectionString))
                    conn.Open();
            }
            catch (Exception)
            {
                return false;
            }
            SqlHelper.executeAccessSql("delete from mysqlconfig");
            return SqlHelper.executeAccessSql("insert into mysqlconfig(server,username,password,port,name) values(@p0,@p1,@p2,@p3,@p4)", server, userName, pwd, port, name) > 0;
        }

        /// <summary>
        /// MySQL的版本(由程序取得)
        /// </summary>
        public string Version()
        {
            string output;
            RunTool("mysqld.exe", "--version", null, out output);
            Match match = Regex.Match(output, @"Ver\s+([0-9][^\s-]*)");
            return match.Success ? match.Groups[1].Value : string.Empty;
        }

        /// <summary>
        /// MySQL的安装目录
        /// </summary>
        public string InstallPath()
        {
            string exe = GetExePath();
            int index = exe.LastIndexOf("\\bin\\", StringComparison.OrdinalIgnoreCase);
            return index < 0 ? string.Empty : exe.Substring(0, index);
        }

        private string IniFile()
        {
            return InstallPath() + "\\my.ini";
        }

        /// <summary>
        /// my.ini中的端口
        /// </summary>
        public int ListenPort()
        {
            Match match = Regex.Match(File.ReadAllText(IniFile()), @"^\s*port\s*=\s*(\d+)", RegexOptions.Multiline);
            return match.Success ? int.Parse(match.Groups[1].Value) : 3306;
        }

        /// <summary>
        /// 修改my.ini中的端口,重启服务后生效
        /// </summary>
        public bool ListenPortSetting(int port)
        {
            string ini = File.ReadAllText(IniFile());
            File.WriteAllText(IniFile(), Regex.Replace(ini, @"^(\s*port\s*=\s*)\d+", "${1}" + port, RegexOptions.Multiline));
            return true;
        }

        /// <summary>
        /// 修改所保存连接的用户的密码
        /// </summary>
        public bool PwdReSet(string pwd)
        {
            try
            {
                Execute("set password = password(@p0)", false, pwd);
                return SqlHelper.executeAccessSql("update mysqlconfig set password=@p0", pwd) > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 能使用该数据库的用户
        /// </summary>
        public ArrayList GetDbUser(string database)
        {
            ArrayList users = new ArrayList();
            using (MySqlConnection conn = Open())
            using (MySqlCommand cmd = new MySqlCommand("select distinct User from mysql.db where @db like Db union select User from mysql.user where Select_priv='Y'", conn))
            {
                cmd.Parameters.AddWithValue("@db", database);
                using (MySqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                        users.Add(reader.GetString(0));
                }
            }
            return users;
        }

        public override DataSet Databases()
        {
            DataSet ds = new DataSet();
            using (MySqlConnection conn = Open())
            using (MySqlDataAdapter adapter = new MySqlDataAdapter("select SCHEMA_NAME as `database` from information_schema.SCHEMATA order by SCHEMA_NAME", conn))
            {
                adapter.Fill(ds);
            }
            return ds;
        }

        public override string DataBasePath()
        {
            return Convert.ToString(Execute("select @@datadir", true));
        }

        public override bool DataBaseCrt(string dbName, int dbSize, string path, int logSize)
        {
            return ExecNonQuery("create database " + QuoteName(dbName));
        }

        public override bool DataBaseAttach(string dbName, string path)
        {
            try
            {
                string dir = Path.Combine(DataBasePath(), dbName);
                Execute("create database if not exists " + QuoteName(dbName), false);
                foreach (string file in Directory.GetFiles(path))
                {
                    File.Copy(file, Path.Combine(dir, Path.GetFileName(file)), true);
                }
                Execute("flush tables", false);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override bool DataBaseRecover(string dbName, string file)
        {
            try
            {
                string output;
                return RunTool("mysql.exe", ConnectionArguments(GetConnectionString()) + " \"" + dbName + "\"", File.ReadAllText(file), out output);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override bool ExecNonQuery(string sql)
        {
            try
            {
                Execute(sql, false);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override bool DataBaseZip(string dbName)
        {
            try
            {
                DataTable tables = new DataTable();
                using (MySqlConnection conn = Open())
                using (MySqlCommand cmd = new MySqlCommand("select TABLE_NAME from information_schema.TABLES where TABLE_SCHEMA=@p0", conn))
                {
                    cmd.Parameters.AddWithValue("@p0", dbName);
                    tables.Load(cmd.ExecuteReader());
                }
                foreach (DataRow row in tables.Rows)
                    Execute("optimize table " + QuoteName(dbName) + "." + QuoteName(row[0].ToString()), false);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override bool DataBaseExists(string dbName)
        {
            return Convert.ToInt32(Execute("select count(*) from information_schema.SCHEMATA where SCHEMA_NAME=@p0", true, dbName)) > 0;
        }

        public override bool DataBaseUserCrt(string userName, string pwd, string dbName)
        {
            try
            {
                Execute("create user @p0 identified by @p1", false, userName, pwd);
                Execute("grant all privileges on " + QuoteName(dbName) + ".* to @p0", false, userName);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override bool DataBaseBak(string dbName, string file, bool flag)
        {
            try
            {
                MySqlConnectionStringBuilder builder = GetConnectionString();
                if (builder == null || !DataBaseExists(dbName))
                    return false;
                string output;
                if (!RunTool("mysqldump.exe", string.Format("{0} --result-file=\"{1}\" --databases \"{2}\"", ConnectionArguments(builder), file, dbName), null, out output) || !File.Exists(file))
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
