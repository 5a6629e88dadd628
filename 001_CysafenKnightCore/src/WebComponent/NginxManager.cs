/*
 * Manages an nginx install located through the executable path registered for the nginx service,
 * editing conf\nginx.conf as text. The base class handles the default server's port and index
 * through the first listen and index lines matched by these patterns. Sites are server blocks
 * between "# Site:" markers. EditSite builds such a block and copies in the file's first PHP
 * location block, so the new site handles PHP in the same way.
 */
using System;
using System.IO;
using Cysafen.Knight.Entity;
using System.Text.RegularExpressions;

namespace Cysafen.Knight.Core.WebComponent
{
    /// <summary>
    /// Nginx:conf\nginx.conf,第一个server为默认站点
    /// </summary>
    public class NginxManager : WebServerManager
    {
        protected override string ServiceName { get { return "nginx"; } }

        public string GetPath()
        {
            return GetExeDir();
        }

        protected override string ListenPattern { get { return @"^\s*listen\s+(\d+)"; } }

        protected override string IndexPattern { get { return @"^\s*index\s+([^;]+);"; } }

        protected override string ConfFile
        {
            get { return GetPath() + "\\conf\\nginx.conf"; }
        }

        public override string GetVersion()
        {
            return Regex.Match(Run(GetPath() + "\\nginx.exe", "-v"), @"nginx/(\S+)").Groups[1].Value;
        }

        public override string GetPhpPath()
        {
            return Exist() ? ReadConf(ConfFile, @"^\s*fastcgi_param\s+PHPRC\s+""([^""]+)""") : string.Empty;
        }

        protected override string GetSiteRoot()
        {
            // Path.Combine keeps a rooted root value as it is and joins a relative one, such as
            // html, onto the install directory.
            return Exist() ? Path.Combine(GetPath(), ReadConf(ConfFile, @"^\s*root\s+([^;]+);")) : string.Empty;
        }
    
        public override WebSiteInfo GetSite(string name)
        {
            Match block = SiteBlock(File.ReadAllText(ConfFile), name);
            if (!block.Success)
                return null;
            string text = block.Groups[1].Value;
            WebSiteInfo info = new WebSiteInfo();
            info.Name = name;
            // int.Parse throws when the block has no listen line.
            info.Port = int.Parse(SiteValue(text, @"^\s*listen\s+(\d+)"));
            info.Domain = SiteValue(text, @"^\s*server_name\s+([^;]*);");
            info.SiteDir = SiteValue(text, @"^\s*root\s+""([^""]*)"";");
            info.DefDoc = SiteValue(text, @"^\s*index\s+([^;]*);");
            info.SiteLogDir = SiteValue(text, @"^\s*access_log\s+""(.*)/access\.log"";");
            info.SiteStatus = true;
            info.NetVer = string.Empty;
            return info;
        }

        /// <summary>
        /// 站点为server块,PHP的处理与默认站点相同
        /// </summary>
        public override bool EditSite(string name, WebSiteInfo info)
        {
            // The block is built with LF line endings and nested indents; WriteSite adds the
            // marker lines around it.
            string block = "    server {\n        listen " + info.Port + ";\n";
            if (!string.IsNullOrEmpty(info.Domain))
                block += "        server_name " + info.Domain.Trim() + ";\n";
            block += "        root \"" + info.SiteDir + "\";\n        index " + info.DefDoc + ";\n";
            if (!string.IsNullOrEmpty(info.SiteLogDir))
                block += "        access_log \"" + info.SiteLogDir + "/access.log\";\n";
            // Singleline lets .*? span lines, and the lazy match ends at the first closing brace
            // that is followed by the end of its line.
            Match php = Regex.Match(File.ReadAllText(ConfFile), @"^[ \t]*location ~ \\\.php\$ \{.*?\}[ \t]*\r?\n", RegexOptions.Multiline | RegexOptions.Singleline);
            if (php.Success)
                block += php.Value;
            block += "    }\n";
            return WriteSite(ConfFile, name, info.Name, block);
        }
    }
}
