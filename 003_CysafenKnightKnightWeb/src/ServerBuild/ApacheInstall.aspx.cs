/*
 * Shows which parts of an Apache-based stack are installed by toggling paired install and
 * uninstall panels and filling version and path fields from the local service. PageInit runs on
 * every load and queries MySQL, the FTP server, Apache, phpMyAdmin, PHP and Zend in that order,
 * each through a service call. The order matters: without Apache every component is shown as
 * installable, overriding earlier answers. Without PHP, Zend is shown as installable too.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Cysafen.Knight.KnightWeb.KnightServer;
namespace Cysafen.Knight.KnightWeb.ServerBuild
{
    public partial class ApacheInstall : System.Web.UI.Page
    {
        #region 页面事件
        protected void Page_Load(object sender, EventArgs e)
        {
            // Running on postbacks too rebuilds the panels from the service's answers on each
            // request, before any button handler runs.
            PageInit();
        }

        #endregion
        public void PageInit()
        {
            // MySQL and FTP are checked first, but the no-Apache branch below can override what is
            // set here.
            if (InnerSvrCls.Instance.MySQLExist())
            {
                pnlMysqlInstall.Visible = false;
                pnlMysqlUninstall.Visible = true;
                ltrMysqlVersion.Text = InnerSvrCls.Instance.MySqlVerion();
                ltrMysqlPath.Text = InnerSvrCls.Instance.MySqlPath();
            }
            else
            {
                pnlMysqlInstall.Visible = true;
                pnlMysqlUninstall.Visible = false;
            }

            if (InnerSvrCls.Instance.FtpExist())
            {
                pnlServUInstall.Visible = false;
                pnlServUUninstall.Visible = true;
                ltrServUVersion.Text = InnerSvrCls.Instance.FtpVersion();
                ltrServUPath.Text = InnerSvrCls.Instance.FtpPath();
            }
            else
            {
                pnlServUInstall.Visible = true;
                pnlServUUninstall.Visible = false;
            }

            if (InnerSvrCls.Instance.WebSvrExist(WebSvrType.Apache))
            {
                pnlServerInstall.Visible = false;
                pnlServerUninstall.Visible = true;

                ltrServerVersion.Text = InnerSvrCls.Instance.WebSvrVer(WebSvrType.Apache);
                ltrPort.Text = InnerSvrCls.Instance.WebSvrPort(WebSvrType.Apache).ToString();
                // Uninstall-all is enabled only when Apache itself is present.
                btnAllUninstall.Enabled = true;
            }
            else
            {
                // With no Apache, every panel is forced to its install state, including MySQL and
                // FTP already found installed above, and the later checks are skipped.
                pnlServerInstall.Visible = true;
                pnlServerUninstall.Visible = false;
                btnAllUninstall.Enabled = false;

                pnlPhpMyAdminInstall.Visible = true;
                pnlPhpMyAdminUninstall.Visible = false;

                pnlPHPInstall.Visible = true;
                pnlPHPUninstall.Visible = false;

                pnlServUInstall.Visible = true;
                pnlServUUninstall.Visible = false;

                pnlMysqlInstall.Visible = true;
                pnlMysqlUninstall.Visible = false;

                pnlZendInstall.Visible = true;
                pnlZendUninstall.Visible = false;

                return;
            }

            // phpMyAdmin is checked apart from PHP; its result stands even if PHP turns out to be
            // missing below.
            if (InnerSvrCls.Instance.PhpMyAdminExist(WebSvrType.Apache))
            {
                pnlPhpMyAdminInstall.Visible = false;
                pnlPhpMyAdminUninstall.Visible = true;

                ltrPhpMyAdminPath.Text = InnerSvrCls.Instance.PhpMyAdminPath(WebSvrType.Apache);
                ltrPhpMyAdminVersion.Text = InnerSvrCls.Instance.PhpMyAdminVersion();

            }
            else
            {
                pnlPhpMyAdminInstall.Visible = true;
                pnlPhpMyAdminUninstall.Visible = false;
            }

            if (InnerSvrCls.Instance.PhpExist(WebSvrType.Apache))
            {
                pnlPHPInstall.Visible = false;
                pnlPHPUninstall.Visible = true;
                ltrPhpPath.Text = InnerSvrCls.Instance.PhpRootPath(WebSvrType.Apache);
                ltrPhpVersion.Text = InnerSvrCls.Instance.PhpVersion(WebSvrType.Apache);
            }
            else
            {
                // Without PHP, Zend is shown as installable and its own check is skipped.
                pnlPHPInstall.Visible = true;
                pnlPHPUninstall.Visible = false;

                pnlZendInstall.Visible = true;
                pnlZendUninstall.Visible = false;

                return;
            }

            // Reached only when both Apache and PHP are present.
            if (InnerSvrCls.Instance.ZendExist(WebSvrType.Apache))
            {
                pnlZendInstall.Visible = false;
                pnlZendUninstall.Visible = true;
                ltrZendPath.Text = InnerSvrCls.Instance.ZendPath(WebSvrType.Apache);
                ltrZendVersion.Text = InnerSvrCls.Instance.ZendVersion(WebSvrType.Apache);
            }
            else
            {
                pnlZendInstall.Visible = true;
                pnlZendUninstall.Visible = false;
            }

        }

    }
}
