namespace VelriRen.ApiIntegration.Models
{
    /// <summary>
    /// How a company and contact match was found.
    /// </summary>
    public enum CompanyAndContactSearchResultType
    {
        NotFound,
        ExactEmail,
        EmailDomain,
        CompanyName,
        FirstAndLastName
    }
}
