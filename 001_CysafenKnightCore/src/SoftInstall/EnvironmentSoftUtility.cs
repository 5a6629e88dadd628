using System;
using Cysafen.Knight.Core.Files;
using Cysafen.Knight.Core.System;
using Cysafen.Knight.Core.Config;

using System.Xml;
using System.IO;
using System.Reflection;
using System.Xml.Schema;

namespace Cysafen.Knight.Core.SoftInstall
{
    public class EnvironmentSoftUtility : ConfigurationBase
    {
        #region Variables
        #endregion


        #region Constructor

        /// <summary>
        /// 构造函数
        /// </summary>
        public EnvironmentSoftUtility() : base()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            XmlDocument tmp = new XmlDocument();
            using (Stream stream = assembly.GetManifestResourceStream("Cysafen.Knight.Core.Config.SourceData.xml"))
            {
                tmp.Load(stream);
            }
            XmlDoc = tmp;

        }

        #endregion
        #region Properties
        #endregion

        #region Methods

        public bool NodeExist(string Name)
        {
            bool retValue = !(this.GetNode(Name) == null);
            return retValue;
        }

        public string ProductUrl(string Name)
        {
            XmlNode targetNode = GetNode(Name);
            string uri = GetChildNodeInnertext(targetNode, "Soft.Uri");
            return uri;
        }

        public string ProductVersion(string Name)
        {
            XmlNode targetNode = GetNode(Name);
            string version = GetChildNodeInnertext(targetNode, "Soft.Version");
            return version;
        }

        public string ProductType(string Name)
        {
            XmlNode targetNode = GetNode(Name);
            string type = GetChildNodeInnertext(targetNode, "InstallType");
            return type;
        }

        public string ProductProperties(string Name)
        {
            XmlNode targetNode = GetNode(Name);
            string properties = GetChildNodeInnertext(targetNode, "InstallArguments");
            return properties;
        }

        private string GetChildNodeInnertext(XmlNode node, string nodeName)
        {
            if (node == null)
                return string.Empty;
            foreach (XmlNode subNode in node.ChildNodes)
            {
                if (subNode.Name == nodeName)
                    return subNode.InnerText;
            }
            return string.Empty;
        }

        private XmlNode GetNode(string Name)
        {
            XmlNode result = Node("Item", "ID", Name);
            return result;
        }
        #endregion
    }
}
