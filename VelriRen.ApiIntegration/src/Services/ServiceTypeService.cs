/*
 * Maps report XML to ServiceBoardType objects. The loader walks the Results elements directly
 * under the root, and each of their child nodes yields one ServiceBoardType. Its public properties
 * are set from grandchildren whose attribute value matches the property name, with text converted
 * to int, bool or DateTime where the property type calls for it. Results come back in document
 * order.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using VelriRen.ApiIntegration.Helpers;
using VelriRen.ApiIntegration.Models;

namespace VelriRen.ApiIntegration.Services
{
    class ServiceTypeService
    {
        public List<ServiceBoardType> ConvertFromReportXmlToServiceTypes(string xml)
        {
            var serviceTypes = new List<ServiceBoardType>();
            var xmlDoc = new XmlDocument();
            // A null XmlResolver keeps LoadXml from resolving external references such as DTDs.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xml);

            foreach (XmlNode node in xmlDoc.DocumentElement.ChildNodes)
            {
                if (node.Name != "Results")
                {
                    continue;
                }

                foreach (XmlNode serviceNode in node.ChildNodes)
                {
                    // A fresh object per row means fields the row lacks stay at their defaults
                    // instead of carrying over from the previous row.
                    var serviceType = new ServiceBoardType();

                    // Matching is exact and case-sensitive against each property name, and a later
                    // matching child overwrites a value set by an earlier one.
                    foreach (var property in serviceType.GetType().GetProperties()) //BoardType
                    {
                        foreach (XmlNode contextNode in serviceNode.ChildNodes)
                        {
                            foreach (XmlAttribute attribute in contextNode.Attributes)
                            {
                                if (attribute.Value == property.Name)
                                {
                                    var value = contextNode.InnerText;
                                    if (property.PropertyType == typeof (Nullable<int>))
                                    {
                                        // Empty text is skipped for int?, bool? and DateTime?
                                        // alike, leaving the property null.
                                        if (string.IsNullOrEmpty(value)) continue;
                                        property.SetValue(serviceType, int.Parse(value), null);
                                    }
                                    else if (property.PropertyType == typeof (int))
                                    {
                                        // int.Parse and bool.Parse throw on empty or malformed
                                        // text here, ending the whole conversion with no partial
                                        // list. bool.Parse accepts only true or false in any case,
                                        // so "1" throws.
                                        property.SetValue(serviceType, int.Parse(value), null);
                                    }
                                    else if (property.PropertyType == typeof (Nullable<bool>))
                                    {
                                        if (string.IsNullOrEmpty(value)) continue;
                                        property.SetValue(serviceType, bool.Parse(value), null);
                                    }
                                    else if (property.PropertyType == typeof (bool))
                                    {
                                        property.SetValue(serviceType, bool.Parse(value), null);
                                    }
                                    else if (property.PropertyType == typeof (Nullable<DateTime>))
                                    {
                                        if (string.IsNullOrEmpty(value)) continue;
                                        property.SetValue(serviceType, DateTime.Parse(value), null);
                                    }
                                    else
                                    {
                                        // Properties of any other type receive the inner text as a
                                        // string.
                                        property.SetValue(serviceType, value, null);
                                    }
                                }
                            }
                        }
                    } //BoardType

                    serviceTypes.Add(serviceType);
                }
            }

            return serviceTypes;
        }
    }
}
