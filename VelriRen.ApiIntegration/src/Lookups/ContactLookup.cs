/*
 * Looks up contacts by a communication description in two report runs. The first run returns the
 * contact rec IDs whose communication matches, and the second loads the contact rows for those
 * IDs, filtered by the disabled flag. The result is fixed at construction.
 */
using System.Collections.Generic;
using VelriRen.ApiIntegration.Models.ReportResult;
using VelriRen.ApiIntegration.ReportQueries;
using VelriRen.ApiIntegration.Services;

namespace VelriRen.ApiIntegration.Lookups
{
    public class ContactLookup
    {
        protected IList<ContactsReportResult> contacts { get; set; }
        public IList<ContactsReportResult> Contacts
        {
            get { return contacts; }
        }

        public ContactLookup(string contactCommunicationDescription, bool disabled, ReportService rptSvc)
        {
            var contactRecIDList = rptSvc.RunContactCommunicationReportAndReturnContactRecIDs(ContactCommunicationReportQueries.GetContactCommunicationQuery(contactCommunicationDescription));
            // With no matching IDs, the second report is not run and Contacts becomes an empty
            // list.
            if (contactRecIDList.Count > 0)
            {
                contacts = rptSvc.RunReport<ContactsReportResult>(ContactsReportQueries.GetContactsReportQuery(contactRecIDList.ToArray(), disabled));
            }
            else
            {
                contacts = new List<ContactsReportResult>();
            }
        }
    }
}
