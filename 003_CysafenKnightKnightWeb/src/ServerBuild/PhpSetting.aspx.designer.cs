namespace Cysafen.Knight.KnightWeb.ServerBuild
{
    public partial class PhpSetting
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Literal litType;

        protected global::System.Web.UI.WebControls.Panel pnlPhp;

        protected global::System.Web.UI.WebControls.Literal litVersion;

        protected global::System.Web.UI.WebControls.Literal litPath;

        protected global::System.Web.UI.WebControls.Panel pnlNoPhp;
    }
}
