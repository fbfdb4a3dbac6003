/*
 * Holds one row of the Schedule report, a RecID alongside a Schedule_RecID, and returns the fixed
 * name Schedule.
 */
using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.ReportResult
{
    public class ScheduleReportResult : IReportResult
    {
        public int RecID { get; set; }
        public int Schedule_RecID { get; set; }

        public string GetReportName()
        {
            return "Schedule";
        }
    }
}
