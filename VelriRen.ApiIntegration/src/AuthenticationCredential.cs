/*
 * Holds the login values for the integration web service; the four-argument constructor also
 * builds the service address from a site host.
 */
using System;

namespace VelriRen.ApiIntegration
{
    public class AuthenticationCredential
    {
        public AuthenticationCredential()
        {
        }

        public AuthenticationCredential(string site, string companyName, string userName, string password)
        {
            // Puts the site between a fixed scheme and service path, so pass a bare host name.
            Url = "https://" + site + "//v4_6_release/services/system_io/integration_io.asmx";
            CompanyName = companyName;
            Username = userName;
            Password = password;
        }

        public string Url { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string CompanyName { get; set; }
        [Obsolete("Not part of current api authentication")]
        public string CompanyId { get; set; }
    }
}
