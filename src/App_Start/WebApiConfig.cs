/*
 * Enables Web API routing so that controllers are reached through their route attributes.
 */
using System.Web.Http;

namespace TorvoTro
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            config.MapHttpAttributeRoutes();
        }
    }
}
