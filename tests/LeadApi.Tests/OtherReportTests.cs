using System.Linq;
using VelriRen.ApiIntegration.Models;
using VelriRen.ApiIntegration.Models.ReportResult;
using VelriRen.ApiIntegration.Services;
using Xunit;

namespace LeadApi.Tests
{
    public class OtherReportTests
    {
        [Fact]
        public void RemainingReportsAnswerFromTheSeedRows()
        {
            var reports = new ReportService(Hosts.Credential);

            Assert.Equal("Block Hours", reports.RunReport<AgreementListResult>("CompanyRecId = 2").Single().AGR_Name);
            // GetOrderedByName returns every row sorted by name, so the expected list is
            // alphabetical.
            Assert.Equal(new[] { "Education", "Healthcare", "Manufacturing" }, reports.GetOrderedByName<MarketReportResult>().Select(m => m.MarketName));
            Assert.Equal(3, reports.GetByName<MarketReportResult>("Manufacturing").MarketId);
            Assert.Equal("Healthcare", reports.GetDescriptionById<MarketReportResult>(1));
            // An id with no row gives an empty description rather than null or an exception.
            Assert.Equal("", reports.GetDescriptionById<MarketReportResult>(42));
            // The empty filter returns all rows, and the order clause sorts them by Sort_Order
            // descending.
            Assert.Equal(new[] { "Cold", "Warm", "Hot" }, reports.RunReport<OpportunityInterestReportResult>("", "Sort_Order desc").Select(i => i.SO_Interest_Desc));
            Assert.Equal("Propose", reports.RunReport<OpportunityPipelineReportResult>("Seq_Nbr = 2").Single().SO_Pipeline_Desc);
            Assert.True(reports.RunTop1Report<ProjectBillingMethodsReportResult>("PM_Billing_Method_ID = 'FF'").Override_Flag);
            Assert.Equal(new[] { 100, 101 }, reports.RunReport<ScheduleReportResult>().Select(s => s.Schedule_RecID));
            Assert.Equal(375m, reports.RunReport<TimeReportResult>("member_id = 'jdoe' and billable_flag = true").Single().Billable_Amt);
            Assert.Equal("Province", reports.RunReport<CountriesReportResult>("Country like 'Can%'").Single().State_Caption);
            Assert.Equal(new[] { "GA", "NY" }, reports.RunReport<StatesReportResult>("State_ID = 'GA' or State_ID = 'NY'", "State_ID").Select(s => s.State_ID));
            Assert.Equal(new[] { 4, 5 }, reports.RunGroupTypeReport("Inactive_Flag = false").Select(g => g.Group_Type_RecID));
            // A top-one query with no matching row returns null rather than throwing.
            Assert.Null(reports.RunTop1Report<ScheduleReportResult>("RecID = 9"));
        }
    }
}
