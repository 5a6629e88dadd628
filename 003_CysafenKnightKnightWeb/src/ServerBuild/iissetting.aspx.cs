/*
 * Shows and controls the IIS web server through InnerSvrCls. When IIS is absent, page load shows
 * the install panel and stops. Otherwise it shows the settings panel and, on first load, runs two
 * methods. SetControl sets the start and stop buttons and the optional component entries. DisPlay
 * fills the default documents, .NET versions and version lines. Each action handler (save default
 * documents, start, stop, restart) calls the service and, on success, reruns both methods so the
 * page shows the new state. PHP settings open on a separate page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Cysafen.Knight.KnightWeb.ServerBuild
{
    public partial class IisSetting : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (InnerSvrCls.Instance.WebSvrExist(KnightServer.WebSvrType.IIS))
            {
                pnlSetting.Visible = true;
                pnlInstall.Visible = false;
            }
            else
            {
                pnlSetting.Visible = false;
                pnlInstall.Visible = true;
                // Returning here skips filling the controls, so nothing else is queried when IIS
                // is missing.
                return;
            }
            // Skipped on postbacks so that posted values are not overwritten before the click
            // handlers run; those handlers refresh the controls themselves after a change.
            if (!IsPostBack)
            {
                SetControl();
                DisPlay();
            }
        }

        /// <summary>
        /// 设置控件值状态
        /// </summary>
        private void SetControl()
        {
            if (InnerSvrCls.Instance.WebSvrStatus(KnightServer.WebSvrType.IIS))
            {
                // Start and stop are enabled opposite to each other according to the reported
                // running state; restart is not changed here.
                lbtnStart.Enabled = false;
                lbtnStop.Enabled = true;
            }
            else
            {
                lbtnStart.Enabled = true;
                lbtnStop.Enabled = false;
            }
            Literal1.Visible = false;
            // These literals are only switched on here, and DisPlay reads their Visible flags to
            // decide which version lines to query.
            if (InnerSvrCls.Instance.MySQLExist())
            {
                litMysql.Visible = true;
            }
            if (InnerSvrCls.Instance.PhpExist(KnightServer.WebSvrType.IIS))
            {
                litPHP.Visible = true;
                lbtnPHP.Visible = true;
            }
            if (InnerSvrCls.Instance.PhpMyAdminExist(KnightServer.WebSvrType.IIS))
            {
                litphpMyAdmin.Visible = true;
            }
        }

        private void DisPlay()
        {
            string defDoc = InnerSvrCls.Instance.DefDocument(KnightServer.WebSvrType.IIS);
            if (!string.IsNullOrEmpty(defDoc))
            {
                // The service returns the default documents as one space-separated string; for
                // example, 'index.htm default.aspx' becomes two list entries.
                string[] defDocs = defDoc.Split(' ');
                lbxDefDoc.Items.Clear();
                for (int i = 0; i < defDocs.Length; i++)
                {
                    lbxDefDoc.Items.Add(defDocs[i]);
                }
            }
            // The drop-down is cleared first, so refreshes after an action do not append duplicate
            // versions.
            string[] dotNetVersions = InnerSvrCls.Instance.DotNetVer();
            droASP.Items.Clear();
            for (int i = 0; i < dotNetVersions.Length; i++)
            {
                droASP.Items.Add(dotNetVersions[i]);
            }
            litIIS.Text = "<li>IIS " + InnerSvrCls.Instance.WebSvrVer(KnightServer.WebSvrType.IIS) + "</li>";
            if (litMysql.Visible)
            {
                litMysql.Text = "<li>Mysql " + InnerSvrCls.Instance.MySqlVer()  + "</li>";
            }
            if (litPHP.Visible)
            {
                litPHP.Text = "<li>PHP " + InnerSvrCls.Instance.PhpVersion(KnightServer.WebSvrType.IIS) + "</li>";
            }
            if (litphpMyAdmin.Visible)
            {
                litphpMyAdmin.Text = "<li>phpMyAdmin " + InnerSvrCls.Instance.PhpMyAdminVersion() + "</li>";
            }
        }

        protected void btnSet_Click(object sender, EventArgs e)
        {
            // hiddenDefDoc carries the edited document list posted back from the page; DisPlay
            // reloads the list from IIS after a successful save.
            if (InnerSvrCls.Instance.DefDocumentEdt(KnightServer.WebSvrType.IIS, hiddenDefDoc.Value))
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

        protected void lbtnStart_Click(object sender, EventArgs e)
        {
            // When the call fails nothing is shown and the controls keep their previous state.
            if (InnerSvrCls.Instance.WebSvrStart(KnightServer.WebSvrType.IIS))
            {
                SetControl();
                DisPlay();
            }
        }

        protected void lbtnStop_Click(object sender, EventArgs e)
        {
            if (InnerSvrCls.Instance.WebSvrStop(KnightServer.WebSvrType.IIS))
            {
                SetControl();
                DisPlay();
            }
        }

        protected void lbtnReStart_Click(object sender, EventArgs e)
        {
            if (InnerSvrCls.Instance.WebSvrRestart(KnightServer.WebSvrType.IIS))
            {
                SetControl();
                DisPlay();
            }
        }

        protected void lbtnPHP_Click(object sender, EventArgs e)
        {
            Response.Redirect("PhpSetting.aspx?type=IIS");
        }
    }
}
