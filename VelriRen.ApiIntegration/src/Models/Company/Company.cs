/*
 * Holds a company's identity, phone and fax numbers, classification fields and one flat address,
 * alongside an optional list of structured addresses. The phone and fax setters run non-null input
 * through DataCleanser.CleansePhone before storing it, and a null assignment is ignored, so the
 * earlier number stays. All other members are plain auto-properties with no checks.
 */
using System.Collections.Generic;

using VelriRen.ApiIntegration.Helpers;

namespace VelriRen.ApiIntegration.Models.Company
{
    public class Company
    {
        private string phoneNumber;
        private string faxNumber;

        public Company()
        {
        }

        /// <summary>
        /// Sets only the id and name; Addresses and every other member keep their defaults.
        /// </summary>
        public Company(string companyId, string companyName)
        {
            CompanyID = companyId;
            CompanyName = companyName;
        }

        /// <summary>
        /// Neither constructor creates this list, so it is null until assigned.
        /// </summary>
        public List<CompanyAddress> Addresses { get; set; }

        public string CompanyName { get; set; }

        public string CompanyID { get; set; }

        public string PhoneNumber
        {
            get
            {
                return phoneNumber;
            }
            set
            {
                // A null value leaves the stored number unchanged, so setting null cannot clear
                // it.
                if (value != null)
                {
                    phoneNumber = DataCleanser.CleansePhone(value);
                }
            }
        }

        public string FaxNumber 
        {
            get
            {
                return faxNumber;
            }
            set
            {
                // Same rule as PhoneNumber: null is ignored and anything else is stored in
                // cleansed form.
                if (value != null)
                {
                    faxNumber = DataCleanser.CleansePhone(value);
                }
            }
        }

        public string WebSite { get; set; }

        public int Id { get; set; }

        public int CompanyRecID { get; set; }
        
        public string Territory { get; set; }

        public string Market { get; set; }

        public string Type { get; set; }
        
        public string Status { get; set; }

        public string AddressLine1 { get; set; }

        public string AddressLine2 { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Zip { get; set; }

        public string Country { get; set; }
    }
}
