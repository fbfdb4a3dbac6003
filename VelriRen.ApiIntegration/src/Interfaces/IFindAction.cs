/*
 * An empty interface: implementing types need supply no members at all.
 */
namespace VelriRen.ApiIntegration.Interfaces
{
    public interface IFindAction
    {
    }
}
