/*
 * Answers lookups about installable software from an XML catalog embedded in the assembly: whether
 * an item exists, and the text of its Soft.Uri, Soft.Version, InstallType and InstallArguments
 * children. The constructor loads the resource into the base class's XmlDoc. Each lookup goes
 * through GetNode, which calls the base Node method with "Item", "ID" and the given name.
 */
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
            // The resource name must match the embedded name exactly; otherwise
            // GetManifestResourceStream returns null and Load throws.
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
            return this.GetNode(Name) != null;
        }

        public string ProductUrl(string Name)
        {
            XmlNode targetNode = GetNode(Name);
            return GetChildNodeInnertext(targetNode, "Soft.Uri");
        }

        public string ProductVersion(string Name)
        {
            XmlNode targetNode = GetNode(Name);
            return GetChildNodeInnertext(targetNode, "Soft.Version");
        }

        public string ProductType(string Name)
        {
            XmlNode targetNode = GetNode(Name);
            return GetChildNodeInnertext(targetNode, "InstallType");
        }

        public string ProductProperties(string Name)
        {
            XmlNode targetNode = GetNode(Name);
            return GetChildNodeInnertext(targetNode, "InstallArguments");
        }

        /// <summary>
        /// Returns the first direct child with exactly that name, or empty when the item or the
        /// child is absent, so an empty value looks the same as a missing one.
        /// </summary>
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
            return Node("Item", "ID", Name);
        }
        #endregion
    }
}
