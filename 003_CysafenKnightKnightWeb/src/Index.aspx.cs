/*
 * Code-behind for the main page that also answers command requests: an act query value of RebootOS
 * asks the service to reboot the operating system, and exit logs the user out. Each command writes
 * a plain-text reply and ends the response, so the page itself isn't rendered. Any other or
 * missing act value just renders the page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Cysafen.Knight.KnightWeb.KnightServer;
using log4net;
using log4net.Config;

namespace Cysafen.Knight.KnightWeb
{
    public partial class Index : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string act = string.Empty;
            if (Request.QueryString["act"] != null)
            {
                act = Request.QueryString["act"];
            }
            if (!string.IsNullOrEmpty(act))
            {
                switch (act)
                {
                    case "RebootOS":
                        this.SystemReboot();
                        break;
                    case "exit":
                        this.SecurityExit();
                        break;
                }
            }
        }


        private void SystemReboot()
        {
            InnerSvrCls.Instance.SystemReboot();
            Response.Write("sucess");
            Response.End();
        }

        private void SecurityExit()
        {
            //记录日志
            ILog logger = LogManager.GetLogger(typeof(Cysafen.Knight.KnightWeb.Index));
            // The session user name is read for this log entry before it is cleared below, so the
            // entry still records who left.
            log4net.Config.XmlConfigurator.Configure();
            logger.Info(string.Format("[{0}]-->退出系统", Session["UserName"].ToString()));
            LogManager.GetLogger(typeof(Cysafen.Knight.KnightWeb.Index)).Logger.Repository.Shutdown();

            //清除Session
            Session["UserName"] = null;
            Response.Write("sucess");
            Response.End();

        }
    }
}
