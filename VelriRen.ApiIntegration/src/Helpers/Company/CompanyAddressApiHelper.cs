/*
 * Converts company addresses between CompanyAddress objects and XML elements by reflecting over
 * the model's public properties, and also checks and looks up addresses. Going out, each property
 * becomes a child element named after it, with text from ApiHelper.GetStringValue; values that
 * ApiHelper.DataIsValid rejects are left out, and StreetLines becomes a nested list of string
 * elements. Coming in, each property is filled from the first child element with the same name
 * through ApiHelper.SetValue, so absent elements leave the property at its default. The static
 * check and lookup methods work on the objects alone and need no instance.
 */
using VelriRen.ApiIntegration.Models.Company;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace VelriRen.ApiIntegration.Helpers.Company
{
	public class CompanyAddressApiHelper
	{
        #region Fields

        /// <summary>
        /// Used by every conversion on this instance to read, validate and set property values; it
        /// is created once, in the constructor.
        /// </summary>
        private ApiHelper apiHelper;

        #endregion

        #region Methods

        /// <summary>
        /// Internal, so only code in this assembly can create an instance, as CompanyApiHelper's
        /// constructor does.
        /// </summary>
        internal CompanyAddressApiHelper()
		{
			apiHelper = new ApiHelper();
		}

        /// <summary>
        /// Appends one element, named after the StreetLines property, to companyAddressElement,
        /// with a string child for each line that passes DataIsValid. Rejected lines are dropped,
        /// but the wrapper is still appended, so it can be empty when every line fails.
        /// ConvertCompanyAddressToXml skips null or empty lists before it calls this, because a
        /// null StreetLines would throw in the foreach.
        /// </summary>
        protected internal void loadXmlNodeWithCompanyAddressStreetLines(XmlElement companyAddressElement,PropertyInfo propertyInfo,XmlDocument xmlDoc,CompanyAddress companyAddress)
        {

            XmlElement element = xmlDoc.CreateElement(propertyInfo.Name);

            XmlElement lineElement;
            foreach (string line in companyAddress.StreetLines)
            {
                lineElement = xmlDoc.CreateElement("string");
                // A line that fails the check is skipped without leaving an empty string element
                // behind.
                if (!apiHelper.DataIsValid(propertyInfo.PropertyType, line))
                    continue;
                lineElement.AppendChild(xmlDoc.CreateTextNode(line));
                element.AppendChild(lineElement);
            }
            companyAddressElement.AppendChild(element);
        }
        /// <summary>
        /// Converts the <see cref="CompanyAddress"/> list to xml.
        /// </summary>
        /// <param name="companyAddresses">The <see cref="CompanyAddress"/> list.</param>
        /// <param name="xmlDoc">The xml doc.</param>
        /// <returns></returns>
        internal XmlElement ConvertCompanyAddressToXml(List<CompanyAddress> companyAddresses, XmlDocument xmlDoc)
        {
            // The result is detached, and the caller appends it, as ConvertCompanyToUpdateXml does
            // under Company. An empty list gives an empty Addresses element, and a null list
            // throws in the foreach.
            XmlElement addressesElement = xmlDoc.CreateElement("Addresses");
            XmlElement companyAddressElement; XmlElement propertyElement; string stringValue;
            foreach (CompanyAddress companyAddress in companyAddresses)
            {
                companyAddressElement = xmlDoc.CreateElement("CompanyAddress");
                // Child elements follow the order in which reflection returns the properties.
                foreach (PropertyInfo propertyInfo in companyAddress.GetType().GetProperties())
                {
                    // StreetLines is matched by name and written as a nested list. Every other
                    // property becomes a single text element.
                    if (propertyInfo.Name == "StreetLines")
                    {
                        // An absent or empty list writes no StreetLines element at all.
                        if (companyAddress.StreetLines == null || companyAddress.StreetLines.Count<=0)
                            continue;
                        loadXmlNodeWithCompanyAddressStreetLines(companyAddressElement, propertyInfo, xmlDoc, companyAddress);
                    }
                    else
                    {
                        propertyElement = xmlDoc.CreateElement(propertyInfo.Name);
                        stringValue = this.apiHelper.GetStringValue<CompanyAddress>(companyAddress, propertyInfo);
                        // A rejected value leaves the property out entirely rather than writing an
                        // empty element.
                        if (!apiHelper.DataIsValid(propertyInfo.PropertyType, stringValue))
                            continue;
                        propertyElement.AppendChild(xmlDoc.CreateTextNode(stringValue));
                        companyAddressElement.AppendChild(propertyElement);
                    }
                }
                addressesElement.AppendChild(companyAddressElement);
            }
            return addressesElement;
        }
        /// <summary>
        /// Converts the xml to a list of <see cref="CompanyAddress"/>.
        /// </summary>
        /// <param name="node">The xml node.</param>
        /// <returns></returns>
        internal List<CompanyAddress> ConvertXmlToCompanyAddresses(XmlNode node)
        {
            // Each child node of node becomes one CompanyAddress, in document order. A node with
            // no children gives an empty list.
            List<CompanyAddress> companyAddressList = new List<CompanyAddress>();
            CompanyAddress companyAddress; XmlElement child;
            foreach (XmlNode addressNode in node.ChildNodes)
            {
                companyAddress = new CompanyAddress();
                foreach (PropertyInfo propertyInfo in companyAddress.GetType().GetProperties())
                {
                    // The XmlNode string indexer returns the first child element with that name,
                    // or null when there is none.
                    child = addressNode[propertyInfo.Name];
                    if (child == null)
                    {
                        continue;
                    }
                    else if (propertyInfo.PropertyType == typeof(List<string>))
                    {
                        // Any property typed List<string> is read into StreetLines. The list is
                        // replaced, not appended to.
                        companyAddress.StreetLines = new List<string>();
                        foreach (XmlNode lineNode in child.ChildNodes)
                        {
                            // A line marked as null in the XML is kept as a null entry, so each
                            // position in StreetLines matches its source line.
                            if (ApiHelper.IsXmlNodeValueNull(lineNode))
                                companyAddress.StreetLines.Add(null);
                            else
                                companyAddress.StreetLines.Add(lineNode.InnerText);
                        }
                        continue;
                    }
                    else
                        this.apiHelper.SetValue<CompanyAddress>(companyAddress, child, propertyInfo);

                }
                companyAddressList.Add(companyAddress);
            }
            return companyAddressList;
        }

        /// <summary>
        /// Converts the xml to a <see cref="CompanyAddress"/>.
        /// </summary>
        /// <param name="node">The xml node.</param>
        /// <returns></returns>
        internal CompanyAddress ConvertXmlToCompanyAddress(XmlNode node)
        {
            // Only the first CompanyAddress child of node is read. If there is none, addressNode
            // is null and the indexer below throws NullReferenceException.
            XmlNode addressNode = node.SelectSingleNode("CompanyAddress");
            CompanyAddress companyAddress = new CompanyAddress();
            XmlElement child;
            foreach (PropertyInfo propertyInfo in companyAddress.GetType().GetProperties())
            {
                child = addressNode[propertyInfo.Name];
                if (child == null)
                {
                    continue;
                }
                else if (propertyInfo.PropertyType == typeof(List<string>))
                {
                    companyAddress.StreetLines = new List<string>();
                    // Unlike ConvertXmlToCompanyAddresses, there is no null-marker check here, so
                    // each line's InnerText is added as it stands.
                    foreach (XmlNode lineNode in child.ChildNodes)
                        companyAddress.StreetLines.Add(lineNode.InnerText);
                    continue;
                }
                else
                    this.apiHelper.SetValue<CompanyAddress>(companyAddress, child, propertyInfo);

            }
            return companyAddress;
        }

        /// <summary>
        /// Converts the <see cref="CompanyAddress"/> to an Xml fragment.
        /// </summary>
        /// <param name="companyAddress">The company address.</param>
        /// <param name="xmlDoc">The XML document.</param>
        /// <returns></returns>
        public XmlElement ConvertCompanyAddressToXmlFragment(CompanyAddress companyAddress, XmlDocument xmlDoc)
        {
            var companyAddressElement = xmlDoc.CreateElement("CompanyAddress");

            // A null address gives an empty CompanyAddress element rather than an exception.
            if (companyAddress == null) { return companyAddressElement; }

            foreach (var propertyInfo in companyAddress.GetType().GetProperties())
            {
                // The test keeps only a property named Id, in any letter case. For City, Compare
                // returns non-zero and the property is skipped, while Id passes, so the fragment
                // carries at most an Id element.
                if (propertyInfo.PropertyType == typeof(List<CompanyAddress>) || string.Compare(propertyInfo.Name, "Id", StringComparison.OrdinalIgnoreCase) != 0)
                    continue;

                
                var rootDataElement = xmlDoc.CreateElement(propertyInfo.Name);
                var rootDataElementValue = this.apiHelper.GetStringValue<CompanyAddress>(companyAddress, propertyInfo);

                // If the Id value fails DataIsValid, the element is returned with no children.
                if (!apiHelper.DataIsValid(propertyInfo.PropertyType, rootDataElementValue))
                    continue;

                rootDataElement.AppendChild(xmlDoc.CreateTextNode(rootDataElementValue));
                companyAddressElement.AppendChild(rootDataElement);
            }

            return companyAddressElement;
        }

        public static bool CompanyAddressIsValid(CompanyAddress companyAddress)
        {
            return companyAddress != null
                    &&
                    (
                        !(
                            Utility.IsNullOrWhiteSpace(companyAddress.GetAddressLine1())
                            && Utility.IsNullOrWhiteSpace(companyAddress.GetAddressLine2())
                            && Utility.IsNullOrWhiteSpace(companyAddress.City)
                            && Utility.IsNullOrWhiteSpace(companyAddress.State)
                        )
                        || !Utility.IsNullOrWhiteSpace(companyAddress.Zip)
                    );
        }

        /// <summary>
        /// Uses the same shape of test as CompanyAddressIsValid, but on the contact's
        /// CompanyAddressInfo, with Country included. It uses string.IsNullOrEmpty, so
        /// whitespace-only text counts as present. A null contact throws, and a null
        /// CompanyAddressInfo gives false.
        /// </summary>
        public static bool HasCompanyAddress(Models.PartnerContact contact)
        {
            return contact.CompanyAddressInfo != null &&
                    (
                        !(
                            string.IsNullOrEmpty(contact.CompanyAddressInfo.Country)
                            && string.IsNullOrEmpty(contact.CompanyAddressInfo.State)
                            && string.IsNullOrEmpty(contact.CompanyAddressInfo.AddressLine1)
                            && string.IsNullOrEmpty(contact.CompanyAddressInfo.AddressLine2)
                            && string.IsNullOrEmpty(contact.CompanyAddressInfo.City)
                        )
                        || !string.IsNullOrEmpty(contact.CompanyAddressInfo.Zip)
                    );
        }

        /// <summary>
        /// Returns the first address whose Id equals contactCompanyAddressRecId, or null when none
        /// matches. A null list makes FirstOrDefault throw ArgumentNullException.
        /// </summary>
        public static Models.Company.CompanyAddress FindContactsCompanyAddress(List<Models.Company.CompanyAddress> companyAddress, int contactCompanyAddressRecId)
        {
            return companyAddress.FirstOrDefault(x => x.Id == contactCompanyAddressRecId);
        }
        #endregion
    }
}
