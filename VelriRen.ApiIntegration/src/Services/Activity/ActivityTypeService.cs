/*
 * Converts report XML into ActivityType objects by reflection. Each child of a "Results" element
 * under the document element is one record. Each node inside it names a target property through an
 * attribute value, and its inner text is converted to that property's type: int, bool, bool?,
 * DateTime?, or else string.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Reflection;
using VelriRen.ApiIntegration.Models.Activity;

namespace VelriRen.ApiIntegration.Services.Activity
{
    public class ActivityTypeService
    {
        public List<ActivityType> ConvertFromReportXmlToActivityTypes(string xml)
        {
            List<ActivityType> lstActivityTypes = new List<ActivityType>();
            var xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xml);

            foreach (XmlNode rootNode in xmlDoc.DocumentElement.ChildNodes)
            {
                // Only "Results" elements are read; their siblings are skipped.
                if (rootNode.Name != "Results")
                    continue;

                foreach (XmlNode resultNode in rootNode.ChildNodes)
                {
                    ActivityType type = new ActivityType();
                    var propertyInfos = type.GetType().GetProperties();
                    
                    foreach (PropertyInfo propertyInfo in propertyInfos)
                    {
                        foreach (XmlNode node in resultNode.ChildNodes)
                        {
                            // All attributes are compared, so the attribute's name does not
                            // matter; only its value must equal the property name. For example, a
                            // node with an attribute value naming an int property and inner text
                            // "12" sets that property to 12.
                            foreach (XmlAttribute attr in node.Attributes)
                            {
                                if (attr.Value == propertyInfo.Name)
                                {
                                    string val = node.InnerText;
                                    if (propertyInfo.PropertyType == typeof(int))
                                    {
                                        // Empty or non-numeric text makes int.Parse throw, which
                                        // aborts the whole conversion.
                                        propertyInfo.SetValue(type, int.Parse(val), null);
                                    }
                                    else if (propertyInfo.PropertyType == typeof(bool?))
                                    {
                                        if (string.IsNullOrEmpty(val))
                                        {
                                            // Empty text leaves the nullable bool as null.
                                            continue;
                                        }
                                        propertyInfo.SetValue(type, bool.Parse(val), null);
                                    }
                                    else if (propertyInfo.PropertyType == typeof(bool))
                                    {
                                        propertyInfo.SetValue(type, bool.Parse(val), null);
                                    }
                                    else if (propertyInfo.PropertyType == typeof(DateTime?))
                                    {
                                        if (string.IsNullOrEmpty(val))
                                        {
                                            // Empty text leaves the nullable DateTime as null.
                                            // Other text is parsed with the current culture.
                                            continue;
                                        }
                                        propertyInfo.SetValue(type, DateTime.Parse(val), null);
                                    }
                                    else
                                    {
                                        // The remaining types get the string itself, which
                                        // SetValue accepts only for string-compatible properties.
                                        propertyInfo.SetValue(type, val, null);
                                    }
                                }
                            }
                        }
                    }
                    // Each record is added even when no node matched, and then keeps its default
                    // values.
                    lstActivityTypes.Add(type);
                }
            }

            return lstActivityTypes;
        }
    }
}
