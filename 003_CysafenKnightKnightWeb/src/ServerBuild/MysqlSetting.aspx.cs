/*
 * Code-behind for a MySQL settings page. When the service reports MySQL missing, only the install
 * panel is shown. Otherwise the settings panel shows version, install path and listen port, with
 * start and stop links enabled by the service state. The OK button applies a new port, a new
 * password or both, depending on the two checkboxes, and each action then refreshes the links and
 * displayed values from the service.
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
    public partial class MysqlSetting : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            if (InnerSvrCls.Instance.MySQLExist())
            {
                this.pnlInstall.Visible = false;
                this.pnlSetting.Visible = true;
            }
            else
            {
                this.pnlInstall.Visible = true;
                this.pnlSetting.Visible = false;
                // Returning here skips reading version, path and port, which appear only in the
                // settings panel.
                return;
            }

            if (!IsPostBack)
            {
                SetControl();
                DisPlay();
            }
        }


        private void DisPlay()
        {
            if (InnerSvrCls.Instance.MySQLExist())
            {
                this.litVer.Text = InnerSvrCls.Instance.MySqlVer();
                this.litPath.Text = InnerSvrCls.Instance.MySqlPath();
                this.txtPort.Text = InnerSvrCls.Instance.MySqlListenPort().ToString();
            }
        }

        /// <summary>
        /// Exactly one of the two links is enabled: Start when the service reports MySQL stopped,
        /// Stop when it reports it running.
        /// </summary>
        private void SetControl()
        {
            //根据MySQL的服务状态设置启动按钮和停止按钮的状态
            if (InnerSvrCls.Instance.MySQLState())
            {
                this.lbtnStart.Enabled = false;
                this.lbtnStop.Enabled = true;
            }
            else
            {
                this.lbtnStart.Enabled = true;
                this.lbtnStop.Enabled = false;
            }
        }


        /// <summary>
        /// 更改端口
        /// </summary>
        /// <returns></returns>
        private bool ResetPort()
        {
            //更改端口
            int port;
            // The && short-circuits, so text that isn't an integer, such as 'abc', returns false
            // without calling the service.
            if (Int32.TryParse(this.txtPort.Text.Trim(), out port) && InnerSvrCls.Instance.MySqlListenPortSetting(port))
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// 更改密码
        /// </summary>
        /// <returns></returns>
        private bool ResetPwd()
        {
            //更改密码
            if (InnerSvrCls.Instance.MySQLPwdReSet(this.txtPwd1.Text.Trim()))
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        protected void btnOK_Click(object sender, EventArgs e)
        {
            // The four checkbox combinations are tested in turn and exactly one branch matches.
            if (!this.cbxPwd.Checked && !this.cbxPort.Checked)
            {
                this.litTip.Visible = true;
                this.litTip.Text = "没有更改相关信息";
                return;
            }

            if (this.cbxPwd.Checked && !this.cbxPort.Checked)
            {
                if (ResetPwd())
                {
                    this.litTip.Visible = true;
                    this.litTip.Text = "修改成功";
                }
                else
                {
                    this.litTip.Visible = true;
                    this.litTip.Text = "修改失败";
                }
            }
            if (!this.cbxPwd.Checked && this.cbxPort.Checked)
            {
                if (ResetPort())
                {
                    this.litTip.Visible = true;
                    this.litTip.Text = "修改成功";
                }
                else
                {
                    this.litTip.Visible = true;
                    this.litTip.Text = "修改失败";
                }
            }
            if (this.cbxPwd.Checked && this.cbxPort.Checked)
            {
                // The port is changed first. If it fails, the password step isn't attempted; if
                // the port succeeds but the password fails, the new port stays applied while the
                // page reports failure.
                if (ResetPort() && ResetPwd())
                {
                    this.litTip.Visible = true;
                    this.litTip.Text = "修改成功";
                 
                }
                else
                {
                    this.litTip.Visible = true;
                    this.litTip.Text = "修改失败";
                }

            }

            //修改按钮状态
            SetControl();
            // DisPlay rewrites the port box from the service, so after a rejected entry it shows
            // the port actually in effect.
            DisPlay();
        }

        protected void lbtnStart_Click(object sender, EventArgs e)
        {
            // true starts and false stops the service; the controls are refreshed only when the
            // call reports success.
            if (InnerSvrCls.Instance.DatabaseStatus(DatabaseType.MySQL, true))
            {
                SetControl();
                DisPlay();
            }
        }

        protected void lbtnStop_Click(object sender, EventArgs e)
        {
            if (InnerSvrCls.Instance.DatabaseStatus(DatabaseType.MySQL, false))
            {
                SetControl();
                DisPlay();
            }
        }

    }
}
