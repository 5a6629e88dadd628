/*
 * Reads the web server type from the query string and asks the inner service whether PHP exists
 * for it. It then shows either the PHP panel with version and path or the no-PHP panel.
 */
using System;
using Cysafen.Knight.KnightWeb.KnightServer;

namespace Cysafen.Knight.KnightWeb.ServerBuild
{
    /// <summary>
    /// Web服务器(?type=IIS、Apache、Nginx)所用的PHP
    /// </summary>
    public partial class PhpSetting : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing type falls back to IIS and matching ignores case; an unknown name makes
            // Enum.Parse throw.
            WebSvrType type = (WebSvrType)Enum.Parse(typeof(WebSvrType), Request.QueryString["type"] ?? "IIS", true);
            litType.Text = type.ToString();
            pnlPhp.Visible = InnerSvrCls.Instance.PhpExist(type);
            pnlNoPhp.Visible = !pnlPhp.Visible;
            if (pnlPhp.Visible)
            {
                litVersion.Text = InnerSvrCls.Instance.PhpVersion(type);
                litPath.Text = InnerSvrCls.Instance.PhpRootPath(type);
            }
        }
    }
}
