/*
 * Backs up and restores SQL Server databases through the local service proxy from InnerSvrCls.
 * Each request first checks that SQL Server is installed and running, and otherwise redirects to
 * Tips.aspx with a message. The first load fills the database list. The backup button sends the
 * chosen name and a typed path for a full backup. The restore button saves the uploaded file into
 * ~/temp, asks the service to restore it, then deletes the copy. Both results are shown on the
 * page and logged with the session's user name.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Cysafen.Knight.KnightWeb.KnightServer;
using System.Data;
using System.IO;
namespace Cysafen.Knight.KnightWeb.DatabaseManager
{
    public partial class MssqlBackup : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Tips.aspx receives the message URL-encoded in the tips query value.
            string url = "Tips.aspx?tips=";
            string s = string.Empty;
            if (!InnerSvrCls.Instance.MsSQLExist())
            {
                //没有mssql服务
                s = "没有mssql服务;请安装mssql数据库后,重新操作";
                // Response.Redirect(string) ends the response, so when SQL Server is missing the
                // running-state check below is never reached.
                Response.Redirect(url + Server.UrlEncode(s));
            }
            if (!InnerSvrCls.Instance.MsSQLState())
            {
                //mssql 服务未启动
                s = "MSSQL服务启动;请启动服务后,重新操作";
                Response.Redirect(url + Server.UrlEncode(s));
            }
            // Binding only on the first load lets view state keep the list and the user's
            // selection across postbacks. Rebinding here would clear the items before
            // btnBackup_Click reads SelectedValue.
            if (!this.Page.IsPostBack)
            {
                BindDDLDatabase(InnerSvrCls.Instance.Databases(DatabaseType.MsSQL));
            }
        }

        #region 备份数据库
        protected void btnBackup_Click(object sender, EventArgs e)
        {
            string path = txtPath.Text;
            string databasename = ddlDatabase.SelectedValue;
            // Always false here, so every backup from this page is requested as a full,
            // non-incremental one.
            bool isIncremental = false;
            string errMsg = string.Empty;
            // The list's first item has an empty value, so leaving the prompt selected lands here.
            // Both checks append, so an empty name and an empty path produce both messages
            // together.
            if (string.IsNullOrEmpty(databasename))
            {
                errMsg += "请选择数据库;";
            }
            if (string.IsNullOrEmpty(path))
            {
                errMsg += "请输入路径;";
            }
            if (!string.IsNullOrEmpty(errMsg))
            {
                ShowMsg(errMsg, System.Drawing.Color.Red);
                return;
            }
            // The path is passed exactly as typed and is read by the service, which runs on this
            // same host, not on the browser's machine.
            if (InnerSvrCls.Instance.DataBaseBak(DatabaseType.MsSQL, databasename, path, isIncremental))
            {
                ShowMsg("备份成功", System.Drawing.Color.Green);

                /******log4net******/
                log4net.ILog log = log4net.LogManager.GetLogger(typeof(MssqlBackup));
                // Each log entry configures log4net from the XML config, writes one line and shuts
                // the repository down again. Session["UserName"] must be set, because ToString()
                // is called on it.
                log4net.Config.XmlConfigurator.Configure();
                log.Info(string.Format("[{0}] --MSSQL数据库{1}成功备份到位置{2}", Session["UserName"].ToString(), databasename, path));
                log.Logger.Repository.Shutdown();
            }
            else
            {
                ShowMsg("备份失败", System.Drawing.Color.Red);

                /******log4net******/
                log4net.ILog log = log4net.LogManager.GetLogger(typeof(MssqlBackup));
                log4net.Config.XmlConfigurator.Configure();
                log.Info(string.Format("[{0}] --备份MSSQL数据库{1}失败", Session["UserName"].ToString(), databasename));
                log.Logger.Repository.Shutdown();
            }
        }

        #endregion
        #region 绑定数据库下拉列表框
        /// <summary>
        /// 绑定数据库下拉列表框
        /// </summary>
        /// <param name="ds"></param>
        public void BindDDLDatabase(DataSet ds)
        {
            // Clearing first and setting AppendDataBoundItems keeps the prompt item at index 0,
            // ahead of the bound names, instead of letting DataBind replace it.
            this.ddlDatabase.Items.Clear();
            ddlDatabase.Items.Add(new ListItem("选择数据库", ""));
            this.ddlDatabase.AppendDataBoundItems = true;
            // Text and value both come from the name column. With no DataMember set, a DataSet
            // source binds its first table.
            ddlDatabase.DataTextField = "name";
            ddlDatabase.DataValueField = "name";
            ddlDatabase.DataSource = ds;
            ddlDatabase.DataBind();
        }

        #endregion
        #region 显示操作信息MSG
        /// <summary>
        /// 显示操作信息MSG
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="color"></param>
        public void ShowMsg(string msg, System.Drawing.Color color)
        {
            lblMsg.ForeColor = color;
            lblMsg.Text = msg;
        }
        #endregion
        #region 还原数据库
        /// <summary>
        /// 还原数据库
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnRestore_Click(object sender, EventArgs e)
        {
            // Nothing is saved or sent to the service until a file is chosen.
            if (!fileBackup.HasFile)
            {
                lblRestoreMsg.ForeColor = System.Drawing.Color.Red;
                lblRestoreMsg.Text = "请选择数据库备份文件";
                return;
            }
            // Uploads go into the application's ~/temp folder, which is created on first use.
            string tempDir = Server.MapPath("~/temp/");
            string savePath = tempDir;
            if (!Directory.Exists(savePath))
            {
                Directory.CreateDirectory(savePath);
            }
            // The target database name is taken as typed and is not checked for emptiness here.
            string databasename = txtDBNameBackup.Text;
            // GetFileName drops any client-side folder part, e.g. C:\bak\shop.bak is saved as
            // ~/temp/shop.bak. SaveAs overwrites a file of the same name already there.
            string filename = Path.GetFileName(fileBackup.FileName);
            try
            {
                savePath += filename;
                this.fileBackup.SaveAs(savePath);
            }
            catch
            {
                lblRestoreMsg.ForeColor = System.Drawing.Color.Red;
                lblRestoreMsg.Text = "文件上传失败";
                return;
            }
            if (InnerSvrCls.Instance.DataBaseRecover(DatabaseType.MsSQL, databasename, savePath))
            {
                lblRestoreMsg.ForeColor = System.Drawing.Color.Green;
                lblRestoreMsg.Text = "还原数据成功";
                txtDBNameBackup.Text = string.Empty;
                /******log4net******/
                log4net.ILog log = log4net.LogManager.GetLogger(typeof(MssqlBackup));
                log4net.Config.XmlConfigurator.Configure();
                log.Info(string.Format("[{0}] --成功还原MSSQL数据库{1}", Session["UserName"].ToString(), databasename));
                log.Logger.Repository.Shutdown();
            }
            else
            {
                lblRestoreMsg.ForeColor = System.Drawing.Color.Red;
                lblRestoreMsg.Text = "操作失败";
                /******log4net******/
                log4net.ILog log = log4net.LogManager.GetLogger(typeof(MssqlBackup));
                log4net.Config.XmlConfigurator.Configure();
                log.Info(string.Format("[{0}] --还原MSSQL数据库失败{1}", Session["UserName"].ToString(), databasename));
                log.Logger.Repository.Shutdown();
            }

            // The uploaded copy is removed after success and failure alike. A failed delete is
            // ignored, so it cannot replace the restore result already shown.
            try
            {
                File.Delete(savePath);
            }
            catch { }
        }
        #endregion
    }
}
