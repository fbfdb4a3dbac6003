/*
 * Carries a company's profile data as unchecked auto-properties: industry code and description,
 * revenue year and amount, headcount, parent record, ownership, time zone, lead source and flags,
 * plus ten free-form user fields. An unset number reads zero, an unset bool false and an unset
 * string null.
 */
namespace VelriRen.ApiIntegration.Models.Company
{
    public class CompanyProfile
    {
        public int SicCode { get; set; }

        public string SicDescription { get; set; }

        public int RevenueYear { get; set; }

        public decimal AnnualRevenue { get; set; }

        public int NumberOfEmployees { get; set; }

        /// <summary>
        /// Zero when unset, which cannot be told apart from a stored zero.
        /// </summary>
        public int ParentCompanyRecID { get; set; }

        public string OwnershipType { get; set; }

        public string TimeZone { get; set; }

        public string LeadSource { get; set; }

        /// <summary>
        /// Both flags read false unless set, so a missing value is reported as false.
        /// </summary>
        public bool IsLead { get; set; }

        public bool IsUnsubscribedFromEmail { get; set; }

        public string UserField1 { get; set; }

        public string UserField2 { get; set; }

        public string UserField3 { get; set; }

        public string UserField4 { get; set; }

        public string UserField5 { get; set; }

        public string UserField6 { get; set; }

        public string UserField7 { get; set; }

        public string UserField8 { get; set; }

        public string UserField9 { get; set; }

        public string UserField10 { get; set; }
    }
}
