namespace Cysafen.Knight.KnightWeb.ServerBuild
{
    public partial class index
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
