/*
 * Maps partner configurations between objects and XML by reflection. The readers walk the public
 * properties whose types ApiHelper supports, fill each from the same-named child of a
 * Configuration element, and hand question lists to ConfigurationQuestionApiHelper. The writer
 * starts from a fixed root element, adds credentials, then a Configuration element holding the
 * valid scalar properties followed by vendor, manufacturer and question blocks. Each instance
 * holds its own ApiHelper, created in the constructor.
 */
using VelriRen.ApiIntegration.Models;
using VelriRen.ApiIntegration.Models.FindResult;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Reflection;

namespace VelriRen.ApiIntegration.Helpers
{
    internal class ConfigurationApiHelper
    {
        private ApiHelper apiHelper;

        #region Magic Strings
        /// <summary>
        /// Root templates for outgoing requests; each declares the xsi and xsd prefixes and has no
        /// XML declaration, so FirstChild of the loaded document is the root element.
        /// </summary>
        public static readonly string StarterUpdateConfigurationAction = @"<UpdatePartnerConfigurationAction xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema""></UpdatePartnerConfigurationAction>";
        public static readonly string StarterGetConfigurationAction = @"<GetPartnerConfigurationAction xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema""></GetPartnerConfigurationAction>";
        #endregion

        #region Elements
        /// <summary>
        /// Element name used both when reading, as the XPath parent, and when writing, as the
        /// container under the root.
        /// </summary>
        public static readonly string CONFIGURATION = "Configuration";

        #endregion
        public ConfigurationApiHelper()
        {
            apiHelper = new ApiHelper();
        }

        public Configuration ConvertXmlToConfiguration(string xml)
        {
            var configuration = new Configuration();
            var configurationQuestionApiHelper = new ConfigurationQuestionApiHelper();

            XmlDocument document = new XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities the input refers
            // to.
            document.XmlResolver = null;
            document.LoadXml(xml);

            foreach (var property in configuration.GetType().GetProperties())
            {
                if (ApiHelper.IsTypeSupported(property.PropertyType))
                {
                    // Example: for a property Name the path is //Configuration/Name, matching a
                    // Configuration element anywhere; only the first match is used, and properties
                    // with no matching element keep their defaults.
                    var node = document.SelectSingleNode("//" + CONFIGURATION + "/" + property.Name);
                    if (node != null)
                    {
                        apiHelper.SetValue<Configuration>(configuration, node, property);
                    }
                }
            }

            // Questions are parsed again from the whole input, not from the node found above, so
            // the XML needs a ConfigurationQuestions element for this call to succeed.
            configuration.ConfigurationQuestions = configurationQuestionApiHelper.ConvertXmlToConfigurationQuestions(xml);

            return configuration;
        }
        public List<ConfigurationFindResult> ConvertFindXmlToConfigurations(string xml)
        {
            List<ConfigurationFindResult> configurationFindResultList = new List<ConfigurationFindResult>();

            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(xml);

            // ChildNodes[1] takes the document's second top-level node, which is the root element
            // when an XML declaration comes first; each child of its ConfigurationFindResults
            // element becomes one result, in document order.
            foreach (XmlNode xmlNode in xmlDocument.ChildNodes[1].SelectSingleNode("ConfigurationFindResults").ChildNodes)
            {
                configurationFindResultList.Add(ConvertXmlToConfigurationFindResult(xmlNode.OuterXml));
            }

            return configurationFindResultList;
        }

        public ConfigurationFindResult ConvertXmlToConfigurationFindResult(string xml)
        {
            var configurationFindResult = new ConfigurationFindResult();
            var configurationQuestionApiHelper = new ConfigurationQuestionApiHelper();

            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.LoadXml(xml);

            // Only properties found under a Configuration element inside the fragment are filled;
            // with no such element the result keeps all its defaults.
            foreach (var property in configurationFindResult.GetType().GetProperties())
            {
                if (ApiHelper.IsTypeSupported(property.PropertyType))
                {
                    var node = document.SelectSingleNode("//" + CONFIGURATION + "/" + property.Name);
                    if (node != null)
                    {
                        apiHelper.SetValue<ConfigurationFindResult>(configurationFindResult, node, property);
                    }
                }
            }
            return configurationFindResult;
        }

