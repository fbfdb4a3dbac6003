/*
 * Holds one opportunity type row from a report. GetReportName is implemented explicitly, so
 * callers reach it only through an IReportResult reference.
 */
using VelriRen.ApiIntegration.Interfaces;
using System;

namespace VelriRen.ApiIntegration.Models.Opportunity
{
    public class OpportunityType : IReportResult
    {
        public int SO_Type_RecID { get; set; }
        public string SO_Type_Desc { get; set; }
        public DateTime? Last_Update { get; set; }

        string IReportResult.GetReportName()
        {
            return "OpportunityType";
        }
    }
}
