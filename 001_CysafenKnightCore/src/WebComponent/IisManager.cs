/*
 * Manages IIS by reading the install path and version from the InetStp registry key and editing
 * applicationHost.config as XML. Each config read or change loads a fresh XmlDocument, works on it
 * through XPath and saves it back, so nothing is cached between calls. Port, root and PHP path
 * come from the "Default Web Site" entry and the global fastCgi section. Sites map to site
 * elements, and their default documents map to location elements whose path is the site name. A
 * site may also get its own app pool named after it. EditSite both creates and updates sites.
 */
using System;
using System.Xml;
using Cysafen.Knight.Entity;
using Microsoft.Win32;

namespace Cysafen.Knight.Core.WebComponent
{
    /// <summary>
    /// IIS:版本在注册表InetStp中,站点等在inetsrv\config\applicationHost.config中
    /// </summary>
    public class IisManager : WebServerManager
    {
        protected const string DefaultSite = "/configuration/system.applicationHost/sites/site[@name='Default Web Site']";
        /// <summary>
        /// Server-wide default document list, separate from the per-site lists kept under location
        /// elements.
        /// </summary>
        private const string DefaultDocument = "/configuration/system.webServer/defaultDocument/files";

        protected override string ServiceName { get { return "W3SVC"; } }

        private static object GetInetStp(string name)
        {
            // A missing key gives null, which string concatenation treats as empty, so GetVersion
            // then returns "." and ConfFile starts with "\config".
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\InetStp"))
                return key == null ? null : key.GetValue(name);
        }

        protected override string ConfFile
        {
            get { return GetInetStp("InstallPath") + "\\config\\applicationHost.config"; }
        }

        protected XmlDocument LoadConfig()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(ConfFile);
            return doc;
        }

        public override string GetVersion()
        {
            return GetInetStp("MajorVersion") + "." + GetInetStp("MinorVersion");
        }

        private XmlAttribute Binding(XmlDocument doc)
        {
            // Selects the bindingInformation attribute of the default site's first http binding,
            // in the form IP:port:host such as *:80:. The result is null when there is no such
            // binding.
            return (XmlAttribute)doc.SelectSingleNode(DefaultSite + "/bindings/binding[@protocol='http']/@bindingInformation");
        }

        public override int GetPort()
        {
            // "*:80:" splits into "*", "80" and "", which yields 80.
            return int.Parse(Binding(LoadConfig()).Value.Split(':')[1]);
        }

        public override bool SetPort(int port)
        {
            XmlDocument doc = LoadConfig();
            // Only the port part is replaced, so the IP and host name are kept; port 8080 turns
            // "*:80:" into "*:8080:".
            string[] parts = Binding(doc).Value.Split(':');
            parts[1] = port.ToString();
            Binding(doc).Value = string.Join(":", parts);
            doc.Save(ConfFile);
            return true;
        }

        public override string GetDefDocument()
        {
            XmlDocument doc = LoadConfig();
            var docs = new global::System.Collections.Generic.List<string>();
            // The values are joined with spaces, the same format that SetDefDocument splits.
            foreach (XmlElement add in doc.SelectNodes(DefaultDocument + "/add"))
                docs.Add(add.GetAttribute("value"));
            return string.Join(" ", docs);
        }

        public override bool SetDefDocument(string defDoc)
        {
            XmlDocument doc = LoadConfig();
            XmlNode files = doc.SelectSingleNode(DefaultDocument);
            // RemoveAll drops the existing clear and add children, and any attributes on files,
            // before the new list is built.
            files.RemoveAll();
            foreach (string name in defDoc.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                XmlElement add = doc.CreateElement("add");
                add.SetAttribute("value", name);
                files.AppendChild(add);
            }
            doc.Save(ConfFile);
            return true;
        }

        public override string GetPhpPath()
        {
            if (!Exist())
                return string.Empty;
            XmlAttribute php = (XmlAttribute)LoadConfig().SelectSingleNode("/configuration/system.webServer/fastCgi/application/@fullPath");
            // fullPath is the FastCGI executable, and cutting at the last backslash gives its
            // folder: C:\php\php-cgi.exe becomes C:\php. Only the first fastCgi application is
            // used.
            return php == null ? string.Empty : php.Value.Substring(0, php.Value.LastIndexOf('\\'));
        }

