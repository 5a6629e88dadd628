/*
 * Page for creating a MySQL database from a name, path and two sizes, and for attaching a database
 * from files already placed in the site's ~/temp/ folder. Page_Load checks, in order, that MySQL
 * is installed, that a connection configuration exists and that the service is running,
 * redirecting to Tips.aspx with a message on the first failure. On the first request it also
 * prefills the path from InnerSvrCls. Both button handlers report the outcome in a label and write
 * one log4net entry naming the session user. The attach handler then empties ~/temp/, the folder
 * that Upload saves into.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Cysafen.Knight.KnightWeb.KnightServer;
using log4net;
using log4net.Config;
namespace Cysafen.Knight.KnightWeb.DatabaseManager
{
    public class MysqlCreate : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.TextBox txtDBName;
        protected System.Web.UI.WebControls.TextBox txtPath;
        protected System.Web.UI.WebControls.TextBox txtDBSize;
        protected System.Web.UI.WebControls.TextBox txtDBLogSize;
        protected System.Web.UI.WebControls.Button btnCreate;
        protected System.Web.UI.WebControls.Label lblCreateMsg;
        protected System.Web.UI.WebControls.TextBox txtAddtionalName;
        protected System.Web.UI.WebControls.Button btnAdditional;
        protected System.Web.UI.WebControls.Label lblAdditionalMsg;

        protected void Page_Load(object sender, EventArgs e)
        {
            string redUrl = "Tips.aspx?tips=";
            string tips = string.Empty;
            if (!InnerSvrCls.Instance.MySQLExist())
            {
                tips = "没有mysql服务;请安装mysql数据库后,重新操作";
                Response.Redirect(redUrl + Server.UrlEncode(tips));
                return;
            }
            if (!InnerSvrCls.Instance.MySQLConfigureExist())
            {
                tips = "MySql链接不成功;请链接数据库;>> <a href='MysqlConfig.aspx'>链接</a>";
                Response.Redirect(redUrl + Server.UrlEncode(tips));
                return;
            }
            if (!InnerSvrCls.Instance.MySQLState())
            {
                tips = "MySQL服务启动;请启动服务后,重新操作";
                Response.Redirect(redUrl + Server.UrlEncode(tips));
                return;
            }
            // Cleared on every load so that a message from an earlier postback does not linger.
            lblCreateMsg.Text = string.Empty;
            // Filling the path only on the first request keeps a path the user typed from being
            // overwritten on postback; a failure to read it is treated as a missing connection.
            if (!this.Page.IsPostBack)
            {
                try
                {
                    txtPath.Text = InnerSvrCls.Instance.DataBasePath(DatabaseType.MySQL);
                }
                catch
                {
                    tips = "MySql链接不成功;请链接数据库;>> <a href='MysqlConfig.aspx'>链接</a>";
                    Response.Redirect(redUrl + Server.UrlEncode(tips));
                    return;
                }
            }
        }

        #region 创建数据库

        protected void btnCreate_Click(object sender, EventArgs e)
        {
            // The path is taken as typed, so the value prefilled on first load may have been
            // edited.
            string dbname = txtDBName.Text;
            int DBSize;
            int DBLogSize;
            string path = txtPath.Text;
            // Because && short-circuits, both sizes must parse as integers before DataBaseCrt is
            // called. For example, size "10" with log size "abc" fails at the second TryParse and
            // shows the red failure text without contacting the server.
            if (int.TryParse(txtDBSize.Text, out DBSize) && int.TryParse(txtDBLogSize.Text, out DBLogSize) && InnerSvrCls.Instance.DataBaseCrt(DatabaseType.MySQL, dbname, DBSize, path, DBLogSize))
            {
                lblCreateMsg.ForeColor = System.Drawing.Color.Green;
                lblCreateMsg.Text = "创建数据库成功";
                // On success the form resets to an empty name and the default sizes 10 and 3.
                txtDBName.Text = string.Empty;
                txtDBSize.Text = "10";
                txtDBLogSize.Text = "3";
                // Each log write loads the log4net XML configuration, logs one line and shuts the
                // repository down. Session["UserName"] must be non-null here, or ToString throws.
                ILog logger = LogManager.GetLogger(typeof(MysqlCreate));
                log4net.Config.XmlConfigurator.Configure();
                logger.Info(string.Format("[{0}] -- 创建MySql 数据库 {1} 成功", Session["UserName"].ToString(), dbname));
                logger.Logger.Repository.Shutdown();
            }
            else
            {
                lblCreateMsg.ForeColor = System.Drawing.Color.Red;
                lblCreateMsg.Text = "创建失败";
                ILog logger = LogManager.GetLogger(typeof(MysqlCreate));
                log4net.Config.XmlConfigurator.Configure();
                logger.Info(string.Format("[{0}] -- 创建MySql 数据库 {1} 失败", Session["UserName"].ToString(), dbname));
                logger.Logger.Repository.Shutdown();
            }
        }


        #endregion

        #region 附加数据库

        protected void btnAdditional_Click(object sender, EventArgs e)
        {
            // If Server.MapPath fails, path stays null, and that case is reported the same way as
            // having no uploaded files.
            string path = null;
            try
            {
                path = Server.MapPath("~/temp/"); //取得mdf和ldf文件所在目录
            }
            catch
            {
            }
            if (string.IsNullOrEmpty(path))
            {
                lblAdditionalMsg.ForeColor = System.Drawing.Color.Red;
                lblAdditionalMsg.Text = "请先上传文件";
                return;
            }
            // Files and subfolders are counted together; an empty ~/temp/ means nothing has been
            // uploaded yet.
            System.IO.DirectoryInfo d = new System.IO.DirectoryInfo(path);
            //如果文件数量为零
            if (d.GetFileSystemInfos().Length == 0)
            {
                lblAdditionalMsg.ForeColor = System.Drawing.Color.Red;
                lblAdditionalMsg.Text = "请先上传文件";
                return;
            }

            // The name is checked only for being empty; whitespace is passed on as it is.
            string dbname = txtAddtionalName.Text;
            if (string.IsNullOrEmpty(dbname))
            {
                lblAdditionalMsg.ForeColor = System.Drawing.Color.Red;
                lblAdditionalMsg.Text = "请填写数据库名";
                return;
            }
            // The whole ~/temp/ folder path is passed as the source location rather than a single
            // file name.
            if (InnerSvrCls.Instance.DataBaseAttach(DatabaseType.MySQL, dbname, path))
            {
                lblAdditionalMsg.ForeColor = System.Drawing.Color.Green;
                lblAdditionalMsg.Text = "附加数据成功";
                ILog logger = LogManager.GetLogger(typeof(MysqlCreate));
                log4net.Config.XmlConfigurator.Configure();
                logger.Info(string.Format("[{0}] -- 附加MySql 数据库 {1} 成功", Session["UserName"].ToString(), dbname));
                logger.Logger.Repository.Shutdown();
            }
            else
            {
                lblAdditionalMsg.ForeColor = System.Drawing.Color.Red;
                lblAdditionalMsg.Text = "操作失败";
                ILog logger = LogManager.GetLogger(typeof(MysqlCreate));
                log4net.Config.XmlConfigurator.Configure();
                logger.Info(string.Format("[{0}] -- 附加MySql 数据库 {1} 失败", Session["UserName"].ToString(), dbname));
                logger.Logger.Repository.Shutdown();
            }
            // Runs after both success and failure: deleting the folder recursively and recreating
            // it leaves ~/temp/ empty, so the next attach needs a fresh upload. Errors here are
            // ignored.
            try
            {
                System.IO.Directory.Delete(path, true);  //强制删除带文件的目录
                System.IO.Directory.CreateDirectory(path);
            }
            catch
            {
            }
        }


        #endregion



    }
}
