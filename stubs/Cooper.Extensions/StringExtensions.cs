// Stand-in for the in-house Cooper.Extensions library, which can't be had here: only the member
// this project calls, written from its caller (CompanyAndContactSearchService.ScrubCompanyName).
namespace Cooper.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Removes the ending once when the value ends with it; otherwise returns the value as is.
        /// </summary>
        public static string RemoveEndingIfPresent(this string value, string ending)
        {
            return value.EndsWith(ending, System.StringComparison.Ordinal)
                ? value.Substring(0, value.Length - ending.Length)
                : value;
        }
    }
}
