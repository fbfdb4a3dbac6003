/*
 * Declares nothing; implementing it adds no obligations to a type.
 */
namespace VelriRen.ApiIntegration.Interfaces
{
    public interface IWhereabouts
    {
    }
}
