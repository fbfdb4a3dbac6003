/*
 * Builds the condition that selects the default service status of one service board.
 */
namespace VelriRen.ApiIntegration.ReportQueries
{
    public static class ServiceTicketStatusQueries
    {
        public static string GetDefaultServiceStatusForBoardQuery(int boardRecId)
        {
            return string.Format("SR_Board_RecID={0} and default_flag=true", boardRecId);
        }
    }
}
