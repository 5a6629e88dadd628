/*
 * Exposes web server, PHP, Zend and phpMyAdmin queries and controls as SOAP web methods under the
 * UserHeader. Every method except DotNetVer, PhpMyAdminVersion and IsUsedPort takes a WebSvrType,
 * fetches the matching manager from WebServerManager.GetInstance and returns its answer unchanged,
 * so IIS, Apache and Nginx share one set of calls. DotNetVer and PhpMyAdminVersion use static
 * WebServerManager members and need no type. IsUsedPort has its own logic and probes a local TCP
 * port directly.
 */
using System.Net.Sockets;
using System.Web.Services;
using System.Web.Services.Protocols;
using Cysafen.Knight.Core.WebComponent;

namespace Cysafen.Knight.InnerService
{
    /// <summary>
    /// Web服务器(IIS、Apache、Nginx)及PHP、Zend、phpMyAdmin
    /// </summary>
    public partial class InService
    {
        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool WebSvrExist(WebSvrType type)
        {
            return WebServerManager.GetInstance(type).Exist();
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public string WebSvrVer(WebSvrType type)
        {
            return WebServerManager.GetInstance(type).GetVersion();
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public int WebSvrPort(WebSvrType type)
        {
            return WebServerManager.GetInstance(type).GetPort();
        }

        /// <summary>
        /// The port is forwarded without range checks; IsUsedPort can be called first to see
        /// whether a program already accepts connections on it.
        /// </summary>
        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool WebSvrPortEdt(WebSvrType type, int port)
        {
            return WebServerManager.GetInstance(type).SetPort(port);
        }

        /// <summary>
        /// Reports through the manager's Status(); starting, stopping and restarting are separate
        /// calls below.
        /// </summary>
        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool WebSvrStatus(WebSvrType type)
        {
            return WebServerManager.GetInstance(type).Status();
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool WebSvrStart(WebSvrType type)
        {
            return WebServerManager.GetInstance(type).Start();
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool WebSvrStop(WebSvrType type)
        {
            return WebServerManager.GetInstance(type).Stop();
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool WebSvrRestart(WebSvrType type)
        {
            return WebServerManager.GetInstance(type).Restart();
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public string DefDocument(WebSvrType type)
        {
            return WebServerManager.GetInstance(type).GetDefDocument();
        }

        /// <summary>
        /// defDoc is handed over as one string, so how several default documents are separated is
        /// up to SetDefDocument.
        /// </summary>
        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool DefDocumentEdt(WebSvrType type, string defDoc)
        {
            return WebServerManager.GetInstance(type).SetDefDocument(defDoc);
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public string[] DotNetVer()
        {
            return WebServerManager.DotNetVersions();
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool PhpExist(WebSvrType type)
        {
            return WebServerManager.GetInstance(type).PhpExist();
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public string PhpRootPath(WebSvrType type)
        {
            return WebServerManager.GetInstance(type).GetPhpPath();
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public string PhpVersion(WebSvrType type)
        {
            return WebServerManager.GetInstance(type).PhpVersion();
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool ZendExist(WebSvrType type)
        {
            return WebServerManager.GetInstance(type).ZendExist();
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public string ZendPath(WebSvrType type)
        {
            return WebServerManager.GetInstance(type).ZendPath();
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public string ZendVersion(WebSvrType type)
        {
            return WebServerManager.GetInstance(type).ZendVersion();
        }

        /// <summary>
        /// Gives the same result as ZendVersion, since both call the manager's ZendVersion().
        /// </summary>
        [WebMethod, SoapHeader("UserHeaderValue")]
        public string ZendVer(WebSvrType type)
        {
            return WebServerManager.GetInstance(type).ZendVersion();
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool PhpMyAdminExist(WebSvrType type)
        {
            return WebServerManager.GetInstance(type).PhpMyAdminExist();
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public string PhpMyAdminPath(WebSvrType type)
        {
            return WebServerManager.GetInstance(type).PhpMyAdminPath();
        }

        [WebMethod, SoapHeader("UserHeaderValue")]
        public string PhpMyAdminVersion()
        {
            return WebServerManager.PhpMyAdminVersion();
        }

        /// <summary>
        /// 本机是否有程序在该端口监听
        /// </summary>
        [WebMethod, SoapHeader("UserHeaderValue")]
        public bool IsUsedPort(int port)
        {
            // A completed TCP connect to the IPv4 loopback address counts as proof that the port
            // is in use; a refused or failed connect raises SocketException and yields false.
            // Example: with a listener on port 80, Connect succeeds and the method returns true,
            // while on a closed port it returns false. The using block closes the connection at
            // once. Exceptions other than SocketException, such as those for a port outside
            // 0–65535, are not caught.
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    client.Connect("127.0.0.1", port);
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}
