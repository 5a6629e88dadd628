/*
 * Shows the msg query value in a literal, HTML-encoded so that markup in the message appears as
 * plain text; when msg is absent, the literal keeps its markup content.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Cysafen.Knight.KnightWeb.SiteManager
{
    public class AddSiteResult : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Literal msg;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["msg"] != null)
            {
                msg.Text = Server.HtmlEncode(Request.QueryString["msg"]);
            }
            
            
        }

    }
}
