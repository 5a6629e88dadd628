/*
 * Shows IIS and the components installed with it, giving the version and path of each installed
 * one and offering installation for the rest. PageInit runs on every request and checks MySQL and
 * the FTP server first, then IIS. Without IIS it forces every dependent panel to its install state
 * and stops; without PHP it does the same for Zend. The later checks therefore run only when what
 * they depend on is present.
 */
using System;
using Cysafen.Knight.KnightWeb.KnightServer;

namespace Cysafen.Knight.KnightWeb.ServerBuild
{
    public partial class IisInstall : System.Web.UI.Page
    {


        protected void Page_Load(object sender, EventArgs e)
        {
            PageInit();
        }

        public void PageInit()
        {
            //MySql
            if (InnerSvrCls.Instance.MySQLExist())
            {
                // The MySQL and FTP panels toggle in pairs, so exactly one of install and
                // uninstall is visible for each.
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

            //ServUFTP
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

            //IiSService
            if (InnerSvrCls.Instance.WebSvrExist(WebSvrType.IIS))
            {
                pnlServerInstall.Visible = false;
                pnlServerUninstall.Visible = true;
                ltrServerVersion.Text = InnerSvrCls.Instance.WebSvrVer(WebSvrType.IIS);
                ltrPort.Text = InnerSvrCls.Instance.WebSvrPort(WebSvrType.IIS).ToString();
                // Uninstalling everything is offered only when IIS is installed.
                btnAllUninstall.Enabled = true;
            }
            else
            {
                pnlServerInstall.Visible = true;
                pnlServerUninstall.Visible = false;
                btnAllUninstall.Enabled = false;

                //影响环境
                pnlPhpMyAdminInstall.Visible = true;
                pnlPhpMyAdminUninstall.Visible = false;

                pnlPHPInstall.Visible = true;
                pnlPHPUninstall.Visible = false;
                
                // Overrides the MySQL and FTP panels set above, so without IIS they show as not
                // installed even when those services exist.
                pnlMysqlInstall.Visible = true;
                pnlMysqlUninstall.Visible = false;

                pnlServUInstall.Visible = true;
                pnlServUUninstall.Visible = false;

                pnlZendInstall.Visible = true;
                pnlZendUninstall.Visible = false;
                // Returning skips the phpMyAdmin, PHP and Zend checks, all of which are made
                // against IIS.
                return;//继续往下控制会显示错;

                
            }

            //PhpMyAdmin
            if (InnerSvrCls.Instance.PhpMyAdminExist(WebSvrType.IIS))
            {
                // phpMyAdmin is checked before PHP, so its panel reflects its own presence even
                // when PHP turns out to be absent below.
                pnlPhpMyAdminInstall.Visible = false;
                pnlPhpMyAdminUninstall.Visible = true;
                ltrPhpMyAdminPath.Text = InnerSvrCls.Instance.PhpMyAdminPath(WebSvrType.IIS);
                ltrPhpMyAdminVersion.Text = InnerSvrCls.Instance.PhpMyAdminVersion();
            }
            else
            {
                pnlPhpMyAdminInstall.Visible = true;
                pnlPhpMyAdminUninstall.Visible = false;
            }

            //PHP
            if (InnerSvrCls.Instance.PhpExist(WebSvrType.IIS))
            {
                pnlPHPInstall.Visible = false;
                pnlPHPUninstall.Visible = true;
                ltrPhpPath.Text = InnerSvrCls.Instance.PhpRootPath(WebSvrType.IIS);
                ltrPhpVersion.Text = InnerSvrCls.Instance.PhpVersion(WebSvrType.IIS);
            }
            else
            {
                pnlPHPInstall.Visible = true;
                pnlPHPUninstall.Visible = false;

                // Without PHP the Zend panel is forced to its install state, and the method
                // returns before ZendExist is called.
                pnlZendInstall.Visible = true;
                pnlZendUninstall.Visible = false;
                return;
            }


            //Zend
            if (InnerSvrCls.Instance.ZendExist(WebSvrType.IIS))
            {
                // Reached only when both IIS and PHP exist; the path and version come from the
                // IIS-bound Zend queries.
                pnlZendInstall.Visible = false;
                pnlZendUninstall.Visible = true;
                ltrZendPath.Text = InnerSvrCls.Instance.ZendPath(WebSvrType.IIS);
                ltrZendVersion.Text = InnerSvrCls.Instance.ZendVersion(WebSvrType.IIS);
            }
            else
            {
                pnlZendInstall.Visible = true;
                pnlZendUninstall.Visible = false;
            }

        }

    }
}
