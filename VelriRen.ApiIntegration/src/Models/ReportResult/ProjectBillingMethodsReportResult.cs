/*
 * Holds one row of the ProjectBillingMethods report: a billing method record id, its id string,
 * its description, and default and override flags.
 */
using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.ReportResult
{
    public class ProjectBillingMethodsReportResult : IReportResult
    {
        public int PM_Billing_Method_RecID { get; set; }
        public string PM_Billing_Method_ID { get; set; }
        public string BillingMethod_Desc { get; set; }
        public bool Default_Flag { get; set; }
        public bool Override_Flag { get; set; }

        public string GetReportName()
        {
            return "ProjectBillingMethods";
        }
    }
}
