/*
 * At startup, either keeps the default server certificate check or installs a callback for
 * outgoing connections that also accepts one certificate loaded from a file under the application
 * root, matched by hash.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Web;

namespace LeadApi.Website {
    public class Global : System.Web.HttpApplication {
        private static RemoteCertificateValidationCallback _callbackInstance;

        protected void Application_Start(object sender, EventArgs e) {
            var b = ConfigurationManager.AppSettings["ValidateSSLCertificate"];

            if (string.Compare(b, "true", StringComparison.OrdinalIgnoreCase) == 0) { return; }

            var file = Path.Combine(HttpRuntime.AppDomainAppPath, ConfigurationManager.AppSettings["TrustedCertificateFile"] ?? string.Empty);
            // When the file is absent, trusted stays null, so the callback accepts only
            // certificates that report no policy errors.
            var trusted = File.Exists(file) ? new X509Certificate2(file).GetCertHashString() : null;
            System.Net.ServicePointManager.ServerCertificateValidationCallback = (passer, certificate, chain, sslPolicyErrors) =>
                sslPolicyErrors == SslPolicyErrors.None || (certificate != null && certificate.GetCertHashString() == trusted);
        }
    }
}
