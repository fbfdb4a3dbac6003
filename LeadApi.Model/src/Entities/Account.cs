/*
 * Holds one integration account's settings and builds from them the AuthenticationCredential the
 * API services take, using Site as the company name and Url as the host of a fixed HTTPS service
 * path.
 */
using VelriRen.ApiIntegration;

namespace LeadApi.Model.Entities
{
    public class Account {
        public Account() {
            // for serializing
        }

        public Account(string url, string site, string username, string password) {
            Url = url;
            Site = site;
            Username = username;
            Password = password;
        }

        public string Url { get; set; }

        public string Site { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// Rebuilt on every read, so it reflects the current property values; Url must be a bare
        /// host, since the scheme is prepended here.
        /// </summary>
        public AuthenticationCredential AuthenticationCredential {
            get {
                return new AuthenticationCredential {
                    CompanyName = Site,
                    Url = "https://" + Url + "//v4_6_release/services/system_io/integration_io.asmx",
                    Username = Username,
                    Password = Password
                };
            }
        }
    }
}
