using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web.Services.Protocols;
using VelriRen.ApiIntegration.Models.Activity;
using VelriRen.ApiIntegration.Models.Opportunity;
using VelriRen.ApiIntegration.Models.ReportResult;
using VelriRen.ApiIntegration.ReportQueries;
using VelriRen.ApiIntegration.Services;
using VelriRen.ApiIntegration.Services.Activity;
using VelriRen.ApiIntegration.Services.Company;
using VelriRen.ApiIntegration.Services.Opportunity;
using Xunit;

namespace LeadApi.Tests
{
    public class OpportunityAndActivityTests
    {
        [Fact]
        public void OpportunitiesWithForecastsAreCreatedUpdatedReportedAndDeleted()
        {
            // Numbers go over the wire with a period, also where the culture writes a comma.
            var culture = CultureInfo.CurrentCulture;
            // Under de-DE, 250.5 formats as "250,5", so the revenue total checked below comes out
            // right only if numbers are written independently of the culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var pair = new CompanyService(Hosts.Credential).CreateCompanyAndContact("Cyberdyne" + Hosts.Run, "Miles", true);
                var opportunities = new OpportunityService(Hosts.Credential);
                var reports = new ReportService(Hosts.Credential);
                // Every opportunity built here carries one forecast line with revenue 1000 and one
                // competitor custom field, so later totals start from 1000.
                Func<string, Opportunity> create = name => opportunities.CreateOpportunity(new Opportunity(name, pair.Company, pair.Contact, "jdoe")
                {
                    OpportunityType = "Renewal",
                    ForecastDetails = new List<ForecastDetail> { new ForecastDetail { Description = "Licences", Revenue = 1000, Cost = 400, ForecastType = "Product" } },
                    OpportunityCustomFields = new List<OpportunityCustomField> { new OpportunityCustomField { Id = OpportunityCustomField.COMPETITOR_ID, CustomValue = "Skynet" } },
                });

                var won = create("Server refresh");
                var open = create("Support plan");
                // Only the first opportunity is marked won. The second stays open and is the one
                // the open-opportunity report must return.
                won.Status = "Won";
                opportunities.UpdateOpportunity(won);
                // Adds a second forecast line to the open opportunity through the forecast-detail
                // service instead of an opportunity update. The Id it returns is compared with the
                // stored list below.
                var detail = new OpportunityForecastDetailService(new SimpleApiWebService(Hosts.Credential.Url), Hosts.Credential)
                    .AddOrUpdateForecastDetail(new ForecastDetail { OpportunityId = open.Id, Description = "Services", Revenue = 250.5, Cost = 100 });

                var stored = opportunities.GetOpportunity(open.Id);
                Assert.Equal(new[] { pair.Company.Id, pair.Contact.Id }, new[] { stored.Company.Id, stored.Contact.Id });
                Assert.Equal(new[] { "Licences", "Services" }, stored.ForecastDetails.Select(d => d.Description));
                // The added line is second because it came after the line created with the
                // opportunity.
                Assert.Equal(detail.Id, stored.ForecastDetails[1].Id);
                Assert.Empty(stored.OpportunityItems);
                Assert.Equal("Competitor", stored.OpportunityCustomFields.Single().CustomField);
                Assert.Equal("Skynet", reports.RunReport<OpportunityCustomFieldsReportResult>("Opportunity_RecID = " + open.Id).Single().opportunity_customvalue);
                var openRows = reports.RunReport<OpportunityReportResult>(OpportunityReportQueries.GetCompanyOpenOppsQuery(pair.Company.Id));
                Assert.Equal(open.Id, Assert.Single(openRows).Opportunity_RecID);
                // Total revenue is the sum of both forecast lines: 1000 + 250.5 = 1250.5. This
                // holds only if 250.5 reached the server intact under the comma culture.
                Assert.Equal(1250.5m, openRows[0].Total_Revenue);
                Assert.Equal("Renewal", openRows[0].so_Type);
                Assert.True(reports.RunReport<OpportunityStatusReportResult>("SO_Opp_Status_Desc = 'Won'").Single().Closed_Flag);
                Assert.Equal("Renewal", reports.RunOpportunityTypeReport("SO_Type_RecID = 2").Single().SO_Type_Desc);

                // Once deleted, a get by the same id fails with a SoapException instead of
                // returning an empty record.
                opportunities.DeleteOpportunity(won.Id);
                Assert.Throws<SoapException>(() => opportunities.GetOpportunity(won.Id));
                // An opportunity left at its default values is refused with an ArgumentException,
                // not a SoapException.
                Assert.Throws<ArgumentException>(() => opportunities.UpdateOpportunity(new Opportunity()));
            }
            finally
            {
                // Restored in finally so that a failed assertion cannot leave the comma culture in
                // place for later tests.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ActivitiesAreAddedUpdatedAndReported()
        {
            var pair = new CompanyService(Hosts.Credential).CreateCompanyAndContact("Tyrell" + Hosts.Run, "Eldon", true);
            var activities = new ActivityService(Hosts.Credential);

            // The call activity has a start time and no due date, while the meeting has a due date
            // and no time range, so both shapes are sent.
            var call = activities.AddOrUpdateActivity(new Activity(pair.Company.CompanyID, "First call", "jdoe") { Type = "Call", Status = "Open", Contact = new ActivityContact(pair.Contact.Id), TimeRange = new TimeRange { StartTime = DateTime.Today.AddHours(9) }, DueDate = null });
            // Goes through the cleanse variant of the add call; only its stored and reported
            // result is checked.
            var meeting = activities.AddOrUpdateActivityWithCleanse(new Activity(pair.Company.CompanyID, "Demo", "asmith") { Type = "Meeting", Status = "Open", DueDate = DateTime.Today, TimeRange = null });
            call.Status = "Closed";
            call.Notes = "Went well";
            // The object sent back carries the Id from the first call, so it updates the existing
            // activity. The report below finds only two rows for the company.
            activities.AddOrUpdateActivity(call);

            var stored = activities.GetActivity(call.Id);
            Assert.Equal(new[] { "Closed", "Went well", "Eldon" }, new[] { stored.Status, stored.Notes, stored.Contact.FirstName });
            var rows = new ReportService(Hosts.Credential).RunActivityReport("Company_RecID = " + pair.Company.Id, "Subject");
            // Rows are ordered by Subject, so the meeting sorts before the call, and the closed
            // flags follow that same order.
            Assert.Equal(new[] { meeting.Id, call.Id }, rows.Select(r => r.SO_Activity_Recid));
            Assert.Equal(new[] { false, true }, rows.Select(r => r.closed_flag));
            Assert.Equal(4, rows[0].SO_Activity_Type_RecID);
            Assert.Equal(4, new ReportService(Hosts.Credential).RunActivityTypeReport("Inactive_Flag = false").Count);
            Assert.True(new ReportService(Hosts.Credential).RunActivityStatusReport(2).Single().Closed_Flag);
            // A company id that was never created is rejected with a SoapException.
            Assert.Throws<SoapException>(() => activities.AddOrUpdateActivity(new Activity("NoSuchCompany" + Hosts.Run, "Lost", "jdoe")));
        }
    }
}
