/*
 * Records marketing events (campaign impressions, email opens, link clicks and form submissions)
 * through a remote API. Each public method has MarketingApiHelper build an XML client action that
 * carries the stored credential. It then sends that action with ProcessClientAction on the
 * injected or default IApiWebService, and no value from the reply reaches the caller.
 */
using VelriRen.ApiIntegration.Helpers;
using VelriRen.ApiIntegration.Interfaces;
using VelriRen.ApiIntegration.Models;

namespace VelriRen.ApiIntegration.Services
{
    public class MarketingService
    {
        IApiWebService apiWebService;
        ApiHelper apiHelper;
        MarketingApiHelper marketingApiHelper;
        AuthenticationCredential authenticationCredential;

        /// <summary>
        /// Reads authenticationCredential.Url before the body runs, so a null credential throws a
        /// NullReferenceException here; the chained constructor receives a SimpleApiWebService
        /// pointed at that Url.
        /// </summary>
        public MarketingService(AuthenticationCredential authenticationCredential)
            : this(new SimpleApiWebService(authenticationCredential.Url), authenticationCredential) 
        {
        }

        public MarketingService(IApiWebService apiWebService, AuthenticationCredential authenticationCredential)
        {
            this.authenticationCredential = authenticationCredential;
            marketingApiHelper = new MarketingApiHelper();
            this.apiWebService = apiWebService;
            apiHelper = new ApiHelper();
        }

        public void RecordCampaignImpression(int campaignRecId)
        {
            string xmlClientAction = marketingApiHelper.FormatRecordCampaignImpressionAction(authenticationCredential, campaignRecId);
            // Any exception from ProcessClientAction propagates to the caller, and the reply
            // string is not parsed.
            string response = apiWebService.ProcessClientAction(xmlClientAction);
        }

        public void RecordEmailOpened(int campaignRecId, int contactRecId)
        {
            string xmlClientAction = marketingApiHelper.FormatRecordEmailOpened(authenticationCredential, campaignRecId, contactRecId);
            string response = apiWebService.ProcessClientAction(xmlClientAction);
        }

        public void RecordLinkClicked(int campaignRecId, int contactRecId, string url)
        {
            // The url is handed unchanged to the helper together with both record ids.
            string xmlClientAction = marketingApiHelper.FormatRecordLinkClicked(authenticationCredential, campaignRecId, contactRecId, url);
            string response = apiWebService.ProcessClientAction(xmlClientAction);
        }

        public void RecordFormSubmission(RecordFormSubmission recordFormSubmission)
        {
            string xmlClientAction = marketingApiHelper.FormatRecordFormSubmission(authenticationCredential, recordFormSubmission);
            string response = apiWebService.ProcessClientAction(xmlClientAction);
        }
    }
}
