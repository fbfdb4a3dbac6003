/*
 * Represents one owner-level report row with a record id, location, flag and update time, and
 * reports its fixed name "OwnerLevel" through IReportResult.
 */
using VelriRen.ApiIntegration.Interfaces;
using System;

namespace VelriRen.ApiIntegration.Models
{
    public class OwnerLevel : IReportResult
    {
        public int Owner_Level_RecID { get; set; }
        public string Location { get; set; }
        public bool Location_Flag { get; set; }
        public DateTime Last_Update { get; set; }

        public string GetReportName()
        {
            return "OwnerLevel";
        }
    }
}
