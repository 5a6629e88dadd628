/*
 * Appends one SiteDatabase element, holding the site name and the database type, name, user and
 * password as attributes, to Site.xml under a SiteConfig root, creating the file first when it is
 * missing.
 */
using System.Data.OleDb;
using System.Data;
using Cysafen.Knight.Entity;
using System.IO;
using System.Xml;

namespace Cysafen.Knight.Core.Database
{
    public class xmlDoc
    {
        public static bool CreXmlDoc(DatabaseType type,string dbName,string dbUser,string dbPwd)
        {
            WebSiteInfo info = new WebSiteInfo();
            XmlDocument xdoc = null;
            // The relative path resolves against the process's current directory. An existing file
            // whose root is not SiteConfig leaves root null, so AppendChild throws. Repeated calls
            // add duplicate elements.
            if (File.Exists("Site.xml"))
            {
                xdoc = new XmlDocument();
                xdoc.Load("Site.xml");
            }
            else
            {
                xdoc = new XmlDocument();
                xdoc.InnerXml = "<SiteConfig></SiteConfig>";
                xdoc.Save("Site.xml");
            }
            XmlNode root = xdoc.SelectSingleNode("/SiteConfig");
            XmlElement xelenew = xdoc.CreateElement("SiteDatabase");
            xelenew.SetAttribute("SiteName", info.Name);
            xelenew.SetAttribute("DbType", type.ToString());
            xelenew.SetAttribute("DbName", dbName);
            xelenew.SetAttribute("DbUser", dbUser);
            xelenew.SetAttribute("DbPwd", dbPwd);
            root.AppendChild(xelenew);
            xdoc.Save("Site.xml");
            return true;
        }
    }
}
