namespace VelriRen.ApiIntegration.Interfaces
{
    /// <summary>
    /// Sends one action document to the integration API and returns the response document.
    /// </summary>
    public interface IApiWebService
    {
        string Url { get; }
        string ProcessClientAction(string actionXml);
        string ProcessClientActionWithRetries(string actionXml);
    }
}