        protected override string GetSiteRoot()
        {
            return Exist() ? LoadConfig().SelectSingleNode(DefaultSite + "/application[@path='/']/virtualDirectory[@path='/']/@physicalPath").Value : string.Empty;
        }
    
        private const string Sites = "/configuration/system.applicationHost/sites";

        /// <summary>
        /// Matches the name attribute by exact, case-sensitive comparison and returns null when no
        /// site has that name.
        /// </summary>
        private static XmlElement Site(XmlDocument doc, string name)
        {
            foreach (XmlElement site in doc.SelectNodes(Sites + "/site"))
            {
                if (site.GetAttribute("name") == name)
                    return site;
            }
            return null;
        }

        /// <summary>
        /// 站点的默认文档在<location path="站点名">中
        /// </summary>
        private static XmlElement Location(XmlDocument doc, string name)
        {
            foreach (XmlElement location in doc.SelectNodes("/configuration/location"))
            {
                if (location.GetAttribute("path") == name)
                    return location;
            }
            return null;
        }

        public override string[] GetSites()
        {
            if (!Exist())
                return new string[0];
            XmlNodeList sites = LoadConfig().SelectNodes(Sites + "/site/@name");
            string[] names = new string[sites.Count];
            for (int i = 0; i < sites.Count; i++)
                names[i] = sites[i].Value;
            return names;
        }

        public override WebSiteInfo GetSite(string name)
        {
            XmlDocument doc = LoadConfig();
            XmlElement site = Site(doc, name);
            if (site == null)
                return null;
            WebSiteInfo info = new WebSiteInfo();
            info.Name = name;
            var domains = new global::System.Collections.Generic.List<string>();
            foreach (XmlElement binding in site.SelectNodes("bindings/binding"))
            {
                // bindingInformation has the form IP:port:host. Each binding overwrites Port, so
                // the last binding's port wins, while non-empty host names are collected as the
                // domain list.
                string[] parts = binding.GetAttribute("bindingInformation").Split(':');
                info.Port = int.Parse(parts[1]);
                if (parts[2].Length > 0)
                    domains.Add(parts[2]);
            }
            info.Domain = string.Join(" ", domains);
            XmlElement app = (XmlElement)site.SelectSingleNode("application[@path='/']");
            info.SiteDir = ((XmlElement)app.SelectSingleNode("virtualDirectory[@path='/']")).GetAttribute("physicalPath");
            XmlElement log = (XmlElement)site.SelectSingleNode("logFile");
            info.SiteLogDir = log == null ? string.Empty : log.GetAttribute("directory");
            XmlElement limits = (XmlElement)site.SelectSingleNode("limits");
            // A missing limits element reads as 0, while a present one must carry both attributes
            // or long.Parse throws.
            info.ConnLimit = limits == null ? 0 : long.Parse(limits.GetAttribute("maxConnections"));
            info.BandLimit = limits == null ? 0 : long.Parse(limits.GetAttribute("maxBandwidth"));
            // Any value other than exactly "false", including a missing attribute, counts as
            // started.
            info.SiteStatus = site.GetAttribute("serverAutoStart") != "false";
            string pool = app.GetAttribute("applicationPool");
            // A site counts as having its own pool when the pool name equals the site name, which
            // is the rule EditSite follows.
            info.IsSingleAppPool = pool == name;
            // Single quotes are removed so the name can sit inside the quoted XPath literal.
            XmlElement poolNode = (XmlElement)doc.SelectSingleNode("/configuration/system.applicationHost/applicationPools/add[@name='" + pool.Replace("'", "") + "']");
            // managedRuntimeVersion v4.0 becomes 4.0, and EditSite adds the v back when saving.
            info.NetVer = poolNode == null ? string.Empty : poolNode.GetAttribute("managedRuntimeVersion").TrimStart('v');
            // The per-site default documents live under a location element keyed by site name;
            // when there is none, the list is empty.
            XmlElement location = Location(doc, name);
            var docs = new global::System.Collections.Generic.List<string>();
            if (location != null)
            {
                foreach (XmlElement add in location.SelectNodes("system.webServer/defaultDocument/files/add"))
                    docs.Add(add.GetAttribute("value"));
            }
            info.DefDoc = string.Join(" ", docs);
            return info;
        }

