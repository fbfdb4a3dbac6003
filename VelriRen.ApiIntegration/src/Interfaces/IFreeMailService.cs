/*
 * One check: IsFreeMail takes an email string and returns a bool.
 */
namespace VelriRen.ApiIntegration.Interfaces
{
    public interface IFreeMailService
    {
        bool IsFreeMail(string email);
    }
}
