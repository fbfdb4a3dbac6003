/*
 * Builds the request XML for creating an authenticated member hash. The template root gets the
 * common credentials through the two-argument overload, then a Request element holding CompanyName
 * and MemberID. Both values come from the method's arguments, not from the credential.
 */
using VelriRen.ApiIntegration.Models;
using VelriRen.ApiIntegration.Models.FindResult;
using System.Xml;

namespace VelriRen.ApiIntegration.Helpers
{
    internal class MemberApiHelper
    {
        public static readonly string StarterCreateAuthenticatedMemberHashAction =@"<CreateAuthenticatedMemberHashAction xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema""></CreateAuthenticatedMemberHashAction>";


        private ApiHelper apiHelper;

        public MemberApiHelper()
        {
            apiHelper = new ApiHelper();
        }

        public string createAuthenticatedMemberHashAction(AuthenticationCredential credential, string memberId, string company)
        {
            XmlDocument xmlDoc = new XmlDocument();

            xmlDoc.LoadXml(StarterCreateAuthenticatedMemberHashAction);
            apiHelper.AddCommonCredentialsToXmlDocument(xmlDoc, credential);

            // Request is appended after the credential step, so it follows anything that step
            // added; both values are written as passed and escaped on serialization.
            XmlElement requestNode = xmlDoc.CreateElement("Request");
            xmlDoc.FirstChild.AppendChild(requestNode);

            //Add Company name
            XmlElement companyName = xmlDoc.CreateElement("CompanyName");
            companyName.AppendChild(xmlDoc.CreateTextNode(company));
            requestNode.AppendChild(companyName);

            //Add MemberId
            XmlElement memberIdNode = xmlDoc.CreateElement("MemberID");
            memberIdNode.AppendChild(xmlDoc.CreateTextNode(memberId));
            requestNode.AppendChild(memberIdNode);
 
            return xmlDoc.OuterXml;
        }
    }
}
