namespace VelriRen.ApiIntegration.Services
{
    /// <summary>
    /// Called with the ticket ID, status and company ID when a ticket cannot be updated.
    /// </summary>
    public delegate void HandleTicketNotFoundIssue(int serviceTicketRecId, string statusDescription, int companyRecId);
}
