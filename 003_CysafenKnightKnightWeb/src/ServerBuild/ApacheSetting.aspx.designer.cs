namespace Cysafen.Knight.KnightWeb.ServerBuild
{
    public partial class ApacheSetting
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Panel pnlInstall;

        protected global::System.Web.UI.WebControls.Panel pnlSetting;

        protected global::System.Web.UI.WebControls.Literal litApache;

        protected global::System.Web.UI.WebControls.LinkButton lbtnStart;

        protected global::System.Web.UI.WebControls.LinkButton lbtnStop;

        protected global::System.Web.UI.WebControls.TextBox txtPort;

        protected global::System.Web.UI.WebControls.ListBox lbxDefDoc;

        protected global::System.Web.UI.WebControls.HiddenField hiddenDefDoc;

        protected global::System.Web.UI.WebControls.Literal litPHP;

        protected global::System.Web.UI.WebControls.LinkButton lbtnPHP;

        protected global::System.Web.UI.WebControls.Literal litMysql;

        protected global::System.Web.UI.WebControls.Literal litphpMyAdmin;

        protected global::System.Web.UI.WebControls.Literal litZend;

        protected global::System.Web.UI.WebControls.Literal Literal1;
    }
}
