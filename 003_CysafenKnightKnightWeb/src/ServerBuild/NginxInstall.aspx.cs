/*
 * Shows which parts of an Nginx-based stack are installed, switching each component between its
 * install and uninstall panel and filling version and path fields from the local service. PageInit
 * runs on every load, postbacks included, and asks about MySQL, the FTP server, Nginx, phpMyAdmin,
 * PHP and Zend in turn, one service call or more each. A missing Nginx forces every panel back to
 * install state and stops there. A missing PHP does the same for Zend alone.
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
    public partial class NginxInstall : System.Web.UI.Page
    {
        #region 页面事件
        protected void Page_Load(object sender, EventArgs e)
        {
            // Panels are recomputed from the service on every request, before any button handler
            // on a postback runs.
            PageInit();
        }

        #endregion

        public void PageInit()
        {
            // MySQL and FTP results set here can still be overridden below when Nginx is absent.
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

            // WebSvrType is written with its KnightServer prefix, since this file does not import
            // that namespace.
            if (InnerSvrCls.Instance.WebSvrExist(KnightServer.WebSvrType.Nginx))
            {
                pnlServerInstall.Visible = false;
                pnlServerUninstall.Visible = true;

                ltrServerVersion.Text = InnerSvrCls.Instance.WebSvrVer(KnightServer.WebSvrType.Nginx);
                ltrPort.Text = InnerSvrCls.Instance.WebSvrPort(KnightServer.WebSvrType.Nginx).ToString();
                // The uninstall-all button is usable only while Nginx is installed.
                btnAllUninstall.Enabled = true;
            }
            else
            {
                // No Nginx: all components, even MySQL or FTP found above, are shown as
                // installable, and the remaining checks are skipped by the return.
                pnlServerInstall.Visible = true;
                pnlServerUninstall.Visible = false;
                btnAllUninstall.Enabled = false;

                pnlPhpMyAdminInstall.Visible = true;
                pnlPhpMyAdminUninstall.Visible = false;

                pnlPHPInstall.Visible = true;
                pnlPHPUninstall.Visible = false;

                pnlMysqlInstall.Visible = true;
                pnlMysqlUninstall.Visible = false;

                pnlServUInstall.Visible = true;
                pnlServUUninstall.Visible = false;

                pnlZendInstall.Visible = true;
                pnlZendUninstall.Visible = false;

                return;
            }

            // phpMyAdmin's panels are decided before PHP's and are not reset if PHP is missing.
            if (InnerSvrCls.Instance.PhpMyAdminExist(KnightServer.WebSvrType.Nginx))
            {
                pnlPhpMyAdminInstall.Visible = false;
                pnlPhpMyAdminUninstall.Visible = true;

                ltrPhpMyAdminPath.Text = InnerSvrCls.Instance.PhpMyAdminPath(KnightServer.WebSvrType.Nginx);
                ltrPhpMyAdminVersion.Text = InnerSvrCls.Instance.PhpMyAdminVersion();
                
            }
            else
            {
                pnlPhpMyAdminInstall.Visible = true;
                pnlPhpMyAdminUninstall.Visible = false;
            }

            if (InnerSvrCls.Instance.PhpExist(KnightServer.WebSvrType.Nginx))
            {
                pnlPHPInstall.Visible = false;
                pnlPHPUninstall.Visible = true;
                ltrPhpPath.Text = InnerSvrCls.Instance.PhpRootPath(KnightServer.WebSvrType.Nginx);
                ltrPhpVersion.Text = InnerSvrCls.Instance.PhpVersion(KnightServer.WebSvrType.Nginx);
            }
            else
            {
                // Without PHP, Zend is forced to its install panel and not queried.
                pnlPHPInstall.Visible = true;
                pnlPHPUninstall.Visible = false;

                pnlZendInstall.Visible = true;
                pnlZendUninstall.Visible = false;

                return;
            }

            // Runs only once both Nginx and PHP are known to be installed.
            if (InnerSvrCls.Instance.ZendExist(KnightServer.WebSvrType.Nginx))
            {
                pnlZendInstall.Visible = false;
                pnlZendUninstall.Visible = true;
                ltrZendPath.Text = InnerSvrCls.Instance.ZendPath(KnightServer.WebSvrType.Nginx);
                ltrZendVersion.Text = InnerSvrCls.Instance.ZendVersion(KnightServer.WebSvrType.Nginx);
            }
            else
            {
                pnlZendInstall.Visible = true;
                pnlZendUninstall.Visible = false;
            }
        }
    }
}
