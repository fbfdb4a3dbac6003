/*
 * Requires implementers to give a report name as a string, through GetReportName.
 */
namespace VelriRen.ApiIntegration.Interfaces
{
    public interface IReportResult
    {
        string GetReportName();
    }
}
