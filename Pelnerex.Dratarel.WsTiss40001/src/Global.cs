/*
 * ASP.NET application event hooks for these web services; only Application_BeginRequest has a
 * body, and it runs on each incoming request before the handler to rewrite the request's
 * Content-Type value.
 */
namespace Pelnerex.Dratarel.WsTiss40001 {
    using System;
    using System.Web;
    using System.Web.SessionState;
    
    
    public class Global : System.Web.HttpApplication {
        
        protected void Application_Start(object sender, EventArgs e) {

        }

        protected void Session_Start(object sender, EventArgs e) {

        }

        protected void Application_BeginRequest(object sender, EventArgs e) {
            var request = ((HttpApplication)sender).Request;
            // Removes every space, so "text/xml; charset=utf-8" becomes "text/xml;charset=utf-8"
            // before the SOAP handler reads it.
            request.ContentType = request.ContentType.Replace(" ", "");
        }

        protected void Application_AuthenticateRequest(object sender, EventArgs e) {

        }

        protected void Application_Error(object sender, EventArgs e) {

        }

        protected void Session_End(object sender, EventArgs e) {

        }

        protected void Application_End(object sender, EventArgs e) {

        }
    }
}
