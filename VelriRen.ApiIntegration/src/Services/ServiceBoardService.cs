/*
 * Turns report XML into ServiceBoard objects by reflection, in two variants that differ only in
 * date handling. Each child of a top-level Results element becomes one board, and each of its
 * field nodes is copied into the property whose name equals one of the node's attribute values.
 * Nullable int, bool and DateTime properties are parsed from the text, with empty text leaving
 * them null, and every other property gets the raw text.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using VelriRen.ApiIntegration.Interfaces;
using VelriRen.ApiIntegration.Models;
using VelriRen.ApiIntegration.Properties;

namespace VelriRen.ApiIntegration.Services
{
    class ServiceBoardService
    {
        /// <summary>
        /// Dispatches on the exact property type rather than its name, so only int?, bool? and
        /// DateTime? properties are parsed.
        /// </summary>
        public List<ServiceBoard> ConvertFromReportXmlToServiceBoards(string xml)
        {
            var serviceboards = new List<ServiceBoard>();
            XmlDocument xmlDoc = new XmlDocument();
            // Turning off the resolver keeps LoadXml from fetching external entities or DTDs.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xml);
            foreach (XmlNode headNode in xmlDoc.DocumentElement.ChildNodes)
            {
                if (headNode.Name != "Results") continue;
                // Every child of Results yields one board, added even if none of its nodes match a
                // property.
                foreach (XmlNode childNode in headNode.ChildNodes)
                {
                    ServiceBoard serviceboard = new ServiceBoard();
                    foreach (System.Reflection.PropertyInfo property in serviceboard.GetType().GetProperties())
                    {
                        foreach (XmlNode node in childNode.ChildNodes)
                        {
                            foreach (XmlAttribute attr in node.Attributes)
                            {
                                // Comparison is case-sensitive, and when several nodes carry the
                                // same name the last one wins, because properties are the outer
                                // loop and nodes are scanned in document order.
                                if (attr.Value == property.Name)
                                {
                                    string value = node.InnerText;
                                    if (property.PropertyType == typeof(int?))
                                    {
                                        // This continue skips to the next attribute, so an empty
                                        // value leaves the property null rather than making
                                        // int.Parse throw.
                                        if (string.IsNullOrEmpty(value)) continue;
                                        property.SetValue(serviceboard, int.Parse(value), null);
                                    }
                                    else if (property.PropertyType == typeof(bool?))
                                    {
                                        if (string.IsNullOrEmpty(value)) continue;
                                        property.SetValue(serviceboard, bool.Parse(value), null);
                                    }
                                    else if (property.PropertyType == typeof(DateTime?))
                                    {
                                        if (string.IsNullOrEmpty(value)) continue;
                                        // DateTime.Parse uses the current culture and, unlike the
                                        // sales team converter, does not strip apostrophes first.
                                        property.SetValue(serviceboard, DateTime.Parse(value), null);
                                    }
                                    else
                                    {
                                        property.SetValue(serviceboard, value, null);
                                    }
                                }
                            }
                        }
                    }
                    serviceboards.Add(serviceboard);
                }
            }
            return serviceboards;
        }

        /// <summary>
        /// Same walk as ConvertFromReportXmlToServiceBoards, except that DateTime? properties are
        /// never assigned and stay null, so date text in the XML is never parsed and cannot make
        /// this method throw.
        /// </summary>
        public List<ServiceBoard> ConvertFromReportXmlToServiceBoardsNoDate(string xml)
        {
            var serviceboards = new List<ServiceBoard>();
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xml);
            foreach (XmlNode headNode in xmlDoc.DocumentElement.ChildNodes)
            {
                if (headNode.Name != "Results") continue;
                foreach (XmlNode childNode in headNode.ChildNodes)
                {
                    ServiceBoard serviceboard = new ServiceBoard();
                    foreach (System.Reflection.PropertyInfo property in serviceboard.GetType().GetProperties())
                    {
                        foreach (XmlNode node in childNode.ChildNodes)
                        {
                            foreach (XmlAttribute attr in node.Attributes)
                            {
                                if (attr.Value == property.Name)
                                {
                                    string value = node.InnerText;
                                    if (property.PropertyType == typeof(int?))
                                    {
                                        if (string.IsNullOrEmpty(value)) continue;
                                        property.SetValue(serviceboard, int.Parse(value), null);
                                    }
                                    else if (property.PropertyType == typeof(bool?))
                                    {
                                        if (string.IsNullOrEmpty(value)) continue;
                                        property.SetValue(serviceboard, bool.Parse(value), null);
                                    }
                                    else if (property.PropertyType == typeof(DateTime?))
                                    {
                                        // Skips to the next attribute without reading the value;
                                        // the property keeps its default of null.
                                        continue;
                                    }
                                    else
                                    {
                                        // Strings and any property type other than the three
                                        // nullable ones receive the node text unchanged.
                                        property.SetValue(serviceboard, value, null);
                                    }
                                }
                            }
                        }
                    }
                    serviceboards.Add(serviceboard);
                }
            }
            return serviceboards;
        }

    }
}
