/*
 * Abstract base for the three web servers, each reached through one lazily created instance per
 * server type that is guarded by a lock. Service presence, state and start/stop go through the
 * Windows service named by each subclass, and that service's registered executable path locates
 * the install. For the text-config servers it supplies default port and index handling and a
 * marker-delimited site format, reading and rewriting the whole file on each call; IIS overrides
 * these. PHP, Zend and phpMyAdmin details come from each server's PHP path and default site root.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Cysafen.Knight.Core.System;
using Cysafen.Knight.Entity;

namespace Cysafen.Knight.Core.WebComponent
{
    public enum WebSvrType
    {
        IIS,
        Apache,
        Nginx
    }

    /// <summary>
    /// Web服务器(IIS、Apache、Nginx)及其PHP、Zend、phpMyAdmin
    /// </summary>
    public abstract class WebServerManager
    {
        private static readonly object SyncRoot = new object();
        /// <summary>
        /// Instances are created on first request inside the lock, so concurrent callers share one
        /// per type.
        /// </summary>
        private static WebServerManager _iis, _apache, _nginx;

        public static WebServerManager GetInstance(WebSvrType type)
        {
            lock (SyncRoot)
            {
                switch (type)
                {
                    case WebSvrType.IIS:
                        return _iis = _iis ?? new IisManager();
                    case WebSvrType.Apache:
                        return _apache = _apache ?? new ApacheManager();
                    default:
                        return _nginx = _nginx ?? new NginxManager();
                }
            }
        }

        protected abstract string ServiceName { get; }

        public bool Exist()
        {
            return SystemService.ExistService(ServiceName);
        }

        public bool Status()
        {
            return SystemService.IsRunning(ServiceName);
        }

        public bool Start()
        {
            CommonCommand.StartService(ServiceName);
            // Success is judged by querying the state after the start command, not by the
            // command's own result.
            return Status();
        }

        public bool Stop()
        {
            CommonCommand.StopService(ServiceName);
            return !Status();
        }

        public bool Restart()
        {
            // Stop's result is ignored; the value returned is whether the service runs after
            // Start.
            Stop();
            return Start();
        }

        /// <summary>
        /// 服务的程序所在目录
        /// </summary>
        protected string GetExeDir()
        {
            string exe = new Register(RegisterType.LocalMachine).GetExecPath(ServiceName);
            // C:\nginx\nginx.exe gives C:\nginx, and an empty or missing path gives an empty
            // string.
            return string.IsNullOrEmpty(exe) ? string.Empty : exe.Substring(0, exe.LastIndexOf('\\'));
        }

        public abstract string GetVersion();

        #region 文本配置文件(Apache、Nginx):默认站点的端口和默认文档是第一个匹配的值
        /// <summary>
        /// These are null by default. IIS supplies ConfFile but replaces every member that uses the
        /// patterns, so the null patterns are never read for it.
        /// </summary>
        protected virtual string ConfFile { get { return null; } }

        protected virtual string ListenPattern { get { return null; } }

        protected virtual string IndexPattern { get { return null; } }

        public virtual int GetPort()
        {
            // Throws when no Listen line matches, because ReadConf returns an empty string and
            // int.Parse rejects it.
            return int.Parse(ReadConf(ConfFile, ListenPattern));
        }

        public virtual bool SetPort(int port)
        {
            // Only the captured digits of the first match are replaced, so "Listen 80" becomes
            // "Listen 8080".
            return WriteConf(ConfFile, ListenPattern, port.ToString());
        }

        /// <summary>
        /// 默认文档,以空格分隔
        /// </summary>
        public virtual string GetDefDocument()
        {
            return ReadConf(ConfFile, IndexPattern);
        }

        public virtual bool SetDefDocument(string defDoc)
        {
            return WriteConf(ConfFile, IndexPattern, defDoc.Trim());
        }
        #endregion

        /// <summary>
        /// 服务器所用PHP的目录,没有则为空
        /// </summary>
        public abstract string GetPhpPath();

        /// <summary>
        /// 默认站点的目录
        /// </summary>
        protected abstract string GetSiteRoot();

        #region 站点
        public virtual string[] GetSites()
        {
            return Exist() ? SiteNames(ConfFile) : new string[0];
        }

        /// <summary>
        /// 站点信息,没有该站点则为null
        /// </summary>
        public abstract WebSiteInfo GetSite(string name);

        public bool CreateSite(WebSiteInfo info)
        {
            // Refuses a name that already exists; otherwise EditSite creates the site, with the
            // new name also serving as the name to look up.
            return GetSite(info.Name) == null && EditSite(info.Name, info);
        }

        public abstract bool EditSite(string name, WebSiteInfo info);

        /// <summary>
        /// 配置文件中的站点以"# Site: 名称"和"# End site: 名称"为界
        /// </summary>
        protected static Match SiteBlock(string text, string name)
        {
            // Multiline anchors the markers at line starts, Singleline lets the lazy body span
            // lines, and Regex.Escape makes the name match literally. Group 1 is the text between
            // the markers.
            return Regex.Match(text, @"^[ \t]*# Site: " + Regex.Escape(name) + @"\r?\n(.*?)^[ \t]*# End site: " + Regex.Escape(name) + @"\r?\n", RegexOptions.Multiline | RegexOptions.Singleline);
        }

        protected static string[] SiteNames(string file)
        {
            // Each "# Site:" line yields one name with any trailing CR left out, and matches come
            // in file order.
            MatchCollection matches = Regex.Matches(File.ReadAllText(file), @"^[ \t]*# Site: (.+?)\r?$", RegexOptions.Multiline);
            string[] names = new string[matches.Count];
            for (int i = 0; i < matches.Count; i++)
                names[i] = matches[i].Groups[1].Value;
            return names;
        }

        /// <summary>
        /// 写入站点:替换原有的站点,或加在"# Sites"之后
        /// </summary>
        protected static bool WriteSite(string file, string oldName, string name, string block)
        {
            string text = File.ReadAllText(file);
            // The markers carry the new name, so a rename changes them too.
            block = "# Site: " + name + "\n" + block + "# End site: " + name + "\n";
            Match old = SiteBlock(text, oldName);
            if (old.Success)
                text = text.Substring(0, old.Index) + block + text.Substring(old.Index + old.Length);
            else
            {
                Match sites = Regex.Match(text, @"^[ \t]*# Sites[ \t]*\r?\n", RegexOptions.Multiline);
                // When there is neither an old block nor a "# Sites" line, nothing is written and
                // false is returned.
                if (!sites.Success)
                    return false;
                // New sites go directly after the "# Sites" line, so the newest one comes first in
                // the file.
                text = text.Insert(sites.Index + sites.Length, block);
            }
            File.WriteAllText(file, text);
            return true;
        }

        /// <summary>
        /// 站点块中第一个匹配的值
        /// </summary>
        protected static string SiteValue(string block, string pattern)
        {
            Match match = Regex.Match(block, pattern, RegexOptions.Multiline);
            return match.Success ? match.Groups[1].Value.Trim() : string.Empty;
        }
        #endregion

        #region 配置文件
        /// <summary>
        /// 配置文件中第一个匹配的值,没有则为空
        /// </summary>
        protected static string ReadConf(string file, string pattern)
        {
            Match match = Regex.Match(File.ReadAllText(file), pattern, RegexOptions.Multiline);
            // Returns group 1 of the first match, trimmed, so any pattern passed here must capture
            // its value in group 1.
            return match.Success ? match.Groups[1].Value.Trim() : string.Empty;
        }

        /// <summary>
        /// 替换配置文件中第一个匹配的值
        /// </summary>
        protected static bool WriteConf(string file, string pattern, string value)
        {
            string text = File.ReadAllText(file);
            Match match = Regex.Match(text, pattern, RegexOptions.Multiline);
            if (!match.Success)
                return false;
            Group group = match.Groups[1];
            // Only the span of group 1 is spliced, so the rest of that line is kept.
            File.WriteAllText(file, text.Substring(0, group.Index) + value + text.Substring(group.Index + group.Length));
            return true;
        }

        /// <summary>
        /// 运行程序,返回它的输出
        /// </summary>
        protected static string Run(string exe, string arguments)
        {
            string output, error;
            Command.Run(exe, arguments, null, out output, out error);
            // Output and error text are joined, so a version banner is found whichever stream it
            // appears on.
            return output + error;
        }
        #endregion

        #region PHP、Zend、phpMyAdmin
        public bool PhpExist()
        {
            return !string.IsNullOrEmpty(GetPhpPath());
        }

        private string PhpInfo()
        {
            // Runs php.exe -v in the PHP folder; this banner feeds both PhpVersion and
            // ZendVersion.
            return PhpExist() ? Run(Path.Combine(GetPhpPath(), "php.exe"), "-v") : string.Empty;
        }

        public string PhpVersion()
        {
            return Regex.Match(PhpInfo(), @"^PHP (\S+)", RegexOptions.Multiline).Groups[1].Value;
        }

        /// <summary>
        /// php.ini中zend_extension的值
        /// </summary>
        public string ZendPath()
        {
            string ini = Path.Combine(GetPhpPath(), "php.ini");
            // Returns the zend_extension value without its optional quotes. The result is empty
            // when there is no PHP path, no php.ini or no such line.
            return PhpExist() && File.Exists(ini) ? ReadConf(ini, @"^\s*zend_extension\s*=\s*""?([^""\r\n]+)") : string.Empty;
        }

        public bool ZendExist()
        {
            return !string.IsNullOrEmpty(ZendPath());
        }

        public string ZendVersion()
        {
            // Takes the version from a "with Zend <word> v<version>," part of the banner, up to
            // the comma.
            return Regex.Match(PhpInfo(), @"with Zend \w+ v(\S+?),").Groups[1].Value;
        }

        public string PhpMyAdminPath()
        {
            string path = Path.Combine(GetSiteRoot(), "phpMyAdmin");
            // Looks for a phpMyAdmin folder under the default site root; the result is empty when
            // the server's service does not exist.
            return Exist() && Directory.Exists(path) ? path : string.Empty;
        }

        public bool PhpMyAdminExist()
        {
            return !string.IsNullOrEmpty(PhpMyAdminPath());
        }

        /// <summary>
        /// 所装phpMyAdmin的版本(由其README取得)
        /// </summary>
        public static string PhpMyAdminVersion()
        {
            // Checks IIS, Apache and Nginx in enum order and returns the version from the first
            // one that has phpMyAdmin and a README.
            foreach (WebSvrType type in Enum.GetValues(typeof(WebSvrType)))
            {
                string readme = Path.Combine(GetInstance(type).PhpMyAdminPath(), "README");
                if (GetInstance(type).PhpMyAdminExist() && File.Exists(readme))
                    return ReadConf(readme, @"^Version\s+(\S+)");
            }
            return string.Empty;
        }
        #endregion

        /// <summary>
        /// 已安装的.NET版本(运行时目录,如v2.0、v4.0)
        /// </summary>
        public static string[] DotNetVersions()
        {
            // The parent of the current runtime directory holds one folder per installed version.
            // The trailing separator is trimmed so GetDirectoryName returns that parent and not
            // the directory itself.
            string root = Path.GetDirectoryName(RuntimeEnvironment.GetRuntimeDirectory().TrimEnd(Path.DirectorySeparatorChar));
            var versions = new global::System.Collections.Generic.SortedSet<string>();
            foreach (string dir in Directory.GetDirectories(root))
            {
                // v4.0.30319 and v2.0.50727 give v4.0 and v2.0; the sorted set removes duplicates
                // and orders the names as strings.
                Match match = Regex.Match(Path.GetFileName(dir), @"^v?(\d+\.\d+)(\.\d+)?$");
                if (match.Success)
                    versions.Add("v" + match.Groups[1].Value);
            }
            string[] result = new string[versions.Count];
            versions.CopyTo(result);
            return result;
        }
    }
}
