/*
 * Carries one validated lead submission through the release steps in a fixed order and collects
 * every result in a ReleaseLog. Each step is its own action object built from the same credential.
 * The steps are a company-and-contact search, then the company, then the contact, then an
 * opportunity when the submission asks for one, then an activity, and finally a form-submission
 * record. Later steps read IDs that earlier steps wrote into the log, so the order cannot change
 * freely. The search matches decide whether the company and contact steps fetch existing records
 * or create new ones.
 */
using VelriRen.ApiIntegration;
using VelriRen.ApiIntegration.Models;
using LeadApi.Model.Entities;
using LeadApi.Model.InputModels;
using System.Collections.Generic;

namespace LeadApi.Model.Services
{
    public class ReleaseManagementService
    {
        #region Properties
        private AuthenticationCredential apiCredential;
        protected AuthenticationCredential ApiCredential
        {
            get { return apiCredential; }
            set { apiCredential = value; }
        }
        private IList<string> freemailList;
        protected IList<string> FreemailList
        {
            get { return freemailList; }
            set { freemailList = value; }
        }
        #endregion
        #region Contructor
        public ReleaseManagementService(
            AuthenticationCredential apiCredential, IList<string> freemailList)
        {
            ApiCredential = apiCredential;
            FreemailList = freemailList;
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Results are written straight into the log's fields through out arguments, which C#
        /// allows for fields or variables but not properties. If a step throws, the log is not
        /// returned, and nothing here undoes the steps already done.
        /// </summary>
        public ReleaseLog Release(LeadSubmissionInputModel validatedSubmission)
        {
            LeadSubmissionInputModel sub = validatedSubmission;
            ReleaseLog releaseLog = new ReleaseLog(sub);

            ReleaseActionCompanyAndContactSearchService companySearch =
                new ReleaseActionCompanyAndContactSearchService(ApiCredential, FreemailList);
            ReleaseActionCompanyService companyService =
                new ReleaseActionCompanyService(ApiCredential);
            ReleaseActionContactService contactService =
                new ReleaseActionContactService(ApiCredential);
            ReleaseActionOpportunityService opportunityService =
                new ReleaseActionOpportunityService(ApiCredential);
            ReleaseActionActivityService activityService =
                new ReleaseActionActivityService(ApiCredential);
            ReleaseActionFormSubmittedService formSubmittedService =
                new ReleaseActionFormSubmittedService(ApiCredential);

            // Perform Search action
            companySearch.Release(sub.email, sub.company, out releaseLog.companyAndContactSearchResult);

            // Perform Company Service action
            companyService.Release(
                GetCompanyRecId(releaseLog.companyAndContactSearchResult),
                sub.company, sub.companyType, sub.companyTerritory, sub.country, sub.address1, sub.city, sub.state, sub.zip, sub.phone,
                out releaseLog.company);

            // Perform Contact service actions
            contactService.Release(releaseLog.company.Id, releaseLog.company.CompanyID,
                GetContactRecId(releaseLog.companyAndContactSearchResult),
                sub.firstName, sub.lastName, sub.email, sub.phone,
                out releaseLog.contact);

            // Perform Opportunity service actions
            if (sub.createOpportunity)
            {
                // The company name doubles as the opportunity name, and the submission's memberId
                // is passed as the primary sales rep. When this step is skipped, the activity step
                // receives 0 as the opportunity ID.
                opportunityService.Release(releaseLog.company.Id, releaseLog.contact.Id, releaseLog.company.CompanyName,
                    sub.memberId, sub.marketingCampaign,
                    out releaseLog.opportunity);
            }

            // Perform Create Activity service actions
            activityService.Release(
                releaseLog.company.CompanyID,
                releaseLog.contact.Id,
                releaseLog.opportunity != null ? releaseLog.opportunity.Id : 0,
                sub.activitySubject, sub.activityType,
                sub.memberId, sub.marketingCampaign,
                sub.activityNote, sub.submissionUrl, validatedSubmission,
                out releaseLog.activity
                );

            // Perform Submit Form service actions
            formSubmittedService.Release(sub.marketingCampaign, releaseLog.contact.Id,
                sub.submissionUrl, sub.pageType,
                out releaseLog.recordFormSubmission);

            return releaseLog;
        }
        #endregion
        #region Protected Methods
        /// <summary>
        /// Returns the first company match's record ID, or 0 when nothing matched, which tells the
        /// company step to create a company.
        /// </summary>
        protected int GetCompanyRecId(CompanyAndContactSearchResult searchResult)
        {
            int companyRecId;
            if (searchResult.CompanyMatches.Count > 0)
            {
                companyRecId = searchResult.CompanyMatches[0].CompanyRecID;
            }
            else
            {
                companyRecId = 0;
            }

            return companyRecId;
        }

        protected int GetContactRecId(CompanyAndContactSearchResult searchResult)
        {
            int contactId;
            // A contact match is used only when a company also matched. For example, a contact
            // match with no company match yields 0, so the contact step searches again by name
            // inside the newly created company.
            if (searchResult.CompanyMatches.Count > 0 &&
                searchResult.ContactMatches.Count > 0)
            {
                contactId = searchResult.ContactMatches[0];
            }
            else
            {
                contactId = 0;
            }

            return contactId;
        }
        #endregion
    }
}
