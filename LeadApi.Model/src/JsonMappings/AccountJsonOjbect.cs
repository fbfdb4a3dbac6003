/*
 * Builds the JSON view of an Account for setup data, with null values written as empty strings and
 * the password left out.
 */
using LeadApi.Model.Entities;
using Newtonsoft.Json.Linq;

namespace LeadApi.Model.JsonMappings
{
    public class AccountJsonOjbect : JObject
    {
        public AccountJsonOjbect(Account account) {
            Add("url", account.Url ?? string.Empty);
            Add("site", account.Site ?? string.Empty);
            Add("username", account.Username ?? string.Empty);
        }
    }
}
