/*
 * Holds one row of the OpportunityCustomFields report, pairing an opportunity record id with a
 * custom field name and value. OpportunityCustomField carries the same pair under other property
 * names.
 */
using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.ReportResult
{
    public class OpportunityCustomFieldsReportResult:IReportResult
    {
        public int Opportunity_RecID { get; set; }
        public string opportunity_customfield { get; set; }
        public string opportunity_customvalue { get; set; }

        public string GetReportName()
        {
            return "OpportunityCustomFields";
        }
    }
}
