/*
 * Carries one opportunity pipeline stage as a report row, with its sequence number, description
 * and linked probability record, and names the report for IReportResult.
 */
namespace VelriRen.ApiIntegration.Models.ReportResult
{
    using System;

    using VelriRen.ApiIntegration.Interfaces;

    public class OpportunityPipelineReportResult : IReportResult
    {

        public int SO_Pipeline_RecID { get; set; }
        public int Seq_Nbr { get; set; }
        public string SO_Pipeline_Desc { get; set; }

        public int SO_Probability_RecID { get; set; }
        public DateTime Last_Update { get; set; }

        /// <summary>
        /// Returns "OpportunityPipeline" no matter what the row holds.
        /// </summary>
        public string GetReportName()
        {
            return "OpportunityPipeline";
        }
    }

}
