/*
 * Hooks the ASP.NET application lifecycle for the TISS SOAP services. Only the begin-request
 * handler does any work; the other lifecycle handlers are empty.
 */
using System;
using System.Xml.Serialization;

using System.Web;
using System.Web.Services;
using System.Web.UI.HtmlControls;

using Pelnerex.Ans.Tiss.Dominio;
using Pelnerex.Ans.Tiss.Dominio.Entidades.TissV30303;
using Fenbetec.Dominio.Extensoes;
using Pelnerex.Dratarel.WsUtil;

namespace Pelnerex.Dratarel.WsTiss30303
{
    public class Global : System.Web.HttpApplication
    {
        protected void Application_Start(object sender, EventArgs e)
        {

        }

        protected void Session_Start(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Runs before every request is handled and strips every space from the Content-Type
        /// header. For example, "text/xml; charset=utf-8" reaches the SOAP handlers as
        /// "text/xml;charset=utf-8".
        /// </summary>
        protected void Application_BeginRequest(object sender, EventArgs e)
        {

            System.Web.HttpRequest request = ((HttpApplication)sender).Request;

            request.ContentType = request.ContentType.Replace(" ", "");
        }

        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {

        }

        protected void Application_Error(object sender, EventArgs e)
        {

        }

        protected void Session_End(object sender, EventArgs e)
        {

        }

        protected void Application_End(object sender, EventArgs e)
        {

        }
    }
}
