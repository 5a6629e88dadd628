namespace Cysafen.Knight.KnightWeb.DatabaseManager
{
    public partial class MysqlConfig
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox txtServer;
        protected global::System.Web.UI.WebControls.TextBox txtPort;
        protected global::System.Web.UI.WebControls.TextBox txtUserName;
        protected global::System.Web.UI.WebControls.TextBox txtUsePwd;
        protected global::System.Web.UI.WebControls.TextBox txtNick;
        protected global::System.Web.UI.WebControls.Button btnConnect;
        protected global::System.Web.UI.WebControls.Label lblMsg;
    }
}
