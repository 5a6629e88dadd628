/*
 * Code-behind for a page that creates an FTP account for a website, identified by the sitename
 * query value and the web server type held in session. The set button adds the user with the typed
 * name, password and size limit, rooted at the site's directory. It then reports success or
 * failure with the HTML-encoded operation name.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Cysafen.Knight.KnightWeb.KnightServer;

namespace Cysafen.Knight.KnightWeb.SiteManager
{
    public partial class FTPinfo : System.Web.UI.Page
    {
        private string opertype = string.Empty;
        private string sitename = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            opertype = Request.QueryString["operType"];
            sitename = Request.QueryString["sitename"];
            this.btnSet.Text = opertype;
            this.leg.InnerHtml = Server.HtmlEncode(sitename) + "：FTP信息" + Server.HtmlEncode(opertype);
        }

        private void DisPlay()
        {
            if (opertype == "设置")
            {
            }
            else  //修改
            {
            }
        }

        protected void btnSet_Click(object sender, EventArgs e)
        {
            // The site is looked up before the size is parsed, so the lookup runs even when the
            // size is invalid.
            WebSiteInfo wsi = InnerSvrCls.Instance.SiteInfo((WebSvrType)Session["webtype"], sitename);
            this.liTip.Visible = true;
            int size;
            // A size that isn't an integer, such as '10MB', skips AddFTPUser and shows failure.
            if (Int32.TryParse(this.txtSize.Text.Trim(), out size) && InnerSvrCls.Instance.AddFTPUser(this.txtuser.Text.Trim(), this.txtpwd.Text.Trim(), size, wsi.SiteDir)) 
            {
                this.liTip.Text = Server.HtmlEncode(opertype) + "成功！";
            }
            else
            {
                this.liTip.Text = Server.HtmlEncode(opertype) + "失败！";
            }
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("SiteList.aspx");
        }
    }
}