        public string ConvertConfigurationToAddOrUpdateXml(AuthenticationCredential credential,
                                                            Configuration configuration)
        {
            XmlDocument xmlDoc = new XmlDocument();
            var configurationQuestionApiHelper = new ConfigurationQuestionApiHelper();


            xmlDoc.LoadXml(StarterUpdateConfigurationAction);
            // Credentials go in before the Configuration element is appended, so Configuration
            // stays the root's last child, which every xmlDoc.FirstChild.LastChild below relies
            // on.
            apiHelper.AddCommonCredentialsToXmlDocument(xmlDoc,
                                                        xmlDoc.FirstChild, //Request
                                                        credential.CompanyName,
                                                        credential.Username,
                                                        credential.Password,
                                                        credential.CompanyId);

            xmlDoc.FirstChild.AppendChild(xmlDoc.CreateElement(CONFIGURATION)); //Configuration

            foreach (var property in configuration.GetType().GetProperties())
            {
                if (ApiHelper.IsTypeSupported(property.PropertyType))
                {

                    XmlElement el = xmlDoc.CreateElement(property.Name);
                    string strVal = apiHelper.GetStringValue<Configuration>(configuration, property);
                    // Properties whose string form fails DataIsValid are left out entirely rather
                    // than written as empty elements.
                    if (!apiHelper.DataIsValid(property.PropertyType, strVal))
                        continue;
                    el.AppendChild(xmlDoc.CreateTextNode(strVal));

                    xmlDoc.FirstChild.LastChild.AppendChild(el);
                }
            }

            // Vendor, manufacturer and question blocks come after the scalar properties and are
            // appended even when their source is null, as empty elements.
            XmlElement vendor = ConvertVendorToXmlFragment(configuration.VendorCompany, xmlDoc);
            xmlDoc.FirstChild.LastChild.AppendChild(vendor);

            XmlElement manuf = ConvertManufacturerToXmlFragment(configuration.ManufacturerCompany, xmlDoc);
            xmlDoc.FirstChild.LastChild.AppendChild(manuf);

            XmlNode cxq = configurationQuestionApiHelper.ConvertConfigurationQuestionsToXmlNode(configuration.ConfigurationQuestions, xmlDoc);
            xmlDoc.FirstChild.LastChild.AppendChild(cxq);


            return xmlDoc.OuterXml;
        }

        private XmlElement ConvertVendorToXmlFragment(Vendor vendorCompany, XmlDocument xmlDoc)
        {
            var vendorCompanyElement = xmlDoc.CreateElement("VendorCompany");

            // A null vendor still yields an empty VendorCompany element, so the request always
            // carries this block.
            if (vendorCompany == null) return vendorCompanyElement;

            // Unlike the configuration loop, every public property is tried here without the
            // IsTypeSupported filter; the created element is dropped when its value fails
            // DataIsValid.
            foreach (var property in vendorCompany.GetType().GetProperties())
            {
                XmlElement el = xmlDoc.CreateElement(property.Name);
                string strVal = apiHelper.GetStringValue<Vendor>(vendorCompany, property);
                if (!apiHelper.DataIsValid(property.PropertyType, strVal))
                    continue;
                el.AppendChild(xmlDoc.CreateTextNode(strVal));

                vendorCompanyElement.AppendChild(el);
            }

            return vendorCompanyElement;
        }

        private XmlElement ConvertManufacturerToXmlFragment(Manufacturer manufacturerCompany, XmlDocument xmlDoc)
        {
            var manufacturerElement = xmlDoc.CreateElement("ManufacturerCompany");

            // Same pattern as the vendor block: null gives an empty ManufacturerCompany element
            // and invalid values are skipped.
            if (manufacturerCompany == null) return manufacturerElement;

            foreach (var property in manufacturerCompany.GetType().GetProperties())
            {
                XmlElement el = xmlDoc.CreateElement(property.Name);
                string strVal = apiHelper.GetStringValue<Manufacturer>(manufacturerCompany, property);
                if (!apiHelper.DataIsValid(property.PropertyType, strVal))
                    continue;
                el.AppendChild(xmlDoc.CreateTextNode(strVal));

                manufacturerElement.AppendChild(el);
            }

            return manufacturerElement;
        }
    }
}
