/*
 * Builds filter strings for a company's open opportunities, optionally narrowed by owner level,
 * and for a single opportunity by rec id.
 */
namespace VelriRen.ApiIntegration.ReportQueries
{
    public static class OpportunityReportQueries
    {

        /// <summary>
        /// Format template with one placeholder; {0} takes the company rec id.
        /// </summary>
        public static string COMPANY_OPEN_OPPS =
            "CompanyRecId = {0} and Closed_Flag = false";

        public static string GetCompanyOpenOppsQuery(int coRecId)
        {
            return string.Format(COMPANY_OPEN_OPPS, coRecId);
        }

        /// <summary>
        /// Same condition as the template, plus an owner_level_recid equality in {1}.
        /// </summary>
        public static string GetCompanyOpenOppsQuery(int coRecId, int olRecId)
        {
            return string.Format("CompanyRecId = {0} and Closed_Flag = false and owner_level_recid = {1}", coRecId, olRecId);
        }

        public static string GetOpportunity(int opportunityRecId)
        {
            return string.Format("Opportunity_RecID = {0}", opportunityRecId);
        }
    }
}
