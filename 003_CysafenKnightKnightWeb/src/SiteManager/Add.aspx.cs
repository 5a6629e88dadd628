/*
 * Handles a form that creates a website on IIS, Apache or Nginx and, on request, an FTP account
 * and a database for it, all through InnerSvrCls.Instance. Each page load decides which server
 * choices, FTP options and database types to offer, based on what the server reports as installed.
 * When Add is clicked, the site is created first; FTP and database creation then run on their own,
 * whether or not the site succeeded. Each outcome is appended to an HTML message that is
 * URL-encoded and passed to AddSiteResult.aspx. Exceptions from FTP or database creation are
 * caught and reported in that message, while exceptions from site creation are not.
 */
using System;
using System.Drawing;
using System.IO;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Cysafen.Knight.KnightWeb.KnightServer;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Web.Services.Protocols;

namespace Cysafen.Knight.KnightWeb.SiteManager
{
    public class Add : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Panel pnlNav;
        /// <summary>
        /// Hidden1 carries the domain that AddSite uses; hChkFtp and hChkDb hold "true" when FTP or
        /// database creation is requested.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden Hidden1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hChkFtp;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hChkDb;
        protected System.Web.UI.WebControls.RadioButton rbtnIIS;
        protected System.Web.UI.WebControls.RadioButton rbtnApa;
        protected System.Web.UI.WebControls.RadioButton rbtnNgi;
        protected System.Web.UI.WebControls.TextBox txtSiteName;
        protected System.Web.UI.WebControls.TextBox txtPath;
        protected System.Web.UI.WebControls.ListBox ListBox1;
        protected System.Web.UI.WebControls.TextBox txtDomain;
        protected System.Web.UI.WebControls.TextBox txtSitePort;
        protected System.Web.UI.WebControls.Label labFtp;
        protected System.Web.UI.WebControls.Panel ftpPanel;
        protected System.Web.UI.WebControls.CheckBox chkFtp;
        protected System.Web.UI.WebControls.TextBox txtFtpUserName;
        protected System.Web.UI.WebControls.TextBox txtFtpPassword;
        protected System.Web.UI.WebControls.TextBox txtFtpSize;
        protected System.Web.UI.WebControls.Label labDbMsg;
        protected System.Web.UI.WebControls.Panel dbPanel;
        protected System.Web.UI.WebControls.CheckBox chkDb;
        protected System.Web.UI.HtmlControls.HtmlGenericControl fieldset1;
        protected System.Web.UI.WebControls.DropDownList drpDBType;
        protected System.Web.UI.WebControls.TextBox txtDbName;
        protected System.Web.UI.WebControls.Label lblDBname;
        protected System.Web.UI.WebControls.TextBox txtDbSize;
        protected System.Web.UI.WebControls.TextBox txtDbPath;
        protected System.Web.UI.WebControls.Label lblDBpath;
        protected System.Web.UI.WebControls.TextBox txtUser;
        protected System.Web.UI.WebControls.TextBox txtPwd;
        protected System.Web.UI.WebControls.Button btnAdd;
        protected System.Web.UI.WebControls.Button btnCancel;
        protected System.Web.UI.WebControls.Literal liAddtip;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Hides the navigation panel when the referring page's path contains "index", for
            // example /index.aspx; with no referrer the panel is shown.
            if (Request.UrlReferrer != null && Request.UrlReferrer.AbsolutePath.Contains("index"))
            {
                pnlNav.Visible = false;
            }
            else
            {
                pnlNav.Visible = true;
            }

