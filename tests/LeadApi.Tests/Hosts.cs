using System;
using System.IO;
using System.Net;
using VelriRen.ApiIntegration;
using Xunit;

// The site's account file and the stand-in's records are shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LeadApi.Tests
{
    /// <summary>
    /// What the tests need to reach the site and the stand-in that ./start.sh serves.
    /// </summary>
    static class Hosts
    {
        public const string Site = "http://127.0.0.1:8080/LeadApi.asmx/";

        /// <summary>
        /// Unique per run, so names and e-mails of one run never meet records of another.
        /// </summary>
        public static readonly string Run = DateTime.Now.ToString("HHmmssfff");

        public static readonly string Root = FindRoot(AppDomain.CurrentDomain.BaseDirectory);

        static Hosts()
        {
            // The stand-in's certificate is self-signed; the site trusts it through TrustedCertificateFile.
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => true;
        }

        public static AuthenticationCredential Credential
        {
            get { return new AuthenticationCredential("127.0.0.1:8443", "acmesite", "apiuser", "apipass"); }
        }

        /// <summary>
        /// The stand-in's log; empty until its first action after a fresh clone.
        /// </summary>
        public static string StandInLog
        {
            get
            {
                var log = Path.Combine(Root, "stubs", "IntegrationApi", "integration_io.log");
                return File.Exists(log) ? File.ReadAllText(log) : string.Empty;
            }
        }

        static string FindRoot(string folder)
        {
            return File.Exists(Path.Combine(folder, "LeadApi.sln")) ? folder : FindRoot(Path.GetDirectoryName(folder.TrimEnd('/')));
        }
    }
}
