/*
 * Turns a report XML string into a list of ServicePriority objects by reflection. Each child of a
 * root-level Results element becomes one object. Each child of that node fills the public property
 * whose name equals one of its attribute values, with the inner text converted by the property's
 * type. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using VelriRen.ApiIntegration.Helpers;
using VelriRen.ApiIntegration.Models;

namespace VelriRen.ApiIntegration.Services
{
    class ServicePriorityService
    {
        public List<ServicePriority> ConvertFromReportXmlToServicePriorities(string xml)
        {
            var servicePriorities = new List<ServicePriority>();
            var xmlDoc = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities that the XML
            // refers to.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xml);

            foreach (XmlNode node in xmlDoc.DocumentElement.ChildNodes)
            {
                // Other root children are ignored. Rows from several Results elements are appended
                // in document order, and a report without one gives an empty list.
                if (node.Name != "Results")
                {
                    continue;
                }

                foreach (XmlNode serviceNode in node.ChildNodes)
                {
                    var servicePriority = new ServicePriority();
                    
                    // Properties drive the outer loop, so all child nodes are rescanned for each
                    // property. A property that no attribute names keeps its constructor default.
                    foreach (var property in servicePriority.GetType().GetProperties())
                    {
                        foreach (XmlNode contextNode in serviceNode.ChildNodes)
                        {
                            foreach (XmlAttribute attribute in contextNode.Attributes)
                            {
                                // Any attribute can carry the name. If several children name the
                                // same property, the last one in document order wins.
                                if (attribute.Value == property.Name)
                                {
                                    var value = contextNode.InnerText;
                                    if (property.PropertyType == typeof (Nullable<int>))
                                    {
                                        if (string.IsNullOrEmpty(value)) continue;
                                        property.SetValue(servicePriority, int.Parse(value), null);
                                    }
                                    else if (property.PropertyType == typeof (int))
                                    {
                                        // Non-nullable int and bool have no empty check, so empty
                                        // or malformed text throws FormatException and the whole
                                        // call fails.
                                        property.SetValue(servicePriority, int.Parse(value), null);
                                    }
                                    else if (property.PropertyType == typeof (Nullable<bool>))
                                    {
                                        if (string.IsNullOrEmpty(value)) continue;
                                        property.SetValue(servicePriority, bool.Parse(value), null);
                                    }
                                    else if (property.PropertyType == typeof (bool))
                                    {
                                        property.SetValue(servicePriority, bool.Parse(value), null);
                                    }
                                    else if (property.PropertyType == typeof (Nullable<DateTime>))
                                    {
                                        if (string.IsNullOrEmpty(value)) continue;
                                        property.SetValue(servicePriority, DateTime.Parse(value), null);
                                    }
                                    else
                                    {
                                        property.SetValue(servicePriority, value, null);
                                    }
                                }
                            }
                        }
                    }

                    servicePriorities.Add(servicePriority);
                }
            }

            return servicePriorities;
        }
    }
}
