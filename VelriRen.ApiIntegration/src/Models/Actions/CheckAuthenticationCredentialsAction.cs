/*
 * Carries a member id and password for a CheckAuthenticationCredentialsAction call. It names
 * "Request" as its data container. Both properties are virtual, so subclasses can supply the
 * values.
 */
using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.Actions
{
    public class CheckAuthenticationCredentialsAction : IAction
    {

        public CheckAuthenticationCredentialsAction()
        {
            
        }
        public CheckAuthenticationCredentialsAction(string memberId, string password)
        {
            MemberID = memberId;
            Password = password;

        }
        public virtual string MemberID { get; set; }
        public virtual string Password { get; set; }

        public string GetActionName()
        {
            return "CheckAuthenticationCredentialsAction";
        }

        public string GetActionDataContainer()
        {
            return "Request";
        }


    }
}
