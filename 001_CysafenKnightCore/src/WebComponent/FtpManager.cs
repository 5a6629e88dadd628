using System;
using Cysafen.Knight.Core.System;
using Cysafen.Knight.Core.Files;

using System.IO;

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
            bool ret = false;
            ret = SystemService.ExistService(ServiceName);
            if (!ret)
                ret = SystemProcess.ExistProcess(ProcessName);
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
            string safeDir = (servuDir ?? string.Empty).Replace("\"", string.Empty);
            string cmd = string.Format("sc create {0} binpath= \"{1}\" displayname= \"{2}\" start= auto type= own obj= \"NT AUTHORITY\\NetworkService\" password= \"\"", ServiceName, string.Format("{0}\\ServUDaemon.exe", safeDir), "Serv-U FTP服务");
            Cysafen.Knight.Core.System.Command.RunCommand(cmd);
            cmd = "sc start Serv-U";
            Cysafen.Knight.Core.System.Command.RunCommand(cmd);
            return true;
        }

        public bool Uninstall()
        {
            CommonCommand.StopService(ServiceName);
            return CommonCommand.DeleteService(ServiceName);
        }

        public string GetPath()
        {
            string ret = GetExePath();
            if (!string.IsNullOrEmpty(ret))
                ret = ret.Substring(0, ret.LastIndexOf('\\'));
            return ret;
        }

        private string GetExePath()
        {
            string path = string.Empty;
            if (SystemService.ExistService(ServiceName))
            {
                Register reg = new Cysafen.Knight.Core.System.Register(RegisterType.LocalMachine);
                path = reg.GetExecPath2(ServiceName);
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
