/*
 * Holds one row of the Market report, a market id and its name, and returns the fixed name Market.
 */
using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.ReportResult
{
    public class MarketReportResult : IReportResult
    {
        public int MarketId { get; set; }
        public string MarketName { get; set; }

        public string GetReportName()
        {
            return "Market";
        }
    }
}
