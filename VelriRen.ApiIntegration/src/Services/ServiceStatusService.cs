/*
 * Builds ServiceStatus objects from report XML. Every node under a root-level Results element
 * becomes one instance. The instance is filled by matching the attribute values of that node's
 * children against its public property names, and the inner text is parsed into int, bool or
 * DateTime as the property type demands. Each call parses its own document.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using VelriRen.ApiIntegration.Helpers;
using VelriRen.ApiIntegration.Models;

namespace VelriRen.ApiIntegration.Services
{
    class ServiceStatusService
    {

        public List<ServiceStatus> ConvertFromReportXmlToServiceStatuses(string xml)
        {
            var serviceStatuses = new List<ServiceStatus>();

            var xmlDoc = new XmlDocument();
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
                    var serviceStatus = new ServiceStatus();

                    // Worked example: a child whose attribute value is a property name X and whose
                    // text is "7" sets X to 7 when X is int or int?. With empty text, an int? X
                    // stays null while an int X throws.
                    foreach (var property in serviceStatus.GetType().GetProperties()) //Servicestatus
                    {
                        foreach (XmlNode contextNode in serviceNode.ChildNodes)
                        {
                            // Attribute names are not checked; only the value has to match the
                            // property name exactly, case included.
                            foreach (XmlAttribute attribute in contextNode.Attributes)
                            {
                                if (attribute.Value == property.Name)
                                {
                                    var value = contextNode.InnerText;
                                    if (property.PropertyType == typeof(Nullable<int>))
                                    {
                                        // Here continue moves on to the next attribute, so the
                                        // nullable property keeps its default null rather than
                                        // receiving an empty string.
                                        if (string.IsNullOrEmpty(value)) continue;
                                        property.SetValue(serviceStatus, int.Parse(value), null);
                                    }
                                    else if (property.PropertyType == typeof(int))
                                    {
                                        property.SetValue(serviceStatus, int.Parse(value), null);
                                    }
                                    else if (property.PropertyType == typeof(Nullable<bool>))
                                    {
                                        if (string.IsNullOrEmpty(value)) continue;
                                        property.SetValue(serviceStatus, bool.Parse(value), null);
                                    }
                                    else if (property.PropertyType == typeof(bool))
                                    {
                                        property.SetValue(serviceStatus, bool.Parse(value), null);
                                    }
                                    else if (property.PropertyType == typeof(Nullable<DateTime>))
                                    {
                                        if (string.IsNullOrEmpty(value)) continue;
                                        // DateTime.Parse uses the current culture's date formats.
                                        property.SetValue(serviceStatus, DateTime.Parse(value), null);
                                    }
                                    else
                                    {
                                        // Text goes in unconverted, so any property not of the
                                        // listed types has to accept a string.
                                        property.SetValue(serviceStatus, value, null);
                                    }
                                }
                            }
                        }
                    } //Servicestatus

                    serviceStatuses.Add(serviceStatus);
                }
            }

            return serviceStatuses;
        }
    }
}
