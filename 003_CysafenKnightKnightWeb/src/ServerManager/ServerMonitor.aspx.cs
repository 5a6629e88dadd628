/*
 * Code-behind for a monitoring page whose load handler does nothing, so only markup renders.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Cysafen.Knight.KnightWeb.KnightServer;

namespace Cysafen.Knight.KnightWeb.ServerManager
{
    public class ServerMonitor : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
           

        }


    }
}
