/*
 * Builds the XML request strings for the partner company actions and turns company replies back
 * into Company objects. Each request loads one of the starter root elements and has ApiHelper add
 * the credentials under that root; only then does it append the action's own elements. Company
 * fields are written and read by reflection over the model's properties, and values that
 * ApiHelper.DataIsValid rejects are left out. The address list goes through
 * CompanyAddressApiHelper in both directions, and requests are returned as the document's outer
 * XML text.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;

namespace VelriRen.ApiIntegration.Helpers.Company
{
    using VelriRen.ApiIntegration.Models.Company;

    internal class CompanyApiHelper
    {
        #region Fields

        /// <summary>
        /// Each starter is a bare root element with the xsi and xsd namespace declarations. Because
        /// there is no XML declaration, LoadXml leaves the root as FirstChild, and every builder
        /// below relies on that to reach it.
        /// </summary>
        public static readonly string StarterGetCompanyAction = "<GetPartnerCompanyAction xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"></GetPartnerCompanyAction>";
        public static readonly string StarterFindCompanyAction = "<FindPartnerCompaniesAction xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"></FindPartnerCompaniesAction>";
        public static readonly string StarterUpdateCompanyAction = "<UpdatePartnerCompanyAction xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"></UpdatePartnerCompanyAction>";
        public static readonly string StarterSetPartnerCompanyDefaultContactAction = "<SetPartnerCompanyDefaultContactAction xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"></SetPartnerCompanyDefaultContactAction>";

        private ApiHelper apiHelper;
        private CompanyAddressApiHelper companyAddressApiHelper;

        #endregion

        #region Methods

        /// <summary>
        /// Each instance creates its own helpers, so instances share no state.
        /// </summary>
        public CompanyApiHelper()
        {
            apiHelper = new ApiHelper();
            companyAddressApiHelper = new CompanyAddressApiHelper();
        }

        /// <summary>
        /// Dispatches on type to the update or create builder. Any other XmlType value gives an
        /// empty string rather than an exception.
        /// </summary>
        public string ConvertCompanyToXml(Constants.XmlType type, Company company, AuthenticationCredential authenticationCredential)
        {
            switch (type)
            {
                case Constants.XmlType.Update:
                    return this.ConvertCompanyToUpdateXml(company, authenticationCredential);
                case Constants.XmlType.Create:
                    return this.ConvertCompanyToCreateXml(company, authenticationCredential);
            }
            return string.Empty;
        }

        /// <summary>
        /// Converts the <see cref="Company"/> to an Xml fragment.
        /// </summary>
        /// <param name="company">The <see cref="Company"/>.</param>
        /// <param name="xmlDoc">The <see cref="XmlDocument"/>.</param>
        /// <returns></returns>
        public XmlElement ConvertCompanyToXmlFragment(Company company, XmlDocument xmlDoc)
        {
            // Returns a detached Company element holding every non-address property that passes
            // DataIsValid. No addresses or credentials are added, so the caller must place the
            // element in its own document. A null company throws at GetType.
            var companyElement = xmlDoc.CreateElement("Company");

            foreach (var propertyInfo in company.GetType().GetProperties())
            {
                // Properties typed List<CompanyAddress> are skipped here; the full request
                // builders write them separately through CompanyAddressApiHelper.
                if (propertyInfo.PropertyType == typeof(List<CompanyAddress>))
                    continue;

                var rootDataElement = xmlDoc.CreateElement(propertyInfo.Name);
                var rootDataElementValue = this.apiHelper.GetStringValue<Company>(company, propertyInfo);

                if (!apiHelper.DataIsValid(propertyInfo.PropertyType, rootDataElementValue))
                    continue;

                rootDataElement.AppendChild(xmlDoc.CreateTextNode(rootDataElementValue));
                companyElement.AppendChild(rootDataElement);
            }

            return companyElement;
        }

        /// <summary>
        /// Converts the <see cref="Company"/> to Xml for an update action.
        /// </summary>
        /// <param name="company">The <see cref="Company"/>.</param>
        /// <param name="authenticationCredential">The <see cref="AuthenticationCredential "/>.</param>
        /// <returns></returns>
        public string ConvertCompanyToUpdateXml(Company company, AuthenticationCredential authenticationCredential)
        {
            var xmlDoc = new XmlDocument();
            // The starter must be loaded before the credentials are added, because both steps
            // reach the root through FirstChild.
            xmlDoc.LoadXml(StarterUpdateCompanyAction);

            apiHelper.AddCommonCredentialsToXmlDocument(xmlDoc, xmlDoc.FirstChild,
                authenticationCredential.CompanyName, authenticationCredential.Username, authenticationCredential.Password, authenticationCredential.CompanyId);

            // This element is appended after the credentials so that FirstChild.LastChild below is
            // the Company element. Adding anything else to the root between here and the loop
            // would send the fields to the wrong parent.
            xmlDoc.FirstChild.AppendChild(xmlDoc.CreateElement("Company"));

            foreach (var propertyInfo in company.GetType().GetProperties())
            {
                if (propertyInfo.PropertyType == typeof(List<CompanyAddress>))
                    continue;

                var rootDataProperty = xmlDoc.CreateElement(propertyInfo.Name);
                var rootDataValue = this.apiHelper.GetStringValue<Company>(company, propertyInfo);

                if (!apiHelper.DataIsValid(propertyInfo.PropertyType, rootDataValue))
                    continue;

                rootDataProperty.AppendChild(xmlDoc.CreateTextNode(rootDataValue));
                xmlDoc.FirstChild.LastChild.AppendChild(rootDataProperty);
            }
            // Addresses go in after the scalar fields, as one Addresses element inside Company. A
            // null or empty list writes no Addresses element, which also keeps a null list away
            // from ConvertCompanyAddressToXml.
            if (company.Addresses != null && company.Addresses.Count > 0)
            {
                XmlElement companyAddressElement = this.companyAddressApiHelper.ConvertCompanyAddressToXml(company.Addresses, xmlDoc);
                xmlDoc.FirstChild.LastChild.AppendChild(companyAddressElement);
            }
            // The document has no XML declaration, so the string starts directly with the root
            // element.
            return xmlDoc.OuterXml;
        }

        /// <summary>
        /// Follows the same steps as ConvertCompanyToUpdateXml: load the starter, add credentials,
        /// add a Company element holding each valid non-address property, then add Addresses when
        /// the list has entries.
        /// </summary>
        public string ConvertCompanyToCreateXml(Company company, AuthenticationCredential authenticationCredential)
        {
            var xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(StarterUpdateCompanyAction);

            apiHelper.AddCommonCredentialsToXmlDocument(xmlDoc, xmlDoc.FirstChild,
                authenticationCredential.CompanyName, authenticationCredential.Username, authenticationCredential.Password, authenticationCredential.CompanyId);


            xmlDoc.FirstChild.AppendChild(xmlDoc.CreateElement("Company"));

            foreach (var propertyInfo in company.GetType().GetProperties())
            {
                if (propertyInfo.PropertyType == typeof(List<CompanyAddress>))
                    continue;

                var rootDataProperty = xmlDoc.CreateElement(propertyInfo.Name);
                var rootDataValue = this.apiHelper.GetStringValue<Company>(company, propertyInfo);

                if (!apiHelper.DataIsValid(propertyInfo.PropertyType, rootDataValue))
                    continue;

                rootDataProperty.AppendChild(xmlDoc.CreateTextNode(rootDataValue));
                // As in the update builder, LastChild is the Company element appended above, so
                // every field lands inside it.
                xmlDoc.FirstChild.LastChild.AppendChild(rootDataProperty);
            }
            if (company.Addresses != null && company.Addresses.Count > 0)
            {
                XmlElement companyAddressElement = this.companyAddressApiHelper.ConvertCompanyAddressToXml(company.Addresses, xmlDoc);
                xmlDoc.FirstChild.LastChild.AppendChild(companyAddressElement);
            }
            return xmlDoc.OuterXml;
        }

        /// <summary>
        /// Converts the passed in xml to a <see cref="Company"/>.
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="companyChildNodeIndex"></param>
        /// <returns></returns>
        public Company ConvertXmlToCompany(string xml, int companyChildNodeIndex)
        {
            var company = new Company();
            var xmlDoc = new XmlDocument();
            // LoadXml throws XmlException when the text is not well-formed XML.
            xmlDoc.LoadXml(xml);

            foreach (PropertyInfo propertyInfo in company.GetType().GetProperties())
            {
                // companyChildNodeIndex picks the top-level node that holds Company. For example,
                // a reply that starts with an XML declaration has the declaration at index 0 and
                // the root at index 1. The path is walked again for each property, and if Company
                // is missing, SelectSingleNode returns null and the chain throws.
                XmlNode node = xmlDoc.ChildNodes[companyChildNodeIndex].SelectSingleNode("Company").SelectSingleNode(propertyInfo.Name);
                if (node == null)
                {
                    continue;
                }
                else if (propertyInfo.PropertyType == typeof(List<CompanyAddress>))
                {
                    // Each child of the Addresses element is read as one CompanyAddress.
                    company.Addresses = this.companyAddressApiHelper.ConvertXmlToCompanyAddresses(node);
                    // The last address in the reply whose DefaultFlag is set gives the company its
                    // city, state, country and zip; without one those fields keep whatever the
                    // reply or defaults gave.
                    int index = company.Addresses.FindLastIndex(a => a.DefaultFlag);
                    if (index >= 0)
                    {
                        // Properties are visited in reflection order, so a City, State, Country or
                        // Zip element read after Addresses replaces the value copied here.
                        company.City = company.Addresses[index].City;
                        company.State = company.Addresses[index].State;
                        company.Country = company.Addresses[index].Country;
                        company.Zip = company.Addresses[index].Zip;
                    }

                }
                else
                    this.apiHelper.SetValue<Company>(company, node, propertyInfo);

            }
            return company;
        }

        /// <summary>
        /// Converts the passed in Xml to <see cref="Company"/> instance.
        /// </summary>
        /// <param name="xml">The xml.</param>
        /// <returns></returns>
        public List<Company> ConvertXmlToCompanies(string xml)
        {
            var companyList = new List<Company>();
            Company company = null;
            var xmlDoc = new XmlDocument();

            xmlDoc.LoadXml(xml);

            // Always reads the second top-level node, which is the root when the reply opens with
            // an XML declaration, and takes each child of its Companies element as one company. If
            // Companies is missing, the chain throws.
            foreach (XmlNode companyNode in xmlDoc.ChildNodes[1].SelectSingleNode("Companies").ChildNodes)
            {
                company = new Company();

                foreach (PropertyInfo propertyInfo in company.GetType().GetProperties())
                {
                    // Each property is read from a direct child of the company node, and absent
                    // children keep their defaults. Unlike ConvertXmlToCompany, addresses are
                    // converted without copying a default address into City, State, Country or
                    // Zip.
                    XmlNode propertyNode = companyNode.SelectSingleNode(propertyInfo.Name);
                    if (propertyNode == null)
                    {
                        continue;
                    }
                    else if (propertyInfo.PropertyType == typeof(List<CompanyAddress>))
                        company.Addresses = this.companyAddressApiHelper.ConvertXmlToCompanyAddresses(propertyNode);
                    else
                        this.apiHelper.SetValue<Company>(company, propertyNode, propertyInfo);
                }
                companyList.Add(company);
            }
            return companyList;
        }

        /// <summary>
        /// Formats the get company xml.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="authenticationCredential">The authentication credential.</param>
        /// <returns></returns>
        public string FormatGetCompanyByRecIdXml(int id, AuthenticationCredential authenticationCredential)
        {
            var xmlDoc = new XmlDocument();

            xmlDoc.LoadXml(StarterGetCompanyAction);
            apiHelper.AddCommonCredentialsToXmlDocument(xmlDoc, xmlDoc.FirstChild,
                authenticationCredential.CompanyName, authenticationCredential.Username, authenticationCredential.Password, authenticationCredential.CompanyId);

            // The record id goes in an Id element directly under the root, after the credentials.
            var idElement = xmlDoc.CreateElement("Id");
            idElement.AppendChild(xmlDoc.CreateTextNode(id.ToString()));
            xmlDoc.FirstChild.AppendChild(idElement);

            return xmlDoc.OuterXml;
        }

        /// <summary>
        /// Format Xml for setting the default contact for a company.
        /// </summary>
        /// <param name="companyId">The companyRecId for the <see cref="Company"/>.</param>
        /// <param name="contactId">The ContactId for the contact.</param>
        /// <returns></returns>
        internal string FormatSetDefaultContactXml(int companyId, int contactId, AuthenticationCredential authenticationCredential)
        {
            XmlDocument xmlDoc = new XmlDocument();

            xmlDoc.LoadXml(StarterSetPartnerCompanyDefaultContactAction);
            apiHelper.AddCommonCredentialsToXmlDocument(xmlDoc, xmlDoc.FirstChild,
                authenticationCredential.CompanyName, authenticationCredential.Username, authenticationCredential.Password, authenticationCredential.CompanyId);

            // CreateNode with an empty namespace URI gives an element with no namespace, the same
            // result CreateElement produces in the other builders.
            XmlNode companyRecIdNode = xmlDoc.CreateNode(XmlNodeType.Element, "CompanyRecId", string.Empty);
            companyRecIdNode.AppendChild(xmlDoc.CreateTextNode(companyId.ToString()));
            xmlDoc.FirstChild.AppendChild(companyRecIdNode);

            // ContactId is appended after CompanyRecId, so the two appear in that order under the
            // root.
            XmlNode contactIdNode = xmlDoc.CreateNode(XmlNodeType.Element, "ContactId", string.Empty);
            contactIdNode.AppendChild(xmlDoc.CreateTextNode(contactId.ToString()));
            xmlDoc.FirstChild.AppendChild(contactIdNode);

            return xmlDoc.OuterXml;
        }

        /// <summary>
        /// Formats the find companies xml.
        /// </summary>
        /// <param name="companyName">Name of the <see cref="Company"/>.</param>
        /// <param name="maxResults">The maximum results.</param>
        /// <param name="matchExactName">If set to <c>true</c> exact <paramref name="companyName"/> matching is performed.</param>
        /// <param name="authenticationCredential">The <see cref="AuthenticationCredential"/>.</param>
        /// <returns></returns>
        public string FormatFindCompaniesByNameXml(string companyName, int? maxResults, bool matchExactName, AuthenticationCredential authenticationCredential)
        {
            XmlDocument xmlDoc = new XmlDocument();

            xmlDoc.LoadXml(StarterFindCompanyAction);
            apiHelper.AddCommonCredentialsToXmlDocument(xmlDoc, xmlDoc.FirstChild,
                authenticationCredential.CompanyName, authenticationCredential.Username, authenticationCredential.Password, authenticationCredential.CompanyId);

            XmlNode conditionsNode = xmlDoc.CreateNode(XmlNodeType.Element, "Conditions", string.Empty);
            // Both forms quote the cleansed name; only the non-exact form wraps it in asterisks.
            // Example: "Acme" with matchExactName false gives CompanyName like "*Acme*", and with
            // true gives CompanyName like "Acme".
            string conditionText = matchExactName ? string.Format("CompanyName like \"{0}\"", DataCleanser.CleanseQuotedValue(companyName)) : string.Format("CompanyName like \"*{0}*\"", DataCleanser.CleanseQuotedValue(companyName));
            conditionsNode.AppendChild(xmlDoc.CreateTextNode(conditionText));
            xmlDoc.FirstChild.AppendChild(conditionsNode);

            // Limit is sent only when maxResults has a value. ToString on the nullable then gives
            // the plain number, so 25 becomes "25".
            if (maxResults.HasValue)
            {
                XmlNode limitNode = xmlDoc.CreateNode(XmlNodeType.Element, "Limit", string.Empty);
                limitNode.AppendChild(xmlDoc.CreateTextNode(maxResults.ToString()));
                xmlDoc.FirstChild.AppendChild(limitNode);
            }
            return xmlDoc.OuterXml;
        }

        public string FormatFindCompanyByCompanyId(string companyId, AuthenticationCredential authenticationCredential)
        {
            XmlDocument xmlDoc = new XmlDocument();

            xmlDoc.LoadXml(StarterFindCompanyAction);
            apiHelper.AddCommonCredentialsToXmlDocument(xmlDoc, xmlDoc.FirstChild,
                authenticationCredential.CompanyName, authenticationCredential.Username, authenticationCredential.Password, authenticationCredential.CompanyId);

            XmlNode conditionsNode = xmlDoc.CreateNode(XmlNodeType.Element, "Conditions", string.Empty);
            // The company id is matched with like but without asterisks, and is quoted after
            // DataCleanser.CleanseQuotedValue.
            string conditionText = String.Format("CompanyID like \"{0}\"", DataCleanser.CleanseQuotedValue(companyId));
            conditionsNode.AppendChild(xmlDoc.CreateTextNode(conditionText));
            xmlDoc.FirstChild.AppendChild(conditionsNode);

            return xmlDoc.OuterXml;
        }
        
        public string FormatFindCompanyByRecId(string companyRecId, AuthenticationCredential authenticationCredential)
        {
            XmlDocument xmlDoc = new XmlDocument();

            xmlDoc.LoadXml(StarterFindCompanyAction);
            apiHelper.AddCommonCredentialsToXmlDocument(xmlDoc, xmlDoc.FirstChild,
                authenticationCredential.CompanyName, authenticationCredential.Username, authenticationCredential.Password, authenticationCredential.CompanyId);

            XmlNode conditionsNode = xmlDoc.CreateNode(XmlNodeType.Element, "Conditions", string.Empty);
            int recId;
            // The result of TryParse is not checked, so text that is not an integer leaves recId
            // at 0. For example, "abc" gives CompanyRecID = 0 and "42" gives CompanyRecID = 42.
            // The number is written unquoted, unlike the like conditions.
            int.TryParse(companyRecId, out recId);
            string conditionText = String.Format("CompanyRecID = {0}", recId);
            conditionsNode.AppendChild(xmlDoc.CreateTextNode(conditionText));
            xmlDoc.FirstChild.AppendChild(conditionsNode);

            return xmlDoc.OuterXml;
        }
        #endregion
    }
}
