/*
 * Holds one row of the CompanyAddress report: the company and site it belongs to, and its address
 * lines, city, state, zip, country, phone and fax. It also carries four default flags, tax code
 * fields and who last updated it and when. GetReportName returns the fixed name CompanyAddress.
 */
using System;
using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.ReportResult
{
    public class CompanyAddressResult :IReportResult
    {
        public int Company_Address_RecID { get; set; }
        public int Company_RecID { get; set; }
        public string Company_Name { get; set; }
        public string Company_ID { get; set; }
        
        public string Site_Name { get; set; }

        public string Address_Line1 { get; set; }

        public string Address_Line2 { get; set; }

        public string City { get; set; }

        public string State_ID { get; set; }

        public string Zip { get; set; }

        public string Country { get; set; }

        public string PhoneNbr { get; set; }

        public string PhoneNbr_Fax { get; set; }

        /// <summary>
        /// The default flags are separate booleans, and this class does not tie them to each other.
        /// </summary>
        public Boolean Default_Mail_Flag { get; set; }

        public Boolean Default_Ship_Flag { get; set; }

        public Boolean Default_Bill_Flag { get; set; }

        public Boolean Default_Flag { get; set; }

        public string Tax_Code_Desc { get; set; }
        public string Tax_Code_ID { get; set; }

        public string Updated_By { get; set; }
        /// <summary>
        /// Last_Update is nullable, unlike the int and bool fields, so a missing update time reads
        /// as null rather than a default value.
        /// </summary>
        public DateTime? Last_Update { get; set; }
        public string Time_Zone { get; set; }
        public int Expense_Reimbursement { get; set; }

        public string GetReportName()
        {
            return "CompanyAddress";
        }
    }
}
