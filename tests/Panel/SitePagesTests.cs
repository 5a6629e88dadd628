/*
 * Adds sites through the Add.aspx form and follows them through the list, view and edit pages, the
 * Serv-U user file and MySQL. AddSite posts the form, follows the redirect and returns the result
 * page. That page carries one success or failure message for each part: site, FTP and database. A
 * random id in every name keeps sites, users and databases from different test instances apart.
 * Results are checked against InnerSvrCls.Instance.SiteInfo, the Serv-U ini file, the IIS config,
 * and real HTTP and MySQL connections.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Cysafen.Knight.Core.Database;
using Cysafen.Knight.KnightWeb;
using Cysafen.Knight.KnightWeb.KnightServer;
using MySqlConnector;
using Xunit;

namespace Cysafen.Knight.Tests.Panel
{
    /// <summary>
    /// The SiteManager pages: sites on Apache, Nginx and IIS, with FTP users in Serv-U and MySQL databases.
    /// </summary>
    public class SitePagesTests
    {
        private readonly Browser browser = new Browser();
        /// <summary>
        /// The first eight hex digits of a new GUID, different for each test instance.
        /// </summary>
        private readonly string id = Guid.NewGuid().ToString("N").Substring(0, 8);

        public SitePagesTests()
        {
            Assert.Equal("{success:true}", browser.Login("admin", "knight@123"));
        }

        /// <summary>
        /// radio selects the server type. The defaults turn FTP and database off; entries in more
        /// overwrite them or add fields, so a caller can also blank txtSitePort.
        /// </summary>
        private string AddSite(string radio, string name, string dir, string domain, int port, Dictionary<string, string> more = null)
        {
            var fields = new Dictionary<string, string> {
                { "WebSvr", radio }, { "txtSiteName", name }, { "txtPath", dir }, { "Hidden1", domain }, { "txtSitePort", port.ToString() },
                { "hChkFtp", "false" }, { "hChkDb", "false" } };
            if (more != null)
                foreach (var field in more)
                    fields[field.Key] = field.Value;
            // An add answers 302 whether it succeeds or fails. The Location is cut from
            // "SiteManager/" onward and fetched. If Location lacked that text, IndexOf would
            // return -1 and Substring would throw.
            browser.PostBack("SiteManager/Add.aspx", "btnAdd", fields);
            Assert.Equal(302, browser.Status);
            browser.Get(browser.Location.Substring(browser.Location.IndexOf("SiteManager/")));
            Assert.Equal(200, browser.Status);
            return browser.Body;
        }

        [Theory]
        [InlineData("rbtnApa", WebSvrType.Apache, 8181)]
        [InlineData("rbtnNgi", WebSvrType.Nginx, 8182)]
        [InlineData("rbtnIIS", WebSvrType.IIS, 8183)]
        public void SitesAreAddedListedViewedAndEdited(string radio, WebSvrType type, int port)
        {
            // The site folder is a fresh temp folder holding an index page whose text names the
            // site.
            string name = "knight-" + id, domain = name + ".test", dir = TestEnv.NewDir();
            File.WriteAllText(dir + "/index.html", "site of " + name);
            Assert.Contains("站点添加成功", AddSite(radio, name, dir, domain, port));
            // A second add with the same name must fail.
            Assert.Contains("站点添加失败", AddSite(radio, name, dir, domain, port));

            // IIS is checked in its config. For example, port 8183 with domain d gives the binding
            // *:8183:d. Apache and Nginx are restarted and fetched with the domain as Host header.
            if (type == WebSvrType.IIS)
                Assert.Contains("bindingInformation=\"*:" + port + ":" + domain + "\"", File.ReadAllText(ServerBuildPagesTests.Stubs("IIS/inetsrv/config/applicationHost.config")));
            else
            {
                Assert.True(InnerSvrCls.Instance.WebSvrRestart(type));
                Assert.Equal("site of " + name, ServerBuildPagesTests.Fetch(port, domain));
            }

            Assert.Contains(name, browser.Get("SiteManager/SiteList.aspx?type=" + type));
            browser.Get("SiteManager/View.aspx?sitename=" + name + "&opertype=view");
            Assert.Contains("value=\"" + dir + "\"", browser.Body);
            Assert.Contains("value=\"" + port + "\"", browser.Body);
            Assert.Contains(">" + domain + "<", browser.Body);

            string page = "SiteManager/View.aspx?sitename=" + name + "&opertype=edit";
            // An empty port gives no redirect, only a failure message on the same page.
            browser.PostBack(page, "btnSet", new Dictionary<string, string> { { "txtPort", "" }, { "txtMaxNum", "100" }, { "txtMaxWidth", "1024" } });
            Assert.Equal(200, browser.Status);
            Assert.Contains("设置失败!", browser.Body);
            // A full edit redirects. For Apache, port 8181 becomes 8191, the new domain is
            // appended after a space, home.html ends the default documents and the folder stays
            // the same.
            browser.PostBack(page, "btnSet", new Dictionary<string, string> {
                { "txtDomain", "www." + domain }, { "txtdefdoc", "home.html" }, { "txtPort", (port + 10).ToString() }, { "txtMaxNum", "100" }, { "txtMaxWidth", "1024" } });
            Assert.Equal(302, browser.Status);
            WebSiteInfo site = InnerSvrCls.Instance.SiteInfo(type, name);
            Assert.Equal(port + 10, site.Port);
            Assert.Equal(domain + " www." + domain, site.Domain);
            Assert.EndsWith(" home.html", site.DefDoc);
            Assert.Equal(dir, site.SiteDir);
            if (type == WebSvrType.IIS)
                Assert.Equal(100, site.ConnLimit);
            // An unknown site name gives null.
            Assert.Null(InnerSvrCls.Instance.SiteInfo(type, "no-such-" + name));
        }

        [Fact]
        public void AddingWithFtpAndMySqlMakesTheUserAndTheDatabase()
        {
            string db = "knight_site_" + id, dir = TestEnv.NewDir();
            // Registers the local MySQL server for the service. Any leftover user with this name
            // is dropped so creating the user can succeed.
            Assert.True(InnerSvrCls.Instance.MySqlConfig("127.0.0.1", "root", "root", 3306, "local"));
            TestEnv.MySql("drop user if exists " + db);
            var more = new Dictionary<string, string> {
                { "hChkFtp", "true" }, { "txtFtpUserName", "ftp" + id }, { "txtFtpPassword", "secret" }, { "txtFtpSize", "50" },
                { "hChkDb", "true" }, { "drpDBType", "MySql" }, { "txtDbName", db }, { "txtDbSize", "10" }, { "txtDbPath", dir }, { "txtUser", db }, { "txtPwd", "dbpass" } };
            string msg = AddSite("rbtnApa", "knight-ftp-" + id, dir, "ftp-" + id + ".test", 8181, more);
            Assert.Contains("站点添加成功", msg);
            Assert.Contains("FTP添加成功", msg);
            Assert.Contains("数据库添加成功", msg);

            string ini = File.ReadAllText(ServerBuildPagesTests.Stubs("Serv-U/ServUDaemon.ini"));
            Assert.Contains("[USER=ftp" + id + "|1]", ini);
            Assert.Contains("HomeDir=" + dir, ini);
            // QuotaMax is the FTP size in bytes: 50 × 1024 × 1024 = 52428800.
            Assert.Contains("QuotaMax=52428800", ini);
            // Opening a connection as the new user on the new database shows that both exist and
            // the password works.
            using (var conn = new MySqlConnection("server=127.0.0.1;port=3306;database=" + db + ";user id=" + db + ";password=dbpass"))
                conn.Open();

            // A new FTP user but the same database and user names: the database part must fail.
            more["txtFtpUserName"] = "ftq" + id;
            msg = AddSite("rbtnApa", "knight-ftp2-" + id, dir, "ftp2-" + id + ".test", 8181, more);
            Assert.Contains("数据库添加失败", msg);

            // without a port the site fails and the FTP user is still made
            more["txtFtpUserName"] = "ftr" + id;
            more["hChkDb"] = "false";
            more["txtSitePort"] = "";
            // txtSitePort from more overrides the port argument, so the site is posted with an
            // empty port while FTP still goes through.
            msg = AddSite("rbtnApa", "knight-ftp3-" + id, dir, "ftp3-" + id + ".test", 8181, more);
            Assert.Contains("站点添加失败", msg);
            Assert.Contains("FTP添加成功", msg);
        }

        [Fact]
        public void FtpInfoAddsAUserForAnApacheSiteAndDataBaseInfoAnswers()
        {
            string name = "knight-apa-" + id, dir = TestEnv.NewDir();
            Assert.Contains("站点添加成功", AddSite("rbtnApa", name, dir, name + ".test", 8181));
            Assert.Contains(name, browser.Get("SiteManager/SiteList.aspx?type=Apache"));
            browser.PostBack("SiteManager/FTPinfo.aspx?operType=设置&sitename=" + name, "btnSet", new Dictionary<string, string> {
                { "txtuser", "info" + id }, { "txtpwd", "secret" }, { "txtSize", "20" } });
            Assert.Contains("设置成功！", browser.Body);
            string ini = File.ReadAllText(ServerBuildPagesTests.Stubs("Serv-U/ServUDaemon.ini"));
            Assert.Contains("[USER=info" + id + "|1]", ini);
            Assert.Contains("HomeDir=" + dir, ini);
            // Repeating the same user fails. Then a new user with an empty size also fails.
            browser.PostBack("SiteManager/FTPinfo.aspx?operType=设置&sitename=" + name, "btnSet", new Dictionary<string, string> {
                { "txtuser", "info" + id }, { "txtpwd", "secret" }, { "txtSize", "20" } });
            Assert.Contains("设置失败！", browser.Body);
            browser.PostBack("SiteManager/FTPinfo.aspx?operType=设置&sitename=" + name, "btnSet", new Dictionary<string, string> {
                { "txtuser", "infp" + id }, { "txtpwd", "secret" }, { "txtSize", "" } });
            Assert.Contains("设置失败！", browser.Body);

            // Posting with no database fields fails.
            browser.PostBack("SiteManager/DataBaseInfo.aspx?operType=设置&sitename=" + name, "btnSet");
            Assert.Contains("设置失败！", browser.Body);
        }

        [Fact]
        public void InstallPagesShowServU()
        {
            // Each install page must also show 6.4.0 and the Serv-U folder under stubs.
            foreach (string page in new[] { "IisInstall", "ApacheInstall", "NginxInstall" })
            {
                browser.Get("ServerBuild/" + page + ".aspx");
                Assert.Contains("6.4.0", browser.Body);
                Assert.Contains(@"\stubs\Serv-U", browser.Body);
            }
        }
    }
}
