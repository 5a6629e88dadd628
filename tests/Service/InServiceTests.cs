/*
 * Calls the running service directly through the InService SOAP client from InnerSvrCls.Instance.
 * Answers are checked against the machine: environment values, drive sizes, HKLM registry values,
 * the shutdown log and files written by a backup plan. Settings a test changes are read first and
 * restored in finally. The timer test switches SqlHelper to the live store, adds a plan that is
 * due now and waits for the service to run it.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web.Services.Protocols;
using Cysafen.Knight.Core.Database;
using Cysafen.Knight.Core.KnightConfig;
using Cysafen.Knight.KnightWeb;
using Cysafen.Knight.KnightWeb.KnightServer;
using Microsoft.Win32;
using Xunit;

namespace Cysafen.Knight.Tests.Service
{
    /// <summary>
    /// The local service as the panel calls it (InnerSvrCls), started by ./start.
    /// </summary>
    public class InServiceTests
    {
        private readonly InService service = InnerSvrCls.Instance;

        [Fact]
        public void OnlyCallsWithThePanelsHeaderAreAnswered()
        {
            Assert.False(service.AdminLogin("admin", "not the password"));

            // A client with the same Url but no UserHeader is refused with a SoapException. So is
            // one whose header has a wrong password.
            var other = new InService { Url = service.Url };
            var ex = Assert.Throws<SoapException>(() => other.AdminLogin("admin", "knight@123"));
            Assert.Contains("用户名、密码错误", ex.Message);
            other.UserHeaderValue = new UserHeader { UserName = "KnightWebServiceUserName", Password = "wrong" };
            ex = Assert.Throws<SoapException>(() => other.FirewallEnable());
            Assert.Contains("用户名、密码错误", ex.Message);
        }

        [Fact]
        public void AdminLoginAndEdit()
        {
            // A wrong password or unknown user returns false rather than throwing, and editing an
            // unknown user also returns false.
            Assert.True(service.AdminLogin("admin", "knight@123"));
            Assert.False(service.AdminLogin("admin", "knight@12"));
            Assert.False(service.AdminLogin("nobody", "knight@123"));
            Assert.False(service.AdminEdit("nobody", "x"));
            try
            {
                Assert.True(service.AdminEdit("admin", "a much longer new password"));
                Assert.False(service.AdminLogin("admin", "knight@123"));
                Assert.True(service.AdminLogin("admin", "a much longer new password"));
            }
            finally
            {
                // The restore is asserted too, so a failed restore shows up here and not in later
                // tests.
                Assert.True(service.AdminEdit("admin", "knight@123"));
            }
            Assert.True(service.AdminLogin("admin", "knight@123"));
        }

        [Fact]
        public void RebootIsRequested()
        {
            int before = TestEnv.ShutdownRequests();
            service.SystemReboot();
            Assert.Equal(before + 1, TestEnv.ShutdownRequests());
            Assert.EndsWith("shutdown -r -t 0", File.ReadAllLines(TestEnv.ShutdownLog).Last());
        }

        [Fact]
        public void SysInfoDescribesThisMachine()
        {
            SystemInformation info = service.SysInfo();
            var root = new DriveInfo("/");
            Assert.Equal(Environment.MachineName, info.MachineName);
            Assert.Equal(Environment.ProcessorCount, info.CpuCount);
            // 1073741824 is 2^30, so sizes are in GB. The total must match to one decimal place;
            // for example, 107374182400 bytes gives 100.0. Free space can change between calls, so
            // the remaining space may differ by up to 1 GB.
            Assert.Equal(root.TotalSize / 1073741824.0, info.HardDiskTotal, 1);
            Assert.InRange(info.HardDiskRemain, root.AvailableFreeSpace / 1073741824.0 - 1, root.AvailableFreeSpace / 1073741824.0 + 1);
            Assert.InRange(info.MemoryAvail, 1, info.MemoryTotal);
            Assert.InRange(info.RunTime, 1, int.MaxValue);
        }

        [Fact]
        public void MonitorFiguresAreRecentSamples()
        {
            // the disk may stay idle (all zeros) for the whole window; the others move
            Func<string>[] figures = { service.CpuUsage, service.PhyMemoryRecord, service.VirtualMemoryRecord, service.NetSentRecord, service.NetRecvRecord, service.DiskReadRecord, service.DiskWriteRecord };
            // Samples every figure, waits 2.5 seconds, then requires each one to be a comma list
            // of 2 to 60 numbers.
            string[] first = figures.Select(f => f()).ToArray();
            Thread.Sleep(2500);
            for (int i = 0; i < figures.Length; i++)
            {
                string now = figures[i]();
                Assert.Matches(@"^[0-9.]+(,[0-9.]+)*$", now);
                Assert.InRange(now.Split(',').Length, 2, 60);
                // The first five are CPU, both memory figures and both network figures, and these
                // must have changed.
                if (i < 5)
                    Assert.NotEqual(first[i], now);
            }
            Assert.StartsWith("/,", service.GetDiskUsedChart());
        }

        /// <summary>
        /// Reads an HKLM value, or returns null when the key is absent. The method's name hides
        /// Microsoft.Win32.Registry, so the class is written out in full.
        /// </summary>
        private static object Registry(string key, string name)
        {
            using (RegistryKey k = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key))
                return k == null ? null : k.GetValue(name);
        }

        [Fact]
        public void FirewallAndRemoteDesktopRoundTripThroughTheRegistry()
        {
            bool firewall = service.FirewallEnable(), rdp = service.RemoteDesktopState();
            int port = service.RemoteDesktopPort();
            try
            {
                // Flips each setting to the opposite state and then back to the original, checking
                // both the service and the registry each time. EnableFirewall follows the state,
                // while fDenyTSConnections is its inverse.
                foreach (bool on in new[] { !firewall, firewall })
                {
                    Assert.True(service.FirewallConfig(on));
                    Assert.Equal(on, service.FirewallEnable());
                    Assert.Equal(on ? 1 : 0, Registry(@"SYSTEM\CurrentControlSet\Services\SharedAccess\Parameters\FirewallPolicy\StandardProfile", "EnableFirewall"));
                    Assert.True(service.RemoteDesktopConfig(on));
                    Assert.Equal(on, service.RemoteDesktopState());
                    Assert.Equal(on ? 0 : 1, Registry(@"SYSTEM\CurrentControlSet\Control\Terminal Server", "fDenyTSConnections"));
                }
                Assert.True(service.RemoteDesktopPortEdt(13389));
                Assert.Equal(13389, service.RemoteDesktopPort());
                Assert.Equal(13389, Registry(@"SYSTEM\CurrentControlSet\Control\Terminal Server\WinStations\RDP-Tcp", "PortNumber"));
            }
            finally
            {
                service.FirewallConfig(firewall);
                service.RemoteDesktopConfig(rdp);
                service.RemoteDesktopPortEdt(port);
            }
        }

        [Fact]
        public void TheServicesTimerRunsADuePlan()
        {
            // Points SqlHelper at the store the running service reads, and adds a MySQL server row
            // if none exists.
            TestEnv.UseLiveStore();
            if (SqlHelper.executeAccessSqlReValue("select count(*) from mysqlconfig") == "0")
                SqlHelper.executeAccessSql("insert into mysqlconfig(server,username,password,port,name) values('127.0.0.1','root','root',3306,'local')");
            TestEnv.MySql("create database if not exists knight_timer_test");
            // After second 25 it waits into the next minute. For example, at second 40 it sleeps
            // 21 seconds and continues at about second 1.
            if (DateTime.Now.Second > 25)
                Thread.Sleep((61 - DateTime.Now.Second) * 1000);
            string dir = TestEnv.NewDir() + "/";
            // ExecTime is the current time, so the plan is due at once. Command is the target
            // folder with a trailing slash.
            Assert.True(new Backup().InsertBackup(new TimingBackupInfo { DbType = 0, DBName = "knight_timer_test", Command = dir, BackUpType = 2, ExecTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") }));

            // Polls for up to 90 seconds for a zip. Exactly one must exist, named with the MYSQL
            // and database prefix, and the plan's State must read 1.
            for (int i = 0; i < 90 && Directory.GetFiles(dir, "*.zip").Length == 0; i++)
                Thread.Sleep(1000);
            Assert.StartsWith("MYSQL_knight_timer_test_", Path.GetFileName(Assert.Single(Directory.GetFiles(dir, "*.zip"))));
            Assert.Equal("1", SqlHelper.executeAccessSqlReValue("select State from timingbackup where Command=@p0", dir));
        }
    }
}
