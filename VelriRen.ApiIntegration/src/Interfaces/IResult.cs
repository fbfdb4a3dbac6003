/*
 * Requires two parameterless string methods, GetResultSetContainer and GetResultContainer, from
 * implementers.
 */
namespace VelriRen.ApiIntegration.Interfaces
{
    public interface IResult
    {
        string GetResultSetContainer();
        string GetResultContainer();
    }
}
