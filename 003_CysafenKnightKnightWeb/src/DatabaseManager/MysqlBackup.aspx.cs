/*
 * Code-behind for a page that backs up one MySQL database to a server path. Page_Load checks
 * through the shared InnerSvrCls.Instance service that MySQL is installed, configured and running,
 * and redirects to Tips.aspx with a message if any check fails. On first load it fills the
 * database drop-down from the service. The backup button validates the selection and path, asks
 * the service for the backup, shows the result in the label and writes a log4net entry with the
 * session's user name.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Cysafen.Knight.KnightWeb.KnightServer;
using log4net;
using log4net.Config;

namespace Cysafen.Knight.KnightWeb.DatabaseManager
{
    public partial class MysqlBackup : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Each failure message is URL-encoded and appended to this query string prefix;
            // Response.Redirect(string) ends the request, so a failed check stops the later ones.
            string url = "Tips.aspx?tips=";
            string tip = string.Empty;
            //判断mysql是否安装没
            if (!InnerSvrCls.Instance.MySQLExist())
            {
                tip = "没有mysql服务;请安装mysql数据库后,重新操作";
                Response.Redirect(url + Server.UrlEncode(tip));
            }
            //判断mysql是否安装配置
            if (!InnerSvrCls.Instance.MySQLConfigureExist())
            {
                tip = "MySql链接不成功;请链接数据库;>> <a href='MysqlConfig.aspx'>链接</a>";
                Response.Redirect(url + Server.UrlEncode(tip));
            }
            //判断mysql服务状态
            if (!InnerSvrCls.Instance.MySQLState())
            {
                tip = "MySQL服务启动;请启动服务后,重新操作";
                Response.Redirect(url + Server.UrlEncode(tip));
            }
            // The list is bound only on the first request; on postbacks it keeps its items from
            // view state, so the user's choice reaches btnBackup_Click.
            if (!this.Page.IsPostBack)
            {
                try
                {
                    BindDDLDatabase(InnerSvrCls.Instance.Databases(DatabaseType.MySQL));
                }
                catch
                {
                    // Any exception while listing databases leads to the same tip as an
                    // unconfigured connection.
                    tip = "MySql链接不成功;请链接数据库;>> <a href='MysqlConfig.aspx'>链接</a>";
                    Response.Redirect(url + Server.UrlEncode(tip));
                }
            }

        }

        protected void btnBackup_Click(object sender, EventArgs e)
        {
            string path = this.txtPath.Text;
            string database = this.ddlDatabase.SelectedValue;
            // Backups from this page are always requested uncompressed.
            bool zip = false; //压缩标识
            string info = string.Empty;

            // Both checks run, so with no database and no path the label shows both messages
            // joined, in red, and no backup is attempted.
            if (string.IsNullOrEmpty(database))
            {
                info += "请选择数据库;";
            }
            if (string.IsNullOrEmpty(path))
            {
                info += "请输入路径;";
            }
            //错误信息处理
            if (!string.IsNullOrEmpty(info))
            {
                ShowMsg(info, System.Drawing.Color.Red);
                return;
            }

            if (InnerSvrCls.Instance.DataBaseBak(DatabaseType.MySQL, database, path, zip))
            {
                ShowMsg("备份成功", System.Drawing.Color.Green);
                //记录日志
                ILog logger = LogManager.GetLogger(typeof(Cysafen.Knight.KnightWeb.DatabaseManager.MysqlBackup));
                // Configuration is loaded before each write and the repository is shut down after
                // it, so appenders are opened and closed for every message.
                log4net.Config.XmlConfigurator.Configure();
                logger.Info(string.Format("[{0}] -- 备份MySql数据库{1} 成功", Session["UserName"].ToString(), database));
                LogManager.GetLogger(typeof(Cysafen.Knight.KnightWeb.DatabaseManager.MysqlBackup)).Logger.Repository.Shutdown();

            }
            else
            {
                ShowMsg("备份失败", System.Drawing.Color.Red);
                //记录日志
                ILog logger = LogManager.GetLogger(typeof(Cysafen.Knight.KnightWeb.DatabaseManager.MysqlBackup));
                log4net.Config.XmlConfigurator.Configure();
                logger.Info(string.Format("[{0}] -- 备份MySql数据库{1} 失败", Session["UserName"].ToString(), database));
                LogManager.GetLogger(typeof(Cysafen.Knight.KnightWeb.DatabaseManager.MysqlBackup)).Logger.Repository.Shutdown();
            }
        }


        public void BindDDLDatabase(System.Data.DataSet ds)
        {
            // The placeholder has an empty value, which btnBackup_Click treats as no selection;
            // AppendDataBoundItems keeps it above the bound rows, and each row's database column
            // supplies both text and value.
            this.ddlDatabase.Items.Clear();
            this.ddlDatabase.Items.Add(new ListItem("选择数据库", ""));
            this.ddlDatabase.AppendDataBoundItems = true;
            this.ddlDatabase.DataTextField = "database";
            this.ddlDatabase.DataValueField = "database";
            this.ddlDatabase.DataSource = ds;
            this.ddlDatabase.DataBind();
        }

        /// <summary>
        /// 显示信息
        /// </summary>
        /// <param name="msg">信息</param>
        /// <param name="color">颜色</param>
        public void ShowMsg(string msg, System.Drawing.Color color)
        {
            this.lblMsg.ForeColor = color;
            this.lblMsg.Text = msg;
        }
    }
}
