/*
 * Holds one member row returned by a report, with the member's name, contact, type, location and
 * employment fields. Record IDs and dates that may be missing are nullable. IReportResult is
 * implemented through GetReportName.
 */
using VelriRen.ApiIntegration.Interfaces;
using System;

namespace VelriRen.ApiIntegration.Models
{
    public class Member : IReportResult
    {
        public virtual bool Disable_Login_Flag { get; set; }
        public int Member_RecID { get; set; }
        public string Member_ID { get; set; }
        public string First_Name { get; set; }
        public virtual bool Inactive_Flag { get; set; }
        public string Middle_Initial { get; set; }
        public string Last_Name { get; set; }
        public string Title { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// These nullable IDs stay null when no value is present. Member_RecID is a plain int, so
        /// it reads as 0 instead.
        /// </summary>
        public int? Member_Type_RecID { get; set; }
        public string Member_Type_Desc { get; set; }
        public string License_Type { get; set; }
        public string Email_Address { get; set; }
        public string MAPI_Name { get; set; }
        public int? Default_Loc_RecID { get; set; }
        public int? Billing_Unit_RecID { get; set; }
        public DateTime? Date_Hire { get; set; }
        public DateTime? Date_Inactive { get; set; }
        public string Reports_To { get; set; }

        /// <summary>
        /// Returns a constant, so every Member instance gives the same report name whatever its
        /// field values.
        /// </summary>
        public string GetReportName()
        {
            return "Member";
        }
    }
}
