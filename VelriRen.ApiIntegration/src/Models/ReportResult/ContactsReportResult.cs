/*
 * Holds one contact row of a report, covering identity, name, company link, phone, email, address
 * and portal settings, and gives the fixed report name required by IReportResult through
 * GetReportName.
 */
namespace VelriRen.ApiIntegration.Models.ReportResult
{
    using System;
    using VelriRen.ApiIntegration.Interfaces;

    public class ContactsReportResult : IReportResult
    {

        public int Contact_RecID { get; set; }
        public string First_Name { get; set; }
        public string Last_Name { get; set; }
        public string Company_Name { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string Type { get; set; }
        public string Relationship { get; set; }

        public bool Default_Flag { get; set; }
        public bool DisablePortalLogin { get; set; }
        public DateTime Last_Update { get; set; }
        /// <summary>
        /// A second update timestamp next to Last_Update; both are non-nullable, so an unset value
        /// reads as DateTime.MinValue.
        /// </summary>
        public DateTime Universal_Formatted_Last_Update { get; set; }
        public string Updated_By { get; set; }
        public int Portal_Security_Level { get; set; }
        public string Caption { get; set; }
        public int CompanyRecID { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }

        /// <summary>
        /// Returns the constant "Contacts" whatever the property values are, so every instance
        /// reports the same name.
        /// </summary>
        public string GetReportName()
        {
            return "Contacts";
        }
    }
}
