/*
 * Holds one billing unit row. GetReportName is implemented explicitly, so the "BillingUnit" name
 * can only be reached through an IReportResult reference.
 */
using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.ReportResult
{
    public class BillingUnitReportResult : IReportResult
    {
        public int Billing_Unit_RecID { get; set; }
        public string BusGroup { get; set; }
        public System.DateTime Last_Update { get; set; }
        string IReportResult.GetReportName()
        {
            return "BillingUnit";
        }
    }
}
