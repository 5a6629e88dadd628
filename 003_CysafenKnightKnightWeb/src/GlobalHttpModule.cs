/*
 * An HTTP module with empty Init and Dispose; it handles no events.
 */
using System.Web;

namespace Cysafen.Knight.KnightWeb
{
    public class GlobalHttpModule : IHttpModule
    {
        public void Init(HttpApplication context)
        {

        }

        public void Dispose()
        {

        }
    }
}
