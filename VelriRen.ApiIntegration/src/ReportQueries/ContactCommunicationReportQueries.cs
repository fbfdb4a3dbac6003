/*
 * Builds a Contact_Communication_Desc equality condition, passing the description through
 * DataCleanser.CleanseQuotedValue before it is quoted.
 */
using VelriRen.ApiIntegration.Helpers;

namespace VelriRen.ApiIntegration.ReportQueries
{
    public static class ContactCommunicationReportQueries
    {
        public static string GetContactCommunicationQuery(string description)
        {
            var query = string.Format("Contact_Communication_Desc = '{0}'", DataCleanser.CleanseQuotedValue(description));
            return query;
        }
    }
}
