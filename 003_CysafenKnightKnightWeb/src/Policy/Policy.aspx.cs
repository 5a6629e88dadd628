/*
 * Logs a line each time the security policy page loads, postbacks included. It configures log4net
 * before the write and shuts its repository down after it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Cysafen.Knight.KnightWeb.KnightServer;
namespace Cysafen.Knight.KnightWeb.Policy
{
    public partial class Policy : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            /******log4net******/
            log4net.ILog log = log4net.LogManager.GetLogger(typeof(Policy));
            log4net.Config.XmlConfigurator.Configure();
            log.Info("访问安全策略页面");
            log.Logger.Repository.Shutdown();
        }
    }
}
