/*
 * Builds OpportunityType objects from a report XML reply by reflection, creating one per child of
 * each Results element under the root. Each public property takes the text of a row field node
 * whose attribute value equals the property name. Plain int and bool properties parse that text,
 * and nullable DateTime properties skip empty text. Every other type is assigned the raw string.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Reflection;
using VelriRen.ApiIntegration.Models.Opportunity;

namespace VelriRen.ApiIntegration.Services.Opportunity
{
    public class OpportunityTypeService
    {
        public List<OpportunityType> ConvertFromReportXmlToOpportunityTypes(string xml)
        {
            var opportunityTypes = new List<OpportunityType>();

            XmlDocument xDoc = new XmlDocument();
            xDoc.LoadXml(xml);

            foreach (XmlNode xnode in xDoc.DocumentElement.ChildNodes)
            {
                if (xnode.Name != "Results")
                    continue;

                foreach (XmlNode rowNode in xnode.ChildNodes)
                {
                    var opportunityType = new OpportunityType();
                    // A property without a setter makes SetValue throw once a matching node is
                    // found.
                    PropertyInfo[] props = opportunityType.GetType().GetProperties();

                    foreach (var prop in props)
                    {
                        foreach (XmlNode xPropertyNode in rowNode.ChildNodes)
                        {
                            // Matching is by attribute value alone and is exact and
                            // case-sensitive; a later matching node in the row overwrites an
                            // earlier one.
                            foreach (XmlAttribute xAttribute in xPropertyNode.Attributes)
                            {
                                if (xAttribute.Value == prop.Name)
                                {
                                    var value = xPropertyNode.InnerText;

                                    if (prop.PropertyType == typeof(int))
                                    {
                                        // There is no empty check for int, so empty text throws a
                                        // FormatException, while the text 15 sets 15.
                                        prop.SetValue(opportunityType, int.Parse(value), null);
                                    }
                                    else if (prop.PropertyType == typeof(bool))
                                    {
                                        prop.SetValue(opportunityType, bool.Parse(value), null);
                                    }
                                    else if (prop.PropertyType == typeof(DateTime?))
                                    {
                                        // The continue moves to the next attribute and leaves the
                                        // property null.
                                        if (string.IsNullOrEmpty(value))
                                            continue;

                                        // Parsed with the current culture's date formats.
                                        prop.SetValue(opportunityType, DateTime.Parse(value), null);
                                    }
                                    else
                                    {
                                        // A nullable int or bool also lands here, and SetValue
                                        // rejects a string for it with an ArgumentException.
                                        prop.SetValue(opportunityType, value, null);
                                    }
                                }
                            }
                        }
                    }

                    opportunityTypes.Add(opportunityType);
                }
            }
            return opportunityTypes;
        }
    }
}
