/*
 * Runs the Web API setup once, when the application starts.
 */
using System.Web.Http;

namespace TorvoTro
{
    public class WebApiApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            GlobalConfiguration.Configure(WebApiConfig.Register);
        }
    }
}
