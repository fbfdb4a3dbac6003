/*
 * Has no members; a type implementing it gains no required methods.
 */
namespace VelriRen.ApiIntegration.Interfaces
{
    public interface IMonitoredService
    {
    }
}
