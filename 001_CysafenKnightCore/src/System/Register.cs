using System;
using Microsoft.Win32;

namespace Cysafen.Knight.Core.System
{
    public enum RegisterType
    {
        LocalMachine
    }

    /// <summary>
    /// 注册表
    /// </summary>
    public class Register
    {
        private RegistryKey _root;

        public Register(RegisterType type)
        {
            _root = Registry.LocalMachine;
        }

        /// <summary>
        /// 取得服务的程序路径(不含参数)
        /// </summary>
        public string GetExecPath(string serviceName)
        {
            string path = string.Empty;
            RegistryKey key = _root.OpenSubKey(string.Format(@"SYSTEM\CurrentControlSet\Services\{0}", serviceName));
            if (key == null)
                return path;
            path = Convert.ToString(key.GetValue("ImagePath")).Trim();
            key.Close();
            if (path.StartsWith("\""))
                return path.Substring(1, path.IndexOf('"', 1) - 1);
            int index = path.IndexOf(".exe", StringComparison.OrdinalIgnoreCase);
            if (index >= 0)
                return path.Substring(0, index + 4);
            index = path.IndexOf(' ');
            return index < 0 ? path : path.Substring(0, index);
        }
    }
}
