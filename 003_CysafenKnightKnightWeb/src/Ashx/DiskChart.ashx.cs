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
            string ddd = InnerSvrCls.Instance.GetDiskUsedChart();
            context.Response.Write(ddd);
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

    }
}
