namespace Cysafen.Knight.KnightWeb.DataBackup
{
    public partial class Index
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
