namespace Cysafen.Knight.KnightWeb.SystemTools
{
    public partial class Softwares
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
