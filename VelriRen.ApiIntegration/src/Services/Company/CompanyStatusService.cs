/*
 * Turns report XML into a list of CompanyStatus objects. It loads the string into an XmlDocument,
 * walks only the root's children named "Results", and makes one CompanyStatus for each child of
 * such a node. Properties are matched by reflection: a field element whose attribute value equals
 * a property name supplies that property's text, converted according to the property's type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using VelriRen.ApiIntegration.Models;
using System.Reflection;
using VelriRen.ApiIntegration.Models.Company;

namespace VelriRen.ApiIntegration.Services.Company
{
    /// <summary>
    /// This class is used to read Company statuses from report xml.
    /// </summary>
    public class CompanyStatusService
    {
        /// <summary>
        /// Converts a CompanyStatus xml to a list of  CompanyStatuses.
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public List<CompanyStatus> ConvertFromReportXmlToCompanyStatuses(string xml)
        {
            var companyStatusList = new List<CompanyStatus>();

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xml);

            // Only direct children of the root element are checked, so a Results node nested
            // deeper is never read, and input with no Results node yields an empty list.
            foreach (XmlNode docNode in xmlDoc.DocumentElement.ChildNodes)
            { 
                if(docNode.Name != "Results"){
                    continue;
                }
                foreach (XmlNode node in docNode.ChildNodes)
                {
                    var companyStatus = new CompanyStatus();

                    // For each public property, every field element and every one of its
                    // attributes is scanned. Only the attribute's value is compared, never its
                    // name, and if several fields match, the last one read wins.
                    foreach (PropertyInfo propertyInfo in companyStatus.GetType().GetProperties())
                    {
                        foreach (XmlNode childNode in node.ChildNodes)
                        {
                            foreach (XmlAttribute attribute in childNode.Attributes)
                            {
                                if (attribute.Value == propertyInfo.Name)
                                {
                                    var valueString = childNode.InnerText;
                                    // Example: a field whose attribute value names an int?
                                    // property and whose text is "42" sets that property to 42,
                                    // while empty text skips to the next attribute and leaves the
                                    // property null.
                                    if (propertyInfo.PropertyType == typeof(int?)) //this happens on every numeric that is returned from VelriRen since VelriRen uses strings on all result properties
                                    {
                                        if (valueString == null || String.IsNullOrEmpty(valueString)) continue;
                                        propertyInfo.SetValue(companyStatus, int.Parse(valueString), null);
                                    }
                                    else if (propertyInfo.PropertyType == typeof(int))
                                    {
                                        // Plain int and bool properties have no empty check, so
                                        // empty or non-numeric text makes int.Parse or bool.Parse
                                        // throw a FormatException and the whole conversion fails.
                                        propertyInfo.SetValue(companyStatus, int.Parse(valueString), null);
                                    }
                                    else if (propertyInfo.PropertyType == typeof(bool))
                                    {
                                        propertyInfo.SetValue(companyStatus, bool.Parse(valueString), null);
                                    }
                                    else if (propertyInfo.PropertyType == typeof(DateTime?))
                                    {
                                        if (String.IsNullOrEmpty(valueString)) continue;
                                        propertyInfo.SetValue(companyStatus, DateTime.Parse(valueString), null);
                                    }
                                    else
                                    {
                                        // Any other property type receives the raw string, so such
                                        // properties must accept a string value or SetValue
                                        // throws.
                                        propertyInfo.SetValue(companyStatus, valueString, null);
                                    }
                                }
                            }
                        }
                    }
                    companyStatusList.Add(companyStatus);
                }
            }

            return companyStatusList;
        }
    }
}
