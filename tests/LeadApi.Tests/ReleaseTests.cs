using System.Linq;
using System.Text.RegularExpressions;
using LeadApi.Model.Entities;
using LeadApi.Model.InputModels;
using LeadApi.Model.Services;
using VelriRen.ApiIntegration.Models.ReportResult;
using VelriRen.ApiIntegration.Services;
using VelriRen.ApiIntegration.Services.Activity;
using VelriRen.ApiIntegration.Services.Company;
using VelriRen.ApiIntegration.Services.Opportunity;
using Xunit;

namespace LeadApi.Tests
{
    /// <summary>
    /// The release of a lead into the business system, against the stand-in.
    /// </summary>
    public class ReleaseTests
    {
        /// <summary>
        /// Every required field is filled here, including the address fields, and createOpportunity
        /// is set. Each test then changes only what it is about.
        /// </summary>
        public static LeadSubmissionInputModel Lead(string firstName, string email, string company)
        {
            return new LeadSubmissionInputModel
            {
                firstName = firstName, lastName = "Lee", company = company, email = email, phone = "(555) 123-4567",
                address1 = "1 Main St", city = "Tampa", state = "FL", zip = "33601", country = "United States", comments = "Hello",
                companyType = "Prospect", companyTerritory = "Main", createOpportunity = true, activityType = "Web Lead",
                activitySubject = "Web form", activityNote = "Lead", memberId = "jdoe", marketingCampaign = "WEB2024",
                submissionUrl = "https://www.acme.example/contact", pageType = "Contact",
            };
        }

        static ReleaseLog Release(LeadSubmissionInputModel lead)
        {
            return new ReleaseManagementService(Hosts.Credential, FreemailManagementService.GetDefaultFreemailList()).Release(lead);
        }

        /// <summary>
        /// Counts matching lines in the whole log, so callers compare against a count taken before
        /// the release.
        /// </summary>
        static int FormSubmissions()
        {
            return Regex.Matches(Hosts.StandInLog, "RecordFormSubmissionAction ids=").Count;
        }

        [Fact]
        public void NewLeadCreatesEveryRecordAndTheSameEmailAgainReusesThem()
        {
            var email = "ann@acme" + Hosts.Run + ".example";
            var submissions = FormSubmissions();

            // The company name has a comma and an Inc suffix. The created CompanyID is that name
            // with the comma, space and period dropped.
            var first = Release(Lead("Ann", email, "Acme" + Hosts.Run + ", Inc."));

            var company = new CompanyService(Hosts.Credential).GetCompany(first.company.Id);
            Assert.Equal("Acme" + Hosts.Run + "Inc", company.CompanyID);
            // The released contact becomes the company's one and only default contact.
            Assert.Equal(first.contact.Id, Assert.Single(new ReportService(Hosts.Credential).GetDefaultContacts(company.Id)).Contact_RecID);
            var opportunity = new OpportunityService(Hosts.Credential).GetOpportunity(first.opportunity.Id);
            Assert.Equal(new[] { company.Id, first.contact.Id }, new[] { opportunity.Company.Id, opportunity.Contact.Id });
            var activity = new ActivityService(Hosts.Credential).GetActivity(first.activity.Id);
            // The submitted fields are copied into the activity notes as label-colon-value text,
            // such as the email and the state.
            Assert.Contains("Email: " + email, activity.Notes);
            Assert.Contains("State: FL", activity.Notes);
            Assert.Equal(opportunity.Id, activity.OpportunityId);
            Assert.Equal(submissions + 1, FormSubmissions());

            // Releasing the same email again reuses the company, contact and opportunity. A new
            // activity and a new form submission are still recorded.
            var second = Release(Lead("Ann", email, "Acme" + Hosts.Run + ", Inc."));

            Assert.Equal(new[] { first.company.Id, first.contact.Id, first.opportunity.Id },
                new[] { second.company.Id, second.contact.Id, second.opportunity.Id });
            Assert.NotEqual(first.activity.Id, second.activity.Id);
            // The company now has two activities, one per release.
            Assert.Equal(2, new ReportService(Hosts.Credential).RunReport<ActivityReportResult>("Company_RecID = " + company.Id).Count);
            Assert.Equal(submissions + 2, FormSubmissions());
        }

        [Fact]
        public void NewPersonAtAKnownDomainJoinsThatCompanyWithoutBecomingItsDefault()
        {
            var first = Release(Lead("Cy", "cy@globex" + Hosts.Run + ".example", "Globex" + Hosts.Run));

            // The company name differs but the email domain is the same, so the lead joins the
            // first company with a new contact. The first contact stays the single default.
            var second = Release(Lead("Di", "di@globex" + Hosts.Run + ".example", "Globex Corporation" + Hosts.Run));

            Assert.Equal(first.company.Id, second.company.Id);
            Assert.NotEqual(first.contact.Id, second.contact.Id);
            var defaults = new ReportService(Hosts.Credential).GetDefaultContacts(first.company.Id);
            Assert.Equal(first.contact.Id, Assert.Single(defaults).Contact_RecID);
        }

        [Fact]
        public void FreeMailDomainIsNotMatchedAndNoOpportunityIsMadeWhenNotAsked()
        {
            // A free-mail domain does not link the two leads, so each one gets its own company.
            var first = Release(Lead("Ed", "ed" + Hosts.Run + "@gmail.com", "Initech" + Hosts.Run));
            var lead = Lead("Flo", "flo" + Hosts.Run + "@gmail.com", "Initrode" + Hosts.Run);
            lead.createOpportunity = false;

            var second = Release(lead);

            Assert.NotEqual(first.company.Id, second.company.Id);
            Assert.Null(second.opportunity);
            // With createOpportunity false, no opportunity is returned and the activity's
            // OpportunityId stays 0.
            Assert.Equal(0, new ActivityService(Hosts.Credential).GetActivity(second.activity.Id).OpportunityId);
        }
    }
}
