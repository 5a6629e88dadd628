/*
 * Maintains two XML stores. The first is a plan file at the constructor's path, where each myplan
 * element holds a schedule, a command and a note. The second is a site-manager file in the
 * application root's Config folder, holding SiteManger entries with a time, a name and a URL.
 * Every method loads its file, edits it in memory and saves it back, so no document is kept
 * between calls. Plans are removed by matching either their ISBN or their genre attribute.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using System.Xml.Schema;
using Cysafen.Knight.Core.Common;

namespace Cysafen.Knight.Core

{
    public class XMLManager
    {
        private string filepath;
        public XMLManager(string path)
        {
            filepath = path;
        }

        /// <summary>
        /// cycsort chooses the frequency layout ("day", "week" or "month"); any other value leaves
        /// frequency empty. A null daysort, daytime, starttime, endtime or end omits that element,
        /// while name, start, command and mark are always written.
        /// </summary>
        public void AddPlan(string name, string cycsort, string cycle, string detail, string daysort, string daytime, string starttime, string endtime, string start, string end, string command, string mark)
        {
            XmlDocument xdoc = new XmlDocument();
            if (!File.Exists(filepath))
            {
                // A missing file is created with an empty root so Load succeeds; an existing file
                // must already parse as XML.
                File.AppendAllText(filepath, "<?xml version=\"1.0\" encoding=\"utf-8\"?><root></root>", Encoding.UTF8);
            }
            xdoc.Load(filepath);
            XmlNode root = xdoc.DocumentElement;
            XmlElement xelenew = xdoc.CreateElement("myplan");
            xelenew.SetAttribute("genre", name);
            // The current time in the current culture's default format has one-second resolution,
            // so plans added within the same second share an ISBN.
            xelenew.SetAttribute("ISBN", Convert.ToString(DateTime.Now));// 编号

            XmlElement genre = xdoc.CreateElement("name");//类别
            genre.InnerText = name;
            xelenew.AppendChild(genre);

            XmlElement frequency = xdoc.CreateElement("frequency");//频率
            xelenew.AppendChild(frequency);

            if (cycsort == "day")
            {
                XmlElement cycsortNode = xdoc.CreateElement("cycsort");
                cycsortNode.InnerText = cycsort;
                frequency.AppendChild(cycsortNode);
                XmlElement day = xdoc.CreateElement("day");
                frequency.AppendChild(day);
                XmlElement cycleNode = xdoc.CreateElement("cycle");
                cycleNode.InnerText = cycle;
                day.AppendChild(cycleNode);
            }
            if (cycsort == "week")
            {
                XmlElement cycsortNode = xdoc.CreateElement("cycsort");
                cycsortNode.InnerText = cycsort;
                frequency.AppendChild(cycsortNode);
                XmlElement week = xdoc.CreateElement("week");
                frequency.AppendChild(week);
                XmlElement cycleNode = xdoc.CreateElement("cycle");
                cycleNode.InnerText = cycle;
                week.AppendChild(cycleNode);
                XmlElement detailNode = xdoc.CreateElement("detail");
                detailNode.InnerText = detail;
                week.AppendChild(detailNode);
            }
            if (cycsort == "month")
            {
                XmlElement cycsortNode = xdoc.CreateElement("cycsort");
                cycsortNode.InnerText = cycsort;
                frequency.AppendChild(cycsortNode);
                XmlElement month = xdoc.CreateElement("month");
                frequency.AppendChild(month);
                // For month schedules the cycle value is stored as listmonth, not cycle.
                XmlElement listmonthNode = xdoc.CreateElement("listmonth");
                listmonthNode.InnerText = cycle;
                month.AppendChild(listmonthNode);
                XmlElement detailNode = xdoc.CreateElement("detail");
                detailNode.InnerText = detail;
                month.AppendChild(detailNode);
            }

            XmlElement daytimeNode = xdoc.CreateElement("daytime");//时间
            xelenew.AppendChild(daytimeNode);
            if (daysort != null)
            {
                XmlElement cycsortNode = xdoc.CreateElement("cycsort");
                cycsortNode.InnerText = daysort;
                daytimeNode.AppendChild(cycsortNode);
            }
            if (daytime != null)
            {
                XmlElement detailNode = xdoc.CreateElement("detail");
                detailNode.InnerText = daytime;
                daytimeNode.AppendChild(detailNode);
            }
            if (starttime != null)
            {
                XmlElement starttimeNode = xdoc.CreateElement("starttime");
                starttimeNode.InnerText = starttime;
                daytimeNode.AppendChild(starttimeNode);
            }
            if (endtime != null)
            {
                XmlElement endtimeNode = xdoc.CreateElement("endtime");
                endtimeNode.InnerText = endtime;
                daytimeNode.AppendChild(endtimeNode);
            }

            XmlElement startNode = xdoc.CreateElement("start");
            startNode.InnerText = start;
            xelenew.AppendChild(startNode);
            if (end != null)
            {
                XmlElement endNode = xdoc.CreateElement("end");
                endNode.InnerText = end;
                xelenew.AppendChild(endNode);
            }

            XmlElement runfunc = xdoc.CreateElement("runfunc");//执行内容
            runfunc.InnerText = command;
            xelenew.AppendChild(runfunc);

            XmlElement marks = xdoc.CreateElement("mark");//标注
            marks.InnerText = mark;
            xelenew.AppendChild(marks);
            root.AppendChild(xelenew);
            xdoc.Save(filepath);
        }

        public void DeletePlan(string ElementName)
        {
            XmlDocument xdoc = new XmlDocument();
            xdoc.Load(filepath);
            XmlNode root = xdoc.DocumentElement;
            XmlElement element;
            // Children are copied to a list first, because removing nodes from the live ChildNodes
            // collection during the loop would disturb it. Each child is cast to XmlElement, so a
            // comment under the root throws. Every plan with a matching ISBN is removed.
            foreach (XmlNode xn in root.ChildNodes.Cast<XmlNode>().ToList())
            {
                element = (XmlElement)xn;
                if (element.GetAttribute("ISBN") == ElementName)
                {
                    element.RemoveAttribute("ISBN");
                    root.RemoveChild(xn);
                }
            }
            xdoc.Save(filepath);
        }

        /// <summary>
        /// Prints the inner text of each plan's children with no separators, so values run
        /// together; frequency and daytime contribute the joined text of their descendants.
        /// </summary>
        public void ShowPlans()
        {
            XmlDocument xdoc = new XmlDocument(); //声明xmldoc对象   
            xdoc.Load(filepath); //加载xml文件   
            XmlNode root = xdoc.SelectSingleNode("root");//找到根节点     
            XmlNodeList xnlist = root.ChildNodes;
            foreach (XmlNode node in xnlist) //遍历节点   
            {
                XmlElement xel = (XmlElement)node; //将子节点类型转换为xmlelement类型   
                XmlNodeList list = xel.ChildNodes;

                foreach (XmlNode childNode in list)
                {
                    Console.Write(childNode.InnerText);
                }
            }


        }

        /// <summary>
        /// Same removal pattern as DeletePlan, keyed on genre, which AddPlan sets to the plan name;
        /// every plan with that name is removed.
        /// </summary>
        public void deletePlanByGenre(string ElementName)
        {
            XmlDocument xdoc = new XmlDocument();
            xdoc.Load(filepath);
            XmlNode root = xdoc.DocumentElement;
            XmlElement element;
            foreach (XmlNode xn in root.ChildNodes.Cast<XmlNode>().ToList())
            {
                element = (XmlElement)xn;
                if (element.GetAttribute("genre") == ElementName)
                {
                    element.RemoveAttribute("genre");
                    root.RemoveChild(xn);
                }
            }
            xdoc.Save(filepath);
        }





        /// <summary>
        /// Recomputed on each access from the assembly folder; the Config folder must already exist
        /// for the saves below.
        /// </summary>
        public static string SiteManagerPath { get { return Path.Combine(StringUtility.GetAppRoot(), @"Config\SiteManger.xml"); } }

        /// <summary>
        /// Appends without checking for an existing entry with the same SiteName; a later lookup
        /// returns the first match in document order.
        /// </summary>
        public static void AddSiteManger(string Time, string SiteName, string SiteUrl)
        {
            XmlDocument xdoc = null;
            if (File.Exists(SiteManagerPath))
            {
                xdoc = new XmlDocument();
                xdoc.Load(SiteManagerPath);
            }
            else
            {
                xdoc = new XmlDocument();
                xdoc.InnerXml = "<SiteConfig></SiteConfig>";
                xdoc.Save(SiteManagerPath);
            }
            XmlNode root = xdoc.SelectSingleNode("/SiteConfig");
            XmlElement xelenew = xdoc.CreateElement("SiteManger");
            xelenew.SetAttribute("Time", Time);
            xelenew.SetAttribute("SiteName", SiteName);
            xelenew.SetAttribute("SiteUrl", SiteUrl);
            root.AppendChild(xelenew);
            xdoc.Save(SiteManagerPath);
        }


        /// <summary>
        /// Returns the whole document as an XML string, first creating and saving an empty
        /// SiteConfig file when none exists.
        /// </summary>
        public static string ReadSiteManager()
        {
            XmlDocument xdoc = new XmlDocument();
            if (File.Exists(SiteManagerPath))
            {
                xdoc.Load(SiteManagerPath);
            }
            else
            {
                xdoc.InnerXml = "<SiteConfig></SiteConfig>";
                xdoc.Save(SiteManagerPath);
            }
            return xdoc.InnerXml;
        }


        /// <summary>
        /// 查询以前的站点配置信息
        /// </summary>
        public static void ReadSiteManger(ref string Time, ref string SiteName, ref string SiteUrl, string UISiteName)
        {

            XmlDocument xdoc = new XmlDocument();

            if (File.Exists(SiteManagerPath))
            {
                xdoc.Load(SiteManagerPath);
                // The XPath matches the SiteName attribute against the SiteName value passed in.
                // On a match, all three references are overwritten from its attributes; with no
                // match or no file, they keep their incoming values.
                XmlNode node = xdoc.SelectSingleNode("/SiteConfig/SiteManger[@SiteName='" + SiteName + "']");
                if (node != null)
                {
                    Time = node.Attributes["Time"].Value;
                    SiteName = node.Attributes["SiteName"].Value;
                    SiteUrl = node.Attributes["SiteUrl"].Value;
                }
            }

        }
    }
}
