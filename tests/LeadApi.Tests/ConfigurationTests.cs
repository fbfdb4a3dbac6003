/*
 * Drives ConfigurationService through saving, updating, reading and searching configurations with
 * question answers, then reads the same rows back through ReportService. The test assumes seed
 * data in which type 1 is "Workstation", type 2 is "Server", status 2 is "Retired" and closed, and
 * questions 3 and 4 are "Operating system" and "Memory (GB)".
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Services.Protocols;
using VelriRen.ApiIntegration.Models;
using VelriRen.ApiIntegration.Models.ReportResult;
using VelriRen.ApiIntegration.Services;
using VelriRen.ApiIntegration.Services.Company;
using Xunit;

namespace LeadApi.Tests
{
    public class ConfigurationTests
    {
        [Fact]
        public void ConfigurationsWithQuestionsAreSavedFoundAndReported()
        {
            var company = new CompanyService(Hosts.Credential).CreateCompany("Massive" + Hosts.Run);
            var configurations = new ConfigurationService(new SimpleApiWebService(Hosts.Credential.Url), Hosts.Credential);

            var laptop = configurations.AddOrUpdateConfiguration(new Configuration
            {
                ConfigurationName = "Laptop 1", ConfigurationTypeId = 1, StatusId = 1, CompanyId = company.Id, SerialNumber = "SN-1",
                ConfigurationQuestions = new List<ConfigurationQuestion> { new ConfigurationQuestion { QuestionId = 3, Answer = "Linux" }, new ConfigurationQuestion { QuestionId = 4, Answer = "16" } },
            });
            var server = configurations.AddOrUpdateConfiguration(new Configuration { ConfigurationName = "Server 1", ConfigurationTypeId = 2, StatusId = 1, CompanyId = company.Id });
            laptop.StatusId = 2;
            // Saving the returned laptop again with StatusId 2 is expected to update it in place,
            // and the single-result searches below depend on that.
            configurations.AddOrUpdateConfiguration(laptop);

            var stored = configurations.GetConfiguration(laptop.Id);
            Assert.Equal(new[] { "Workstation", "Retired", "SN-1" }, new[] { stored.ConfigurationType, stored.Status, stored.SerialNumber });
            // Answers come back with their question text, in the order they were saved.
            Assert.Equal(new[] { "Operating system:Linux", "Memory (GB):16" }, stored.ConfigurationQuestions.Select(q => q.Question + ":" + q.Answer));
            var found = Assert.Single(configurations.FindConfigurationsByCompanyAndType(company.Id, 1));
            // CompanyId on the search result holds the company's CompanyID string, not its numeric
            // Id. ClosedFlag is true because status 2 is a closed status.
            Assert.Equal(new object[] { laptop.Id, company.CompanyID, true }, new object[] { found.Id, found.CompanyId, found.ClosedFlag });
            Assert.Equal(server.Id, Assert.Single(configurations.FindConfigurationsByCompanyAndType(company.Id, 2)).Id);
            // An Id of 0 yields null rather than a SOAP fault, unlike an unknown configuration
            // type on save.
            Assert.Null(configurations.GetConfiguration(0));
            Assert.Throws<SoapException>(() => configurations.AddOrUpdateConfiguration(new Configuration { ConfigurationName = "Odd", ConfigurationTypeId = 99 }));

            var reports = new ReportService(Hosts.Credential);
            // The report arguments are a condition string and a sort column, and sorting by Name
            // puts "Server" before "Workstation".
            Assert.Equal(new[] { "Server", "Workstation" }, reports.RunConfigurationTypeReport("Inactive_Flag = false", "Name").Select(t => t.Name));
            Assert.Equal("Retired", reports.RunConfigurationStatusReport("Closed_Flag = true").Single().ConfigStatus_Desc);
            // Sorted by Id, the laptop is expected first and the server second, which gives closed
            // and then open.
            Assert.Equal(new[] { true, false }, reports.RunReport<ConfigsReportResult>("CompanyRecId = " + company.Id, "Id").Select(c => c.ClosedFlag));
            Assert.Equal(new[] { "Linux", "16" }, reports.RunReport<ConfigurationReportResult>("Config_RecID = " + laptop.Id, "Seq_Nbr").Select(c => c.Answer));
        }
    }
}
