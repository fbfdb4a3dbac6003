/*
 * Carries one lead form submission: the end user's contact details and comments, and the setup
 * choices that say how the lead is recorded.
 */
using LeadApi.Model.Interfaces;

namespace LeadApi.Model.InputModels
{
    public class LeadSubmissionInputModel : IEndUserLeadSubmissionInputModel
    {
        /// <summary>
        /// GetActivityNotes reads these eleven end-user fields through the interface and writes
        /// them into the activity notes; blank address, city, state, zip, country and comments are
        /// left out there.
        /// </summary>
        public virtual string firstName { get; set; }
        public virtual string lastName { get; set; }
        public virtual string company { get; set; }
        public virtual string email { get; set; }
        public virtual string phone { get; set; }
        public virtual string address1 { get; set; }
        public virtual string city { get; set; }
        public virtual string state { get; set; }
        public virtual string zip { get; set; }
        public virtual string country { get; set; }
        public virtual string comments { get; set; }

        public virtual string companyType { get; set; }
        public virtual string companyTerritory { get; set; }
        /// <summary>
        /// Defaults to false when the submission does not supply it.
        /// </summary>
        public virtual bool createOpportunity { get; set; }
        public virtual string activityType { get; set; }
        public virtual string activitySubject { get; set; }
        public virtual string activityNote { get; set; }
        public virtual string memberId { get; set; }
        public virtual string marketingCampaign { get; set; }
        public virtual string submissionUrl { get; set; }
        public virtual string pageType { get; set; }
    }
}
