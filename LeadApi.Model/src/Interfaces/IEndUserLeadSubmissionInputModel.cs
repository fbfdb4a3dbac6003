/*
 * Declares the contract for an end user's lead submission: eleven read-write string properties
 * covering name, company, contact details, postal address and free-text comments.
 */
namespace LeadApi.Model.Interfaces
{
    public interface IEndUserLeadSubmissionInputModel
    {
        string firstName { get; set; }
        string lastName { get; set; }
        string company { get; set; }
        string email { get; set; }
        string phone { get; set; }
        string address1 { get; set; }
        string city { get; set; }
        string state { get; set; }
        string zip { get; set; }
        string country { get; set; }
        string comments { get; set; }
    }
}
