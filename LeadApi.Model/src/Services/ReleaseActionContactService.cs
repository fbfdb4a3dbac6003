/*
 * Resolves the contact for a lead within a company that is already resolved. A known contact
 * record ID is fetched directly. Otherwise contacts are searched by first and last name inside the
 * company and the first match is reused. Only when nothing matches is a new contact created, and
 * it is made the company's default contact if the company has none yet. Four service clients are
 * created lazily from the one credential, and the default check runs a contacts report before the
 * company service is asked to set the default.
 */
using VelriRen.ApiIntegration;
using VelriRen.ApiIntegration.Models;
using VelriRen.ApiIntegration.Models.Company;
using VelriRen.ApiIntegration.Models.ReportResult;
using VelriRen.ApiIntegration.Services;
using VelriRen.ApiIntegration.Services.Company;
using System.Collections.Generic;

namespace LeadApi.Model.Services
{
    public class ReleaseActionContactService
    {
        #region Properties
        private ReportService reportSvc;
        protected ReportService ReportSvc
        {
            get
            {
                if (reportSvc == null)
                {
                    reportSvc = new ReportService(ApiCredential);
                }
                return reportSvc;
            }
        }

        private CompanyService companySvc;
        protected CompanyService CompanySvc
        {
            get
            {
                if (companySvc == null)
                {
                    companySvc = new CompanyService(this.ApiCredential);
                }
                return companySvc;
            }
        }

        private PartnerContactService contactSvc;
        protected PartnerContactService ContactSvc
        {
            get
            {
                if (contactSvc == null)
                {
                    contactSvc = new PartnerContactService(this.ApiCredential);
                }
                return contactSvc;
            }
        }

        private CompanyAndContactSearchService searchSvc;
        protected CompanyAndContactSearchService SearchSvc
        {
            get
            {
                if (searchSvc == null)
                {
                    // Unlike the standalone search action, this client gets an empty freemail
                    // list; its searches here go by name and company record ID with no email.
                    searchSvc = new CompanyAndContactSearchService(new List<string>(), this.ApiCredential);
                }
                return searchSvc;
            }
        }

        private AuthenticationCredential apiCredential;
        protected AuthenticationCredential ApiCredential
        {
            get { return apiCredential; }
            set { apiCredential = value; }
        }
        #endregion

        #region Constructor
        public ReleaseActionContactService(AuthenticationCredential apiCredential)
        {
            ApiCredential = apiCredential;
        }
        #endregion

        #region Public Methods
        public void Release(int companyRecId, string companyId, int contactRecId, string firstName, string lastName, string email, string phone, out PartnerContact contact)
        {
            // A positive contactRecId comes from an earlier match and skips the name search; 0
            // triggers it.
            if (contactRecId > 0)
            {
                contact = ContactSvc.GetPartnerContactByRecId(contactRecId);
            }
            else
            {
                // The email argument is empty, so a contact in the company with the same first and
                // last name counts as a match even if the lead's email differs. For example, a
                // lead named Ann Lee reuses any existing Ann Lee under companyRecId.
                CompanyAndContactSearchResult searchResult = SearchSvc.GetCompanyAndContactMatches(string.Empty, firstName, lastName, companyRecId);
                if (searchResult.ContactMatches.Count > 0)
                {
                    contact = ContactSvc.GetPartnerContactByRecId(searchResult.ContactMatches[0]);
                }
                else
                {
                    contact = CreateContactModel(companyId, firstName, lastName, email, phone);
                    contact = ContactSvc.AddOrUpdateContact(contact);

                    // This uses the Id returned by AddOrUpdateContact, so it must run after the
                    // save. A contact found by search never becomes the default here.
                    TrySetDefaultContact(companyRecId, contact.Id);
                }
            }
        }
        #endregion

        #region Protected Methods
        protected PartnerContact CreateContactModel(string companyId, string firstName, string lastName, string email, string phone)
        {
            PartnerContact contact = new PartnerContact();
            contact.CompanyId = companyId;
            contact.FirstName = firstName;
            contact.LastName = lastName;
            contact.Email = email;
            contact.Phone = phone;

            return contact;
        }

        protected void TrySetDefaultContact(int companyRecId, int contactRecId)
        {
            if (!CompanyHasDefaultContact(companyRecId))
            {
                CompanySvc.SetDefaultContact(companyRecId, contactRecId);
            }
        }

        protected bool CompanyHasDefaultContact(int companyRecId)
        {
            // For example, companyRecId 42 yields the condition CompanyRecID = 42 and default_flag
            // = true. Any returned row means the company already has a default contact.
            string strConditions = string.Format("CompanyRecID = {0} and default_flag = true", companyRecId);
            List<ContactsReportResult> results = ReportSvc.RunReport<ContactsReportResult>(strConditions);
            return results.Count > 0;
        }
        #endregion
    }
}
