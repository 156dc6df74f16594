/*
 * Handles ASP.NET application and session lifecycle events. Only the begin-request handler does
 * any work: it strips spaces from each incoming request's content type before later stages read
 * it.
 */
using System;
using System.Web;
using System.Web.SessionState;

namespace Pelnerex.Dratarel.WsTiss30303
{
    public class Global : System.Web.HttpApplication
    {
        protected void Application_Start(object sender, EventArgs e)
        {}

        protected void Session_Start(object sender, EventArgs e)
        {}

        protected void Application_BeginRequest(object sender, EventArgs e)
        {
            var request = ((HttpApplication) sender).Request;
            // Removes every space, including those inside parameter values, so "text/xml;
            // charset=utf-8" becomes "text/xml;charset=utf-8".
            request.ContentType = request.ContentType.Replace(" ", "");
        }

        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {}

        protected void Application_Error(object sender, EventArgs e)
        {}

        protected void Session_End(object sender, EventArgs e)
        {}

        protected void Application_End(object sender, EventArgs e)
        {}
}
}
