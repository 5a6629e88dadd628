/*
 * Serves the disk usage chart data from the shared server object as plain text in answer to each
 * request.
 */
using System.Web;
using System.Web.SessionState;
using Cysafen.Knight.KnightWeb.KnightServer;

namespace Cysafen.Knight.KnightWeb.Ashx
{
    /// <summary>
    /// DiskChart 的摘要说明
    /// </summary>
    public class DiskChart : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            context.Response.Write(InnerSvrCls.Instance.GetDiskUsedChart());
        }

        /// <summary>
        /// Returning false makes ASP.NET create a new handler instance for every request instead of
        /// pooling one.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

    }
}
