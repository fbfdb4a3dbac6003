/*
 * Holds one opportunity status row from a report, with flags marking the status as won, lost,
 * closed, inactive or default. GetReportName is public and returns a fixed name.
 */
using VelriRen.ApiIntegration.Interfaces;
using System;

namespace VelriRen.ApiIntegration.Models.ReportResult
{
    public class OpportunityStatusReportResult : IReportResult
    {
        public int SO_Opp_Status_RecID { get; set; }
        public string SO_Opp_Status_Desc { get; set; }
        public bool Won_Flag { get; set; }
        public bool Lost_Flag { get; set; }
        public bool Closed_Flag { get; set; }
        public bool Inactive_Flag { get; set; }
        public bool Default_Flag { get; set; }
        /// <summary>
        /// Nullable, unlike the other flags, so a missing value stays null instead of reading as
        /// false.
        /// </summary>
        public bool? Portal_Display_Flag { get; set; }
        public DateTime? Last_Update { get; set; }

        public string GetReportName()
        {
            return "OpportunityStatus";
        }
    }
}
