/*
 * Turns a report XML reply into a list of MarketingCampaign objects by reflection. Each direct
 * child of the root named Results holds rows, and each child of a Results element becomes one new
 * MarketingCampaign. A field node in a row is copied into the public property whose name equals
 * one of that node's attribute values. The text is parsed according to the property's declared
 * type, with the invariant culture used for dates and doubles. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Reflection;
using VelriRen.ApiIntegration.Models;

namespace VelriRen.ApiIntegration.Services
{
    class MarketingCampaignService
    {
        /// <summary>
        /// Returns an empty list when no Results element sits directly under the root; malformed
        /// XML makes LoadXml throw an XmlException before any row is read.
        /// </summary>
        public List<MarketingCampaign> ConvertFromReportXmlToMarketingCampaigns(string xml)
        {
            List<MarketingCampaign> marketingCampaigns = new List<MarketingCampaign>();

            XmlDocument xDoc = new XmlDocument();
            xDoc.LoadXml(xml);

            // Only direct children of the root are examined, and several Results elements are all
            // read and appended in document order.
            foreach (XmlNode xnode in xDoc.DocumentElement.ChildNodes)
            {
                if (xnode.Name != "Results")
                    continue;

                foreach (XmlNode rowNode in xnode.ChildNodes)
                {
                    // A row with no matching field nodes still yields a campaign with every
                    // property at its default.
                    var marketingCampaign = new MarketingCampaign();
                    PropertyInfo[] props = marketingCampaign.GetType().GetProperties();

                    foreach (var prop in props)
                    {
                        foreach (XmlNode xPropertyNode in rowNode.ChildNodes)
                        {
                            // Any attribute counts, whatever its name, and the comparison with the
                            // property name is exact and case-sensitive; if two field nodes in a
                            // row match the same property, the later one wins because it is set
                            // last.
                            foreach (XmlAttribute xAttribute in xPropertyNode.Attributes)
                            {
                                if (xAttribute.Value == prop.Name)
                                {
                                    var value = xPropertyNode.InnerText;

                                    if (prop.PropertyType == typeof(bool))
                                    {
                                        // Non-nullable bool has no empty check, so empty text
                                        // makes bool.Parse throw a FormatException; bool.Parse
                                        // accepts True or False in any letter case.
                                        prop.SetValue(marketingCampaign, bool.Parse(value), null);
                                    }
                                    else if (prop.PropertyType == typeof(bool?))
                                    {
                                        // This continue only moves on to the next attribute, so
                                        // empty text leaves the nullable property null.
                                        if (string.IsNullOrEmpty(value))
                                            continue;

                                        prop.SetValue(marketingCampaign, bool.Parse(value), null);
                                    }
                                    else if (prop.PropertyType == typeof(string))
                                    {
                                        prop.SetValue(marketingCampaign, value, null);
                                    }
                                    else if (prop.PropertyType == typeof(int?) || prop.PropertyType == typeof(int))
                                    {
                                        if (string.IsNullOrEmpty(value))
                                            continue;

                                        // A value outside the Int32 range throws an OverflowException.
                                        prop.SetValue(marketingCampaign, int.Parse(value), null);
                                    }
                                    else if (prop.PropertyType == typeof(DateTime) || prop.PropertyType == typeof(DateTime?))
                                    {
                                        if (string.IsNullOrEmpty(value))
                                            continue;

                                        prop.SetValue(marketingCampaign, DateTime.Parse(value, CultureInfo.InvariantCulture), null);
                                    }
                                    else if (prop.PropertyType == typeof(double) || prop.PropertyType == typeof(double?))
                                    {
                                        if (string.IsNullOrEmpty(value))
                                            continue;

                                        // For example, the text 2.5 parses to 2.5 for a double
                                        // property whatever the machine's culture settings.
                                        prop.SetValue(marketingCampaign, double.Parse(value, CultureInfo.InvariantCulture), null);
                                    }
                                    else
                                    {
                                        // Other property types receive the raw string, so SetValue
                                        // throws an ArgumentException unless the property can hold
                                        // a string.
                                        prop.SetValue(marketingCampaign, value, null);
                                    }
                                }
                            }
                        }
                    }

                    marketingCampaigns.Add(marketingCampaign);
                }
            }
            return marketingCampaigns;
        }
    }
}
