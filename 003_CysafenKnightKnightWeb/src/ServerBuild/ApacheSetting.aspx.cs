/*
 * Manages the Apache web server. When Apache is absent it shows an install panel; otherwise it
 * offers start, stop and restart buttons, a version list of the installed components, the default
 * documents and the port, with a form to change the last two. SetControl sets the button states
 * and decides which version lines are visible, and DisPlay then fills those lines, so SetControl
 * must run first. Both run on first load and again after every successful action.
 */
using System;
using Cysafen.Knight.KnightWeb.KnightServer;

namespace Cysafen.Knight.KnightWeb.ServerBuild
{
    public partial class ApacheSetting : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // When Apache is absent the method returns early, so neither SetControl nor DisPlay
            // runs and only the install panel shows.
            if (InnerSvrCls.Instance.WebSvrExist(WebSvrType.Apache))
            {
                pnlSetting.Visible = true;
                pnlInstall.Visible = false;
            }
            else
            {
                pnlSetting.Visible = false;
                pnlInstall.Visible = true;
                return;
            }

            // On postbacks the controls keep their values from view state; the click handlers
            // refresh them themselves after a successful change.
            if (!IsPostBack)
            {
                SetControl();
                DisPlay();
            }
        }

        /// <summary>
        /// 启动按钮样式控制
        /// </summary>
        private void SetControl()
        {
            // Start is enabled only while Apache is stopped, and Stop only while it runs.
            if (InnerSvrCls.Instance.WebSvrStatus(WebSvrType.Apache))
            {
                lbtnStart.Enabled = false;
                lbtnStop.Enabled = true;

            }
            else
            {
                lbtnStart.Enabled = true;
                lbtnStop.Enabled = false;
            }

            // Hides the result message. The component checks below only ever set Visible to true.
            Literal1.Visible = false;
            //谁存在显示谁
            if (InnerSvrCls.Instance.MySQLExist())
            {
                litMysql.Visible = true;
            }
            if (InnerSvrCls.Instance.PhpExist(WebSvrType.Apache))
            {
                litPHP.Visible = true;
                lbtnPHP.Visible = true;
            }
            if (InnerSvrCls.Instance.PhpMyAdminExist(WebSvrType.Apache))
            {
                litphpMyAdmin.Visible = true;
            }
        }

        /// <summary>
        /// 显示页面信息
        /// </summary>
        private void DisPlay()
        {
            //默认文档
            string defaultdoc = InnerSvrCls.Instance.DefDocument(WebSvrType.Apache);
            if (!string.IsNullOrEmpty(defaultdoc))
            {
                // The default documents arrive as one space-separated string, so "index.html
                // index.php" becomes two list entries. A null or empty string leaves the list
                // unchanged.
                string[] defaultdocs = defaultdoc.Split(' ');
                lbxDefDoc.Items.Clear();
                for (int i = 0; i < defaultdocs.Length; i++)
                {
                    lbxDefDoc.Items.Add(defaultdocs[i]);
                }
            }

            //端口
            txtPort.Text = InnerSvrCls.Instance.WebSvrPort(WebSvrType.Apache).ToString();

            //注意此方法调用必须在Start、Stop、Restart按钮的点击事件运行过之后，否则将获取不到Apache服务状态，注意顺序
            //版本号
            litApache.Text = "<li>Apache " + InnerSvrCls.Instance.WebSvrVer(WebSvrType.Apache) + "</li>";
            // Each version line is filled only while it is visible, so components that SetControl
            // left hidden cause no version query.
            if (litMysql.Visible)
            {
                litMysql.Text = "<li>Mysql " + InnerSvrCls.Instance.MySqlVer() + "</li>";
            }
            if (litPHP.Visible)
            {
                litPHP.Text = "<li>PHP " + InnerSvrCls.Instance.PhpVersion(WebSvrType.Apache) + "</li>";
            }
            if (litphpMyAdmin.Visible)
            {
                litphpMyAdmin.Text = "<li>phpMyAdmin" + InnerSvrCls.Instance.PhpMyAdminVersion() + "</li>";
            }
            if (litZend.Visible)
            {
                litZend.Text = "<li>Zend " + InnerSvrCls.Instance.ZendVer(WebSvrType.Apache) + "</li>";
            }
        }

        #region 启动 停止 重启 按钮事件

        protected void lbtnStart_Click(object sender, EventArgs e)
        {
            if (InnerSvrCls.Instance.WebSvrStart(WebSvrType.Apache))
            {
                SetControl();
                DisPlay();
            }
        }

        protected void lbtnStop_Click(object sender, EventArgs e)
        {
            if (InnerSvrCls.Instance.WebSvrStop(WebSvrType.Apache))
            {
                SetControl();
                DisPlay();
            }
        }

        protected void lbtnReStart_Click(object sender, EventArgs e)
        {
            if (InnerSvrCls.Instance.WebSvrRestart(WebSvrType.Apache))
            {
                SetControl();
                DisPlay();
            }
        }

        #endregion


        protected void btnSet_Click(object sender, EventArgs e)
        {
            //验证端口
            int port;
            // A non-numeric port stops here with the generic failure text.
            if (!int.TryParse(txtPort.Text, out port))
            {
                Literal1.Visible = true;
                Literal1.Text = "修改失败";
                return;
            }
            // The port is rejected when IsUsedPort reports it busy, before any setting is written.
            if (InnerSvrCls.Instance.IsUsedPort(port))
            {
                Literal1.Visible = true;
                Literal1.Text = "端口被占用，请切换端口。";
                return;
            }
            // hiddenDefDoc carries the edited document list from the page. Because of &&, the port
            // edit is attempted only if the document edit succeeded, so a failed port edit can
            // follow a document list that was already saved.
            if (InnerSvrCls.Instance.DefDocumentEdt(WebSvrType.Apache, hiddenDefDoc.Value) && InnerSvrCls.Instance.WebSvrPortEdt(WebSvrType.Apache, port))
            {
                SetControl();
                DisPlay();
                Literal1.Visible = true;
                Literal1.Text = "修改成功";
            }
            else
            {
                Literal1.Visible = true;
                Literal1.Text = "修改失败";
            }
        }

        protected void lbtnPHP_Click(object sender, EventArgs e)
        {
            // Opens the PHP settings page with type=Apache in the query string.
            Response.Redirect("PhpSetting.aspx?type=Apache");
        }
    }
}
