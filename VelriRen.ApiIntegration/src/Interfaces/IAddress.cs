/*
 * Declares no members, so implementing it requires nothing of a type.
 */
namespace VelriRen.ApiIntegration.Interfaces
{
    public interface IAddress
    {
    }
}
