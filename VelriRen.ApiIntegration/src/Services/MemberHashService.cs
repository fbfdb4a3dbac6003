/*
 * Fetches an authenticated member hash. It builds an XML action with MemberApiHelper, sends it
 * through IApiWebService, and returns the text of the first Hash element in the reply.
 */
using VelriRen.ApiIntegration.Interfaces;
using VelriRen.ApiIntegration.Helpers;
using System.Xml;

namespace VelriRen.ApiIntegration.Services
{
    public class MemberHashService
    {
        AuthenticationCredential authenticationCredential;
        IApiWebService apiWebService;

        /// <summary>
        /// Leaves apiWebService and authenticationCredential null, so GetAuthenticatedMemberHash
        /// fails on an instance made this way.
        /// </summary>
        public MemberHashService()
        {}

        public MemberHashService(AuthenticationCredential authenticationCredential)
            : this(new SimpleApiWebService(authenticationCredential.Url), authenticationCredential)
        {
        }

        public MemberHashService(IApiWebService apiWebService, AuthenticationCredential authenticationCredential)
        {
            this.apiWebService = apiWebService;
            this.authenticationCredential = authenticationCredential;
        }

        public string GetAuthenticatedMemberHash(string memberId, string companyId)
        {
            string memberHash = string.Empty;
            MemberApiHelper memberApiHelper = new MemberApiHelper();
            string xml = memberApiHelper.createAuthenticatedMemberHashAction(authenticationCredential, memberId, companyId);
            string returnXml = apiWebService.ProcessClientAction(xml);

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(returnXml);
            // The //Hash path matches the first Hash element at any depth, and its FirstChild is
            // the text node of a text-only element; a missing or empty Hash element makes this
            // line throw a NullReferenceException.
            memberHash = doc.SelectSingleNode("//Hash").FirstChild.Value;
            return memberHash;
        }
    }
}
