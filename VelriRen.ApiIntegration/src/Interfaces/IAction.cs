/*
 * Declares two parameterless methods, GetActionName and GetActionDataContainer, that each return a
 * string.
 */
namespace VelriRen.ApiIntegration.Interfaces
{
    public interface IAction
    {
        string GetActionName();
        string GetActionDataContainer();
    }
}
