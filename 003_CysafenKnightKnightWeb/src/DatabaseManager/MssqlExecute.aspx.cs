/*
 * Runs a user-typed SQL statement against MSSQL through the shared server object and reports
 * success or failure in a label. Page_Load redirects to the tips page unless the service is both
 * installed and running. Because that check also runs on postbacks, the button handler executes
 * only when both checks pass. Each attempt is logged with the user name and the SQL text.
 */
using System;
using System.Drawing;
using Cysafen.Knight.KnightWeb.KnightServer;
using log4net;

namespace Cysafen.Knight.KnightWeb.DatabaseManager
{
    public partial class MssqlExecute : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string url = "Tips.aspx?tips=";
            string msg = string.Empty;
            if (!InnerSvrCls.Instance.MsSQLExist())
            {
                msg = "没有mssql服务;请安装mssql数据库后,重新操作";
                Response.Redirect(url+Server.UrlEncode(msg));
            }
            if(!InnerSvrCls.Instance.MsSQLState())
            {
                msg = "MSSQL服务启动;请启动服务后,重新操作";
                Response.Redirect(url+Server.UrlEncode(msg));
            }
        }

        protected void btnCreate_Click(object sender, EventArgs e)
        {
            string sql = txtSQL.Text;
            // Only null or empty text is rejected here; whitespace-only text is passed on to
            // ExecNonQuery.
            if(string.IsNullOrEmpty(sql))
            {
                ShowMsg("sql字符串不能为空",Color.Red);
                return;
            }

            if(InnerSvrCls.Instance.ExecNonQuery(DatabaseType.MsSQL,sql))
            {
                ShowMsg("执行成功", Color.Green);
                // The box is cleared only on success, so a statement that failed stays in place
                // for editing.
                txtSQL.Text = string.Empty;
                //记录日志
                ILog _log = LogManager.GetLogger(typeof(MssqlExecute));
                log4net.Config.XmlConfigurator.Configure();
                _log.Info(string.Format("[{0}] --成功执行MSSQL数据库sql语句 {1}", Session["UserName"].ToString(), sql));
                _log.Logger.Repository.Shutdown();
            }
            else
            {
                ShowMsg("执行失败", Color.Red);

                //记录日志
                ILog _log = LogManager.GetLogger(typeof(MssqlExecute));
                log4net.Config.XmlConfigurator.Configure();
                _log.Info(string.Format("[{0}] --执行MSsql数据库sql语句 {1}失败", Session["UserName"].ToString(), sql));
                _log.Logger.Repository.Shutdown();
            }

        }

        public void ShowMsg(string msg,Color color)
        {
            lblMsg.ForeColor = color;
            lblMsg.Text = msg;
        }

    }
}
