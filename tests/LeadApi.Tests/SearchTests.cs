/*
 * Exercises the company and contact search in each mode it reports: exact email, email domain,
 * company name, and first and last name. It also covers a contact search limited to one company.
 * The test creates a company with one contact on a run-specific domain and one contact on a
 * free-mail address. It then searches with a one-entry free-mail list and with an empty list, to
 * show how that list changes a domain match.
 */
using System.Collections.Generic;
using VelriRen.ApiIntegration.Models;
using VelriRen.ApiIntegration.Services;
using VelriRen.ApiIntegration.Services.Company;
using Xunit;

namespace LeadApi.Tests
{
    public class SearchTests
    {
        [Fact]
        public void AllFourSearchesFindTheCompanyTheirOwnWay()
        {
            var company = new CompanyService(Hosts.Credential).CreateCompany("Umbrella" + Hosts.Run);
            var contacts = new PartnerContactService(Hosts.Credential);
            var domain = "@umbrella" + Hosts.Run + ".example";
            var alice = contacts.AddOrUpdateContact(new PartnerContact { CompanyId = company.CompanyID, FirstName = "Alice", LastName = "Wesker" + Hosts.Run, Email = "alice" + domain });
            contacts.AddOrUpdateContact(new PartnerContact { CompanyId = company.CompanyID, FirstName = "Carl", LastName = "Jones", Email = "carl" + Hosts.Run + "@gmail.com" });
            // The free-mail list holds only a domain fragment. Addresses containing it are left
            // out of domain matching by this service, but not by the service with an empty list.
            var search = new CompanyAndContactSearchService(new List<string> { "@gmail." }, Hosts.Credential);
            var noFreeMail = new CompanyAndContactSearchService(new List<string>(), Hosts.Credential);

            var exact = search.GetCompanyAndContactMatches("alice" + domain);
            Assert.Equal(CompanyAndContactSearchResultType.ExactEmail, exact.ResultType);
            Assert.Equal(new[] { alice.Id }, exact.ContactMatches);
            var byDomain = search.GetCompanyAndContactMatches("bob" + domain);
            // An unknown person at a known domain matches the company but no contact, and the
            // description says the match came from the domain.
            Assert.Equal(new[] { company.Id, 0 }, new[] { byDomain.CompanyMatches[0].CompanyRecID, byDomain.ContactMatches.Count });
            Assert.Equal("Match found on email domain.", byDomain.MatchDescription);
            // The free-mail address matches nothing while the list is in place. Without the list
            // it matches on domain, through the other contact created on that domain.
            Assert.Equal(CompanyAndContactSearchResultType.NotFound, search.GetCompanyAndContactMatches("dan" + Hosts.Run + "@gmail.com").ResultType);
            Assert.Equal(CompanyAndContactSearchResultType.EmailDomain, noFreeMail.GetCompanyAndContactMatches("dan" + Hosts.Run + "@gmail.com").ResultType);

            // An unknown email falls through to the company name, which is matched after its
            // suffix is scrubbed. The empty-email call below matches the plain name as well.
            var scrubbed = search.GetCompanyAndContactMatches("eve@nowhere" + Hosts.Run + ".example", "Umbrella" + Hosts.Run + ", Inc.");
            Assert.Equal(CompanyAndContactSearchResultType.CompanyName, scrubbed.ResultType);
            Assert.Equal(company.Id, scrubbed.CompanyMatches[0].CompanyRecID);
            Assert.Equal(CompanyAndContactSearchResultType.CompanyName, search.GetCompanyAndContactMatches("", "Umbrella" + Hosts.Run).ResultType);

            // Only part of the company name is given, and it still matches as a company name.
            var partName = search.GetCompanyAndContactMatches("eve@nowhere" + Hosts.Run + ".example", "brella" + Hosts.Run, "Eve", "Adams");
            Assert.Equal(CompanyAndContactSearchResultType.CompanyName, partName.ResultType);
            // When neither the email nor the company name matches, the first and last name find
            // the contact.
            var byName = search.GetCompanyAndContactMatches("eve@nowhere" + Hosts.Run + ".example", "Nothing Like It", "Alice", "Wesker" + Hosts.Run);
            Assert.Equal(CompanyAndContactSearchResultType.FirstAndLastName, byName.ResultType);
            Assert.Equal(new[] { alice.Id }, byName.ContactMatches);

            // With a company id, contacts are searched only within that company. An id with no
            // such company yields no contact even when the email matches exactly.
            var inCompany = search.GetCompanyAndContactMatches("", "Alice", "Wesker" + Hosts.Run, company.Id);
            Assert.Equal(new[] { alice.Id }, inCompany.ContactMatches);
            Assert.Empty(search.GetCompanyAndContactMatches("alice" + domain, "Alice", "Wesker" + Hosts.Run, company.Id + 1000).ContactMatches);
        }
    }
}
