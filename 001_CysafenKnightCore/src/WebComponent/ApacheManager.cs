/*
 * Manages an Apache install located through the executable path registered for the Apache2.2
 * service, with httpd.conf under conf in the parent of bin. The base class reads and rewrites the
 * default port and index through the first Listen and DirectoryIndex lines matched by the patterns
 * given here. Sites are VirtualHost blocks framed by the base class's "# Site:" markers. GetSite
 * parses one such block, and EditSite rebuilds one, first adding a Listen line when that port is
 * not yet listened on.
 */
using System;
using System.IO;
using Cysafen.Knight.Entity;
using System.Text.RegularExpressions;

namespace Cysafen.Knight.Core.WebComponent
{
    /// <summary>
    /// Apache:conf\httpd.conf
    /// </summary>
    public class ApacheManager : WebServerManager
    {
        protected override string ServiceName { get { return "Apache2.2"; } }

        /// <summary>
        /// Apache的安装目录(bin的上一级)
        /// </summary>
        public string GetPath()
        {
            string bin = GetExeDir();
            // Cuts the last path segment, so C:\Apache\bin becomes C:\Apache; an empty directory,
            // when the service is not found, passes through unchanged.
            return string.IsNullOrEmpty(bin) ? bin : bin.Substring(0, bin.LastIndexOf('\\'));
        }

        protected override string ListenPattern { get { return @"^\s*Listen\s+(\d+)"; } }

        protected override string IndexPattern { get { return @"^\s*DirectoryIndex\s+(.+?)\s*$"; } }

        protected override string ConfFile
        {
            get { return GetPath() + "\\conf\\httpd.conf"; }
        }

        public override string GetVersion()
        {
            // Runs httpd.exe -v and takes the text after "Apache/" up to the next whitespace; the
            // result is empty when there is no match.
            return Regex.Match(Run(GetExeDir() + "\\httpd.exe", "-v"), @"Apache/(\S+)").Groups[1].Value;
        }

        public override string GetPhpPath()
        {
            return Exist() ? ReadConf(ConfFile, @"^\s*PHPIniDir\s+""?([^""\r\n]+)") : string.Empty;
        }

        protected override string GetSiteRoot()
        {
            return Exist() ? ReadConf(ConfFile, @"^\s*DocumentRoot\s+""?([^""\r\n]+)") : string.Empty;
        }
    
        public override WebSiteInfo GetSite(string name)
        {
            Match block = SiteBlock(File.ReadAllText(ConfFile), name);
            if (!block.Success)
                return null;
            string text = block.Groups[1].Value;
            WebSiteInfo info = new WebSiteInfo();
            info.Name = name;
            // int.Parse throws when the block has no VirtualHost port line, because SiteValue then
            // returns an empty string.
            info.Port = int.Parse(SiteValue(text, @"<VirtualHost \*:(\d+)>"));
            // ServerName and ServerAlias are joined by a space, the same form that EditSite splits
            // apart again.
            info.Domain = (SiteValue(text, @"^\s*ServerName\s+(.+)$") + " " + SiteValue(text, @"^\s*ServerAlias\s+(.+)$")).Trim();
            info.SiteDir = SiteValue(text, @"^\s*DocumentRoot\s+""([^""]*)""");
            info.DefDoc = SiteValue(text, @"^\s*DirectoryIndex\s+(.+)$");
            info.SiteLogDir = SiteValue(text, @"^\s*CustomLog\s+""(.*)/access\.log""");
            info.SiteStatus = true;
            info.NetVer = string.Empty;
            return info;
        }

        /// <summary>
        /// 站点为VirtualHost;端口还没有监听时在"# Sites"之后加上Listen
        /// </summary>
        public override bool EditSite(string name, WebSiteInfo info)
        {
            string text = File.ReadAllText(ConfFile);
            // The Listen line goes right after the "# Sites" line, and this write must come before
            // WriteSite rereads the file. If that marker is missing, Replace changes nothing and
            // no Listen line is added.
            if (!Regex.IsMatch(text, @"^\s*Listen\s+" + info.Port + @"\s*$", RegexOptions.Multiline))
                File.WriteAllText(ConfFile, Regex.Replace(text, @"^([ \t]*# Sites[ \t]*\r?\n)", "${1}Listen " + info.Port + "\n", RegexOptions.Multiline));
            string[] domains = (info.Domain ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string block = "<VirtualHost *:" + info.Port + ">\n";
            if (domains.Length > 0)
                block += "    ServerName " + domains[0] + "\n";
            if (domains.Length > 1)
                block += "    ServerAlias " + string.Join(" ", domains, 1, domains.Length - 1) + "\n";
            block += "    DocumentRoot \"" + info.SiteDir + "\"\n";
            block += "    DirectoryIndex " + info.DefDoc + "\n";
            if (!string.IsNullOrEmpty(info.SiteLogDir))
                block += "    CustomLog \"" + info.SiteLogDir + "/access.log\" \"%h %l %u %t \\\"%r\\\" %>s %b\"\n";
            block += "    <Directory \"" + info.SiteDir + "\">\n        Require all granted\n    </Directory>\n</VirtualHost>\n";
            return WriteSite(ConfFile, name, info.Name, block);
        }
    }
}
