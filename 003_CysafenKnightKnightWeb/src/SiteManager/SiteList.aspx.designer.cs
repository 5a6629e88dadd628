namespace Cysafen.Knight.KnightWeb.SiteManager
{
    public partial class SiteList
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Literal litServers;

        protected global::System.Web.UI.WebControls.Literal litType;

        protected global::System.Web.UI.WebControls.Literal litSites;
    }
}
