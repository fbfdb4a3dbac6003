/*
 * Builds contact filter strings: a rec-id list combined with a portal-login flag, a company's
 * default contact, and a search by email or name.
 */
using System.Text;
using VelriRen.ApiIntegration.Helpers;

namespace VelriRen.ApiIntegration.ReportQueries
{
    public static class ContactsReportQueries
    {
        public static string GetContactsReportQuery(int[] contactRecIds, bool disabledPortalLogin)
        {
            // The parentheses keep the whole list produced by ApiIn.GetIn together as one operand
            // of the AND that follows.
            string query = "(" + new ApiIn().GetIn("Contact_RecID", contactRecIds) + ")";
            // string.Format writes the bool as True or False.
            string result = string.Format("DisablePortalLogin = {0} and {1}",
                disabledPortalLogin,
                query);
            return result;
        }

        public static string GetDefaultContactsReportQuery(int companyRecId)
        {
            const string clause = "CompanyRecID = {0} and Default_Flag = true";
            return string.Format(clause, companyRecId);
        }

        /// <summary>
        /// Used to get all contacts that could be the logged in user
        /// </summary>
        /// <param name="email">Email</param>
        /// <param name="firstName">First Name</param>
        /// <param name="lastName">Last Name</param>
        /// <returns>SQL query for search</returns>
        public static string GetContactsReportQuery(string email, string firstName, string lastName)
        {
            var query = new StringBuilder();
            var nameFilter = new StringBuilder();

            // Email is matched as a substring, with % on both sides.
            if(!Utility.IsNullOrWhiteSpace(email))
            {
                query.Append("Email LIKE '%").Append(DataCleanser.CleanseQuotedValue(email)).Append("%'");
            }

            if(!Utility.IsNullOrWhiteSpace(firstName))
            {
                // First name is a prefix match, with % only at the end.
                nameFilter.Append("First_Name LIKE '").Append(DataCleanser.CleanseQuotedValue(firstName)).Append("%'");
            }

            if(!Utility.IsNullOrWhiteSpace(lastName))
            {
                // AND is inserted only when a first-name condition already exists, so a last name
                // on its own starts the filter.
                nameFilter.Append((nameFilter.Length <= 0) ? "" : " AND ");
                nameFilter.Append("Last_Name = '").Append(DataCleanser.CleanseQuotedValue(lastName)).Append("'");
            }

            if(nameFilter.Length > 0)
            {
                // The email condition and the name conditions are joined with OR. For example,
                // email "a@b" with last name "Lee" gives "Email LIKE '%a@b%' OR Last_Name = 'Lee'"
                // if cleansing leaves both values unchanged. When all three inputs are blank, the
                // result is an empty string.
                query.Append((query.Length <= 0) ? "" : " OR ");
                query.Append(nameFilter.ToString());
            }

            return query.ToString();
        }
    }
}
