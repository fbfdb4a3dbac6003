using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.Services.Protocols;
using VelriRen.ApiIntegration.Lookups;
using VelriRen.ApiIntegration.Models;
using VelriRen.ApiIntegration.Models.ReportResult;
using VelriRen.ApiIntegration.ReportQueries;
using VelriRen.ApiIntegration.Services;
using VelriRen.ApiIntegration.Services.Company;
using Xunit;

namespace LeadApi.Tests
{
    public class MarketingAndMemberTests
    {
        [Fact]
        public void MarketingRecordsAreStoredForKnownCampaignsAndContacts()
        {
            var contact = new CompanyService(Hosts.Credential).CreateCompanyAndContact("Vandelay" + Hosts.Run, "Art", false).Contact;
            var marketing = new MarketingService(Hosts.Credential);
            // Counts log lines naming the action followed by "ids=" and a digit. The whole log is
            // read on each call, so the counts are totals across runs, which is why a snapshot is
            // taken before the calls.
            Func<string, int> logged = action => Regex.Matches(Hosts.StandInLog, action + " ids=\\d").Count;
            var before = new[] { "RecordCampaignImpressionAction", "RecordEmailOpenedAction", "RecordLinkClickedAction", "RecordFormSubmissionAction" }.Select(logged).ToArray();

            marketing.RecordCampaignImpression(5);
            marketing.RecordEmailOpened(5, contact.Id);
            marketing.RecordLinkClicked(6, contact.Id, "https://www.vandelay.example/latex");
            marketing.RecordFormSubmission(new RecordFormSubmission { CampaignRecId = 6, Url = "https://www.vandelay.example/form", ContactRecId = contact.Id, PageType = "Quote" });

            // Comparing against the earlier count plus one, rather than a fixed number, keeps the
            // check valid when the log already holds lines from earlier runs. The action names
            // must stay in the same order as in the snapshot list.
            Assert.Equal(before.Select(n => n + 1), new[] { "RecordCampaignImpressionAction", "RecordEmailOpenedAction", "RecordLinkClickedAction", "RecordFormSubmissionAction" }.Select(logged));
            // An unknown campaign or contact id comes back as a SoapException rather than being
            // ignored.
            Assert.Throws<SoapException>(() => marketing.RecordCampaignImpression(999));
            Assert.Throws<SoapException>(() => marketing.RecordEmailOpened(5, 999999));
            var reports = new ReportService(Hosts.Credential);
            Assert.Equal(250, reports.RunMarketingCampaignReport(CampaignReportQueries.GetCampaignQuery("TRADESHOW")).Single().Emails_Sent);
            Assert.Equal("OLD2019", reports.RunMarketingCampaignReport(CampaignReportQueries.GetCampaignRecIdQuery(7)).Single().Marketing_ID);
        }

        [Fact]
        public void MembersTerritoriesAndHashes()
        {
            var reports = new ReportService(Hosts.Credential);
            var hashes = new MemberHashService(Hosts.Credential);

            // The last argument orders the rows by Member_ID, so the expected ids are given in
            // sorted order.
            Assert.Equal(new[] { "asmith", "jdoe" }, reports.RunMemberReport(MemberReportQueries.GetHumanActiveLoginEnabledMembersByOwnerLevelRecIdQuery(), null, "Member_ID").Select(m => m.Member_ID));
            Assert.Equal("bold", reports.RunMemberReport(MemberReportQueries.GetHumanInactiveOrLoginDisabledMembersByOwnerLevelRecIdQuery()).Single().Member_ID);
            Assert.True(new MemberExists(reports, 2, "Alice", "Smith").Exists);
            Assert.False(new MemberExists(reports, 2, "Alice", "Jones").Exists);
            Assert.Equal(4, new MemberRecId(reports, "ctemp").RecId);
            // A member id with no row yields a RecId of 0 rather than an exception.
            Assert.Equal(0, new MemberRecId(reports, "nobody").RecId);
            Assert.Equal(new[] { 10, 11, 63 }, reports.RunOwnerLevelReport(OwnerLevelReportQueries.GetOwnerLevelByRecIdsQuery()).Select(o => o.Owner_Level_RecID));
            Assert.Equal("Tampa", reports.RunOwnerLevelReport(10).Location);
            // The null in the id list gets no row back: only ids 1 and 3 are returned.
            Assert.Equal(new[] { 1, 3 }, reports.RunBillingUnitReport(BillingUnitReportQueries.GetBillingUnitsByRecIdsQuery(new int?[] { 1, null, 3 })).Select(b => b.Billing_Unit_RecID));
            Assert.Equal(new[] { "Sales", "Services" }, reports.RunReport<BillingUnitLocationReportResult>(BillingUnitLocationReportQueries.GetBillingUnitLocQuery(1)).Select(b => b.BusGroup));
            // The result is sorted here because this report call is given no order argument.
            Assert.Equal(new[] { "asmith", "jdoe" }, reports.RunSalesTeamReport("Sales_Team_ID = 'North'").Select(s => s.Member_ID).OrderBy(id => id));

            // The hash depends on both the member and the company. The same pair gives the same
            // value twice, and changing either one gives another. The member returned by the
            // inactive-or-login-disabled query gets a SoapException instead of a hash.
            var hash = hashes.GetAuthenticatedMemberHash("jdoe", "acme");
            Assert.Equal(hash, hashes.GetAuthenticatedMemberHash("jdoe", "acme"));
            Assert.NotEqual(hash, hashes.GetAuthenticatedMemberHash("jdoe", "globex"));
            Assert.NotEqual(hash, hashes.GetAuthenticatedMemberHash("asmith", "acme"));
            Assert.Throws<SoapException>(() => hashes.GetAuthenticatedMemberHash("bold", "acme"));
        }
    }
}
