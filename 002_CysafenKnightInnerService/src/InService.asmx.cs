/*
 * Holds the core of the InService SOAP service: the header field that every web method binds to,
 * administrator login and password change against an admin table, machine reboot, a hardware and
 * OS snapshot, per-metric monitoring records, and firewall and Remote Desktop switches stored in
 * HKLM registry values. Registry access goes through GetRegistryInt and SetRegistryInt, and a
 * default is supplied when a key or value is missing. Byte counts pass through GB and MB, so
 * SysInfo and the disk chart share units.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Web.Services;
using System.Web.Services.Protocols;
using Cysafen.Knight.Core.Database;
using Cysafen.Knight.Core.System;
using Cysafen.Knight.InnerService.Helper;
using Cysafen.Knight.InnerService.SoapHandler;
using Microsoft.VisualBasic.Devices;
using Microsoft.Win32;

namespace Cysafen.Knight.InnerService
{
    /// <summary>
    /// 面板调用的内部服务,每个方法都要带UserHeader
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public partial class InService : WebService
    {
        /// <summary>
        /// Filled from the incoming SOAP header named in each SoapHeader("UserHeaderValue")
        /// attribute, so the field name must match that string.
        /// </summary>
        public UserHeader UserHeaderValue;

        /// <summary>
        /// Registry paths under HKEY_LOCAL_MACHINE; the RDP port is written to both RdpTcpKey and
        /// TdsTcpKey.
        /// </summary>
        private const string FirewallKey = @"SYSTEM\CurrentControlSet\Services\SharedAccess\Parameters\FirewallPolicy\StandardProfile";
        private const string TerminalServerKey = @"SYSTEM\CurrentControlSet\Control\Terminal Server";
        private const string RdpTcpKey = @"SYSTEM\CurrentControlSet\Control\Terminal Server\WinStations\RDP-Tcp";
        private const string TdsTcpKey = @"SYSTEM\CurrentControlSet\Control\Terminal Server\Wds\rdpwd\Tds\tcp";

        #region 注册表
        /// <summary>
        /// Opens the key read-only. A missing key or value returns defaultValue, and any present
        /// value goes through Convert.ToInt32, so a non-numeric value throws.
        /// </summary>
        private static int GetRegistryInt(string path, string name, int defaultValue)
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey(path);
            if (key == null)
                return defaultValue;
            object value = key.GetValue(name);
            key.Close();
            return value == null ? defaultValue : Convert.ToInt32(value);
        }

        /// <summary>
        /// Creates the key if it is absent and writes a DWORD. It returns true whenever no
        /// exception is thrown, so failures surface only as exceptions.
        /// </summary>
        private static bool SetRegistryInt(string path, string name, int value)
        {
            RegistryKey key = Registry.LocalMachine.CreateSubKey(path);
            key.SetValue(name, value, RegistryValueKind.DWord);
            key.Close();
            return true;
        }
        #endregion

        #region 管理员
        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool AdminLogin(string loginId, string pwd)
        {
            // The login id is passed as a parameter, not concatenated into the SQL. A missing user
            // or an empty stored value gives false before any decryption takes place.
            string stored = SqlHelper.executeAccessSqlReValue("select password from admin where username=@p0", loginId);
            return !string.IsNullOrEmpty(stored) && CustomAlgorithm.Decrypt(stored) == pwd;
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool AdminEdit(string userName, string pwd)
        {
            string cipher = CustomAlgorithm.Encrypt(pwd);
            // A null cipher returns false before the database is touched; otherwise success means
            // at least one row changed, so an unknown user name yields false.
            return cipher != null && SqlHelper.executeAccessSql("update admin set password=@p1 where username=@p0", userName, cipher) > 0;
        }
        #endregion

        #region 系统
        [WebMethod, SoapHeader("UserHeaderValue")]
        public void SystemReboot()
        {
            // -r restarts and -t 0 removes the delay, so the call starts an immediate reboot.
            Command.RunCommand("shutdown -r -t 0");
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public SystemInformation SysInfo()
        {
            ComputerInfo computer = new ComputerInfo();
            DriveInfo[] drives = DriveInfo.GetDrives().Where(d => d.DriveType == DriveType.Fixed && d.IsReady).ToArray();
            // Takes the first IPv4 address of the host name; if none is found, IpAddress becomes
            // an empty string.
            IPAddress ip = Dns.GetHostAddresses(Dns.GetHostName()).FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork);
            RegistryKey cpuKey = Registry.LocalMachine.OpenSubKey(@"HARDWARE\DESCRIPTION\System\CentralProcessor\0");
            SystemInformation info = new SystemInformation();
            info.MachineName = Environment.MachineName;
            info.IpAddress = ip == null ? string.Empty : ip.ToString();
            info.OsVersion = Environment.OSVersion.ToString();
            // Integer division of ticks by ticks per second, then by 60, gives whole minutes: a
            // timestamp of 72,000,000,000 at a frequency of 10,000,000 is 7,200 seconds, so 120.
            info.RunTime = (int)(global::System.Diagnostics.Stopwatch.GetTimestamp() / global::System.Diagnostics.Stopwatch.Frequency / 60);
            // If the CPU registry key is missing, the name falls back to x64 or x86 according to
            // the OS bitness.
            info.CpuType = cpuKey == null ? (Environment.Is64BitOperatingSystem ? "x64" : "x86") : Convert.ToString(cpuKey.GetValue("ProcessorNameString"));
            info.CpuCount = Environment.ProcessorCount;
            // Only fixed drives that are ready are counted, and the file system type comes from
            // the first of them.
            info.HardDiskType = drives.Length == 0 ? string.Empty : drives[0].DriveFormat;
            info.HardDiskTotal = GB(drives.Sum(d => d.TotalSize));
            info.HardDiskRemain = GB(drives.Sum(d => d.AvailableFreeSpace));
            info.MemoryTotal = MB(computer.TotalPhysicalMemory);
            info.MemoryAvail = MB(computer.AvailablePhysicalMemory);
            // Computed from the already rounded MB values, so it can differ slightly from the raw
            // byte difference.
            info.MemoryUsed = info.MemoryTotal - info.MemoryAvail;
            info.VirtualMemoryTotal = MB(computer.TotalVirtualMemory);
            info.VirtualMemoryAvail = MB(computer.AvailableVirtualMemory);
            return info;
        }

        private static float GB(long bytes)
        {
            // 1073741824 is 2^30 bytes, so 536,870,912,000 bytes gives 500.00, rounded to two
            // places.
            return (float)Math.Round(bytes / 1073741824.0, 2);
        }

        private static float MB(ulong bytes)
        {
            // 1048576 is 2^20 bytes, so 8,589,934,592 bytes gives 8192.00.
            return (float)Math.Round(bytes / 1048576.0, 2);
        }
        #endregion

        #region 监控
        /// <summary>
        /// Each monitor method returns SystemMonitor.Record for one fixed key, passed through
        /// unchanged.
        /// </summary>
        [WebMethod, SoapHeader("UserHeaderValue")]
        public string CpuUsage()
        {
            return SystemMonitor.Record("cpu");
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public string PhyMemoryRecord()
        {
            return SystemMonitor.Record("memory");
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public string VirtualMemoryRecord()
        {
            return SystemMonitor.Record("virtual");
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public string DiskReadRecord()
        {
            return SystemMonitor.Record("diskread");
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public string DiskWriteRecord()
        {
            return SystemMonitor.Record("diskwrite");
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public string NetSentRecord()
        {
            return SystemMonitor.Record("netsent");
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public string NetRecvRecord()
        {
            return SystemMonitor.Record("netrecv");
        }

        /// <summary>
        /// 每个硬盘一行:名称,已用GB,总共GB
        /// </summary>
        [WebMethod, SoapHeader("UserHeaderValue")]
        public string GetDiskUsedChart()
        {
            StringBuilder chart = new StringBuilder();
            foreach (DriveInfo drive in DriveInfo.GetDrives().Where(d => d.DriveType == DriveType.Fixed && d.IsReady))
            {
                // Used space is total minus available: a 100 GB drive with 40 GB free gives a line
                // like C:\,60,100.
                chart.AppendFormat("{0},{1},{2}\n", drive.Name, GB(drive.TotalSize - drive.AvailableFreeSpace), GB(drive.TotalSize));
            }
            return chart.ToString();
        }
        #endregion

        #region 防火墙、远程桌面
        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool FirewallEnable()
        {
            return GetRegistryInt(FirewallKey, "EnableFirewall", 0) == 1;
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool FirewallConfig(bool enable)
        {
            return SetRegistryInt(FirewallKey, "EnableFirewall", enable ? 1 : 0);
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool RemoteDesktopState()
        {
            // fDenyTSConnections 0 means connections are allowed; a missing value defaults to 1,
            // so the method then reports disabled.
            return GetRegistryInt(TerminalServerKey, "fDenyTSConnections", 1) == 0;
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public int RemoteDesktopPort()
        {
            return GetRegistryInt(RdpTcpKey, "PortNumber", 3389);
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool RemoteDesktopConfig(bool enable)
        {
            return SetRegistryInt(TerminalServerKey, "fDenyTSConnections", enable ? 0 : 1);
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool RemoteDesktopPortEdt(int port)
        {
            // Both writes run, because SetRegistryInt returns true unless it throws.
            return SetRegistryInt(RdpTcpKey, "PortNumber", port) && SetRegistryInt(TdsTcpKey, "PortNumber", port);
        }
        #endregion
    }
}
