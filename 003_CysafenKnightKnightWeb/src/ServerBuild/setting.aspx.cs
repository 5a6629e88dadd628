/*
 * Code-behind for a page whose load handler does nothing, so only the page markup is rendered.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Cysafen.Knight.KnightWeb.ServerBuild
{
    public class setting : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

    }
}
