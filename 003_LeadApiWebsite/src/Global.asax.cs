using System;
using System.Configuration;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace LeadApi.Website {
    public class Global : System.Web.HttpApplication {
        private static RemoteCertificateValidationCallback _callbackInstance;

        protected void Application_Start(object sender, EventArgs e) {
            var b = ConfigurationManager.AppSettings["ValidateSSLCertificate"];

            if (string.Compare(b, "true", StringComparison.OrdinalIgnoreCase) == 0) { return; }

            System.Net.ServicePointManager.ServerCertificateValidationCallback = (passer, certificate, chain, sslPolicyErrors) => true;
        }
    }
}
