namespace Cysafen.Knight.KnightWeb
{
    public partial class Welcome
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
