using System.Net;
using VelriRen.ApiIntegration.Interfaces;
using VelriRen.ApiIntegration.VelriRenIntegrationWebService;

namespace VelriRen.ApiIntegration.Services
{
    /// <summary>
    /// Sends actions through the integration_io SOAP proxy to the URL it was built with.
    /// </summary>
    public class SimpleApiWebService : IApiWebService
    {
        private const int MAX_ATTEMPTS = 3;

        public SimpleApiWebService(string url)
        {
            Url = url;
        }

        public string Url { get; private set; }

        public string ProcessClientAction(string actionXml)
        {
            using (var service = new integration_io { Url = Url })
            {
                return service.ProcessClientAction(actionXml);
            }
        }

        /// <summary>
        /// Tries again on a transport failure; a SOAP fault from the server is not retried. The
        /// last failure is rethrown.
        /// </summary>
        public string ProcessClientActionWithRetries(string actionXml)
        {
            for (var attempt = 1; ; attempt++)
            {
                try
                {
                    return ProcessClientAction(actionXml);
                }
                catch (WebException) when (attempt < MAX_ATTEMPTS)
                {
                }
            }
        }
    }
}
