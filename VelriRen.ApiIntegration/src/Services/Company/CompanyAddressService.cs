/*
 * Picks a company's default address and turns report XML into address result objects by
 * reflection. GetDefaultCompanyAddress works only on an already loaded Company and makes no
 * service call. ConvertFromReportXmlToCompanyAddresses reads the root element's "Results" children
 * and builds one CompanyAddressResult for each child of those. It fills the result's public
 * properties from info nodes whose attribute value names the property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using VelriRen.ApiIntegration.Helpers;
using VelriRen.ApiIntegration.Interfaces;
using VelriRen.ApiIntegration.Models.Company;
using VelriRen.ApiIntegration.Models.ReportResult;

namespace VelriRen.ApiIntegration.Services.Company
{
	public class CompanyAddressService 
	{
        private LazyLoadServiceWrapper serviceWrapper;

        private ApiHelper apiHelper;

	    public CompanyAddressService()
	    {
	    }

        public CompanyAddressService(AuthenticationCredential authenticationCredential) : this(new SimpleApiWebService(authenticationCredential.Url), authenticationCredential)
        {
        }

	    public CompanyAddressService(IApiWebService apiWebService, AuthenticationCredential authenticationCredential)
		{
		}

        /// <summary>
        /// Throws ArgumentNullException on a null company and returns null when the address list is
        /// null or empty. Otherwise the first address with DefaultFlag set wins, and if none is
        /// flagged the first address in list order is returned, so a company with any address
        /// always gets one.
        /// </summary>
        public CompanyAddress GetDefaultCompanyAddress(Models.Company.Company company)
	    {
	        if (company == null) throw new ArgumentNullException("company");

	        if (company.Addresses == null || company.Addresses.Count == 0) return null;

            var defaultAddress = company.Addresses.FirstOrDefault(x => x.DefaultFlag)
	            ?? company.Addresses.FirstOrDefault();
            return defaultAddress;
	    }


        /// <summary>
        /// Returns an empty list when the root has no "Results" child. Several "Results" children
        /// all contribute, in document order. LoadXml throws XmlException on malformed input.
        /// </summary>
        public List<CompanyAddressResult> ConvertFromReportXmlToCompanyAddresses(string returnedXml)
        {
            List<CompanyAddressResult> companyAddressResults = new List<CompanyAddressResult>();

            XmlDocument doc = new XmlDocument();
            // With no resolver, the document loads without fetching any external DTD or entity it
            // references.
            doc.XmlResolver = null;
            doc.LoadXml(returnedXml);

            CompanyAddressResult companyAddressResult;
            string value;
            int integer;
            bool boolean;

            foreach (XmlNode xmlNode in doc.DocumentElement.ChildNodes)
            {
                if (xmlNode.Name != "Results")
                {
                    continue;
                }

                // Each child of a Results node becomes exactly one result, added even when none of
                // its properties matched, so that result keeps its default values.
                foreach (XmlNode resultNode in xmlNode.ChildNodes)
                {
                    companyAddressResult = new CompanyAddressResult();
                    // Every attribute of every info node is checked against each public property.
                    // An attribute whose value equals the property name supplies the node's text,
                    // and a later match overwrites an earlier one.
                    foreach (var property in companyAddressResult.GetType().GetProperties())
                    {
                        foreach (XmlNode infoNode in resultNode.ChildNodes)
                        {
                            foreach (XmlAttribute attribute in infoNode.Attributes)
                            {
                                if (attribute.Value == property.Name)
                                {
                                    value = infoNode.InnerText;
                                    if (property.PropertyType == typeof(int))
                                    {
                                        // Text that does not parse becomes 0: "12" sets 12, while
                                        // "12a" or empty text sets 0.
                                        property.SetValue(companyAddressResult, int.TryParse(value, out integer) ? integer : 0, null);
                                    }
                                    else if (property.PropertyType == typeof(bool))
                                    {
                                        // Only text that bool.TryParse reads as true, such as
                                        // "True", sets true. Anything else, including empty text,
                                        // sets false.
                                        property.SetValue(companyAddressResult, bool.TryParse(value, out boolean) && boolean, null);
                                    }
                                    else if (property.PropertyType == typeof(DateTime?))
                                    {
                                        // Empty text leaves the nullable date at null; the
                                        // continue moves on to the node's next attribute.
                                        if (string.IsNullOrEmpty(value))
                                        {
                                            continue;
                                        }
                                        // DateTime.Parse uses the current culture and throws
                                        // FormatException on text it cannot read.
                                        property.SetValue(companyAddressResult, DateTime.Parse(value), null);
                                    }
                                    else
                                    {
                                        // Every other property type receives the raw inner text.
                                        property.SetValue(companyAddressResult, value, null);
                                    }
                                }
                            }
                        }
                    }
                    companyAddressResults.Add(companyAddressResult);
                }
            }

            return companyAddressResults;
        }

	}
}
