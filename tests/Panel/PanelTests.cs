/*
 * Drives the panel through a Browser session the way a user would: logging in, opening pages,
 * posting back forms and reading each response's status, redirect and body. Most tests start from
 * LoggedIn and compare what a page shows with the machine or with InnerSvrCls.Instance. Tests that
 * change the admin password, the firewall, remote desktop or the LimitMAC value read the old state
 * first and put it back in finally, so later tests see the same machine. Effects outside the panel
 * are checked through files: the shutdown log, the web log and the received stats log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Cysafen.Knight.KnightWeb;
using Microsoft.Win32;
using Xunit;

namespace Cysafen.Knight.Tests.Panel
{
    /// <summary>
    /// The panel over HTTP, as ./start serves it.
    /// </summary>
    public class PanelTests
    {
        /// <summary>
        /// Key under HKLM where the test sets, then removes, the LimitMAC value that login checks.
        /// </summary>
        private const string KnightKey = @"SYSTEM\CurrentControlSet\Services\KnightService";

        /// <summary>
        /// Returns a new Browser that has already logged in; the assertion stops the test at once
        /// if the panel answers anything but the success JSON.
        /// </summary>
        private static Browser LoggedIn()
        {
            var browser = new Browser();
            Assert.Equal("{success:true}", browser.Login("admin", "knight@123"));
            return browser;
        }

        [Fact]
        public void LoginGuardsEveryPage()
        {
            var browser = new Browser();
            // Without a session, a protected page answers 302 to the login page, and that page
            // posts to the login handler.
            browser.Get("ServerManager/ServerSummary.aspx");
            Assert.Equal(302, browser.Status);
            Assert.EndsWith("/Login.aspx", browser.Location);
            Assert.Contains("Ashx/login.ashx", browser.Get("Login.aspx"));

            // A wrong password gives the credentials error. Logging in again on a session that
            // already succeeded gives the already-logged-in message, not success.
            Assert.Contains("帐号或者密码输入错误", browser.Login("admin", "wrong"));
            Assert.Equal("{success:true}", browser.Login("admin", "knight@123"));
            Assert.Contains("已经登录，不能重复登录", browser.Login("admin", "knight@123"));
            browser.Get("Index.aspx");
            Assert.Equal(200, browser.Status);
            Assert.Contains("ServerManager/ServerSummary.aspx", browser.Body);

            // CreateSubKey opens the key or creates it. With LimitMAC set, a login must also carry
            // a matching MAC.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(KnightKey))
                key.SetValue("LimitMAC", "00-11-22-33-44-55");
            try
            {
                // Fresh Browsers are needed here because the first one is already logged in and
                // would only get the repeat-login message.
                Assert.Contains("MAC地址错误", new Browser().Login("admin", "knight@123", "66-77-88-99-AA-BB"));
                Assert.Equal("{success:true}", new Browser().Login("admin", "knight@123", "00-11-22-33-44-55"));
            }
            finally
            {
                // Removing the value in finally keeps a failed assertion from binding every later
                // login to one MAC.
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(KnightKey))
                    key.DeleteValue("LimitMAC");
            }
        }

        [Fact]
        public void LogoutEndsTheSessionAndRebootIsRequested()
        {
            var browser = LoggedIn();
            // Reboot requests are counted as lines in the shutdown log, and one request must add
            // exactly one line.
            int before = TestEnv.ShutdownRequests();
            Assert.Equal("sucess", browser.Get("Index.aspx?act=RebootOS"));
            Assert.Equal(before + 1, TestEnv.ShutdownRequests());

            Assert.Equal("sucess", browser.Get("Index.aspx?act=exit"));
            // After the exit action the session is gone, so even the welcome page redirects to
            // login.
            browser.Get("Welcome.aspx");
            Assert.Equal(302, browser.Status);
        }

        [Fact]
        public void ModifyPwdChangesThePasswordOfTheNextLogin()
        {
            var browser = LoggedIn();
            // Two different passwords must be refused with the mismatch message and change
            // nothing.
            browser.PostBack("ModifyPwd.aspx", "btnOK", new Dictionary<string, string> { { "txtName", "admin" }, { "txtPwd1", "one" }, { "txtPwd2", "two" } });
            Assert.Contains("两次密码输入不一致", browser.Body);
            try
            {
                browser.PostBack("ModifyPwd.aspx", "btnOK", new Dictionary<string, string> { { "txtName", "admin" }, { "txtPwd1", "new-pass" }, { "txtPwd2", "new-pass" } });
                Assert.Contains("操作成功", browser.Body);
                // The change applies to new sessions: the old password now fails and the new one
                // logs in.
                Assert.Contains("帐号或者密码输入错误", new Browser().Login("admin", "knight@123"));
                Assert.Equal("{success:true}", new Browser().Login("admin", "new-pass"));
            }
            finally
            {
                // Resets the password through the service directly, because logging in through the
                // panel would now need the new password.
                InnerSvrCls.Instance.AdminEdit("admin", "knight@123");
            }
        }

        [Fact]
        public void SystemPagesShowThisMachine()
        {
            var browser = LoggedIn();
            browser.Get("ServerManager/ServerSummary.aspx");
            Assert.Contains(Environment.MachineName, browser.Body);
            Assert.Matches("class=\"progressbar\".*width:[0-9]+%", browser.Body);
            Assert.Contains("GB可用,共", browser.Body);

            Assert.Contains("ServerMonitor.ashx", browser.Get("ServerManager/ServerMonitor.aspx"));
            // Each lower-case monitor name returns a comma list of numbers. The same name in upper
            // case returns an empty body, so names are matched case-sensitively.
            foreach (string monitor in new[] { "cpu", "memory", "virtualmemory", "diskread", "diskwrite", "netsend", "netrecv" })
                Assert.Matches(@"^[0-9.]+(,[0-9.]+)*$", browser.Get("Ashx/ServerMonitor.ashx?monitor=" + monitor));
            Assert.Equal("", browser.Get("Ashx/ServerMonitor.ashx?monitor=CPU"));
            Assert.StartsWith("/,", browser.Get("Ashx/DiskChart.ashx"));
        }

        [Fact]
        public void FirewallAndRemoteDesktopPages()
        {
            var browser = LoggedIn();
            // Captures the firewall, remote desktop and port settings so finally can restore them
            // whatever the test changes.
            bool firewall = InnerSvrCls.Instance.FirewallEnable(), rdp = InnerSvrCls.Instance.RemoteDesktopState();
            int port = InnerSvrCls.Instance.RemoteDesktopPort();
            try
            {
                // Forcing the firewall off first fixes the starting point. btnOpen toggles, so the
                // first click must turn it on and the second must turn it off.
                InnerSvrCls.Instance.FirewallConfig(false);
                Assert.Contains("未启用", browser.Get("ServerManager/FirewalManager.aspx"));
                browser.PostBack("ServerManager/FirewalManager.aspx", "btnOpen");
                Assert.Contains("已启用", browser.Body);
                Assert.True(InnerSvrCls.Instance.FirewallEnable());
                browser.PostBack("ServerManager/FirewalManager.aspx", "btnOpen");
                Assert.False(InnerSvrCls.Instance.FirewallEnable());

                // Remote desktop also starts off, so btnState must first report it opened and then
                // report it closed.
                InnerSvrCls.Instance.RemoteDesktopConfig(false);
                browser.PostBack("ServerManager/RemoteDesktop.aspx", "btnState");
                Assert.Contains("开启成功", browser.Body);
                Assert.True(InnerSvrCls.Instance.RemoteDesktopState());
                browser.PostBack("ServerManager/RemoteDesktop.aspx", "btnState");
                Assert.Contains("关闭成功", browser.Body);
                Assert.False(InnerSvrCls.Instance.RemoteDesktopState());

                browser.PostBack("ServerManager/RemoteDesktop.aspx", "btnSave", new Dictionary<string, string> { { "txtPort", "3390" } });
                Assert.Contains("修改成功", browser.Body);
                Assert.Equal(3390, InnerSvrCls.Instance.RemoteDesktopPort());
                // A non-numeric port is ignored. Once the button's own label is stripped, no
                // message containing that word remains, and the port stays at 3390.
                browser.PostBack("ServerManager/RemoteDesktop.aspx", "btnSave", new Dictionary<string, string> { { "txtPort", "abc" } });
                Assert.DoesNotContain("修改", browser.Body.Replace("value=\"修改\"", ""));
                Assert.Equal(3390, InnerSvrCls.Instance.RemoteDesktopPort());
            }
            finally
            {
                InnerSvrCls.Instance.FirewallConfig(firewall);
                InnerSvrCls.Instance.RemoteDesktopConfig(rdp);
                InnerSvrCls.Instance.RemoteDesktopPortEdt(port);
            }
        }

        [Fact]
        public void StaticPagesOpenErrorsAreLoggedAndTheTimerReports()
        {
            var browser = LoggedIn();
            // Each listed page must load with 200 and contain an h3 heading.
            foreach (string page in new[] { "Welcome.aspx", "Policy/Policy.aspx", "SystemTools/Processes.aspx", "SystemTools/Softwares.aspx", "DataBackup/Index.aspx",
                "DatabaseManager/Index.aspx", "ServerBuild/index.aspx", "ServerBuild/install.aspx", "ServerBuild/setting.aspx", "ServerBuild/FtpSetting.aspx", "ServerBuild/MssqlSetting.aspx" })
            {
                browser.Get(page);
                Assert.True(browser.Status == 200, page);
                Assert.Contains("<h3>", browser.Body);
            }

            // Finds the web log by going two folders up from the test assembly into the web
            // project's src folder.
            string log = Path.Combine(Path.GetDirectoryName(typeof(Global).Assembly.Location), "..", "..", "003_CysafenKnightKnightWeb", "src", "log-file.txt");
            // Records the log's current length so only lines written by this request are read. A
            // missing file counts as zero.
            long size = File.Exists(log) ? new FileInfo(log).Length : 0;
            // A post with a corrupt view state makes the page fail with 500, and Global must log
            // that as an ERROR.
            browser.Post("ModifyPwd.aspx", new Dictionary<string, string> { { "__VIEWSTATE", "broken" }, { "btnOK", "x" } });
            Assert.Equal(500, browser.Status);
            // FileShare.ReadWrite allows reading while the web process may still hold the file
            // open for writing.
            using (var reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                reader.BaseStream.Seek(size, SeekOrigin.Begin);
                Assert.Contains("ERROR Cysafen.Knight.KnightWeb.Global", reader.ReadToEnd());
            }

            const string received = "/var/run/knight/stats-received.log";
            // Counts the lines already received, then polls once a second for up to 75 seconds
            // until a new line appears.
            long reports = File.Exists(received) ? File.ReadAllLines(received).Length : 0;
            for (int i = 0; i < 75 && (File.Exists(received) ? File.ReadAllLines(received).Length : 0) == reports; i++)
                Thread.Sleep(1000);
            // The index equal to the old count is the first line added during the wait. If none
            // arrived, the index is out of range and the test fails.
            Assert.Contains("act=Report&MAC=", File.ReadAllLines(received)[reports]);
        }
    }
}
