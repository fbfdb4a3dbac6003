/*
 * Holds one Company report row as plain auto-properties and returns the fixed name "Company" from
 * GetReportName.
 */
using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.ReportResult
{
    public class CompanyReportResult : IReportResult
    {
        public int Company_RecID { get; set; }
        public string Company_ID { get; set; }
        public string Company_Name { get; set; }
        public string Market_Desc { get; set; }
        public bool Lead_Flag { get; set; }
        public string Lead_Source { get; set; }
        public int Owner_Level_RecID { get; set; }
        public bool Unsubscribe_Flag { get; set; }
        public bool Delete_Flag { get; set; }
        /// <summary>
        /// Date_Entered is not nullable, so an unassigned value reads as DateTime.MinValue. Unset
        /// flags read as false.
        /// </summary>
        public System.DateTime Date_Entered { get; set; }
        public string GetReportName()
        {
            return "Company";
        }
    }
}
