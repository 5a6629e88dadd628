/*
 * Management page for the Nginx web server. When Nginx is not installed, Page_Load shows the
 * install panel and stops; otherwise it shows the settings panel and, on the first request, runs
 * SetControl and then DisPlay. SetControl sets which buttons and component entries are available
 * from the server state. DisPlay fills the default documents, the port and the version lines,
 * writing versions only into literals that are visible. Start, stop, restart and a successful save
 * rerun the same pair so that the page shows the new state.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Cysafen.Knight.KnightWeb.KnightServer;

namespace Cysafen.Knight.KnightWeb.ServerBuild
{
    public class Nginx : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Panel pnlInstall;
        protected System.Web.UI.WebControls.Panel pnlSetting;
        protected System.Web.UI.WebControls.Literal litNginx;
        protected System.Web.UI.WebControls.Literal litMysql;
        protected System.Web.UI.WebControls.Literal litPHP;
        protected System.Web.UI.WebControls.Literal litphpMyAdmin;
        protected System.Web.UI.WebControls.Literal litZend;
        protected System.Web.UI.WebControls.LinkButton lbtnStart;
        protected System.Web.UI.WebControls.LinkButton lbtnStop;
        protected System.Web.UI.WebControls.LinkButton lbtnReStart;
        protected System.Web.UI.WebControls.LinkButton lbtnPHP;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hiddenDefDoc;
        protected System.Web.UI.WebControls.ListBox lbxDefDoc;
        protected System.Web.UI.WebControls.TextBox txtDoc;
        protected System.Web.UI.WebControls.TextBox txtPort;
        protected System.Web.UI.WebControls.Button btnSet;
        protected System.Web.UI.WebControls.Literal Literal1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Checked on every request, postbacks included, so the panels always follow the
            // current install state.
            if (InnerSvrCls.Instance.WebSvrExist(WebSvrType.Nginx))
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
            if (!IsPostBack)
            {
                SetControl();
                DisPlay();
            }
        }

        #region 页面显示

        /// <summary>
        /// 设置控件权限
        /// </summary>
        private void SetControl()
        {
            // Start and Stop are mutually exclusive: a running server enables only Stop, and a
            // stopped one enables only Start.
            if (InnerSvrCls.Instance.WebSvrStatus(KnightServer.WebSvrType.Nginx))
            {
                lbtnStart.Enabled = false;
                lbtnStop.Enabled = true;
            }
            else
            {
                lbtnStart.Enabled = true;
                lbtnStop.Enabled = false;

            }
            // Hides the result message; btnSet_Click sets it visible again after this call when a
            // save succeeds.
            Literal1.Visible = false;

            //组件
            if (InnerSvrCls.Instance.MySQLExist())
            {
                // Component literals are only switched on here, never off, so a literal keeps its
                // markup setting when its component is absent.
                litMysql.Visible = true;

            }
            if (InnerSvrCls.Instance.PhpExist(Cysafen.Knight.KnightWeb.KnightServer.WebSvrType.Nginx))
            {
                litPHP.Visible = true;
                lbtnPHP.Visible = true;
            }
            if (InnerSvrCls.Instance.PhpMyAdminExist(Cysafen.Knight.KnightWeb.KnightServer.WebSvrType.Nginx))
            {
                litphpMyAdmin.Visible = true;

            }
           
           
        }
        /// <summary>
        /// 页面显示
        /// </summary>
        private void DisPlay()
        {
           
            // The setting is a space-separated list; for example, "index.html index.php" gives two
            // list items. An empty setting leaves the list box unchanged.
            string defdoc = InnerSvrCls.Instance.DefDocument(Cysafen.Knight.KnightWeb.KnightServer.WebSvrType.Nginx);
            if (!string.IsNullOrEmpty(defdoc))
            {
                string[] defdoclist = defdoc.Split(' ');
                lbxDefDoc.Items.Clear();
                for (int i = 0; i < defdoclist.Length; i++)
                {
                    lbxDefDoc.Items.Add(defdoclist[i]);
                }
            }
            txtPort.Text = InnerSvrCls.Instance.WebSvrPort(Cysafen.Knight.KnightWeb.KnightServer.WebSvrType.Nginx).ToString();
            litNginx.Text = "<li>Nginx " + InnerSvrCls.Instance.WebSvrVer(Cysafen.Knight.KnightWeb.KnightServer.WebSvrType.Nginx) + "</li>";
            if (litMysql.Visible)
            {
                litMysql.Text = "<li>Mysql" + InnerSvrCls.Instance.MySqlVer() + "</li>";
            }
            if (litPHP.Visible)
            {
                litPHP.Text = "<li>PHP " + InnerSvrCls.Instance.PhpVersion(Cysafen.Knight.KnightWeb.KnightServer.WebSvrType.Nginx) + "</li>";
            }
            if (litphpMyAdmin.Visible)
            {
                litphpMyAdmin.Text = "<li>phpMyAdmin" + InnerSvrCls.Instance.PhpMyAdminVersion() + "</li>";
            }
            
            // SetControl never makes litZend visible, so its text is written only if the markup
            // leaves it visible.
            if (litZend.Visible)
            {
                litZend.Text = "<li>Zend " + InnerSvrCls.Instance.ZendVer(Cysafen.Knight.KnightWeb.KnightServer.WebSvrType.Nginx) + "</li>";
            }
            
        }

        #endregion

        protected void lbtnStart_Click(object sender, EventArgs e)
        {
            // The page is refreshed only when the call reports success; on failure nothing on the
            // page changes. Stop and restart follow the same rule.
            if (InnerSvrCls.Instance.WebSvrStart(KnightServer.WebSvrType.Nginx))
            {
                SetControl();
                DisPlay();
            }
        }

        protected void lbtnStop_Click(object sender, EventArgs e)
        {
            if (InnerSvrCls.Instance.WebSvrStop(KnightServer.WebSvrType.Nginx))
            {
                SetControl();
                DisPlay();
            }
        }

        protected void lbtnReStart_Click(object sender, EventArgs e)
        {
            if (InnerSvrCls.Instance.WebSvrRestart(KnightServer.WebSvrType.Nginx))
            {
                SetControl();
                DisPlay();
            }
        }

        /// <summary>
        /// The port must parse as an integer and then must not be in use before anything is
        /// written. The default documents come from the hidden field hiddenDefDoc, not from
        /// lbxDefDoc. Because &amp;&amp; short-circuits, the port is written only when the document
        /// edit succeeds.
        /// </summary>
        protected void btnSet_Click(object sender, EventArgs e)
        {
            //验证端口
            int port;
            if (!int.TryParse(txtPort.Text, out port))
            {
                Literal1.Visible = true;
                Literal1.Text = "修改失败";
                return;
            }
            //检查端口是否被占用
            if (InnerSvrCls.Instance.IsUsedPort(port))
            {
                Literal1.Visible = true;
                Literal1.Text = "端口被占用，请切换端口。";
                return;
            }
            if (InnerSvrCls.Instance.DefDocumentEdt(KnightServer.WebSvrType.Nginx, hiddenDefDoc.Value) &&
                InnerSvrCls.Instance.WebSvrPortEdt(KnightServer.WebSvrType.Nginx, port))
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
            // Opens the PHP settings page with type=Nginx in the query string.
            Response.Redirect("PhpSetting.aspx?type=Nginx");
        }

    }
}
