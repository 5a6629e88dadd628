/*
 * Checks the ServerBuild pages against the web servers in the test environment. Page output is
 * compared with what InnerSvrCls.Instance reports, and changes made by postback are confirmed by
 * fetching from the servers over HTTP or by reading their config files. Each test instance logs
 * its own Browser in from the constructor. Stubs maps a relative path into the stubs folder, and
 * Fetch reads a local port's root page; SitePagesTests uses both. Tests that change ports, default
 * documents or services restore them in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Cysafen.Knight.Core.System;
using Cysafen.Knight.KnightWeb;
using Cysafen.Knight.KnightWeb.KnightServer;
using Xunit;

namespace Cysafen.Knight.Tests.Panel
{
    /// <summary>
    /// The ServerBuild pages on the Apache, Nginx, PHP and IIS stand-ins.
    /// </summary>
    public class ServerBuildPagesTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own logged-in session.
        /// </summary>
        private readonly Browser browser = new Browser();

        public ServerBuildPagesTests()
        {
            Assert.Equal("{success:true}", browser.Login("admin", "knight@123"));
        }

        /// <summary>
        /// Goes two folders up from the test assembly's folder into stubs. For example,
        /// Stubs("IIS/inetsrv/config/applicationHost.config") names that file inside the stubs
        /// tree.
        /// </summary>
        public static string Stubs(string path)
        {
            return Path.Combine(Path.GetDirectoryName(typeof(Global).Assembly.Location), "..", "..", "stubs", path);
        }

        /// <summary>
        /// The page at that port, or null when nothing answers.
        /// </summary>
        public static string Fetch(int port, string host = null)
        {
            // Requests / on the loopback address. The optional host replaces the Host header so a
            // name-based site can be reached by its domain. WebException covers both a refused
            // connection and an error status, so an error page also comes back as null.
            try
            {
                using (var client = new WebClient())
                {
                    if (host != null)
                        client.Headers[HttpRequestHeader.Host] = host;
                    return client.DownloadString("http://127.0.0.1:" + port + "/");
                }
            }
            catch (WebException)
            {
                return null;
            }
        }

        [Fact]
        public void InstallPagesShowWhatIsInstalled()
        {
            foreach (string page in new[] { "IisInstall", "ApacheInstall", "NginxInstall" })
            {
                browser.Get("ServerBuild/" + page + ".aspx");
                Assert.True(browser.Status == 200, page);
                // Every install page must list the same shared component versions and the MySQL
                // folder under stubs.
                Assert.Matches(@"8\.2\.\d+", browser.Body);
                Assert.Contains("4.0.10.20", browser.Body);
                Assert.Matches(@"10\.\d+\.\d+", browser.Body);
                Assert.Contains(@"\stubs\MySQL", browser.Body);
            }
            Assert.Contains("7.5", browser.Get("ServerBuild/IisInstall.aspx"));
            // Browser.Body keeps the last response, so the next assertion checks the Apache page
            // for its port.
            Assert.Matches(@"2\.4\.\d+", browser.Get("ServerBuild/ApacheInstall.aspx"));
            Assert.Contains("8080", browser.Body);
            Assert.Matches(@"1\.\d+\.\d+", browser.Get("ServerBuild/NginxInstall.aspx"));
            Assert.Contains("8088", browser.Body);

            // without the Nginx service, its page says so and shows no version
            string binpath = InnerSvrCls.Instance.WebSvrExist(WebSvrType.Nginx) ? System.Text.RegularExpressions.Regex.Match(Command.RunCommand("sc qc nginx"), @"BINARY_PATH_NAME\s*:\s*(.+)").Groups[1].Value.Trim() : null;
            Assert.NotNull(binpath);
            try
            {
                // With the service stopped and deleted, the page drops its port and PhpExist
                // reports no PHP for Nginx.
                Command.RunCommand("sc stop nginx");
                Command.RunCommand("sc delete nginx");
                browser.Get("ServerBuild/NginxInstall.aspx");
                Assert.DoesNotContain("8088", browser.Body);
                Assert.False(InnerSvrCls.Instance.PhpExist(WebSvrType.Nginx));
            }
            finally
            {
                // Recreates the service from the saved path with auto start and starts it, so
                // later tests find Nginx as before.
                Command.RunCommand("sc create nginx binpath= \"" + binpath + "\" start= auto");
                Command.RunCommand("sc start nginx");
            }
        }

        [Theory]
        [InlineData("ServerBuild/ApacheSetting.aspx", WebSvrType.Apache, 8080, "Apache/htdocs")]
        [InlineData("ServerBuild/Nginx.aspx", WebSvrType.Nginx, 8088, "Nginx/html")]
        public void SettingPagesControlTheServer(string page, WebSvrType type, int port, string root)
        {
            // Saves the default document list for finally. The test file is written into the
            // server's document root so a fetch can show which page is served.
            string defDoc = InnerSvrCls.Instance.DefDocument(type);
            string doc = Stubs(root + "/knight-test.html");
            File.WriteAllText(doc, "knight test document");
            try
            {
                browser.Get(page);
                Assert.Contains("value=\"" + port + "\"", browser.Body);
                Assert.Contains(">index.html<", browser.Body);
                Assert.Matches(@"<li>PHP 8\.2\.\d+</li>", browser.Body);
                Assert.Matches(@"<li>(Apache|Nginx) \d+\.\d+\.\d+</li>", browser.Body);

                // Two saves that must fail: a port the page reports as in use, and a non-numeric
                // port with a different document list. Afterwards neither the port nor the list
                // may have changed.
                browser.PostBack(page, "btnSet", new Dictionary<string, string> { { "txtPort", "52188" }, { "hiddenDefDoc", defDoc } });
                Assert.Contains("端口被占用", browser.Body);
                browser.PostBack(page, "btnSet", new Dictionary<string, string> { { "txtPort", "80x" }, { "hiddenDefDoc", "x.html" } });
                Assert.Contains("修改失败", browser.Body);
                Assert.Equal(port, InnerSvrCls.Instance.WebSvrPort(type));
                Assert.Equal(defDoc, InnerSvrCls.Instance.DefDocument(type));

                // A valid save moves the server to 8095 and makes the test file the first default
                // document.
                browser.PostBack(page, "btnSet", new Dictionary<string, string> { { "txtPort", "8095" }, { "hiddenDefDoc", "knight-test.html index.html" } });
                Assert.Contains("修改成功", browser.Body);
                Assert.Equal("knight-test.html index.html", InnerSvrCls.Instance.DefDocument(type));
                // A postback with __EVENTTARGET and no button acts as a click on the named link
                // button. Restart applies the new port, so 8095 serves the test file and the old
                // port no longer answers.
                browser.PostBack(page, null, new Dictionary<string, string> { { "__EVENTTARGET", "lbtnReStart" } });
                Assert.Equal("knight test document", Fetch(8095));
                Assert.Null(Fetch(port));

                // Stop and start are checked by whether the new port answers and by WebSvrStatus.
                browser.PostBack(page, null, new Dictionary<string, string> { { "__EVENTTARGET", "lbtnStop" } });
                Assert.Null(Fetch(8095));
                Assert.False(InnerSvrCls.Instance.WebSvrStatus(type));
                browser.PostBack(page, null, new Dictionary<string, string> { { "__EVENTTARGET", "lbtnStart" } });
                Assert.Equal("knight test document", Fetch(8095));
            }
            finally
            {
                // Deletes the file, restores the port and document list, and restarts. The server
                // then answers on its original port, which the last assertion checks.
                File.Delete(doc);
                InnerSvrCls.Instance.WebSvrPortEdt(type, port);
                InnerSvrCls.Instance.DefDocumentEdt(type, defDoc);
                InnerSvrCls.Instance.WebSvrRestart(type);
            }
            Assert.NotNull(Fetch(port));
        }

        [Fact]
        public void IisSettingEditsApplicationHostConfig()
        {
            // IIS settings live in applicationHost.config under stubs, and the test reads that
            // file directly after saving.
            string config = Stubs("IIS/inetsrv/config/applicationHost.config");
            string defDoc = InnerSvrCls.Instance.DefDocument(WebSvrType.IIS);
            try
            {
                browser.Get("ServerBuild/iissetting.aspx");
                Assert.Contains("<li>IIS 7.5</li>", browser.Body);
                Assert.Contains(">iisstart.htm<", browser.Body);
                Assert.Contains(">v4.5<", browser.Body);

                // The posted list replaces the old one: index.php appears as an add element and
                // iisstart.htm disappears from the file.
                browser.PostBack("ServerBuild/iissetting.aspx", "btnSet", new Dictionary<string, string> { { "hiddenDefDoc", "index.php default.aspx" } });
                Assert.Contains("修改成功", browser.Body);
                Assert.Contains("<add value=\"index.php\" />", File.ReadAllText(config));
                Assert.DoesNotContain("iisstart.htm", File.ReadAllText(config));

                // Stop, start and restart are checked through the W3SVC service state.
                browser.PostBack("ServerBuild/iissetting.aspx", null, new Dictionary<string, string> { { "__EVENTTARGET", "lbtnStop" } });
                Assert.False(SystemService.IsRunning("W3SVC"));
                browser.PostBack("ServerBuild/iissetting.aspx", null, new Dictionary<string, string> { { "__EVENTTARGET", "lbtnStart" } });
                Assert.True(SystemService.IsRunning("W3SVC"));
                browser.PostBack("ServerBuild/iissetting.aspx", null, new Dictionary<string, string> { { "__EVENTTARGET", "lbtnReStart" } });
                Assert.True(SystemService.IsRunning("W3SVC"));
            }
            finally
            {
                InnerSvrCls.Instance.DefDocumentEdt(WebSvrType.IIS, defDoc);
                // Starts W3SVC in case a failing assertion left it stopped.
                CommonCommand.StartService("W3SVC");
            }
        }

        [Fact]
        public void PhpSettingShowsEachServersPhp()
        {
            // The type query value selects which server's PHP the page shows, and each must show
            // 8.2.x.
            foreach (string type in new[] { "IIS", "Apache", "Nginx" })
            {
                browser.Get("ServerBuild/PhpSetting.aspx?type=" + type);
                Assert.Matches(@"8\.2\.\d+", browser.Body);
                Assert.Contains("PHP", browser.Body);
            }
            Assert.True(InnerSvrCls.Instance.ZendExist(WebSvrType.Apache));
            Assert.Contains("opcache", InnerSvrCls.Instance.ZendPath(WebSvrType.Apache));
            Assert.Matches(@"^8\.2\.\d+$", InnerSvrCls.Instance.ZendVersion(WebSvrType.Nginx));
        }
    }
}
