/*
 * HTTP module that redirects to ~/Login.aspx any request whose session has no UserName. Requests
 * for login.aspx are exempt, as are those whose last path segment contains login.ashx. It hooks
 * AcquireRequestState, where session data is already available, and checks only handlers that use
 * session state, read-write or read-only.
 */
using System;
using System.Web;
using System.Web.SessionState;

namespace Cysafen.Knight.KnightWeb
{
    public class UserRightsHttpModule : IHttpModule 
    {
        public void Init(HttpApplication context)
        {
            context.AcquireRequestState += new EventHandler(context_AcquireRequestState);
        }
       
        private void context_AcquireRequestState(object sender, EventArgs e)
        {
            HttpContext context = ((HttpApplication)sender).Context;
            if (context.Handler is IRequiresSessionState || context.Handler is IReadOnlySessionState)
            {
                string path = context.Request.Path.ToLower();
                path = path.StartsWith("/") ? path : "/" + path;
                path = path.Substring(path.LastIndexOf("/") + 1);
                if (!path.Equals("login.aspx") &&
                    path.IndexOf("login.ashx") == -1 && context.Session["UserName"] == null)
                {
                    context.Response.Redirect("~/Login.aspx");
                }
            }
        }

        public void Dispose()
        {

        }
    }
}
