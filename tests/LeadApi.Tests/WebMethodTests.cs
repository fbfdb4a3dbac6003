/*
 * Tests the site's web methods by calling them over HTTP GET with a JSONP callback, unwrapping the
 * reply and checking its data or error fields. The account file on disk is state shared across
 * tests: some delete it to start with no account, and SetValidAccount writes a working one. The
 * submission test relies on that account to reach the back end, then checks the created contact
 * through the service classes directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using LeadApi.Model.Services;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VelriRen.ApiIntegration.Services;
using Xunit;

namespace LeadApi.Tests
{
    /// <summary>
    /// The three web methods, called by GET on the started site as a page would.
    /// </summary>
    public class WebMethodTests
    {
        /// <summary>
        /// Stored account setup; deleting it puts the site back in the no-account state.
        /// </summary>
        static readonly string AccountFile = Path.Combine(Hosts.Root, "LeadApi.Website", "src", "App_Data", "AccountSetup.json");

        static JObject Call(string method, params string[] namesAndValues)
        {
            // The callback makes the reply come back wrapped as cb(...), which Call unwraps below.
            var query = "callback=cb";
            // Arguments come in name, value pairs, so an odd count throws on the missing value;
            // only values are escaped.
            for (var i = 0; i < namesAndValues.Length; i += 2)
            {
                query += "&" + namesAndValues[i] + "=" + Uri.EscapeDataString(namesAndValues[i + 1]);
            }
            var text = new WebClient().DownloadString(Hosts.Site + method + "?" + query);
            Assert.StartsWith("cb(", text);
            // Drops the three-character prefix and two trailing characters, e.g. cb({"a":1}); of
            // length 12 gives Substring(3, 7), which is {"a":1}.
            return JObject.Parse(text.Substring(3, text.Length - 5));
        }

        static JObject SetAccount(string password, string memberId, string memberPassword)
        {
            // Host, site and user are fixed, so only the API password and member login vary
            // between calls.
            return Call("SetAccount", "url", "127.0.0.1:8443", "site", "acmesite", "username", "apiuser", "password", password,
                "memberId", memberId, "memberPassword", memberPassword);
        }

        static void SetValidAccount()
        {
            Assert.True((bool)SetAccount("apipass", "jdoe", "jdoe-pass")["data"]["accountSet"]);
        }

        [Fact]
        public void SetAccountChecksTheLoginAndThenTheMemberThatChangesIt()
        {
            File.Delete(AccountFile);

            // A wrong API password fails before anything is saved.
            Assert.Contains("not valid", (string)SetAccount("wrong", "", "")["error"]["exception"]);
            Assert.False(File.Exists(AccountFile));
            // An empty member is accepted with the right API password, and the stored file must
            // not hold that password as plain text.
            Assert.True((bool)SetAccount("apipass", "", "")["data"]["accountSet"]);
            Assert.DoesNotContain("apipass", File.ReadAllText(AccountFile));
            // With a valid login, a bad member login is reported apart from the account error.
            Assert.NotNull(SetAccount("apipass", "jdoe", "wrong")["error"]["memberAuthenticationException"]);
            Assert.NotNull(SetAccount("apipass", "bold", "bold-pass")["error"]["memberAuthenticationException"]);
            Assert.True((bool)SetAccount("apipass", "jdoe", "jdoe-pass")["data"]["accountSet"]);
        }

        [Fact]
        public void GetSetupDataNeedsAnAccountAndListsTheActiveReferenceData()
        {
            File.Delete(AccountFile);
            // Without a saved account the method answers with an error instead of data.
            Assert.NotNull(Call("GetSetupData")["error"]["accountSetupException"]);
            SetValidAccount();

            var data = Call("GetSetupData")["data"];

            // Exact sequences, so the order of the lists is checked too.
            Assert.Equal(new[] { "Client", "Partner", "Prospect", "Vendor" }, data["companyTypes"].Values<string>());
            Assert.Contains("Main", data["companyTerritories"].Values<string>());
            Assert.DoesNotContain("Fax", data["activityTypes"].Values<string>());
            Assert.Equal(new[] { "asmith", "ctemp", "dlock", "jdoe" }, data["memberIds"].Values<string>());
            Assert.Equal(new[] { "TRADESHOW", "WEB2024" }, data["marketingCampaigns"].Values<string>());
            Assert.Contains("Canada", data["countries"].Values<string>());
            Assert.Contains("FL", data["states"].Values<string>());
            // Only these three fields are returned; the password is left out.
            Assert.Equal(new[] { "url", "site", "username" }, ((JObject)data["account"]).Properties().Select(p => p.Name));
        }

        [Fact]
        public void ProcessSubmissionValidatesThenReleasesTheLead()
        {
            SetValidAccount();
            // The run suffix keeps email and company unique, so the exact-email search below finds
            // one contact.
            var lead = ReleaseTests.Lead("Gil", "gil@hooli" + Hosts.Run + ".example", "Hooli" + Hosts.Run);
            lead.comments = "Call me";
            var invalid = ReleaseTests.Lead(" ", lead.email, lead.company);
            invalid.state = "ZZ";

            // Every validation message comes back in one reply, in this order.
            Assert.Equal(new[] { "First name is required.", "State ZZ doesn't exist." },
                Call("ProcessSubmission", "leadSubmission", JsonConvert.SerializeObject(invalid))["error"]["validationException"].Values<string>());
            Assert.True((bool)Call("ProcessSubmission", "leadSubmission", JsonConvert.SerializeObject(lead))["data"]["leadSubmittedSuccessfully"]);

            var contact = Assert.Single(new PartnerContactService(Hosts.Credential).FindPartnerContactsByExactEmailAddress(lead.email, 10));
            // The new contact must also be its company's default contact.
            Assert.Equal(contact.Id, Assert.Single(new ReportService(Hosts.Credential).GetDefaultContacts(contact.CompanyRecID)).Contact_RecID);
            // An empty callback with an empty lead gets status 400, which WebClient raises as a
            // WebException.
            var error = Assert.Throws<WebException>(() => new WebClient().DownloadString(Hosts.Site + "ProcessSubmission?callback=&leadSubmission=%7B%7D"));
            Assert.Equal(HttpStatusCode.BadRequest, ((HttpWebResponse)error.Response).StatusCode);
        }
    }
}
