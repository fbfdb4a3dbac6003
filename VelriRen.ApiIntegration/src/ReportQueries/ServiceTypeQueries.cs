/*
 * Builds a condition that selects service types by board rec id and inactive flag.
 */
namespace VelriRen.ApiIntegration.ReportQueries
{
    public static class ServiceTypeQueries
    {
        public static string GetServiceTypeQuery(int boardRecId, bool inactive)
        {
            return string.Format("SR_Board_RecID = {0} and Inactive_Flag = {1}", boardRecId, inactive);
        }
    }
}
