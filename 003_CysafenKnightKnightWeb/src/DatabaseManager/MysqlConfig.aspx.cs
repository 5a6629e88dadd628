/*
 * Lets the user enter MySQL connection settings and passes them to InnerSvrCls. Page load
 * redirects to Tips.aspx with an encoded message when MySQL is not installed or its service is not
 * running. The connect button checks all five fields and collects every problem into one
 * semicolon-separated message shown in red. Only after that does it call MySqlConfig. Success is
 * confirmed by listing the databases. The outcome is shown in lblMsg and logged with the session
 * user name.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Drawing;

namespace Cysafen.Knight.KnightWeb.DatabaseManager
{
    public partial class MysqlConfig : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both checks append to this base. Response.Redirect ends the request by default, so
            // at most one message is ever added to it.
            string errURL = "Tips.aspx?tips=";
            if (!InnerSvrCls.Instance.MySQLExist())
            {
                errURL += Server.UrlEncode("没有mysql服务;请安装mysql数据库后,重新操作");
                Response.Redirect(errURL);
            }
            if (!InnerSvrCls.Instance.MySQLState())
            {
                errURL += Server.UrlEncode("MySQL服务启动;请启动服务后,重新操作");
                Response.Redirect(errURL);
            }
        }

        protected void btnConnect_Click(object sender, EventArgs e)
        {
            string svrIP = txtServer.Text;
            string userName = txtUserName.Text;
            string userPwd = txtUsePwd.Text;
            string nickName = txtNick.Text;
            int port = 0;
            string msg = string.Empty;
            try
            {
                // Convert.ToInt32 throws on empty, non-numeric or out-of-range text, so port stays
                // 0 and an error is recorded.
                port = Convert.ToInt32(txtPort.Text);
            }
            catch 
            {
                msg += "端口输入不正确;";
            }
            if (string.IsNullOrEmpty(svrIP))
            {
                msg += "请填写服务器信息;";
            }
            if (string.IsNullOrEmpty(userName))
            {
                msg += "请填写用户名;";
            }
            if (string.IsNullOrEmpty(userPwd))
            {
                msg += "请填写密码;";
            }
            if (string.IsNullOrEmpty(nickName))
            {
                msg += "请填写链接名称;";
            }

            // Errors are collected, not reported one at a time; for example, an empty user name
            // and password give '请填写用户名;请填写密码;'.
            if (!string.IsNullOrEmpty(msg))
            {
                ShowMsg(msg,System.Drawing.Color.Red);
                return;
            }

            if (InnerSvrCls.Instance.MySqlConfig(svrIP, userName, userPwd, port, nickName))
            {
                try
                {
                    // The database list is fetched only to test that the saved link works; an
                    // exception here is reported as a configuration failure.
                    InnerSvrCls.Instance.Databases(KnightServer.DatabaseType.MySQL);
                    ShowMsg("MySql链接成功;可从主菜单中选择其它操作了;", System.Drawing.Color.Green);
                    log4net.ILog logger = log4net.LogManager.GetLogger(typeof(MysqlConfig));
                    log4net.Config.XmlConfigurator.Configure();
                    // Session["UserName"] is the value stored by the login handler; the password
                    // is not written to the log line.
                    logger.Info(string.Format("[{0}] -- 配置MySql连接参数 成功 userName:{1},port:{2},userNickL:{3}",
                        Session["UserName"].ToString(), userName, port, nickName));
                    logger.Logger.Repository.Shutdown();

                }
                catch
                {
                    ShowMsg("配置失败", System.Drawing.Color.Red);
                }
            }
            else
            {
                ShowMsg("链接失败", System.Drawing.Color.Red);
                log4net.ILog logger = log4net.LogManager.GetLogger(typeof(MysqlConfig));
                log4net.Config.XmlConfigurator.Configure();
                logger.Info(string.Format("[{0}] -- 配置MySql连接参数 失败", Session["UserName"].ToString()));
                logger.Logger.Repository.Shutdown();
            }
        }

        /// <summary>
        /// 显示添加过程是否成功消息
        /// </summary>
        /// <param name="msg">消息内容</param>
        /// <param name="color">消息颜色</param>
        public void ShowMsg(string msg, System.Drawing.Color color)
        {
            // The colour signals the outcome: red for validation errors and failures, green for
            // success.
            lblMsg.ForeColor = color;
            lblMsg.Text = msg;
        }




    }
}
