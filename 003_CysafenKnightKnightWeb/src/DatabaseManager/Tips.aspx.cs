using System;

namespace Cysafen.Knight.KnightWeb.DatabaseManager
{
    public partial class Tips : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if(Request["tips"]!=null)
            {
                ltTips.Text = Request["tips"];
            }
            else
            {
                ltTips.Text = "非正常操作";
            }
        }
    }
}
