/*
 * Builds the get and update requests for a partner company's profile and reads a profile back from
 * reply XML. Both requests load a starter root, add credentials through ApiHelper and append a
 * CompanyRecID element. The update request also appends a Profile element filled by reflection
 * over CompanyProfile. All members are static, and each of the three public methods creates its
 * own ApiHelper per call.
 */
using VelriRen.ApiIntegration.Models.Company;
using System.Reflection;
using System.Xml;

namespace VelriRen.ApiIntegration.Helpers.Company
{
    public class CompanyProfileApiHelper
    {
        #region Consts

        /// <summary>
        /// These are bare root elements with no XML declaration, so after LoadXml the root is
        /// FirstChild.
        /// </summary>
        public static readonly string StarterUpdateCompanyProfileAction = "<UpdatePartnerCompanyProfileAction xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"></UpdatePartnerCompanyProfileAction>";
        public static readonly string StarterGetCompanyProfileAction = "<GetPartnerCompanyProfileAction xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"></GetPartnerCompanyProfileAction>";

        public static readonly string ELEMENT_PROFILE = "Profile";
        public static readonly string ELEMENT_COMPANY_RECID = "CompanyRecID";

        #endregion Consts

        public static string ConvertCompanyProfileToUpdateXml(AuthenticationCredential credential, CompanyProfile companyProfile, int companyRecId)
        {
            var xmlDoc = new XmlDocument();
            var apiHelper = new ApiHelper();


            xmlDoc.LoadXml(StarterUpdateCompanyProfileAction);
            apiHelper.AddCommonCredentialsToXmlDocument(xmlDoc, xmlDoc.FirstChild,
                                                        credential.CompanyName, credential.Username,
                                                        credential.Password, credential.CompanyId);

            // CompanyRecID goes in before Profile, so Profile is the root's LastChild when the
            // loop below fills it.
            xmlDoc.FirstChild.AppendChild(GetRecIdElement(companyRecId, xmlDoc));
            xmlDoc.FirstChild.AppendChild(xmlDoc.CreateElement(ELEMENT_PROFILE));

            // Every property is written, with no type filter as in the company builders. Values
            // that DataIsValid rejects are left out rather than sent empty.
            foreach (var propertyInfo in companyProfile.GetType().GetProperties())
            {
                var subNode = xmlDoc.CreateElement(propertyInfo.Name);
                var value = apiHelper.GetStringValue<CompanyProfile>(companyProfile, propertyInfo);

                if (!apiHelper.DataIsValid(propertyInfo.PropertyType, value))
                    continue;

                subNode.AppendChild(xmlDoc.CreateTextNode(value));
                xmlDoc.FirstChild.LastChild.AppendChild(subNode);
            }

            return xmlDoc.OuterXml;
        }

        public static string FormatCompanyProfileGetXml(AuthenticationCredential credential, int companyRecId)
        {
            var apiHelper = new ApiHelper();
            var xmlDoc = new XmlDocument();

            xmlDoc.LoadXml(StarterGetCompanyProfileAction);
            // Uses the ApiHelper overload that takes the whole credential object instead of its
            // four fields.
            apiHelper.AddCommonCredentialsToXmlDocument(xmlDoc, credential);

            // Add companyRecId to XML
            var companyRecIdElem = xmlDoc.CreateElement(ELEMENT_COMPANY_RECID);
            var companyRecIdValue = xmlDoc.CreateTextNode(companyRecId.ToString());
            companyRecIdElem.AppendChild(companyRecIdValue);
            xmlDoc.FirstChild.AppendChild(companyRecIdElem);

            return xmlDoc.OuterXml;
        }

        public static CompanyProfile ConvertXmlToCompanyProfile(string xml)
        {
            var apiHelper = new ApiHelper();
            var companyProfile = new CompanyProfile();
            var xmlDoc = new XmlDocument();

            xmlDoc.LoadXml(xml);

            foreach (PropertyInfo propertyInfo in companyProfile.GetType().GetProperties())
            {
                // The //Profile/Name path finds the first matching element anywhere in the
                // document, so it does not matter how deep Profile sits in the reply. Absent
                // elements leave the property at its default.
                var childNode = xmlDoc.SelectSingleNode("//" + ELEMENT_PROFILE + "/" + propertyInfo.Name);
                if (childNode != null)
                {
                    apiHelper.SetValue<CompanyProfile>(companyProfile, childNode, propertyInfo);
                }
            }

            return companyProfile;
        }

        /// <summary>
        /// Returns the element detached. It belongs to xmlDoc, so only that document can append it.
        /// </summary>
        private static XmlNode GetRecIdElement(int companyRecId, XmlDocument xmlDoc)
        {
            var companyRecIdElem = xmlDoc.CreateElement(ELEMENT_COMPANY_RECID);
            var companyRecIdValue = xmlDoc.CreateTextNode(companyRecId.ToString());
            companyRecIdElem.AppendChild(companyRecIdValue);

            return companyRecIdElem;
        }
    }

}
