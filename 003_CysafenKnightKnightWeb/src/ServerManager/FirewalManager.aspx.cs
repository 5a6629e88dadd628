/*
 * Shows whether the firewall reported by InnerSvrCls is enabled and toggles it with one button.
 * The button's own text stores the mode: '关闭' means the firewall is on and a click turns it off,
 * and '开启' means the reverse. A successful change flips the button text and the state label and
 * logs the action with the session user. A failed call leaves the page unchanged.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Cysafen.Knight.KnightWeb.ServerManager
{
    public partial class FirewalManager : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The state is read from the service only on first load; after that, the button text
            // kept across postbacks decides which way to toggle.
            if (!IsPostBack)
            {
                bool isOpen = InnerSvrCls.Instance.FirewallEnable();
                lState.Text = isOpen ? "已启用" : "未启用";
                btnOpen.Text = isOpen ? "关闭" : "开启";
            }
        }

        protected void btnOpen_Click(object sender, EventArgs e)
        {
            if (btnOpen.Text.Equals("关闭"))
            {
                if (InnerSvrCls.Instance.FirewallConfig(false))
                {
                    btnOpen.Text = "开启";
                    lState.Text = "未启用";

                    // Logging happens only after the service confirms the change, so failed
                    // toggles leave no log line.
                    log4net.ILog logger = log4net.LogManager.GetLogger(typeof(FirewalManager));
                    log4net.Config.XmlConfigurator.Configure();
                    logger.Info(string.Format("[{0}] --关闭防火墙", Session["UserName"].ToString()));
                    logger.Logger.Repository.Shutdown();
                }
            }
            else
            {
                if (InnerSvrCls.Instance.FirewallConfig(true))
                {
                    btnOpen.Text = "关闭";
                    lState.Text = "已启用";
                    
                    log4net.ILog logger = log4net.LogManager.GetLogger(typeof(FirewalManager));
                    log4net.Config.XmlConfigurator.Configure();
                    logger.Info(string.Format("[{0}] --开启防火墙", Session["UserName"].ToString()));
                    logger.Logger.Repository.Shutdown();
                }
            }
        }
    }
}
