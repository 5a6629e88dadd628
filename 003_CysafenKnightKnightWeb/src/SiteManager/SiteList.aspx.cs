/*
 * Builds a link for each installed web server type, picks one of them, stores it in Session and
 * lists that server's sites with view, edit, FTP and database links. Presence is checked with one
 * InnerSvrCls call per enum value.
 */
using System;
using System.Text;
using Cysafen.Knight.KnightWeb.KnightServer;

namespace Cysafen.Knight.KnightWeb.SiteManager
{
    /// <summary>
    /// 站点列表:?type=所选的Web服务器(默认为第一个已安装的),存入Session["webtype"]供View使用
    /// </summary>
    public partial class SiteList : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            StringBuilder servers = new StringBuilder();
            WebSvrType? type = null;
            foreach (WebSvrType svr in Enum.GetValues(typeof(WebSvrType)))
            {
                if (!InnerSvrCls.Instance.WebSvrExist(svr))
                {
                    continue;
                }
                servers.AppendFormat("<a href=\"SiteList.aspx?type={0}\">{0}</a> ", svr);
                // The first installed server is taken as the default, then replaced by any
                // installed server whose name matches ?type= ignoring case. For example, with IIS
                // and Apache installed and ?type=apache, Apache is chosen; with no type or an
                // unknown one, the first installed server stays.
                if (type == null || string.Equals(Request.QueryString["type"], svr.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    type = svr;
                }
            }
            litServers.Text = servers.ToString();
            // With no installed server, nothing is stored in Session and the site table shows only
            // a message.
            if (type == null)
            {
                litSites.Text = "<tr><td>没有安装Web服务器</td></tr>";
                return;
            }
            Session["webtype"] = type.Value;
            litType.Text = type.Value.ToString();
            StringBuilder sites = new StringBuilder();
            foreach (string name in InnerSvrCls.Instance.SiteList(type.Value))
            {
                // The name is URL-encoded for the links and HTML-encoded for the visible cell.
                string site = Server.UrlEncode(name);
                sites.AppendFormat("<tr><td>{0}</td><td><a href=\"View.aspx?sitename={1}&opertype=view\">查看</a> <a href=\"View.aspx?sitename={1}&opertype=edit\">修改</a> <a href=\"FTPinfo.aspx?operType=设置&sitename={1}\">FTP</a> <a href=\"DataBaseInfo.aspx?operType=设置&sitename={1}\">数据库</a></td></tr>",
                    Server.HtmlEncode(name), site);
            }
            litSites.Text = sites.ToString();
        }
    }
}
