/*
 * Code-behind for a page that sets or edits a site's database details, driven by operType and
 * sitename in the query string. The operation name labels the button and, HTML-encoded, the
 * legend, and the set button reports the operation as failed.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Cysafen.Knight.KnightWeb.SiteManager
{
    public partial class DataBaseInfo : System.Web.UI.Page
    {
        private string opertype = string.Empty;
        private string sitename = string.Empty;

        /// <summary>
        /// Runs before the click handlers, so both fields are filled from the query string on every
        /// request, postbacks included.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            opertype = Request.QueryString["operType"];
            sitename = Request.QueryString["sitename"];
            this.btnSet.Text = opertype;
            this.leg.InnerHtml = Server.HtmlEncode(sitename) + "：数据库" + Server.HtmlEncode(opertype);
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

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect("SiteList.aspx");
        }

        protected void btnSet_Click(object sender, EventArgs e)
        {
            this.liTip.Visible = true;
            this.liTip.Text = Server.HtmlEncode(opertype) + "失败！";
        }
    }
}
