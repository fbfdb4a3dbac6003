/*
 * Holds one row of the CompanyGroup report, tying a company record id to a group type record id
 * with three flags and the name of whoever updated it.
 */
using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.ReportResult
{
    public class CompanyGroupReportResult: IReportResult
    {
        public int Company_RecID { get; set; }
        public int Group_Type_RecID { get; set; }
        public bool DefaultContact_Flag { get; set; }
        public bool AllContacts_Flag { get; set; }
        public bool Unsubscribe_Flag { get; set; }
        public string Updated_By { get; set; }

        public string GetReportName()
        {
            return "CompanyGroup";
        }
    }
}
