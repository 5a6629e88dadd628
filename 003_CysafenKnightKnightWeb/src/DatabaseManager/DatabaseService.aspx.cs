/*
 * Shows the install and running status of the MSSQL and MySQL services and lets the user toggle
 * each one. Every request, postbacks included, runs both Display methods from Page_Load. Click
 * events run after Page_Load, so each button handler toggles its service through the shared server
 * object and then calls its Display method again, and the panel shows the state after the change.
 * Each toggle writes one log4net entry that carries the session's user name.
 */
using System;
using Cysafen.Knight.KnightWeb.KnightServer;
using log4net;

namespace Cysafen.Knight.KnightWeb.DatabaseManager
{
    public partial class DatabaseService : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
           

            DisplayMSSQL();
            DisplayMySQL();
           

        }
        #region MSSql
        /// <summary>
        /// When the service is absent, hides the MSSQL panel and shows the not-installed panel.
        /// Otherwise it sets the status text and gives the button a caption naming the opposite of
        /// the current state.
        /// </summary>
        public void DisplayMSSQL()
        {
            if(InnerSvrCls.Instance.MsSQLExist())
            {
                pnlMSSQL.Visible = true;
                pnlMSSQLNotExist.Visible = false;
                ltMSSQLDesc.Text = "<big>提供数据的存储、处理和受控访问，并提供快速的事务处理。</big>";
                if(InnerSvrCls.Instance.MsSQLState())
                {
                    ltMSSQLState.Text = "<span style='color:green'>已启动</span>";
                    btnMSSQL.Text = "停止服务";
                }
                else
                {
                    ltMSSQLState.Text = "<span style='color:red'>已停止</span>";
                    btnMSSQL.Text = "启动服务";
                }
            }
            else
            {
                pnlMSSQL.Visible = false;
                pnlMSSQLNotExist.Visible = true;
            }
        }

        /// <summary>
        /// Reads the running state and passes false to DatabaseStatus when the service is running
        /// and true when it is not, so each click flips the state.
        /// </summary>
        protected void btnMSSQL_Click(object sender, EventArgs e)
        {
            if(InnerSvrCls.Instance.MsSQLState())
            {
                InnerSvrCls.Instance.DatabaseStatus(DatabaseType.MsSQL, false);

                //记录日志
                ILog _log = LogManager.GetLogger(typeof(DatabaseService));
                // Configures log4net from the application configuration, writes one entry and
                // shuts the repository down so appenders flush and release their files.
                // Session["UserName"] must be set, or ToString throws.
                log4net.Config.XmlConfigurator.Configure();
                _log.Info(string.Format("[{0}]-- 启动MsSql服务", Session["UserName"].ToString()));
                _log.Logger.Repository.Shutdown();
            }
            else
            {
                InnerSvrCls.Instance.DatabaseStatus(DatabaseType.MsSQL, true);

                //记录日志
                ILog _log = LogManager.GetLogger(typeof(DatabaseService));
                log4net.Config.XmlConfigurator.Configure();
                _log.Info(string.Format("[{0}]-- 关闭MsSql服务", Session["UserName"].ToString()));
                _log.Logger.Repository.Shutdown();
            }
            DisplayMSSQL();
        }

        #endregion

        #region MySql

        public void DisplayMySQL()
        {
            if(InnerSvrCls.Instance.MySQLExist())
            {
                pnlMySQL.Visible = true;
                pnlMySQLNotExist.Visible = false;

                if(InnerSvrCls.Instance.MySQLState())
                {
                    ltMySQLState.Text = "<span style='color:green'>已启动</span>";
                    btnMySQL.Text = "停止服务";
                }
                else
                {
                    ltMySQLState.Text = "<span style='color:red'>已停止</span>";
                    btnMySQL.Text = "启动服务";
                }
            }
            else
            {
                pnlMySQL.Visible = false;
                pnlMySQLNotExist.Visible = true;
            }
        }

        /// <summary>
        /// Unlike the MSSQL toggle, this first requires a stored MySQL connection configuration.
        /// Without one it redirects to the tips page with an encoded message that contains the one
        /// link Tips lets through unencoded.
        /// </summary>
        protected void btnMySQL_Click(object sender, EventArgs e)
        {
            string url = "Tips.aspx?tips=";
            string msg = string.Empty;
            //先判断mysql连接是否成功
            if(!InnerSvrCls.Instance.MySQLConfigureExist())
            {
                msg = "MySql链接不成功;请链接数据库;>> <a href='MysqlConfig.aspx'>链接</a>";
                // Response.Redirect with one argument ends the response, so the toggle below does
                // not run when the configuration is absent.
                Response.Redirect(url + Server.UrlEncode(msg));
            }
            if(InnerSvrCls.Instance.MySQLState())
            {
                InnerSvrCls.Instance.DatabaseStatus(DatabaseType.MySQL, false);

                //记录日志
                ILog _log = LogManager.GetLogger(typeof(DatabaseService));
                log4net.Config.XmlConfigurator.Configure();
                _log.Info(string.Format("[{0}] -- 启动Mysql服务", Session["UserName"].ToString()));
                _log.Logger.Repository.Shutdown();
                
            }
            else
            {
                InnerSvrCls.Instance.DatabaseStatus(DatabaseType.MySQL, true);

                //记录日志
                ILog _log = LogManager.GetLogger(typeof(DatabaseService));
                log4net.Config.XmlConfigurator.Configure();
                _log.Info(string.Format("[{0}] -- 关闭Mysql服务", Session["UserName"].ToString()));
                _log.Logger.Repository.Shutdown();
            }
            DisplayMySQL();
        }

        #endregion
    }
}
