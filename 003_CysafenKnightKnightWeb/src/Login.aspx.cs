/*
 * Login page code-behind. On each load it reads the limited MAC setting, stores whether that
 * setting is non-empty as the string "True" or "False" in the public _IsMAC field, and writes a
 * log4net entry for the visit.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Cysafen.Knight.KnightWeb.KnightServer;
using log4net;
using log4net.Config;
namespace Cysafen.Knight.KnightWeb
{
    public class Login : System.Web.UI.Page
    {
        InService inservice = InnerSvrCls.Instance;
        Cysafen.Knight.KnightWeb.SecuOptions.SecuOptions inService = InnerSvrCls.Ins;
        public string _IsMAC = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            _IsMAC = Configuration.GetLimitMAC();
            _IsMAC = (!string.IsNullOrEmpty(_IsMAC)).ToString();
            ILog logger = LogManager.GetLogger(typeof(Login));
            log4net.Config.XmlConfigurator.Configure();
            logger.Info("访问登录页面");
            logger.Logger.Repository.Shutdown();
        }
    }
}