            // Runs on every request, postbacks included, so availability is checked again before
            // any click handler runs.
            SetRadionbtn();
        }

        protected void btnAdd_Click(object sender, EventArgs e)
        {
            string msg = "";
            if(AddSite())
            {
                msg += "站点添加成功 <br />";
            }
            else
            {
                msg += "站点添加失败 <br />";
            }

            // ftp
            if ("true".Equals(hChkFtp.Value))
            {
                // A non-numeric FTP size makes int.Parse throw inside AddFtp, and that exception
                // lands in this catch.
                try
                {
                    if (AddFtp())
                    {
                        msg += "FTP添加成功 <br />";
                    }
                    else
                    {
                        msg += "FTP添加失败 <br />";
                    }
                }
                catch
                {
                    msg += "创建FTP出现异常，请确定已经安装Serv-U软件，没有安装请在小骑士的环境配置模块进行安装 <br />";
                }
            }

            // 数据库
            if ("true".Equals(hChkDb.Value))
            {
                try
                {
                    if (AddDb())
                    {
                        msg += "数据库添加成功 <br />";
                    }
                    else
                    {
                        msg += "数据库添加失败 <br />";
                    }
                }
                catch
                {
                    msg += "创建数据库出现异常，请确定数据库已经安装或者配置信息是否正确，不正确请到数据库实例管理进行配置 <br />";
                }
            }

            // The message contains <br /> tags, so it is URL-encoded before going into the query
            // string.
            Response.Redirect("AddSiteResult.aspx?msg=" + Server.UrlEncode(msg));
        }

        private void SetRadionbtn()
        {
            // Slots 0, 1 and 2 stand for IIS, Apache and Nginx; a radio button is visible only if
            // its server exists.
            bool[] WebSvrExist = new bool[3];
            if (InnerSvrCls.Instance.WebSvrExist(WebSvrType.IIS))
            {
                WebSvrExist[0] = true;
            }
            if (InnerSvrCls.Instance.WebSvrExist(WebSvrType.Apache))
            {
                WebSvrExist[1] = true;
            }
            if (InnerSvrCls.Instance.WebSvrExist(WebSvrType.Nginx))
            {
                WebSvrExist[2] = true;
            }

            rbtnIIS.Visible = WebSvrExist[0];
            rbtnApa.Visible = WebSvrExist[1];
            rbtnNgi.Visible = WebSvrExist[2];

            if (InnerSvrCls.Instance.FtpExist())
            {
                labFtp.Text = "";
                ftpPanel.Enabled = true;
                chkFtp.Checked = true;
            }
            else
            {
                labFtp.Text = "小骑士没有检测到FTP软件，无法创建FTP";
                ftpPanel.Enabled = false;
                chkFtp.Checked = false;
            }

            // Database types are added only on the first load. On postbacks the DropDownList keeps
            // them from view state, so adding them again would duplicate entries.
            if (!IsPostBack && InnerSvrCls.Instance.MySQLExist())
            {
                drpDBType.Items.Add("MySql");
            }
            if (!IsPostBack && InnerSvrCls.Instance.MsSQLExist())
            {
                drpDBType.Items.Add("MSSql");
            }

            // On postbacks this count still reflects the types found on the first load, because
            // the items come back from view state.
            if (drpDBType.Items.Count > 0)
            {
                labDbMsg.Text = "";
                chkDb.Checked = true;
                dbPanel.Enabled = true;
            }
            else
            {
                labDbMsg.Text = "小骑士没有检测到数据库，无法创建数据库";
                chkDb.Checked = false;
                dbPanel.Enabled = false;
            }
        }

        /// <summary>
        /// Later checks win if more than one button is checked; if none is checked, IIS is
        /// returned.
        /// </summary>
        private WebSvrType GetSvrType()
        {
            WebSvrType svrType = WebSvrType.IIS;

            if (rbtnIIS.Checked)
            {
                svrType = WebSvrType.IIS;
            }
            if (rbtnApa.Checked)
            {
                svrType = WebSvrType.Apache;
            }
            if (rbtnNgi.Checked)
            {
                svrType = WebSvrType.Nginx;
            }

            return svrType;
        }

        /// <summary>
        /// 新建站点
        /// </summary>
        private bool AddSite()
        {
            bool bResult = true;
            WebSiteInfo _siteInfo = new WebSiteInfo();
            WebSvrType _type = WebSvrType.IIS;

            _siteInfo.Name = txtSiteName.Text.Trim();
            // The domain comes from the Hidden1 field, not from txtDomain.
            _siteInfo.Domain = Hidden1.Value.Trim();
            _siteInfo.SiteDir = txtPath.Text.Trim();
            // The default documents are passed as one space-separated string.
            _siteInfo.DefDoc = "index.php index.html index.aspx index.htm";
            int port;
            // A port that is not an integer fails the site before anything is sent to the server.
            // The range is not checked here, so 0 or 70000 pass through.
            if (!Int32.TryParse(txtSitePort.Text, out port))
            {
                return false;
            }
            _siteInfo.Port = port;
            _siteInfo.SiteStatus = true;


            if (rbtnIIS.Checked)
            {
                _type = WebSvrType.IIS;
            }
            if (rbtnApa.Checked)
            {
                _type = WebSvrType.Apache;
            }
            if (rbtnNgi.Checked)
            {
                _type = WebSvrType.Nginx;
            }

            bResult = InnerSvrCls.Instance.SiteCrt2(_type, _siteInfo);

            return bResult;
        }

        /// <summary>
        /// 新建FTP
        /// </summary>
        public bool AddFtp()
        {
            bool ftpResult = false;

            // The FTP account's directory is the site path from txtPath. The size must parse as an
            // int, or int.Parse throws to btnAdd_Click.
            ftpResult = InnerSvrCls.Instance.AddFTPUser(txtFtpUserName.Text, txtFtpPassword.Text, int.Parse(txtFtpSize.Text), txtPath.Text);

            return ftpResult;
        }

        /// <summary>
        /// 新建数据库
        /// </summary>
        public bool AddDb()
        {
            bool result = false;
            bool _dbUserCreated = false;
            bool _dbCreated = false;

            // MssqlServer
            if ("MSSql".Equals(drpDBType.SelectedItem.Text))
            {
                // If the directory cannot be created, only lblDBpath is flagged; execution
                // continues to the existence check and creation.
                if (!Directory.Exists(txtDbPath.Text.Trim()))
                {
                    try
                    {
                        Directory.CreateDirectory(txtDbPath.Text.Trim());
                    }
                    catch
                    {
                        lblDBpath.ForeColor = Color.Red;
                        lblDBpath.Text = "输入的数据库路径无效。";
                        lblDBpath.Visible = true;
                    }
                }
                // An existing database name skips both database and user creation and leaves
                // result false.
                if (InnerSvrCls.Instance.DataBaseExists(DatabaseType.MsSQL, txtDbName.Text))
                {
                    lblDBname.ForeColor = Color.Red;
                    lblDBname.Visible = true;
                    lblDBname.Text = "您要创建的数据库名已存在，请重新输入。";
                }
                else
                {
                    // 创建数据库
                    _dbCreated = InnerSvrCls.Instance.DataBaseCrt(DatabaseType.MsSQL, txtDbName.Text, int.Parse(txtDbSize.Text), txtDbPath.Text, 3);
                    // 创建数据库用户
                    _dbUserCreated = InnerSvrCls.Instance.DataBaseUserCrt(DatabaseType.MsSQL, txtUser.Text, txtPwd.Text, txtDbName.Text);

                    // The user is created even when database creation failed; result is true only
                    // when both calls succeed.
                    if (_dbUserCreated)
                    {
                        if (_dbCreated)
                        {
                            result = true;
                        }
                    }
                }
            }
            // MySql
            else if ("MySql".Equals(drpDBType.SelectedItem.Text))
            {
                // The MySQL branch repeats the MSSql steps with DatabaseType.MySQL; a selection
                // that matches neither name returns false.
                if (!Directory.Exists(txtDbPath.Text.Trim()))
                {
                    try
                    {
                        Directory.CreateDirectory(txtDbPath.Text.Trim());
                    }
                    catch
                    {
                        lblDBpath.ForeColor = Color.Red;
                        lblDBpath.Text = "输入的数据库路径无效。";
                        lblDBpath.Visible = true;
                    }
                }
                if (InnerSvrCls.Instance.DataBaseExists(DatabaseType.MySQL, txtDbName.Text))
                {
                    lblDBname.ForeColor = Color.Red;
                    lblDBname.Visible = true;
                    lblDBname.Text = "您要创建的数据库名已存在，请重新输入。";
                }
                else
                {
                    // 创建数据库
                    _dbCreated = InnerSvrCls.Instance.DataBaseCrt(DatabaseType.MySQL, txtDbName.Text, int.Parse(txtDbSize.Text), txtDbPath.Text, 3);
                    // 创建数据库用户
                    _dbUserCreated = InnerSvrCls.Instance.DataBaseUserCrt(DatabaseType.MySQL, txtUser.Text, txtPwd.Text, txtDbName.Text);

                    if (_dbUserCreated)
                    {
                        if (_dbCreated)
                        {
                            result = true;
                        }
                    }
                }
            }
            return result;
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            // Returns to the site list without creating anything.
            Response.Redirect("SiteList.aspx");
        }
    }
}
