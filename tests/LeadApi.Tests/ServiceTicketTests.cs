/*
 * Creates service tickets, updates and notes them, and changes their status with and without
 * notification. It also checks the seeded service reference reports. The ticket and note services
 * share one SimpleApiWebService built from the credential's Url. Status changes take a callback
 * that runs for ticket ids that do not exist: the test fails if it runs for the real tickets and
 * collects its arguments for the missing ones.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Services.Protocols;
using VelriRen.ApiIntegration.Models;
using VelriRen.ApiIntegration.Models.ReportResult;
using VelriRen.ApiIntegration.ReportQueries;
using VelriRen.ApiIntegration.Services;
using VelriRen.ApiIntegration.Services.Company;
using Xunit;

namespace LeadApi.Tests
{
    public class ServiceTicketTests
    {
        [Fact]
        public void TicketsAreCreatedUpdatedNotedAndChangeStatus()
        {
            var web = new SimpleApiWebService(Hosts.Credential.Url);
            var company = new CompanyService(Hosts.Credential).CreateCompany("Soylent" + Hosts.Run);
            var contact = new PartnerContactService(Hosts.Credential).AddOrUpdateContact(new PartnerContact { CompanyId = company.CompanyID, FirstName = "Sol", LastName = "Roth", Email = "sol@soylent" + Hosts.Run + ".example" });
            var tickets = new ServiceTicketService(web, Hosts.Credential);

            // Passing the contact's email links the ticket to that contact. The problem
            // description becomes the first note, and a new ticket starts with status New.
            var printer = tickets.CreateServiceTicket(new ServiceTicket("Printer jams") { Board = "Help Desk", CompanyId = company.CompanyID, ProblemDescription = "Tray 2 jams" }, contact.Email);
            var install = tickets.CreateServiceTicket(new ServiceTicket("New laptop") { Board = "Projects", CompanyId = company.CompanyID });
            Assert.Equal(new[] { "New", contact.Id.ToString(), "Tray 2 jams" }, new[] { printer.StatusName, printer.ContactRecId.ToString(), printer.Notes.Single().NoteText });
            printer.Priority = "Priority 2 - High";
            tickets.UpdateServiceTicket(printer);
            // The note is attached by the ticket's record id and comes back after the description
            // note.
            new ServiceTicketNoteService(web, Hosts.Credential).AddOrUpdateNote(new ServiceTicketNote { NoteText = "Replaced roller", IsPartOfResolution = true }, printer.SRServiceRecID);

            // The notifying variant returns the changed ticket. The callback asserts false, so it
            // must not run for an existing ticket.
            var changed = tickets.ChangeServiceTicketStatus(printer.SRServiceRecID, "Closed", company.Id, (id, status, companyId) => Assert.True(false, "not expected"));
            var quiet = tickets.ChangeServiceTicketStatusWithoutNotification(install.SRServiceRecID, "Done", company.Id, (id, status, companyId) => Assert.True(false, "not expected"));
            var missed = new List<object[]>();
            // For a missing id, the callback receives the id, status and company id exactly as
            // passed, and the returned ticket has a record id of 0.
            var notFound = tickets.ChangeServiceTicketStatus(99999, "Closed", company.Id, (id, status, companyId) => missed.Add(new object[] { id, status, companyId }));
            tickets.ChangeServiceTicketStatusWithoutNotification(99998, "Done", company.Id, (id, status, companyId) => missed.Add(new object[] { id, status, companyId }));

            var stored = tickets.GetServiceTicketByRecId(printer.SRServiceRecID);
            Assert.Equal(new[] { "Closed", "Priority 2 - High", company.CompanyName }, new[] { changed.StatusName, stored.Priority, stored.CompanyName });
            Assert.Equal(new[] { "Tray 2 jams", "Replaced roller" }, stored.Notes.Select(n => n.NoteText));
            // The non-notifying variant returns a ticket whose ProcessNotifications is false.
            Assert.False(quiet.ProcessNotifications);
            Assert.Equal(new[] { new object[] { 99999, "Closed", company.Id }, new object[] { 99998, "Done", company.Id } }, missed);
            Assert.Equal(0, notFound.SRServiceRecID);
            // Both tickets now count as closed in the report, which is sorted by TicketNbr, and
            // the status descriptions are expected in that order.
            var rows = new ReportService(Hosts.Credential).RunReport<ServiceReportResult>("company_recid = " + company.Id + " and Closed_Flag = true", "TicketNbr");
            Assert.Equal(new[] { "Closed", "Done" }, rows.Select(r => r.status_description));
            // A board name that does not exist makes ticket creation fail with a SoapException.
            Assert.Throws<SoapException>(() => tickets.CreateServiceTicket(new ServiceTicket("Lost") { Board = "No Such Board" }));
        }

        [Fact]
        public void ServiceReferenceReportsFilterTheSeedRows()
        {
            var reports = new ReportService(Hosts.Credential);

            Assert.Equal(2, reports.RunServiceBoardReport("Inactive_Flag = false").Count);
            // This report variant leaves Last_Update null for the matched board.
            Assert.Null(reports.RunServiceBoardNoDateReport("Board_Name = 'Old Board'").Single().Last_Update);
            Assert.Equal("New", reports.RunServiceStatusReport(ServiceTicketStatusQueries.GetDefaultServiceStatusForBoardQuery(2)).Single().Service_Status_Desc);
            Assert.Equal(new[] { "Break/Fix", "Request" }, reports.RunServiceTypeReport(ServiceTypeQueries.GetServiceTypeQuery(1, false)).Select(t => t.ServiceType));
            Assert.Equal("Priority 3 - Normal", reports.RunServicePriorityReport("Default_Flag = true").Single().Service_Priority_Desc);
        }
    }
}
