/*
 * Returns one server monitoring reading as plain text, chosen by the "monitor" request value, by
 * calling the matching method on the shared InnerSvrCls instance and writing the string it
 * returns.
 */
using System;
using System.Web;

namespace Cysafen.Knight.KnightWeb.Ashx
{
	public class ServerMonitor:IHttpHandler
	{

		public void ProcessRequest(HttpContext context)
		{
			context.Response.ContentType = "text/plain";
			HttpRequest Request=context.Request;
			HttpResponse Response=context.Response;

			// A missing value becomes empty so that Trim cannot fail; after trimming, names must
			// match case-sensitively.
			string monitor=Request["monitor"] ?? "";
			string html="";
			switch(monitor.Trim())
			{
				case "cpu":
					html=Cysafen.Knight.KnightWeb.InnerSvrCls.Instance.CpuUsage();
					break;
				case "memory":
					html=Cysafen.Knight.KnightWeb.InnerSvrCls.Instance.PhyMemoryRecord();
					break;
				
				case "diskread":
					html=Cysafen.Knight.KnightWeb.InnerSvrCls.Instance.DiskReadRecord();
					
					break;
				case "diskwrite":
					html=Cysafen.Knight.KnightWeb.InnerSvrCls.Instance.DiskWriteRecord();
					
					break;
				case "netsend":
					html=Cysafen.Knight.KnightWeb.InnerSvrCls.Instance.NetSentRecord();
					
					break;
				case "netrecv":
					html=Cysafen.Knight.KnightWeb.InnerSvrCls.Instance.NetRecvRecord();
					
					break;

				case "virtualmemory":
					html=Cysafen.Knight.KnightWeb.InnerSvrCls.Instance.VirtualMemoryRecord();
					
					break;
			}
			
			// An absent or unknown name matches no case, so the response body is empty.
			Response.Write(html);
		}
    
		public bool IsReusable
		{
			get
			{
				// False tells ASP.NET not to reuse this handler instance across requests.
				return false;
			}
		}
	}
}
