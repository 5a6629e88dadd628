/*
 * Lists the server's MSSQL databases in a repeater and, when a repeater command fires, builds an
 * HTML fragment naming the principals of the chosen database. Page_Load first checks through
 * InnerSvrCls.Instance that the MSSQL service exists and then that it is running. If either check
 * fails, it redirects to Tips.aspx with a message; otherwise it binds the list. The fragment is
 * collected in the public Substring field.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

using Cysafen.Knight.KnightWeb.KnightServer;

namespace Cysafen.Knight.KnightWeb.DatabaseManager
{
    public class MssqlIndex : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Repeater Repeater1;
        protected System.Web.UI.WebControls.Button btnRefresh;

        #region Class Variables
        Cysafen.Knight.WebServicesHelp.DB webDB = new Cysafen.Knight.WebServicesHelp.DB();

        #endregion

        #region Protected Variables
        /// <summary>
        /// Starts empty on each request because a new page instance serves every request;
        /// Repeater1_ItemCommand appends to it, so it holds text only on a postback that raised a
        /// repeater command.
        /// </summary>
        public string Substring = "";
        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {
           
            string redUrl = "Tips.aspx?tips=";
            string tips = string.Empty;
            // Each failed check sends a URL-encoded message in the tips query value, so the
            // Chinese text and punctuation reach Tips.aspx intact.
            if (!InnerSvrCls.Instance.MsSQLExist())
            {
                tips = "没有mssql服务;请安装mssql数据库后,重新操作";
                Response.Redirect(redUrl + Server.UrlEncode(tips));
                return;
            }
            if (!InnerSvrCls.Instance.MsSQLState())
            {
                tips = "MSSQL服务启动;请启动服务后,重新操作";
                Response.Redirect(redUrl + Server.UrlEncode(tips));
                return;
            }
            // Any exception while listing databases becomes a redirect with a generic message
            // instead of an error page.
            try{
                BindList();
            }
            catch
            {
                tips = "无法操作MSSQL数据库";
                Response.Redirect(redUrl + Server.UrlEncode(tips));
                return;
            }
        }
        #region Functions

        /// <summary>
        /// Runs on every load, postbacks included, so the repeater is rebound each time from
        /// whatever Databases returns for MsSQL.
        /// </summary>
        public void BindList()
        {

            Repeater1.DataSource = InnerSvrCls.Instance.Databases(DatabaseType.MsSQL);
            Repeater1.DataBind();
        }
        #endregion
        protected void Repeater1_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            Substring += "<fieldset><legend>能操作此数据库的用户</legend>";
            Substring += "<ul>";
            // Only the command name "lbldbName" runs a query; any other command still yields the
            // fieldset wrapper around an empty list.
            switch (e.CommandName)
            {
                case "lbldbName":
                    // CommandArgument carries the database name, and the query reads principal
                    // names of types S, G, U, C and K from sys.database_principals; each name
                    // becomes one list item.
                    DataTable dt = webDB.GetDataTable(e.CommandArgument.ToString(), "select name from sys.database_principals where type in ('S','G','U','C','K')");
                    foreach (DataRow dr in dt.Rows)
                    {
                        Substring = Substring + "<li>" + dr["name"].ToString() + "</li>";
                    }
                    break;
            }
            Substring += "</ul>";
            Substring += "</fieldset>";
        }


    }
}
