/*
 * Builds an Owner_Level_RecID equality condition; for example, 7 gives "Owner_Level_RecID = 7".
 */
namespace VelriRen.ApiIntegration.ReportQueries
{
    public static class BillingUnitLocationReportQueries
    {
        public static string GetBillingUnitLocQuery(int ownerLevelRecId)
        {
            var query = string.Format("Owner_Level_RecID = {0}", ownerLevelRecId);
            return query;
        }
    }
}
