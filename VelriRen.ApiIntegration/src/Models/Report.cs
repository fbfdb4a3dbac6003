/*
 * Carries a report request: its name, condition text and optional limit.
 */
namespace VelriRen.ApiIntegration.Models
{
    public class Report
    {

        public string ReportName { get; set; }
        public string Conditions { get; set; }
        public int? Limit { get; set; }

    }
}
