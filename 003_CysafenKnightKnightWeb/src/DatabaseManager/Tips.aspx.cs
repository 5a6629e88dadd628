/*
 * Shows the tips query value as text, HTML-encoding all of it except the one MySQL configuration
 * link.
 */
using System;

namespace Cysafen.Knight.KnightWeb.DatabaseManager
{
    public partial class Tips : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if(Request["tips"]!=null)
            {
                //提示文字只保留链接数据库的链接,其余一律编码
                string link = "<a href='MysqlConfig.aspx'>链接</a>";
                // The link is encoded as well, and that encoded form is then swapped back, so only
                // this exact anchor is restored; for example, "a<b" still becomes "a&lt;b".
                ltTips.Text = Server.HtmlEncode(Request["tips"]).Replace(Server.HtmlEncode(link), link);
            }
            else
            {
                ltTips.Text = "非正常操作";
            }
        }
    }
}
