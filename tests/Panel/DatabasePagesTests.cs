/*
 * Runs the panel's database pages through Browser against the local MySQL server. The results are
 * checked in the page messages and on the server itself, through TestEnv.MySql, MySqlConnector,
 * SystemService and DataBaseController. Before every test the constructor signs in, stores a
 * working root link on MysqlConfig and drops the test database. Tests that stop the service or
 * change the port or root password undo this in finally blocks and wait for MySQL to answer again,
 * because all the tests share one server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Cysafen.Knight.Core.Database;
using Cysafen.Knight.Core.System;
using Cysafen.Knight.KnightWeb;
using MySqlConnector;
using Xunit;

namespace Cysafen.Knight.Tests.Panel
{
    /// <summary>
    /// The DatabaseManager pages and ServerBuild/MysqlSetting on the MySQL stand-in.
    /// </summary>
    public class DatabasePagesTests
    {
        private const string Db = "knight_page_db";
        /// <summary>
        /// One Browser per test instance, so each test gets its own session, signed in by the
        /// constructor.
        /// </summary>
        private readonly Browser browser = new Browser();

        public DatabasePagesTests()
        {
            // The login reply is compared exactly; MysqlConfig is then posted with the right root
            // password so the pages have a working link.
            Assert.Equal("{success:true}", browser.Login("admin", "knight@123"));
            Configure("root");
            Assert.Contains("MySql链接成功", browser.Body);
            TestEnv.MySql("drop database if exists " + Db);
        }

        /// <summary>
        /// Posts MysqlConfig with its connect button for the local server on port 3306 as root;
        /// only the password varies, so a test can store a failing link and then a working one.
        /// </summary>
        private void Configure(string pwd)
        {
            browser.PostBack("DatabaseManager/MysqlConfig.aspx", "btnConnect", new Dictionary<string, string> {
                { "txtServer", "127.0.0.1" }, { "txtPort", "3306" }, { "txtUserName", "root" }, { "txtUsePwd", pwd }, { "txtNick", "local" } });
        }

        /// <summary>
        /// Tries select 1 once a second, up to 30 times, while a restarted service comes up; it
        /// gives up silently, so a server that stays down surfaces later in the tests' own queries.
        /// </summary>
        private static void WaitForMySql()
        {
            for (int i = 0; i < 30; i++)
            {
                try
                {
                    TestEnv.MySql("select 1");
                    return;
                }
                catch (MySqlException)
                {
                    Thread.Sleep(1000);
                }
            }
        }

        [Fact]
        public void DatabaseServiceStopsAndStartsMySql()
        {
            // The MsSQL button is absent because the host has no SQL Server service; the MySQL
            // button toggles, so posting it twice stops the service and then starts it.
            browser.Get("DatabaseManager/DatabaseService.aspx");
            Assert.Contains("已启动", browser.Body);
            Assert.DoesNotContain("btnMSSQL", browser.Body);
            try
            {
                browser.PostBack("DatabaseManager/DatabaseService.aspx", "btnMySQL");
                Assert.Contains("已停止", browser.Body);
                Assert.False(SystemService.IsRunning("MySQL"));
                browser.PostBack("DatabaseManager/DatabaseService.aspx", "btnMySQL");
                Assert.Contains("已启动", browser.Body);
                Assert.True(SystemService.IsRunning("MySQL"));
            }
            finally
            {
                // Starts the service again whatever the asserts did, then waits until it accepts
                // queries, so the other tests still have MySQL.
                CommonCommand.StartService("MySQL");
                WaitForMySql();
            }
        }

        [Fact]
        public void MysqlConfigKeepsOnlyAWorkingLink()
        {
            // A wrong password reports a failed link; the steps below then check a page with no
            // stored link at all.
            Configure("wrong");
            Assert.Contains("链接失败", browser.Body);

            // UseLiveStore is called before the delete so that it acts on the store the running
            // panel reads, as the redirect below shows.
            TestEnv.UseLiveStore();
            SqlHelper.executeAccessSql("delete from mysqlconfig");
            browser.Get("DatabaseManager/MysqlIndex.aspx");
            // With no link, MysqlIndex redirects to Tips.aspx with the tip in the query; Location
            // is cut from DatabaseManager/ on so it can be passed back to Get as a relative path.
            Assert.Equal(302, browser.Status);
            Assert.Contains("Tips.aspx?tips=", browser.Location);
            browser.Get(browser.Location.Substring(browser.Location.IndexOf("DatabaseManager/")));
            // The tip's own link to MysqlConfig is rendered as markup.
            Assert.Contains("<a href='MysqlConfig.aspx'>", browser.Body);
            // other markup in a tip is shown as text
            browser.Get("DatabaseManager/Tips.aspx?tips=" + Uri.EscapeDataString("<b>plain</b>"));
            Assert.Contains("&lt;b&gt;plain&lt;/b&gt;", browser.Body);

            // Storing the working link again makes MysqlIndex answer 200 without a redirect.
            Configure("root");
            Assert.Contains("MySql链接成功", browser.Body);
            browser.Get("DatabaseManager/MysqlIndex.aspx");
            Assert.Equal(200, browser.Status);
        }

        [Fact]
        public void MysqlIndexListsDatabasesAndTheirUsers()
        {
            TestEnv.MySql("create database " + Db);
            // create or replace keeps the test repeatable; the grant is on the test database only,
            // so the user shows up in that database's user list.
            TestEnv.MySql("create or replace user knight_page_user@'%' identified by 'x'");
            TestEnv.MySql("grant select on " + Db + ".* to knight_page_user@'%'");
            Assert.Contains(Db, browser.Get("DatabaseManager/MysqlIndex.aspx"));
            // Each database name is a link button, and clicking it lists the users with access as
            // li items, root included.
            browser.PostBackLink("DatabaseManager/MysqlIndex.aspx", Db);
            Assert.Contains("<li>knight_page_user</li>", browser.Body);
            Assert.Contains("<li>root</li>", browser.Body);
        }

        [Fact]
        public void MysqlCreateMakesAndAttachesDatabases()
        {
            browser.PostBack("DatabaseManager/MysqlCreate.aspx", "btnCreate", new Dictionary<string, string> { { "txtDBName", Db }, { "txtDBSize", "10" }, { "txtDBLogSize", "3" } });
            Assert.Contains("创建数据库成功", browser.Body);
            Assert.True(DataBaseController.GetInstance(DatabaseType.MySQL).DataBaseExists(Db));
            // Repeating an existing name and then leaving the size empty both give the failure
            // message.
            browser.PostBack("DatabaseManager/MysqlCreate.aspx", "btnCreate", new Dictionary<string, string> { { "txtDBName", Db }, { "txtDBSize", "10" }, { "txtDBLogSize", "3" } });
            Assert.Contains("创建失败", browser.Body);
            browser.PostBack("DatabaseManager/MysqlCreate.aspx", "btnCreate", new Dictionary<string, string> { { "txtDBName", Db + "_2" }, { "txtDBSize", "" }, { "txtDBLogSize", "3" } });
            Assert.Contains("创建失败", browser.Body);

            // table files of a MyISAM table, uploaded and attached under another name
            TestEnv.MySql("create table " + Db + ".t(id int) engine=MyISAM");
            TestEnv.MySql("insert into " + Db + ".t values(7)");
            // flush tables writes out and closes the MyISAM files so the copies uploaded below are
            // complete; knight_attached is dropped so the attach starts from nothing.
            TestEnv.MySql("flush tables");
            TestEnv.MySql("drop database if exists knight_attached");
            string dataDir = DataBaseController.GetInstance(DatabaseType.MySQL).DataBasePath();
            // The table's files are found by the name t in the database's own folder under
            // DataBasePath, and each one is uploaded as the Filedata field.
            foreach (string file in Directory.GetFiles(Path.Combine(dataDir, Db), "t.*"))
            {
                browser.Upload("DatabaseManager/Upload.aspx", "Filedata", file);
                // an upload waits for the service and is never served
                browser.Get("temp/" + Path.GetFileName(file));
                Assert.NotEqual(200, browser.Status);
            }
            // Attach refuses an empty name; with a name it builds a new database from the uploaded
            // files, and the row inserted earlier is read back through it.
            browser.PostBack("DatabaseManager/MysqlCreate.aspx", "btnAdditional", new Dictionary<string, string> { { "txtAddtionalName", "" } });
            Assert.Contains("请填写数据库名", browser.Body);
            browser.PostBack("DatabaseManager/MysqlCreate.aspx", "btnAdditional", new Dictionary<string, string> { { "txtAddtionalName", "knight_attached" } });
            Assert.Contains("附加数据成功", browser.Body);
            using (var conn = new MySqlConnection(TestEnv.MySqlConnection))
            using (var cmd = new MySqlCommand("select id from knight_attached.t", conn))
            {
                conn.Open();
                Assert.Equal(7, Convert.ToInt32(cmd.ExecuteScalar()));
            }
            // With nothing uploaded since the last attach, the page asks for an upload first, so
            // an attach uses up the files it took.
            browser.PostBack("DatabaseManager/MysqlCreate.aspx", "btnAdditional", new Dictionary<string, string> { { "txtAddtionalName", "knight_attached" } });
            Assert.Contains("请先上传文件", browser.Body);
        }

        [Fact]
        public void MysqlBackupWritesADump()
        {
            TestEnv.MySql("create database " + Db);
            TestEnv.MySql("create table " + Db + ".backed_up(id int)");
            string file = TestEnv.NewDir() + "/dump.sql";
            // ddlDatabase is a drop-down the form scan skips, so it is passed explicitly, and
            // txtPath is the full path of the dump file.
            browser.PostBack("DatabaseManager/MysqlBackup.aspx", "btnBackup", new Dictionary<string, string> { { "ddlDatabase", Db }, { "txtPath", file } });
            Assert.Contains("备份成功", browser.Body);
            Assert.Contains("CREATE TABLE `backed_up`", File.ReadAllText(file));

            // With both fields empty, each validation message is given, joined with semicolons.
            browser.PostBack("DatabaseManager/MysqlBackup.aspx", "btnBackup", new Dictionary<string, string> { { "ddlDatabase", "" }, { "txtPath", "" } });
            Assert.Contains("请选择数据库;请输入路径;", browser.Body);
        }

        [Fact]
        public void MysqlExecuteRunsAStatement()
        {
            TestEnv.MySql("create database " + Db);
            // The statement runs as given, and ExecNonQuery on the new table confirms it exists;
            // empty text is refused before running, and invalid SQL reports a failure on the page.
            browser.PostBack("DatabaseManager/MysqlExecute.aspx", "btnCreate", new Dictionary<string, string> { { "txtSQL", "create table " + Db + ".made(id int)" } });
            Assert.Contains("执行成功", browser.Body);
            Assert.True(DataBaseController.GetInstance(DatabaseType.MySQL).ExecNonQuery("select * from " + Db + ".made"));
            browser.PostBack("DatabaseManager/MysqlExecute.aspx", "btnCreate", new Dictionary<string, string> { { "txtSQL", "" } });
            Assert.Contains("sql字符串不能为空", browser.Body);
            browser.PostBack("DatabaseManager/MysqlExecute.aspx", "btnCreate", new Dictionary<string, string> { { "txtSQL", "selec nothing" } });
            Assert.Contains("执行失败", browser.Body);
        }

        [Fact]
        public void MysqlSettingShowsAndChangesTheServer()
        {
            browser.Get("ServerBuild/MysqlSetting.aspx");
            // The page shows a 10.x.y version, the server's install path and its port as an input
            // value.
            Assert.Matches(@"10\.[0-9]+\.[0-9]+", browser.Body);
            Assert.Contains("\\stubs\\MySQL", browser.Body);
            Assert.Contains("value=\"3306\"", browser.Body);
            // my.ini lies two folders above the panel assembly's directory; the test edits it
            // directly to put the port back.
            string ini = Path.Combine(Path.GetDirectoryName(typeof(Global).Assembly.Location), "..", "..", "stubs", "MySQL", "my.ini");
            try
            {
                // Only changes whose checkbox is posted as on are applied; the port change
                // rewrites my.ini, and 3306 is restored at once so the later steps use the normal
                // port.
                browser.PostBack("ServerBuild/MysqlSetting.aspx", "btnOK", new Dictionary<string, string> { { "cbxPort", "on" }, { "txtPort", "3307" } });
                Assert.Contains("修改成功", browser.Body);
                Assert.Contains("port=3307", File.ReadAllText(ini));
                File.WriteAllText(ini, File.ReadAllText(ini).Replace("port=3307", "port=3306"));

                // The new root password is proven by opening a fresh connection with it.
                browser.PostBack("ServerBuild/MysqlSetting.aspx", "btnOK", new Dictionary<string, string> { { "cbxPwd", "on" }, { "txtPwd1", "changed" }, { "txtPwd2", "changed" } });
                Assert.Contains("修改成功", browser.Body);
                using (var conn = new MySqlConnection("server=127.0.0.1;port=3306;user id=root;password=changed"))
                    conn.Open();

                // Stop and start are link buttons, fired by posting __EVENTTARGET with no button.
                browser.PostBack("ServerBuild/MysqlSetting.aspx", null, new Dictionary<string, string> { { "__EVENTTARGET", "lbtnStop" } });
                Assert.False(SystemService.IsRunning("MySQL"));
                browser.PostBack("ServerBuild/MysqlSetting.aspx", null, new Dictionary<string, string> { { "__EVENTTARGET", "lbtnStart" } });
                Assert.True(SystemService.IsRunning("MySQL"));
            }
            finally
            {
                // The port goes back in my.ini first, then the service starts and the test waits
                // for it, so the server answers when the root password is reset; the last wait
                // lets it settle after the reset.
                File.WriteAllText(ini, File.ReadAllText(ini).Replace("port=3307", "port=3306"));
                CommonCommand.StartService("MySQL");
                WaitForMySql();
                InnerSvrCls.Instance.MySQLPwdReSet("root");
            }
            WaitForMySql();
        }

        [Fact]
        public void MssqlPagesShowTheTipWithoutAnMssqlService()
        {
            // Each MsSQL page must redirect to the tips page, and the page name is the assert
            // message so a failure names the page.
            foreach (string page in new[] { "MssqlIndex", "MssqlCreate", "MssqlBackup", "MssqlExecute" })
            {
                browser.Get("DatabaseManager/" + page + ".aspx");
                Assert.True(browser.Status == 302, page);
                Assert.Contains("Tips.aspx?tips=", browser.Location);
            }
            Assert.False(InnerSvrCls.Instance.MsSQLExist());
            Assert.False(InnerSvrCls.Instance.MsSQLState());
        }
    }
}
