/*
 * Code-behind for a page that changes an admin password through the shared service. The two
 * trimmed password entries must match before AdminEdit is called with the trimmed user name, and
 * the outcome shows in the label in green or red.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Cysafen.Knight.KnightWeb.KnightServer;

namespace Cysafen.Knight.KnightWeb
{
    public partial class ModifyPwd : System.Web.UI.Page
    {
        /// <summary>
        /// Taken from the singleton when the page instance is built, once per request.
        /// </summary>
        private InService inservice = InnerSvrCls.Instance;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Cleared on every request so a message from an earlier postback isn't shown again.
            this.lbMsg.Text = string.Empty;
        }

        protected void btnOK_Click(object sender, EventArgs e)
        {
            string userName = this.txtName.Text.Trim();
            string pwd1 = this.txtPwd1.Text.Trim();
            string pwd2 = this.txtPwd2.Text.Trim();

            if (pwd1 != pwd2)
            {
                this.lbMsg.ForeColor = System.Drawing.Color.Red;
                this.lbMsg.Text = "两次密码输入不一致！";
            }
            else
            {
                if (inservice.AdminEdit(userName, pwd1))
                {
                    this.lbMsg.ForeColor = System.Drawing.Color.Green;
                    this.lbMsg.Text = "操作成功";
                }
                else
                {
                    this.lbMsg.ForeColor = System.Drawing.Color.Red;
                    this.lbMsg.Text = "操作失败";
                }
            }
        }

    }
}
