namespace Cysafen.Knight.KnightWeb.ServerBuild
{
    public partial class IisSetting
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Panel pnlInstall;
        protected global::System.Web.UI.WebControls.Panel pnlSetting;
        protected global::System.Web.UI.WebControls.Literal litIIS;
        protected global::System.Web.UI.WebControls.Literal litMysql;
        protected global::System.Web.UI.WebControls.Literal litPHP;
        protected global::System.Web.UI.WebControls.Literal litphpMyAdmin;
        protected global::System.Web.UI.WebControls.Literal litZend;
        protected global::System.Web.UI.WebControls.LinkButton lbtnStart;
        protected global::System.Web.UI.WebControls.LinkButton lbtnStop;
        protected global::System.Web.UI.WebControls.LinkButton lbtnReStart;
        protected global::System.Web.UI.WebControls.LinkButton lbtnPHP;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hiddenDefDoc;
        protected global::System.Web.UI.WebControls.ListBox lbxDefDoc;
        protected global::System.Web.UI.WebControls.TextBox txtDoc;
        protected global::System.Web.UI.WebControls.DropDownList droASP;
        protected global::System.Web.UI.WebControls.Button btnSet;
        protected global::System.Web.UI.WebControls.Literal Literal1;
    }
}
