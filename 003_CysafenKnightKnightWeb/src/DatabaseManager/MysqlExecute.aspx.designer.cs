namespace Cysafen.Knight.KnightWeb.DatabaseManager
{
    public partial class MysqlExecute
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.TextBox txtSQL;

        protected global::System.Web.UI.WebControls.Label lblMsg;
    }
}
