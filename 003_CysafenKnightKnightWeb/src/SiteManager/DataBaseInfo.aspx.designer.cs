namespace Cysafen.Knight.KnightWeb.SiteManager
{
    public partial class DataBaseInfo
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl leg;

        protected global::System.Web.UI.WebControls.TextBox txtname;

        protected global::System.Web.UI.WebControls.TextBox txtuser;

        protected global::System.Web.UI.WebControls.TextBox txtpwd;

        protected global::System.Web.UI.WebControls.Button btnSet;

        protected global::System.Web.UI.WebControls.Button btnCancel;

        protected global::System.Web.UI.WebControls.Literal liTip;
    }
}
