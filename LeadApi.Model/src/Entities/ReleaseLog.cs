/*
 * Collects one lead submission together with the search result and the company, contact,
 * opportunity, activity and form-submission records made while handling it.
 */
using VelriRen.ApiIntegration.Models;
using VelriRen.ApiIntegration.Models.Company;
using VelriRen.ApiIntegration.Models.Activity;
using VelriRen.ApiIntegration.Models.Opportunity;
using LeadApi.Model.InputModels;

namespace LeadApi.Model.Entities
{
    public class ReleaseLog
    {
        public LeadSubmissionInputModel submission;
        public CompanyAndContactSearchResult companyAndContactSearchResult;
        public Company company;
        public PartnerContact contact;
        public Opportunity opportunity;
        public Activity activity;
        public RecordFormSubmission recordFormSubmission;

        /// <summary>
        /// Only the submission is set here; every other field stays null until something assigns
        /// it.
        /// </summary>
        public ReleaseLog(LeadSubmissionInputModel submission)
        {
            this.submission = submission;
        }
    }
}
