/*
 * Checks the core file helpers without the web panel. Zipping folders and single files writes one
 * log row per archive target. XMLManager keeps plan and site files, and xmlDoc appends to
 * Site.xml. The tests also cover the software source data read by EnvironmentSoftUtility,
 * FileOpt's per-path readers and writers, and the small StringUtility helpers. Each test writes
 * into its own new directory from TestEnv.NewDir.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml;
using Cysafen.Knight.Core;
using Cysafen.Knight.Core.Common;
using Cysafen.Knight.Core.Database;
using Cysafen.Knight.Core.Files;
using Cysafen.Knight.Core.SoftInstall;
using Xunit;

namespace Cysafen.Knight.Tests.Core
{
    public class FilesTests
    {
        [Fact]
        public void ZipArchivesAFolderOrAFileAndLogsEachTargetOnce()
        {
            // A new store keeps earlier archives out of the filebackuplog counts checked below.
            TestEnv.NewStore();
            string dir = TestEnv.NewDir();
            Directory.CreateDirectory(dir + "/site/img");
            File.WriteAllText(dir + "/site/index.html", "hello");
            File.WriteAllText(dir + "/site/img/a.txt", "a");

            // The second call zips the same folder to the same target again; it still returns true
            // and, as checked below, leaves one log row for site.zip.
            Assert.True(ZipApp.Zip(dir + "/site", dir + "/site.zip", null));
            Assert.True(ZipApp.Zip(dir + "/site", dir + "/site.zip", null));
            Assert.True(ZipApp.Zip(dir + "/site/index.html", dir + "/index.zip", null));

            // A folder's entries keep the folder name as their top level, with backslashes turned
            // to slashes so the check holds for either separator; a single file is stored under
            // its bare name.
            using (var zip = ZipFile.OpenRead(dir + "/site.zip"))
                Assert.Equal(new[] { "site/img/a.txt", "site/index.html" }, zip.Entries.Select(e => e.FullName.Replace('\\', '/')).OrderBy(n => n));
            using (var zip = ZipFile.OpenRead(dir + "/index.zip"))
                Assert.Equal("hello", new StreamReader(zip.GetEntry("index.html").Open()).ReadToEnd());
            Assert.Equal("1", SqlHelper.executeAccessSqlReValue("select count(*) from filebackuplog where thepath=@p0", dir + "/site.zip"));
            // Two rows in all: one for site.zip despite two calls, and one for index.zip.
            Assert.Equal("2", SqlHelper.executeAccessSqlReValue("select count(*) from filebackuplog"));

            // A missing source throws a plain Exception with a fixed message, checked exactly,
            // instead of returning false.
            var ex = Assert.Throws<Exception>(() => ZipApp.Zip(dir + "/missing", dir + "/m.zip", null));
            Assert.Equal("不存在该文件!", ex.Message);
        }

        [Fact]
        public void XmlManagerKeepsPlansAndSites()
        {
            string file = TestEnv.NewDir() + "/plans.xml";
            var manager = new XMLManager(file);
            // AddPlan takes positional strings; the XPath checks below tie the fourth argument to
            // frequency/week/detail and the eighth to daytime/endtime, and the two backup plans
            // share their genre attribute.
            manager.AddPlan("backup", "week", "1", "Monday", "once", "02:00", null, null, "2026-01-01", null, "backup.bat", "weekly");
            manager.AddPlan("clean", "day", "2", null, null, null, "01:00", "03:00", "2026-01-01", "2027-01-01", "clean.bat", "");
            manager.AddPlan("backup", "month", "1", "15", "once", "03:00", null, null, "2026-01-01", null, "backup.bat", "monthly");
            var doc = new XmlDocument();
            doc.Load(file);
            Assert.Equal("Monday", doc.SelectSingleNode("/root/myplan[@genre='backup']/frequency/week/detail").InnerText);
            Assert.Equal("03:00", doc.SelectSingleNode("/root/myplan[@genre='clean']/daytime/endtime").InnerText);
            manager.ShowPlans();

            // deletePlanByGenre removes both backup plans, which leaves the clean plan as the only
            // child of root; DeletePlan then removes that plan by the ISBN attribute read back
            // from the file.
            manager.deletePlanByGenre("backup");
            doc.Load(file);
            Assert.Equal(1, doc.DocumentElement.ChildNodes.Count);
            Assert.Equal("clean", doc.SelectSingleNode("/root/myplan").Attributes["genre"].Value);
            manager.DeletePlan(doc.SelectSingleNode("/root/myplan").Attributes["ISBN"].Value);
            doc.Load(file);
            Assert.Empty(doc.DocumentElement.ChildNodes);

            // The site manager data sits in its own file at SiteManagerPath; ReadSiteManger finds
            // the entry by the siteName passed in and fills time and siteUrl through the ref
            // arguments.
            XMLManager.AddSiteManger("2026-12-18", "knight-site", "http://knight.test");
            Assert.Contains("SiteName=\"knight-site\" SiteUrl=\"http://knight.test\"", XMLManager.ReadSiteManager());
            Assert.True(File.Exists(XMLManager.SiteManagerPath));
            string time = null, siteName = "knight-site", siteUrl = null;
            XMLManager.ReadSiteManger(ref time, ref siteName, ref siteUrl, null);
            Assert.Equal("2026-12-18", time);
            Assert.Equal("http://knight.test", siteUrl);
        }

        [Fact]
        public void CreXmlDocAppendsTheSiteDatabaseToSiteXml()
        {
            // CreXmlDoc writes Site.xml in the current directory, which the whole process shares,
            // so the test switches to a new folder and restores the old one in finally.
            string old = Environment.CurrentDirectory;
            Environment.CurrentDirectory = TestEnv.NewDir();
            try
            {
                Assert.True(xmlDoc.CreXmlDoc(DatabaseType.MySQL, "db1", "u1", "p1"));
                Assert.True(xmlDoc.CreXmlDoc(DatabaseType.MsSQL, "db2", "u2", "p2"));
                var doc = new XmlDocument();
                doc.Load("Site.xml");
                XmlNodeList nodes = doc.SelectNodes("/SiteConfig/SiteDatabase");
                // Each call appends a SiteDatabase node, so the second call's node is nodes[1] and
                // carries the MsSQL type and its user.
                Assert.Equal(2, nodes.Count);
                Assert.Equal("MsSQL", nodes[1].Attributes["DbType"].Value);
                Assert.Equal("u2", nodes[1].Attributes["DbUser"].Value);
            }
            finally
            {
                Environment.CurrentDirectory = old;
            }
        }

        [Fact]
        public void EnvironmentSoftUtilityReadsSourceData()
        {
            // No setup is done, so these checks rest on the software source data shipped with the
            // build: MySQL with an .msi link and a fixed version, Nginx as a zip, and Apache
            // properties with a {0} slot for formatting.
            var soft = new EnvironmentSoftUtility();
            Assert.True(soft.NodeExist("MySQL"));
            Assert.False(soft.NodeExist("Oracle"));
            Assert.EndsWith(".msi", soft.ProductUrl("MySQL"));
            Assert.Equal("5.5.62", soft.ProductVersion("MySQL"));
            Assert.Equal("zip", soft.ProductType("Nginx"));
            Assert.Contains("{0}", soft.ProductProperties("Apache"));
        }

        [Fact]
        public void FileOptReadsWritesAndAppends()
        {
            string file = TestEnv.NewDir() + "/a.txt";
            FileOpt opt = FileOpt.GetInstance(file);
            // GetInstance returns the same object for the same path, so every caller using that
            // file shares it.
            Assert.Same(opt, FileOpt.GetInstance(file));
            opt.WriteFile("one");
            // The true flag appends; without it WriteFile replaces the whole content, as the next
            // write shows, and the overload with a second path writes to that file instead.
            opt.WriteFile(" two", true);
            Assert.Equal("one two", opt.ReadAll());
            opt.WriteFile("three");
            Assert.Equal("three", opt.ReadAll());
            opt.WriteFile("copy", file + ".bak");
            Assert.Equal("copy", File.ReadAllText(file + ".bak"));

            // A text file has no version resource, so GetVersion gives an empty string, while the
            // assembly holding FileOpt reports 1.0.0.
            Assert.Equal("", opt.GetVersion());
            Assert.Equal("1.0.0", FileOpt.GetInstance(typeof(FileOpt).Assembly.Location).GetVersion());
        }

        [Fact]
        public void StringUtilityHelpers()
        {
            // RandomStr returns exactly the length asked for, and two calls are expected to
            // differ.
            string pwd = StringUtility.RandomStr(16);
            Assert.Equal(16, pwd.Length);
            Assert.NotEqual(pwd, StringUtility.RandomStr(16));

            // GetAppRoot is the folder of the library assembly with a trailing separator;
            // backslashes are turned to slashes before comparing.
            Assert.Equal(Path.GetDirectoryName(typeof(StringUtility).Assembly.Location) + "/", StringUtility.GetAppRoot().Replace('\\', '/'));

            string dir = TestEnv.NewDir();
            // A free name comes back unchanged; otherwise a number goes before the extension, and
            // with a.txt and a1.txt taken the result is a2.txt.
            Assert.Equal(dir + "/a.txt", StringUtility.GetUniqueFileName(dir + "/a.txt"));
            File.WriteAllText(dir + "/a.txt", "");
            File.WriteAllText(dir + "/a1.txt", "");
            Assert.Equal(dir + "/a2.txt", StringUtility.GetUniqueFileName(dir + "/a.txt"));

            // Every listed character is swapped for the given one, and a string without any of
            // them is returned unchanged.
            Assert.Equal("a_b_c", StringUtility.Replace("a/b\\c", new[] { '/', '\\' }, '_'));
            Assert.Equal("abc", StringUtility.Replace("abc", new[] { '/' }, '_'));
        }
    }
}
