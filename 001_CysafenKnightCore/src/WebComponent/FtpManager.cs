/*
 * Manages an FTP service found by a Windows service name or a process name. It detects the
 * service, reads its version, installs and removes it through sc commands, and adds quota-limited
 * users to the daemon's ini file. One lazily created instance is shared through Instance. Exist
 * records the ini path as a side effect, and AddUser calls it first so the path is current.
 */
using System;
using Cysafen.Knight.Core.System;
using Cysafen.Knight.Core.Files;

using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace Cysafen.Knight.Core.WebComponent
{
    public class FtpManager
    {
        private static readonly object SyncRoot = new object();
        private static FtpManager _instance;
        private const string ServiceName = "Serv-U";
        private const string ProcessName = "ServUDaemon";

        public static FtpManager Instance
        {
            get
            {
                lock (SyncRoot)
                {
                    // Creation happens inside the lock, so concurrent first calls still share one
                    // instance.
                    _instance = _instance == null ? new FtpManager() : _instance;
                    return _instance;
                }
            }
        }

        private string _iniFilePath = string.Empty;

        private FtpManager()
        {
        }

        public bool Exist()
        {
            bool ret = SystemService.ExistService(ServiceName);
            if (!ret)
                ret = SystemProcess.ExistProcess(ProcessName);
            // The path is set only when the service or process is found; otherwise the previous
            // value stays.
            if (ret)
                _iniFilePath = GetPath() + "\\ServUDaemon.ini";
            return ret;
        }

        public string GetVersion()
        {
            string version = string.Empty;
            string exeFile = GetExePath();
            if (File.Exists(exeFile))
                version = FileOpt.GetInstance(exeFile).GetVersion();
            return version;
        }

        public bool Install(string servuDir)
        {
            // Removing double quotes keeps the path from closing the quoted binpath value early.
            // Neither command's result is checked, and the method always returns true.
            string safeDir = (servuDir ?? string.Empty).Replace("\"", string.Empty);
            string cmd = string.Format("sc create {0} binpath= \"{1}\" displayname= \"{2}\" start= auto type= own obj= \"NT AUTHORITY\\NetworkService\" password= \"\"", ServiceName, string.Format("{0}\\ServUDaemon.exe", safeDir), "Serv-U FTP服务");
            Cysafen.Knight.Core.System.Command.RunCommand(cmd);
            cmd = "sc start " + ServiceName;
            Cysafen.Knight.Core.System.Command.RunCommand(cmd);
            return true;
        }

        public bool Uninstall()
        {
            CommonCommand.StopService(ServiceName);
            return CommonCommand.DeleteService(ServiceName);
        }

        /// <summary>
        /// 在ServUDaemon.ini中添加用户,主目录为dir,配额为size MB
        /// </summary>
        public bool AddUser(string userName, string pwd, int size, string dir)
        {
            if (!Exist())
                return false;
            string ini = File.ReadAllText(_iniFilePath);
            string section = string.Format("[USER={0}|1]", userName);
            // Returns false without touching the file when the user section already exists or
            // there is no [Domain1] section.
            if (ini.Contains(section) || !ini.Contains("[Domain1]"))
                return false;
            //Serv-U的密码:两个字母加上MD5(两个字母+密码)
            Random random = new Random();
            // The salt is two random lowercase letters; the stored password is the salt followed
            // by the uppercase hex MD5 of salt plus password.
            string salt = string.Empty + (char)('a' + random.Next(26)) + (char)('a' + random.Next(26));
            string hash;
            using (MD5 md5 = MD5.Create())
                hash = BitConverter.ToString(md5.ComputeHash(Encoding.ASCII.GetBytes(salt + pwd))).Replace("-", "");
            // Counts User lines across the whole file; with three present, the new line User4 goes
            // directly after the [Domain1] header.
            int count = Regex.Matches(ini, @"^User\d+=", RegexOptions.Multiline).Count;
            ini = ini.Replace("[Domain1]", string.Format("[Domain1]\r\nUser{0}={1}|1|0", count + 1, userName));
            // The quota is computed in long arithmetic: 2048 MB gives 2147483648 bytes, which
            // exceeds int.MaxValue.
            ini = ini.TrimEnd() + string.Format("\r\n\r\n{0}\r\nPassword={1}{2}\r\nHomeDir={3}\r\nRelPaths=1\r\nTimeOut=600\r\nAccess1={3}|RWAMLCDP\r\nQuotaEnable=1\r\nQuotaMax={4}\r\n",
                section, salt, hash, dir, (long)size * 1048576);
            File.WriteAllText(_iniFilePath, ini);
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            return true;
        }

        public string GetPath()
        {
            // Cuts at the last backslash, so "C:\ftp\daemon.exe" gives "C:\ftp"; an empty path
            // stays empty.
            string ret = GetExePath();
            if (!string.IsNullOrEmpty(ret))
                ret = ret.Substring(0, ret.LastIndexOf('\\'));
            return ret;
        }

        private string GetExePath()
        {
            // Prefers the service's registered executable path and falls back to the running
            // process's path; returns empty when neither is found.
            string path = string.Empty;
            if (SystemService.ExistService(ServiceName))
            {
                Register reg = new Cysafen.Knight.Core.System.Register(RegisterType.LocalMachine);
                path = reg.GetExecPath(ServiceName);
            }
            if (string.IsNullOrEmpty(path))
            {
                if (SystemProcess.ExistProcess(ProcessName))
                    path = SystemProcess.GetPathByName(ProcessName);
            }
            return path;
        }
    }
}
