/*
 * Creates a new SQL Server database, or attaches one from uploaded data and log files, through the
 * local service proxy from InnerSvrCls. Each request checks that SQL Server is installed and
 * running, and otherwise redirects to Tips.aspx. It then clears both result labels so only the
 * current click's message shows. The create button parses both sizes and forwards the name, sizes
 * and path. The attach button saves both uploads into ~/temp, attaches the data file under its
 * base name, then empties that folder; results are shown and logged with the session user name.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Cysafen.Knight.KnightWeb.KnightServer;
using System.IO;
namespace Cysafen.Knight.KnightWeb.DatabaseManager
{
    public partial class MssqlCreate : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string url = "Tips.aspx?tips=";
            string s = string.Empty;
            if (!InnerSvrCls.Instance.MsSQLExist())
            {
                //没有mssql服务
                s = "没有mssql服务;请安装mssql数据库后,重新操作";
                // Redirect ends the response here, so the state check and page setup below do not
                // run.
                Response.Redirect(url + Server.UrlEncode(s));
            }
            if (!InnerSvrCls.Instance.MsSQLState())
            {
                //mssql 服务未启动
                s = "MSSQL服务启动;请启动服务后,重新操作";
                Response.Redirect(url + Server.UrlEncode(s));
            }
            // Page_Load runs before the button handlers, so clearing here and in PageInit leaves
            // only the message the current handler sets.
            lblCreateMsg.Text = string.Empty;
            if (!this.Page.IsPostBack)
            {
                //初始化页面
                txtPath.Text = InnerSvrCls.Instance.DataBasePath(DatabaseType.MsSQL);
            }

            PageInit();
        }
        #region 页面初始化
        /// <summary>
        /// 页面初始化
        /// </summary>
        public void PageInit()
        {
            lblAdditionalMsg.Text = string.Empty;
            lblCreateMsg.Text = string.Empty;
        }
        #endregion

        #region 创建新数据库
        protected void btnCreate_Click(object sender, EventArgs e)
        {
            string dbname = txtDBName.Text;
            int dbsize;
            int logsize;
            string path = this.txtPath.Text;
            // The && chain stops at the first failure. A non-numeric size such as "ten" skips the
            // service call and shows the same failure message as a service error.
            if (int.TryParse(txtDBSize.Text, out dbsize) && int.TryParse(txtDBLogSize.Text, out logsize) && InnerSvrCls.Instance.DataBaseCrt(DatabaseType.MsSQL, dbname, dbsize, path, logsize))
            {
                lblCreateMsg.ForeColor = System.Drawing.Color.Green;
                lblCreateMsg.Text = "创建数据库成功";
                // On success the form resets to an empty name and the size values 10 and 3.
                txtDBName.Text = string.Empty;
                txtDBSize.Text = "10";
                txtDBLogSize.Text = "3";

                /******log4net******/
                log4net.ILog log = log4net.LogManager.GetLogger(typeof(MssqlCreate));
                log4net.Config.XmlConfigurator.Configure();
                log.Info(string.Format("[{0}] --成功MSSQL创建数据库{1}", Session["UserName"].ToString(), dbname));
                log.Logger.Repository.Shutdown();
            }
            else
            {
                lblCreateMsg.ForeColor = System.Drawing.Color.Red;
                lblCreateMsg.Text = "创建失败";

                /******log4net******/
                log4net.ILog log = log4net.LogManager.GetLogger(typeof(MssqlCreate));
                log4net.Config.XmlConfigurator.Configure();
                log.Info(string.Format("[{0}] --创建MSSQL数据库{1}失败", Session["UserName"].ToString(), dbname));
                log.Logger.Repository.Shutdown();
            }
        }
        #endregion

        protected void btnAdditional_Click(object sender, EventArgs e)
        {
            // Both files are required. The data file is checked first, so with neither chosen only
            // its message appears.
            if (!this.fileDb.HasFile)
            {
                lblAdditionalMsg.ForeColor = System.Drawing.Color.Red;
                lblAdditionalMsg.Text = "请选择数据库文件";
                return;
            }

            if (!this.fileDbLog.HasFile)
            {
                lblAdditionalMsg.ForeColor = System.Drawing.Color.Red;
                lblAdditionalMsg.Text = "请选择数据库日志文件";
                return;
            }
            string tempDir = Server.MapPath("~/temp/");
            string savePath = tempDir;
            if (!Directory.Exists(savePath))
            {
                Directory.CreateDirectory(savePath);
            }
            string fileDbName = Path.GetFileName(fileDb.FileName);
            // The database name is the data file name without its extension, e.g. shop.mdf
            // attaches as shop.
            string databasename = Path.GetFileNameWithoutExtension(fileDbName);
            string sErr = string.Empty;
            try
            {
                // savePath becomes the data file's temp path, the only path handed to
                // DataBaseAttach. The log file is saved next to it in the same folder.
                savePath += fileDbName;
                this.fileDb.SaveAs(savePath);
            }
            catch
            {
                sErr += "数据库文件上传失败;";
            }
            string fileDbLogName = Path.GetFileName(fileDbLog.FileName);
            try
            {
                string logPath = tempDir + fileDbLogName;
                this.fileDbLog.SaveAs(logPath);
            }
            catch
            {
                lblAdditionalMsg.ForeColor = System.Drawing.Color.Red;
                sErr += "数据库文件上传失败;";
            }
            // Errors from either save are collected, and nothing is attached if any occurred. The
            // saved files then stay in ~/temp until a later attach empties the folder.
            if (!string.IsNullOrEmpty(sErr))
            {
                lblAdditionalMsg.ForeColor = System.Drawing.Color.Red;
                lblAdditionalMsg.Text = sErr;
                return;
            }

            if (InnerSvrCls.Instance.DataBaseAttach(DatabaseType.MsSQL, databasename, savePath))
            {
                lblAdditionalMsg.ForeColor = System.Drawing.Color.Green;
                lblAdditionalMsg.Text = "附加数据库成功";

                /******log4net******/
                log4net.ILog log = log4net.LogManager.GetLogger(typeof(MssqlCreate));
                log4net.Config.XmlConfigurator.Configure();
                log.Info(string.Format("[{0}] --成功附加mssql数据库{1}", Session["UserName"].ToString(), databasename));
                log.Logger.Repository.Shutdown();
            }
            else
            {
                lblAdditionalMsg.ForeColor = System.Drawing.Color.Red;
                lblAdditionalMsg.Text = "操作失败";

                /******log4net******/
                log4net.ILog log = log4net.LogManager.GetLogger(typeof(MssqlCreate));
                log4net.Config.XmlConfigurator.Configure();
                log.Info(string.Format("[{0}] --附加MSSQL数据库{1}失败", Session["UserName"].ToString(), databasename));
                log.Logger.Repository.Shutdown();

            }

            // Deleting recursively and recreating empties the whole ~/temp folder, removing any
            // other files there too, such as a restore upload saved by another request. Errors are
            // ignored.
            try
            {
                Directory.Delete(tempDir, true);
                Directory.CreateDirectory(tempDir);
            }
            catch { }

        }
    }
}
