/*
 * Carries the same four properties as ConfigStatusesReportResult and returns the same
 * "ConfigStatuses" name, so the two types look identical through IReportResult.
 */
using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.ReportResult
{
    public class ConfigurationStatusResult : IReportResult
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
