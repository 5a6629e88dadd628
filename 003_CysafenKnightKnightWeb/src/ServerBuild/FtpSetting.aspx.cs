/*
 * Page code-behind whose load handler does nothing, so the page runs no server-side logic.
 */
using System;


namespace Cysafen.Knight.KnightWeb.ServerBuild
{
    public partial class FtpSetting : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
