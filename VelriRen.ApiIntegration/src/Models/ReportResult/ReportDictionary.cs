/*
 * Keeps report name strings in one place; Configs matches what ConfigsReportResult returns.
 */
using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.ReportResult
{
    public static class ReportDictionary
    {
        public static readonly string Configs = "Configs";
    }
}
