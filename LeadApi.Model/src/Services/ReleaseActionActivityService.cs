/*
 * Records a lead as one activity in the API: Release builds an Activity from the company, contact
 * and opportunity ids, the setup values and the end user's input, then saves it through
 * AddOrUpdateActivityWithCleanse and hands the saved result back through the out parameter. The
 * notes are plain text built line by line from the input.
 */
using System.Text;
using VelriRen.ApiIntegration;
using VelriRen.ApiIntegration.Models.Activity;
using VelriRen.ApiIntegration.Services.Activity;
using LeadApi.Model.Interfaces;

namespace LeadApi.Model.Services
{
    public class ReleaseActionActivityService
    {
        /// <summary>
        /// Twelve-hour clock with the AM/PM designator attached and no space; the date separator
        /// and designator come from the current culture. After ToLower a time of 15:05:09 ends in
        /// 03:05:09pm.
        /// </summary>
        public static readonly string DATE_TIME_FORMAT = "MM/dd/yyyy hh:mm:sstt";
        AuthenticationCredential apiCredential;
        ActivityService activitySvc;

        /// <summary>
        /// Created on first use and then reused for this instance, so setting ApiCredential after
        /// that does not affect the cached service.
        /// </summary>
        protected ActivityService ActivitySvc
        {
            get
            {
                if (activitySvc == null)
                {
                    activitySvc = new ActivityService(ApiCredential);
                }
                return activitySvc;
            }
        }

        protected AuthenticationCredential ApiCredential
        {
            get { return apiCredential; }
            set { apiCredential = value; }
        }

        public ReleaseActionActivityService(AuthenticationCredential apiCredential)
        {
            ApiCredential = apiCredential;
        }

        public void Release(string companyId, int contactRecId, int opportunityRecId, string subject, string type,
            string assignTo, string campaignCode, string setupActivityNote, string conversionUrl, IEndUserLeadSubmissionInputModel endUserInput, out Activity activity)
        {
            var activityModel = CreateActivityModel(companyId, contactRecId, opportunityRecId, subject, type, assignTo,
                campaignCode, setupActivityNote, conversionUrl, endUserInput);
            // If the save throws, the exception propagates and the caller never receives the
            // activity.
            activity = ActivitySvc.AddOrUpdateActivityWithCleanse(activityModel);
        }

        protected Activity CreateActivityModel(string companyId, int contactRecId, int opportunityRecId, string subject,
            string type, string assignTo, string campaignCode, string setupActivityNote, string conversionUrl, IEndUserLeadSubmissionInputModel endUserInput)
        {
            // The due date is today's local date, and the contact is referenced by its record id
            // only.
            var activity = new Activity
            {
                CompanyId = companyId,
                Contact = new ActivityContact(contactRecId),
                OpportunityId = opportunityRecId,
                Subject = subject,
                DueDate = System.DateTime.Today,
                Type = type,
                AssignTo = assignTo,
                Campaign = campaignCode,
                Notes = GetActivityNotes(setupActivityNote, conversionUrl, endUserInput)
            };
            return activity;
        }

        /// <summary>
        /// Builds the notes: an optional heading from the setup note ending in a colon, then name,
        /// company, email and phone lines that are always written even when empty, then address
        /// lines only when non-blank, the submission time and conversion URL, and finally the
        /// comments under a separator line when present. A null endUserInput throws on the first
        /// field read.
        /// </summary>
        protected string GetActivityNotes(string setupActivityNote, string conversionUrl,
            IEndUserLeadSubmissionInputModel endUserInput)
        {
            var activityNote = new StringBuilder();
            if (!string.IsNullOrWhiteSpace(setupActivityNote))
            {
                activityNote.AppendLine(setupActivityNote + ":");
            }
            activityNote.AppendLine(string.Format("First name: {0}", endUserInput.firstName));
            activityNote.AppendLine(string.Format("Last name: {0}", endUserInput.lastName));
            activityNote.AppendLine(string.Format("Company: {0}", endUserInput.company));
            activityNote.AppendLine(string.Format("Email: {0}", endUserInput.email));
            activityNote.AppendLine(string.Format("Phone: {0}", endUserInput.phone));
            if (!string.IsNullOrWhiteSpace(endUserInput.address1))
            {
                activityNote.AppendLine(string.Format("Address: {0}", endUserInput.address1));
            }
            if (!string.IsNullOrWhiteSpace(endUserInput.city))
            {
                activityNote.AppendLine(string.Format("City: {0}", endUserInput.city));
            }
            if (!string.IsNullOrWhiteSpace(endUserInput.state))
            {
                activityNote.AppendLine(string.Format("State: {0}", endUserInput.state));
            }
            if (!string.IsNullOrWhiteSpace(endUserInput.zip))
            {
                activityNote.AppendLine(string.Format("Zip: {0}", endUserInput.zip));
            }
            if (!string.IsNullOrWhiteSpace(endUserInput.country))
            {
                activityNote.AppendLine(string.Format("Country: {0}", endUserInput.country));
            }
            // Now is read when the notes are built, in the server's local time.
            activityNote.AppendLine(string.Format("Date Submitted: {0}",
                System.DateTime.Now.ToString(DATE_TIME_FORMAT).ToLower()));
            activityNote.AppendLine(string.Format("Conversion URL: {0}", conversionUrl));

            if (!string.IsNullOrWhiteSpace(endUserInput.comments))
            {
                activityNote.AppendLine("________________________________________________");
                activityNote.AppendLine(string.Format("Form Comments: {0}", endUserInput.comments));
            }
            return activityNote.ToString();
        }
    }
}
