/*
 * Sends activity add/update and get requests. Each call converts the activity or rec id to request
 * XML with ActivityApiHelper, passes that XML to IApiWebService.ProcessClientAction, and converts
 * the response XML back into an Activity. The cleanse path runs first and can fill in a missing
 * contact with the company's default contact, which it finds with a ReportService report query
 * over the same web service and credential.
 */
using VelriRen.ApiIntegration.Interfaces;
using VelriRen.ApiIntegration.Models.Activity;
using VelriRen.ApiIntegration.Helpers;
using VelriRen.ApiIntegration.Helpers.Activity;

namespace VelriRen.ApiIntegration.Services.Activity
{
    public class ActivityService
    {
        private IApiWebService apiWebService;
        private ApiHelper apiHelper;
        private ActivityApiHelper activityApiHelper;
        private AuthenticationCredential authenticationCredential;

        /// <summary>
        /// Builds a SimpleApiWebService from credential.Url, so the credential must not be null.
        /// </summary>
        public ActivityService(AuthenticationCredential credential) : this(new SimpleApiWebService(credential.Url), credential)
        {
        }

        public ActivityService(IApiWebService apiWebService, AuthenticationCredential credential)
        {
            this.authenticationCredential = credential;
            this.apiWebService = apiWebService;
            this.activityApiHelper = new ActivityApiHelper();
            this.apiHelper = new ApiHelper();
        }

        public Models.Activity.Activity AddOrUpdateActivityWithCleanse(Models.Activity.Activity activity)
        {
            // Cleansing changes the passed activity in place before it is serialized.
            CleanseActivity(activity);
            return AddOrUpdateActivity(activity);
        }

        public Models.Activity.Activity AddOrUpdateActivity(Models.Activity.Activity activity)
        {
            var xmlRequest = activityApiHelper.convertActivityToAddOrUpdateXml(this.authenticationCredential, activity);
            string xmlResponse = this.apiWebService.ProcessClientAction(xmlRequest);

            return activityApiHelper.ConvertXmlToActivity(xmlResponse, this.authenticationCredential);
        }

        public Models.Activity.Activity GetActivity(int activityRecId)
        {
            var xmlRequest = this.activityApiHelper.ConvertActivityToGetXml(
                this.authenticationCredential, activityRecId);

            string xmlResponse = this.apiWebService.ProcessClientAction(xmlRequest);
            return this.activityApiHelper.ConvertXmlToActivity(xmlResponse, this.authenticationCredential);
        }

        private void CleanseActivity(Models.Activity.Activity activity)
        {
            if (activity != null)
            {
                // A default contact is looked up when there is no contact, or when the contact id
                // is below 1 and either the first or the last name is empty.
                if (activity.Contact == null ||
                    (activity.Contact.ContactId < 1 &&
                     (string.IsNullOrEmpty(activity.Contact.FirstName) || string.IsNullOrEmpty(activity.Contact.LastName))))
                {
                    this.SetDefaultContact(activity);
                }
            }
        }

        private void SetDefaultContact(Models.Activity.Activity activity)
        {
            // The report runs through the same web service and credential as the activity calls.
            var reportService = new ReportService(this.apiWebService, this.authenticationCredential);
            var contactQuery = string.Format("COMPANY_ID = '{0}' and DEFAULT_FLAG = TRUE",
                                             DataCleanser.CleanseQuotedValue(activity.CompanyId));

            var theContactResults = reportService.RunReport<VelriRen.ApiIntegration.Models.ReportResult.ContactReportResult>(contactQuery);

            // If the company has no default contact, the activity is left unchanged. Otherwise the
            // first result's Contact_RecID is used.
            if (theContactResults.Count > 0)
            {
                // A contact object is created only once a default contact has been found.
                if (activity.Contact == null)
                {
                    activity.Contact = new ActivityContact();
                }
                activity.Contact.ContactId = theContactResults[0].Contact_RecID;
            }

        }

    }
}