        /// <summary>
        /// Returns the first child matched by path, or by name when no path is given. When no child
        /// matches, it creates an empty element called name and appends it, so callers always get a
        /// node to set attributes on.
        /// </summary>
        private static XmlElement Child(XmlElement parent, string name, string path = null)
        {
            XmlElement child = (XmlElement)parent.SelectSingleNode(path ?? name);
            if (child == null)
                child = (XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement(name));
            return child;
        }

        /// <summary>
        /// 站点为applicationHost.config中的site;独立应用程序池以站点名为池名
        /// </summary>
        public override bool EditSite(string name, WebSiteInfo info)
        {
            XmlDocument doc = LoadConfig();
            XmlElement site = Site(doc, name);
            // A new site gets an id one above the highest existing id: ids 1 and 3 give 4, and no
            // sites at all gives 1.
            if (site == null)
            {
                int id = 0;
                foreach (XmlElement other in doc.SelectNodes(Sites + "/site"))
                    id = Math.Max(id, int.Parse(other.GetAttribute("id")));
                site = (XmlElement)doc.SelectSingleNode(Sites).AppendChild(doc.CreateElement("site"));
                site.SetAttribute("id", (id + 1).ToString());
            }
            // Renaming works because the element was found by the old name and now takes
            // info.Name.
            site.SetAttribute("name", info.Name);
            site.SetAttribute("serverAutoStart", info.SiteStatus ? "true" : "false");
            string pool = "DefaultAppPool";
            if (info.IsSingleAppPool)
            {
                pool = info.Name;
                XmlElement pools = (XmlElement)doc.SelectSingleNode("/configuration/system.applicationHost/applicationPools");
                // Reuses the pool entry with that name or appends a new add element; NetVer 4.0
                // and v4.0 both store v4.0.
                XmlElement add = (XmlElement)pools.SelectSingleNode("add[@name='" + pool.Replace("'", "") + "']") ?? (XmlElement)pools.AppendChild(doc.CreateElement("add"));
                add.SetAttribute("name", pool);
                add.SetAttribute("managedRuntimeVersion", "v" + (info.NetVer ?? string.Empty).TrimStart('v'));
            }
            // The root application and its virtual directory are found or created, and their path
            // attributes are set so GetSite can find them again.
            XmlElement app = Child(site, "application", "application[@path='/']");
            app.SetAttribute("path", "/");
            app.SetAttribute("applicationPool", pool);
            XmlElement dir = Child(app, "virtualDirectory", "virtualDirectory[@path='/']");
            dir.SetAttribute("path", "/");
            dir.SetAttribute("physicalPath", info.SiteDir);
            XmlElement bindings = Child(site, "bindings");
            // The bindings are rebuilt from scratch, one per domain on the same port, or a single
            // host-less binding when Domain is empty. "a.com b.com" on port 80 gives *:80:a.com
            // and *:80:b.com.
            bindings.RemoveAll();
            string[] domains = (info.Domain ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string domain in domains.Length == 0 ? new[] { string.Empty } : domains)
            {
                XmlElement binding = (XmlElement)bindings.AppendChild(doc.CreateElement("binding"));
                binding.SetAttribute("protocol", "http");
                binding.SetAttribute("bindingInformation", "*:" + info.Port + ":" + domain);
            }
            XmlElement limits = Child(site, "limits");
            limits.SetAttribute("maxBandwidth", info.BandLimit.ToString());
            limits.SetAttribute("maxConnections", info.ConnLimit.ToString());
            Child(site, "logFile").SetAttribute("directory", info.SiteLogDir ?? string.Empty);

            // The location is found by the old name and renamed to info.Name together with the
            // site.
            XmlElement location = Location(doc, name) ?? (XmlElement)doc.DocumentElement.AppendChild(doc.CreateElement("location"));
            location.SetAttribute("path", info.Name);
            XmlElement files = Child(Child(Child(location, "system.webServer"), "defaultDocument"), "files");
            files.RemoveAll();
            // The clear element comes before the adds so the server-wide default documents are not
            // inherited by this site.
            files.AppendChild(doc.CreateElement("clear"));
            foreach (string file in (info.DefDoc ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                ((XmlElement)files.AppendChild(doc.CreateElement("add"))).SetAttribute("value", file);
            doc.Save(ConfFile);
            return true;
        }
    }
}
