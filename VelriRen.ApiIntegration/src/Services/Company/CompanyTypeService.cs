/*
 * Reads report XML into CompanyType objects in the same way: each child of a root-level "Results"
 * element becomes one CompanyType, and each public property takes the inner text of any field
 * element carrying an attribute whose value equals the property name. Text is parsed for int, bool
 * and nullable DateTime properties and passed through as a string otherwise.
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
    /// This class is used to read Company types from report xml.
    /// </summary>
    public class CompanyTypeService
    {
        /// <summary>
        /// Converts a CompanyType xml to a list of CompanyTypes.
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public List<CompanyType> ConvertFromReportXmlToCompanyTypes(string xml)
        {
            var companyTypeList = new List<CompanyType>();

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xml);

            foreach (XmlNode docNode in xmlDoc.DocumentElement.ChildNodes)
            {
                if (docNode.Name != "Results")
                {
                    continue;
                }
                // Every child of Results, whatever its name, produces an object even when no field
                // matches, leaving its properties at their defaults; a Results node with no
                // children adds nothing.
                foreach (XmlNode node in docNode.ChildNodes)
                {
                    var companyType = new CompanyType();

                    foreach (PropertyInfo propertyInfo in companyType.GetType().GetProperties())
                    {
                        foreach (XmlNode childNode in node.ChildNodes)
                        {
                            foreach (XmlAttribute attribute in childNode.Attributes)
                            {
                                if (attribute.Value == propertyInfo.Name)
                                {
                                    var valueString = childNode.InnerText;
                                    // There is no int? branch here, so a nullable int property
                                    // would get the raw string from the last branch, which
                                    // SetValue rejects; int properties need non-empty numeric
                                    // text.
                                    if (propertyInfo.PropertyType == typeof(int))
                                    {
                                        propertyInfo.SetValue(companyType, int.Parse(valueString), null);
                                    }
                                    else if (propertyInfo.PropertyType == typeof(bool))
                                    {
                                        propertyInfo.SetValue(companyType, bool.Parse(valueString), null);
                                    }
                                    else if (propertyInfo.PropertyType == typeof(DateTime?))
                                    {
                                        // Empty date text skips to the next attribute and leaves
                                        // the property null; non-empty text goes through
                                        // DateTime.Parse with the current culture.
                                        if (String.IsNullOrEmpty(valueString)) continue;
                                        propertyInfo.SetValue(companyType, DateTime.Parse(valueString), null);
                                    }
                                    else
                                    {
                                        propertyInfo.SetValue(companyType, valueString, null);
                                    }
                                }
                            }
                        }
                    }
                    companyTypeList.Add(companyType);
                }
            }

            return companyTypeList;
        }
    }
}
