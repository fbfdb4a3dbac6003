/*
 * Holds one configuration status row, with its record ID, description, and closed and default
 * flags, and reports it under the fixed name "ConfigStatuses".
 */
using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.ReportResult
{
    public class ConfigStatusesReportResult : IReportResult
    {
        public int Config_Status_Recid { get; set; }
        public string ConfigStatus_Desc { get; set; }
        public bool Closed_Flag { get; set; }
        public bool Default_Flag { get; set; }

        public string GetReportName()
        {
            return "ConfigStatuses";
        }
    }
}
