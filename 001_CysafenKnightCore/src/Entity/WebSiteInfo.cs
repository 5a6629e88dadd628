using System;

namespace Cysafen.Knight.Entity
{
    /// <summary>
    /// 站点信息
    /// </summary>
    [Serializable]
    public class WebSiteInfo
    {
        public string Name { get; set; }
        public string Domain { get; set; }
        public string SiteDir { get; set; }
        public string SiteLogDir { get; set; }
        /// <summary>
        /// 默认文档,以空格分隔
        /// </summary>
        public string DefDoc { get; set; }
        public int Port { get; set; }
        public bool SiteStatus { get; set; }
        public long ConnLimit { get; set; }
        public long BandLimit { get; set; }
        public string NetVer { get; set; }
        public bool IsSingleAppPool { get; set; }
    }
}
