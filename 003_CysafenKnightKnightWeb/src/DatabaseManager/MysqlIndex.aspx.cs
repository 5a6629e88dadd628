/*
 * Lists the configured MySQL databases in a Repeater. It first checks, in order, that MySQL is
 * installed, that a connection has been configured and that the service is running. Any failure
 * redirects to Tips.aspx with an encoded message; the configuration message carries a link to
 * MysqlConfig.aspx. When a repeater item raises a command, the users allowed on that database are
 * fetched through the DB service helper. They are built into an HTML fieldset kept in the public
 * Substring field.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Cysafen.Knight.KnightWeb.DatabaseManager
{
    public partial class MysqlIndex : System.Web.UI.Page
    {
        #region 操作赋值
        /// <summary>
        /// MySql操作赋值
        /// </summary>
        WebServicesHelp.DB webDB = new WebServicesHelp.DB();

        #endregion

        /// <summary>
        /// A new page instance is created for each request, so this starts empty and holds only the
        /// fieldset built by the current command.
        /// </summary>
        public string Substring = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            string errURL = "Tips.aspx?tips=";
            string errMsg = string.Empty;
            if (!InnerSvrCls.Instance.MySQLExist())
            {
                errMsg = "没有mysql服务;请安装mysql数据库后,重新操作";
                Response.Redirect(errURL+ Server.UrlEncode(errMsg));
            }

            if (!InnerSvrCls.Instance.MySQLConfigureExist())
            {
                errMsg = "MySql链接不成功;请链接数据库;>> <a href='MysqlConfig.aspx'>链接</a>";
                Response.Redirect(errURL + Server.UrlEncode(errMsg));
            }
            if (!InnerSvrCls.Instance.MySQLState())
            {
                errMsg = "MySQL服务启动;请启动服务后,重新操作";
                Response.Redirect(errURL + Server.UrlEncode(errMsg));
            }
            

            // An exception from the database listing is treated as a broken link and redirects the
            // same way as the configuration check.
            try
            {
                BindList();
            }
            catch 
            {
                errMsg = "MySql链接不成功;请链接数据库;>> <a href='MysqlConfig.aspx'>链接</a>";
                Response.Redirect(errURL + Server.UrlEncode(errMsg));
            }
        }

        public void BindList()
        {
            Repeater1.DataSource = InnerSvrCls.Instance.Databases(KnightServer.DatabaseType.MySQL);
            Repeater1.DataBind();
        }

        protected void Repeater1_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            Substring += "<fieldset><legend>能操作此数据库的用户</legend>";
            Substring += "<ul>";
            // Only commands whose argument is 'lbldbName' fetch users, with CommandName carrying
            // the database name; other commands still produce an empty fieldset.
            if (e.CommandArgument.ToString() == "lbldbName")
            {
                ArrayList users = webDB.GetDbUser(e.CommandName);
                foreach (string user in users)
                {
                    Substring += "<li>" + user + "</li>";
                }
            }
            Substring += "</ul>";
            Substring += "</fieldset>";
        }
    }
}
