namespace Cysafen.Knight.KnightWeb.Policy
{
    public partial class Policy
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Button btnPolicy1;
    }
}
