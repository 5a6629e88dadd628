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

        public void AddPlan(string name, string cycsort, string cycle, string detail, string daysort, string daytime, string starttime, string endtime, string start, string end, string command, string mark)
        {
            XmlDocument xdoc = new XmlDocument();
            if (!File.Exists(filepath))
            {
                File.AppendAllText(filepath, "<?xml version=\"1.0\" encoding=\"utf-8\"?><root></root>", Encoding.UTF8);
            }
            xdoc.Load(filepath);
            XmlNode root = xdoc.DocumentElement;
            XmlElement xelenew = xdoc.CreateElement("myplan");
            xelenew.SetAttribute("genre", name);
            xelenew.SetAttribute("ISBN", Convert.ToString(DateTime.Now));// 编号

            XmlElement genre = xdoc.CreateElement("name");//类别
            genre.InnerText = name;
            xelenew.AppendChild(genre);

            XmlElement frequency = xdoc.CreateElement("frequency");//频率
            xelenew.AppendChild(frequency);

            if (cycsort == "day")
            {
                XmlElement cs1 = xdoc.CreateElement("cycsort");
                cs1.InnerText = cycsort;
                frequency.AppendChild(cs1);
                XmlElement day = xdoc.CreateElement("day");
                frequency.AppendChild(day);
                XmlElement clt1 = xdoc.CreateElement("cycle");
                clt1.InnerText = cycle;
                day.AppendChild(clt1);
            }
            if (cycsort == "week")
            {
                XmlElement cs2 = xdoc.CreateElement("cycsort");
                cs2.InnerText = cycsort;
                frequency.AppendChild(cs2);
                XmlElement week = xdoc.CreateElement("week");
                frequency.AppendChild(week);
                XmlElement clt2 = xdoc.CreateElement("cycle");
                clt2.InnerText = cycle;
                week.AppendChild(clt2);
                XmlElement det2 = xdoc.CreateElement("detail");
                det2.InnerText = detail;
                week.AppendChild(det2);
            }
            if (cycsort == "month")
            {
                XmlElement cs3 = xdoc.CreateElement("cycsort");
                cs3.InnerText = cycsort;
                frequency.AppendChild(cs3);
                XmlElement month = xdoc.CreateElement("month");
                frequency.AppendChild(month);
                XmlElement clt3 = xdoc.CreateElement("listmonth");
                clt3.InnerText = cycle;
                month.AppendChild(clt3);
                XmlElement det3 = xdoc.CreateElement("detail");
                det3.InnerText = detail;
                month.AppendChild(det3);
            }

            XmlElement daytime1 = xdoc.CreateElement("daytime");//时间
            xelenew.AppendChild(daytime1);
            if (daysort != null)
            {
                XmlElement cs4 = xdoc.CreateElement("cycsort");
                cs4.InnerText = daysort;
                daytime1.AppendChild(cs4);
            }
            if (daytime != null)
            {
                XmlElement det4 = xdoc.CreateElement("detail");
                det4.InnerText = daytime;
                daytime1.AppendChild(det4);
            }
            if (starttime != null)
            {
                XmlElement clt4 = xdoc.CreateElement("starttime");
                clt4.InnerText = starttime;
                daytime1.AppendChild(clt4);
            }
            if (endtime != null)
            {
                XmlElement clt5 = xdoc.CreateElement("endtime");
                clt5.InnerText = endtime;
                daytime1.AppendChild(clt5);
            }

            XmlElement start1 = xdoc.CreateElement("start");
            start1.InnerText = start;
            xelenew.AppendChild(start1);
            if (end != null)
            {
                XmlElement end1 = xdoc.CreateElement("end");
                end1.InnerText = end;
                xelenew.AppendChild(end1);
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
            XmlElement xe1;
            foreach (XmlNode xn in root.ChildNodes.Cast<XmlNode>().ToList())
            {
                xe1 = (XmlElement)xn;
                if (xe1.GetAttribute("ISBN") == ElementName)
                {
                    xe1.RemoveAttribute("ISBN");
                    root.RemoveChild(xn);
                }
            }
            xdoc.Save(filepath);
        }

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

                foreach (XmlNode node1 in list)
                {
                    Console.Write(node1.InnerText);
                }
            }


        }

        public void deletePlanByGenre(string ElementName)
        {
            XmlDocument xdoc = new XmlDocument();
            xdoc.Load(filepath);
            XmlNode root = xdoc.DocumentElement;
            XmlElement xe1;
            foreach (XmlNode xn in root.ChildNodes.Cast<XmlNode>().ToList())
            {
                xe1 = (XmlElement)xn;
                if (xe1.GetAttribute("genre") == ElementName)
                {
                    xe1.RemoveAttribute("genre");
                    root.RemoveChild(xn);
                }
            }
            xdoc.Save(filepath);
        }





        public static string SiteManagerPath { get { return Path.Combine(StringUtility.GetAppRoot(), @"Config\SiteManger.xml"); } }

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
