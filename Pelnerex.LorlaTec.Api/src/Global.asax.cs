using System;
using System.Web;
using Owin;

namespace Pelnerex.LorlaTec.Api
{
    /// <summary>
    /// Application events of the Web API: the start hands the OWIN Startup an app builder whose UseWebApi
    /// joins the Web API configuration to System.Web routing.
    /// </summary>
    public class Global : HttpApplication
    {
        protected void Application_Start(object sender, EventArgs e)
        {
            new Startup().Configuration(new AppBuilder());
        }
    }
}
