/*
 * Runs the company services end to end against a live API. The first test creates, updates,
 * searches, reports on and deletes companies, and the second reads fixed seed rows from the
 * company type and status reports. The company and address services share one SimpleApiWebService,
 * and the report and profile services are built from Hosts.Credential alone. Each step in the
 * first test uses what earlier steps created, so the order of calls inside it matters.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Services.Protocols;
using VelriRen.ApiIntegration.Models.Company;
using VelriRen.ApiIntegration.Services;
using VelriRen.ApiIntegration.Services.Company;
using Xunit;

namespace LeadApi.Tests
{
    public class CompanyTests
    {
        [Fact]
        public void CompaniesAreCreatedFoundUpdatedAndDeleted()
        {
            var web = new SimpleApiWebService(Hosts.Credential.Url);
            var companies = new MonitoredCompanyService(web, Hosts.Credential);
            var name = "Wayne" + Hosts.Run + " Corp";

            var first = companies.CreateCompany(name);
            // A second create with the same name still succeeds, with a derived CompanyID: for
            // "Wayne<run> Corp" the space is dropped and a counter added, giving
            // "Wayne<run>Corp1".
            var second = companies.CreateCompany(name);
            first.Type = "Client";
            first.PhoneNumber = "(555) 010-2030";
            first.Addresses = new List<CompanyAddress> { new CompanyAddress { City = "Gotham", State = "NY", Country = "United States", DefaultFlag = true } };
            first.Addresses[0].SetAddressLine1("1007 Mountain Dr");
            companies.UpdateCompany(first);

            Assert.Equal("Wayne" + Hosts.Run + "Corp1", second.CompanyID);
            // MonitoredCompanyService counts its own calls, so this checks two creates and one
            // update, taken before the GetCompany below runs.
            Assert.Equal(new[] { 2, 1 }, new[] { companies.getCreateCount(), companies.getUpdateCount() });
            var stored = companies.GetCompany(first.CompanyID);
            // The phone number is expected back as digits only, so "(555) 010-2030" becomes
            // "5550102030".
            Assert.Equal(new[] { "5550102030", "Client", "Gotham" }, new[] { stored.PhoneNumber, stored.Type, stored.City });
            Assert.Equal(2, companies.GetCompaniesByExactName(name, 10).Count);
            Assert.Equal(second.Id, companies.FindCompany(second.Id).Id);
            // Of the sixteen filters only city, state and type are set, and just the first company
            // should match because only it was given an address and a type.
            var found = Assert.Single(companies.FindCompanyBy(null, null, null, null, null, null, null, "Gotham", "NY", null, null, "Client", null, null, null, null));
            Assert.Equal(new[] { first.Id.ToString(), "Gotham", "1007 Mountain Dr" }, new[] { found.CompanyRecID.ToString(), found.City, found.AddressLine1 });
            // A search on the shared name stem without " Corp" is expected to find both companies
            // made above.
            Assert.Equal(2, companies.SearchForCompanyMatchByName("Wayne" + Hosts.Run).Count);
            Assert.Equal("1007 Mountain Dr", new CompanyAddressService(web, Hosts.Credential).GetDefaultCompanyAddress(stored).GetAddressLine1());
            var address = Assert.Single(new ReportService(Hosts.Credential).RunCompanyAddressReport(first.Id));
            Assert.Equal(new[] { "Gotham", "1007 Mountain Dr" }, new[] { address.City, address.Address_Line1 });

            var pair = companies.CreateCompanyAndContact("Stark" + Hosts.Run, "Tony", true);
            // Passing true is expected to make Tony the company's default contact, and the
            // default-contacts report must return him.
            Assert.Equal(pair.Contact.Id, Assert.Single(new ReportService(Hosts.Credential).GetDefaultContacts(pair.Company.Id)).Contact_RecID);

            var profiles = new CompanyProfileService(Hosts.Credential);
            profiles.Update(new CompanyProfile { LeadSource = "Web", IsLead = true, NumberOfEmployees = 40 }, first.Id);
            Assert.Equal(40, profiles.Get(first.Id).NumberOfEmployees);
            Assert.True(new ReportService(Hosts.Credential).RunReport<VelriRen.ApiIntegration.Models.ReportResult.CompanyReportResult>("Company_RecID = " + first.Id).Single().Lead_Flag);

            companies.DeleteCompany(second.Id);
            // After the delete, FindCompany yields null while GetCompany throws, and the CompanyID
            // is reported free again.
            Assert.Null(companies.FindCompany(second.Id));
            Assert.Throws<SoapException>(() => companies.GetCompany(second.Id));
            Assert.True(new ReportService(Hosts.Credential).CompanyIdIsUnique(second.CompanyID));
        }

        [Fact]
        public void CompanyTypeAndStatusReportsReadTheSeedRows()
        {
            // Relies on seed data where type 3 is "Vendor", there are four types in all, status 2
            // carries the no-service flag and status 99 does not exist.
            var reports = new ReportService(Hosts.Credential);

            Assert.Equal("Vendor", Assert.Single(reports.RunCompanyTypeReport(3)).Company_Type_Desc);
            Assert.Equal(4, reports.RunCompanyTypeReport().Count);
            var hold = Assert.Single(reports.RunCompanyStatusReport(2));
            Assert.True(hold.NoService_Flag);
            Assert.Empty(reports.RunCompanyStatusReport(99));
        }
    }
}
