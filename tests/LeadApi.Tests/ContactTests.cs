/*
 * Covers partner contacts and the records attached to them: creation, the find methods, notes,
 * communication types and values, lookup by email, and group subscriptions. Services that accept a
 * web service share one SimpleApiWebService, and the rest are built from Hosts.Credential. Company
 * names and email domains include Hosts.Run, and the expected counts assume that only this run's
 * contacts match. Later steps reuse norman and harry, so the calls must run in the order written.
 */
using System.Linq;
using System.Web.Services.Protocols;
using VelriRen.ApiIntegration;
using VelriRen.ApiIntegration.Lookups;
using VelriRen.ApiIntegration.Models;
using VelriRen.ApiIntegration.Models.ReportResult;
using VelriRen.ApiIntegration.Services;
using VelriRen.ApiIntegration.Services.Company;
using Xunit;

namespace LeadApi.Tests
{
    public class ContactTests
    {
        [Fact]
        public void ContactsTheirNotesCommunicationsAndGroups()
        {
            var web = new SimpleApiWebService(Hosts.Credential.Url);
            var contacts = new PartnerContactService(Hosts.Credential);
            var company = new CompanyService(Hosts.Credential).CreateCompany("Oscorp" + Hosts.Run);
            var domain = "@oscorp" + Hosts.Run + ".example";

            var norman = contacts.CreateContact(company.CompanyID, "Norman");
            norman.LastName = "Osborn";
            norman.Email = "norman" + domain;
            // AddOrUpdateContact returns the saved contact, so norman is replaced with the stored
            // version.
            norman = contacts.AddOrUpdateContact(norman);
            var harry = contacts.AddOrUpdateContact(new PartnerContact { CompanyId = company.CompanyID, FirstName = "Harry", LastName = "Osborn", Email = "harry" + domain });

            Assert.Equal("Osborn", contacts.GetPartnerContactByRecId(norman.Id).LastName);
            // The leading "%" acts as a wildcard, so both addresses on the domain match, while the
            // exact search below takes the address literally.
            Assert.Equal(2, contacts.FindPartnerContactsByEmailAddress("%" + domain, 10).Count);
            Assert.Equal(harry.Id, Assert.Single(contacts.FindPartnerContactsByExactEmailAddress("harry" + domain, 10)).Id);
            Assert.Equal(2, contacts.FindPartnerContactsByPartnerCompanyName(company.CompanyName).Count);
            Assert.Equal(2, contacts.FindPartnerContactsByPartnerCompanyId(company.Id).Count);
            // The arguments are a condition, a sort column and a row limit, and sorting by
            // FirstName puts Harry first.
            Assert.Equal(new[] { "Harry", "Norman" }, contacts.Find("CompanyRecID = " + company.Id, "FirstName", 5).Select(c => c.FirstName));
            // First and last names are matched here by their starts, "Norm" and "Osb".
            Assert.Equal(norman.Id, Assert.Single(contacts.FindPartnerContacts(null, "Norm", "Osb", 5)).ContactRecID);
            // Creating a contact under a CompanyID that does not exist raises a SOAP fault.
            Assert.Throws<SoapException>(() => contacts.CreateContact("NoSuchCompany" + Hosts.Run, "Nobody"));

            var note = new PartnerContactNoteService(web, Hosts.Credential).AddOrupdatePartnerContactNote(new PartnerContactNote { NoteType = "Call", NoteText = "Asked for a demo" }, norman.Id);
            // The server fills in EnteredBy, which is expected to read back as the API user.
            Assert.Equal(new[] { "Asked for a demo", "apiuser" }, new[] { note.NoteText, note.EnteredBy });

            var types = new PartnerContactCommunicationTypeService(web, Hosts.Credential);
            // Seed data holds five communication types, two of which are email types.
            Assert.Equal(5, types.GetAllCommuncationTypes().Count);
            Assert.Equal(new[] { "Email", "Work Email" }, types.GetEmailCommuncationTypes().Select(t => t.Description));
            var communications = new PartnerContactCommunicationService(web, Hosts.Credential);
            var mobile = communications.AddOrUpdatePartnerContactCommunication(new PartnerContactCommunication { CommunicationType = "PhoneNumber", CommunicationDescription = "Mobile", NewCommunicationValue = "5550001111" }, norman.Id);
            // Making a communication the default also changes the contact's main Email, which is
            // read back below.
            var work = communications.SetPartnerCommunicationDefault(new PartnerContactCommunication { CommunicationType = "EmailAddress", CommunicationDescription = "Work Email", NewCommunicationValue = "n.osborn" + domain }, norman.Id);
            Assert.NotEqual(mobile.Id, work.Id);
            Assert.Equal("n.osborn" + domain, contacts.GetPartnerContactByRecId(norman.Id).Email);
            // ContactLookup searches through ReportService by the work email just made default and
            // should find only Norman.
            var lookup = new ContactLookup("n.osborn" + domain, false, new ReportService(Hosts.Credential));
            Assert.Equal(norman.Id, Assert.Single(lookup.Contacts).Contact_RecID);

            // The injected web service carries the calls, not one made from the credential's Url.
            var groups = new GroupService(web, new AuthenticationCredential("127.0.0.1:1", "acmesite", "apiuser", "apipass"));
            groups.SubscribeContactToGroup(norman.Id, 4, true);
            groups.SubscribeContactToGroup(harry.Id, 4, true);
            groups.UnsubscribeContactFromGroup(harry.Id, 4);
            var members = new ReportService(Hosts.Credential).RunReport<ContactGroupReportResult>("Group_Type_RecID = 4 and Company_RecID = " + company.Id, "Contact_RecID");
            // Ordered by Contact_RecID, Norman is expected before Harry, so only the second row
            // carries the unsubscribe flag.
            Assert.Equal(new[] { false, true }, members.Select(m => m.Unsubscribe_Flag));
            // An unknown group type such as 999 is refused with a SOAP fault.
            Assert.Throws<SoapException>(() => groups.SubscribeContactToGroup(norman.Id, 999, true));
            var companyGroup = new ReportService(Hosts.Credential).RunReport<CompanyGroupReportResult>("Company_RecID = " + company.Id).Single();
            // The booleans become 0 or 1 so that all three values fit in one int array, and the
            // company-level group row is expected to have neither flag set.
            Assert.Equal(new[] { 4, 0, 0 }, new[] { companyGroup.Group_Type_RecID, companyGroup.AllContacts_Flag ? 1 : 0, companyGroup.Unsubscribe_Flag ? 1 : 0 });
            // Only Harry matches the name condition, and the report returns bare Contact_RecID
            // values.
            Assert.Equal(new[] { harry.Id }, new ReportService(Hosts.Credential).RunContactNameReportAndReturnContactRecIDs("Company_RecID = " + company.Id + " and First_Name = 'Harry'"));
        }
    }
}
