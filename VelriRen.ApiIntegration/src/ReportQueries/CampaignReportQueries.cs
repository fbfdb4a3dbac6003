/*
 * Builds campaign filter strings, either by numeric Marketing_Campaign_RecID or by the text
 * Marketing_ID. The text id goes through DataCleanser.CleanseQuotedValue before it is placed
 * inside single quotes.
 */
using VelriRen.ApiIntegration.Helpers;

namespace VelriRen.ApiIntegration.ReportQueries
{
    public static class CampaignReportQueries
    {
        public static string GetCampaignRecIdQuery(int recId)
        {
            var query = string.Format("Marketing_Campaign_RecID = {0}", recId);
            return query;
        }

        public static string GetCampaignQuery(string campaignId)
        {
            var cleanCampaignId = DataCleanser.CleanseQuotedValue(campaignId);
            var query = string.Format("Marketing_ID = '{0}'", cleanCampaignId);
            return query;
        }
    }
}
