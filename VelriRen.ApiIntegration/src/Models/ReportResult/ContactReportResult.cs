/*
 * Holds one Contact report row, made of IDs, name, email and status flags, as plain
 * auto-properties, and reports it under the fixed name "Contact".
 */
using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.ReportResult
{
    public class ContactReportResult : IReportResult
    {
        public int Contact_RecID { get; set; }
        public int Company_RecID { get; set; }
        public string First_Name { get; set; }
        public string Last_Name { get; set; }
        public string Default_Email { get; set; }
        /// <summary>
        /// Default_Flag, Unsubscribe_Flag and Inactive_Flag read as false until they are assigned.
        /// </summary>
        public bool Default_Flag { get; set; }
        public int Company_Address_RecID { get; set; }
        public bool Unsubscribe_Flag { get; set; }
        public bool Inactive_Flag { get; set; }

        public string GetReportName()
        {
            return "Contact";
        }
    }
}
