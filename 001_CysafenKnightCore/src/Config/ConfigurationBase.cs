using System.Xml;

namespace Cysafen.Knight.Core.Config
{
    /// <summary>
    /// XML配置的基类
    /// </summary>
    public abstract class ConfigurationBase
    {
        public XmlDocument XmlDoc { get; set; }

        /// <summary>
        /// 取得属性为指定值的节点,没有则为null
        /// </summary>
        protected XmlNode Node(string element, string attribute, string value)
        {
            foreach (XmlNode node in XmlDoc.GetElementsByTagName(element))
            {
                if (node.Attributes[attribute] != null && node.Attributes[attribute].Value == value)
                    return node;
            }
            return null;
        }
    }
}
