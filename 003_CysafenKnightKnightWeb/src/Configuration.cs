/*
 * Reads and writes the service's settings as string values in the registry under
 * HKLM\SYSTEM\CurrentControlSet\Services\<ServiceName>, and installs that service with the .NET
 * InstallUtil tool. Every public getter goes through GetValue, which returns null when the value
 * is absent, and each getter turns that null into a fallback: a default port, an empty string, or
 * a directory derived from the running assembly. Every public setter goes through SetValue, which
 * creates the key when needed and reports failure as false instead of throwing. InstallService
 * builds the InstallUtil path from the running runtime version and waits for the tool to finish.
 */
using System;
using Microsoft.Win32;
using System.IO;
using System.Reflection;
using System.Diagnostics;

namespace Cysafen.Knight.KnightWeb
{
    class Configuration
    {
        /// <summary>
        /// Name of the service's key under Services; GetValue and SetValue both build their
        /// registry path from it.
        /// </summary>
        const string ServiceName = "KnightService";

        /// <summary>
        /// Opens the key read-only and returns null both when the key is missing and when the named
        /// value is missing, so callers cannot tell those two cases apart.
        /// </summary>
        private static object GetValue(string key)
        {
            object result = null;
            string path = string.Format(@"SYSTEM\CurrentControlSet\Services\{0}", ServiceName);
            RegistryKey subkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(path);
            if (subkey != null)
            {
                result = subkey.GetValue(key);
                subkey.Close();
            }
            return result;
        }

        /// <summary>
        /// Opens the key writable, creating it when absent, and stores every value as a string. Any
        /// exception, such as lacking rights to write under HKLM, is swallowed and returned as
        /// false.
        /// </summary>
        private static bool SetValue(string key, string value)
        {
            try
            {
                string path = string.Format(@"SYSTEM\CurrentControlSet\Services\{0}", ServiceName);
                RegistryKey subkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(path, true);
                if (subkey == null)
                {
                    subkey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(path);
                }
                subkey.SetValue(key, value, RegistryValueKind.String);
                subkey.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 获取服务端口号
        /// </summary>
        public static int GetPortNumber()
        {
            // The port is stored as a string and parsed back. Missing, non-numeric, zero or
            // negative values fall back to 52188; for example, "abc" leaves result at 0 and
            // returns 52188.
            int result = 0;
            object obj = GetValue("PortNumber");
            if (obj != null)
            {
                int.TryParse(obj.ToString(), out result);
            }
            if (result <= 0)
            {
                return 52188;
            }
            return result;
        }
        /// <summary>
        /// 设置服务端口号
        /// </summary>
        public static bool SetPortNumber(int port)
        {
            return SetValue("PortNumber", port.ToString());
        }

        /// <summary>
        /// 获取允许连接的网络地址
        /// </summary>
        public static string GetLimitIP()
        {
            object obj = GetValue("LimitIP");
            if (obj != null)
            {
                return obj.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// 获取允许连接的MAC
        /// </summary>
        /// <returns></returns>
        public static string GetLimitMAC()
        {
            object obj = GetValue("LimitMAC");
            if (obj != null)
            {
                return obj.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// 设置允许连接的网络地址
        /// </summary>
        public static bool SetLimitIP(string ip)
        {
            return Configuration.SetValue("LimitIP", ip);
        }

        /// <summary>
        /// 设置允许连接的网络MAC地址
        /// </summary>
        public static bool SetLimitMAC(string mac)
        {
            return Configuration.SetValue("LimitMAC", mac);
        }

        /// <summary>
        /// 获取服务目录
        /// </summary>
        public static string GetRootPath()
        {
            object obj = GetValue("RootPath");
            if (obj != null)
            {
                return obj.ToString();
            }
            else
            {
                // With no RootPath value, returns the parent of the assembly's directory: an
                // assembly in C:\App\bin gives C:\App.
                return Path.GetDirectoryName(GetCurrentPath());
            }
        }

        /// <summary>
        /// 设置服务目录
        /// </summary>
        public static bool SetRootPath(string path)
        {
            return Configuration.SetValue("RootPath", path);
        }

        private static string GetCurrentPath()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        /// <summary>
        /// 安装服务
        /// </summary>
        public static void InstallService()
        {
            // Takes the parent of the system directory (normally the Windows folder) and the first
            // three parts of Environment.Version, giving
            // ...\Microsoft.Net\Framework\v<major.minor.build>\InstallUtil.exe.
            string exeFile = Path.Combine(Path.GetDirectoryName(Environment.SystemDirectory), string.Format(@"Microsoft.Net\Framework\v{0}\InstallUtil.exe", Environment.Version.ToString(3)));

            // The service executable is expected next to this assembly; the path is wrapped in
            // quotes in the argument so that spaces in it survive.
            string args = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "KnightServer.exe");

            RunExecuteCommand(exeFile, string.Format("\"{0}\"", args));
        }

        /// <summary>
        /// Runs the tool with no window and redirected output, and blocks until it exits. Output is
        /// read to the end before WaitForExit, because waiting first could hang if the child fills
        /// the output pipe.
        /// </summary>
        private static string RunExecuteCommand(string exeFile, string args)
        {
            Process process = new Process();
            process.StartInfo.FileName = exeFile;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.Arguments = args;
            process.StartInfo.RedirectStandardInput = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process.Start();
            string result = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            process.Close();
            return result;
        }
    }
}
