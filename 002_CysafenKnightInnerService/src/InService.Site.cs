/*
 * Exposes site and FTP operations as SOAP web methods under the same UserHeader. Site calls pick a
 * manager with WebServerManager.GetInstance(type) and pass WebSiteInfo objects in and out
 * unchanged. FTP calls go to the single FtpManager.Instance, which takes no server type.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using Cysafen.Knight.Core.WebComponent;
using Cysafen.Knight.Entity;

namespace Cysafen.Knight.InnerService
{
    /// <summary>
    /// 站点和FTP(Serv-U)
    /// </summary>
    public partial class InService
    {
        /// <summary>
        /// Creates a site on the chosen server type from the caller's WebSiteInfo and returns the
        /// manager's success flag.
        /// </summary>
        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool SiteCrt2(WebSvrType type, WebSiteInfo info)
        {
            return WebServerManager.GetInstance(type).CreateSite(info);
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public WebSiteInfo SiteInfo(WebSvrType type, string siteName)
        {
            return WebServerManager.GetInstance(type).GetSite(siteName);
        }

        /// <summary>
        /// siteName picks the existing site and info holds the values handed to EditSite; both go
        /// through unchanged.
        /// </summary>
        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool SiteEdt(WebSvrType type, string siteName, WebSiteInfo info)
        {
            return WebServerManager.GetInstance(type).EditSite(siteName, info);
        }

        /// <summary>
        /// 该Web服务器上的站点名称
        /// </summary>
        [WebMethod, SoapHeader("UserHeaderValue")]
        public string[] SiteList(WebSvrType type)
        {
            return WebServerManager.GetInstance(type).GetSites();
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool FtpExist()
        {
            return FtpManager.Instance.Exist();
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public string FtpVersion()
        {
            return FtpManager.Instance.GetVersion();
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public string FtpPath()
        {
            return FtpManager.Instance.GetPath();
        }

        /// <summary>
        /// size and dir are forwarded as given; their units and checks belong to
        /// FtpManager.AddUser.
        /// </summary>
        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool AddFTPUser(string userName, string pwd, int size, string dir)
        {
            return FtpManager.Instance.AddUser(userName, pwd, size, dir);
        }
    }
}
