/*
 * Records a lead's form submission against a marketing campaign. An active-campaign report turns
 * the campaign code into a campaign record ID, and the URL is cut to the length the submission
 * model allows. The filled submission is sent to the marketing service and also returned through
 * the out parameter. The report and marketing clients are created lazily from the constructor's
 * credential.
 */
using VelriRen.ApiIntegration;
using VelriRen.ApiIntegration.Models;
using VelriRen.ApiIntegration.Services;
using System.Collections.Generic;

namespace LeadApi.Model.Services
{
    public class ReleaseActionFormSubmittedService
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

        private MarketingService marketingSvc;
        protected MarketingService MarketingSvc
        {
            get
            {
                if (marketingSvc == null)
                {
                    marketingSvc = new MarketingService(ApiCredential);
                }
                return marketingSvc;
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
        public ReleaseActionFormSubmittedService(AuthenticationCredential apiCredential)
        {
            ApiCredential = apiCredential;
        }
        #endregion

        #region Public Methods
        public void Release(string campaignCode, int contactRecId, string url, string pageType, out RecordFormSubmission submission)
        {
            submission = new RecordFormSubmission();
            submission.CampaignRecId = GetCampaignCodeRecId(campaignCode);
            submission.ContactRecId = contactRecId;
            submission.Url = FormatUrl(url);
            submission.PageType = pageType;

            MarketingSvc.RecordFormSubmission(submission);
        }
        #endregion

        #region Protected Methods
        protected string FormatUrl(string url)
        {
            string formattedUrl;
            // Strings no longer than URL_MAX_LENGTH pass through unchanged; longer ones keep only
            // their first URL_MAX_LENGTH characters.
            if (url.Length > RecordFormSubmission.URL_MAX_LENGTH)
            {
                formattedUrl = url.Substring(0, RecordFormSubmission.URL_MAX_LENGTH);
            }
            else
            {
                formattedUrl = url;
            }
            return formattedUrl;
        }

        protected int GetCampaignCodeRecId(string campaignCode)
        {
            // Single quotes are doubled because the code is placed inside a quoted literal in the
            // condition text; for example, O'Neil becomes O''Neil. A null code stays null.
            string escapedCampaignCode = campaignCode == null ? null : campaignCode.Replace("'", "''");
            string strConditions = string.Format("Marketing_ID = '{0}' and Inactive_Flag = false", escapedCampaignCode);
            // Only campaigns with Inactive_Flag false are considered, and only the first returned
            // campaign's record ID is used.
            List<MarketingCampaign> campaignCodes = ReportSvc.RunReport<MarketingCampaign>(strConditions, 1);
            return campaignCodes[0].Marketing_Campaign_RecID;
        }
        #endregion
    }
}
