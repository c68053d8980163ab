using System.Configuration;

namespace Ixviria.WebAPI
{
    public static class Common
    {
        /// <summary>
        /// The web API's base address, from the calling program's appSettings.
        /// </summary>
        public static string ServiceBaseUrl
        {
            get { return ConfigurationManager.AppSettings["ServiceBaseUrl"]; }
        }
    }
}
