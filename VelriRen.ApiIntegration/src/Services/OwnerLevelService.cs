/*
 * Converts a report XML reply into OwnerLevel objects by reflection, creating one per child of
 * each Results element directly under the root. For every public property, any row field node with
 * an attribute value equal to the property name supplies the text. That text is parsed according
 * to the simple name of the property's type. Single quotes are stripped from date text before it
 * is parsed.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using VelriRen.ApiIntegration.Models;

namespace VelriRen.ApiIntegration.Services
{
    class OwnerLevelService
    {
        public List<OwnerLevel> ConvertFromReportXmlToOwnerLevels(string xml)
        {
            var ownerLevels = new List<OwnerLevel>();

            XmlDocument xDoc = new XmlDocument();
            xDoc.LoadXml(xml);

            foreach (XmlNode xnode in xDoc.DocumentElement.ChildNodes)
            {
                if (xnode.Name != "Results")
                    continue;

                foreach (XmlNode rowNode in xnode.ChildNodes)
                {
                    var ownerLevel = new OwnerLevel();
                    PropertyInfo[] props = ownerLevel.GetType().GetProperties();

                    foreach (var prop in props)
                    {
                        foreach (XmlNode xPropertyNode in rowNode.ChildNodes)
                        {
                            foreach (XmlAttribute xAttribute in xPropertyNode.Attributes)
                            {
                                if (xAttribute.Value == prop.Name)
                                {
                                    var value = xPropertyNode.InnerText;

                                    // The switch uses Type.Name, so a nullable property reports
                                    // Nullable`1 and falls to the default branch with the raw
                                    // string; a type from another namespace with one of these
                                    // simple names would match these cases too.
                                    switch (prop.PropertyType.Name)
                                    {
                                        case "Boolean":
                                            // Empty text throws a FormatException here, as it does
                                            // in the Int32 case.
                                            prop.SetValue(ownerLevel, bool.Parse(value), null);
                                            break;
                                        case "String":
                                            prop.SetValue(ownerLevel, value, null);
                                            break;
                                        case "Int32":
                                            prop.SetValue(ownerLevel, int.Parse(value), null);
                                            break;
                                        case "DateTime":
                                            // The continue leaves the switch and moves to the next
                                            // attribute, so empty text leaves the property at its
                                            // default.
                                            if (string.IsNullOrEmpty(value))
                                                continue;

                                            // Single quotes are removed first, so quoted date text
                                            // parses the same as unquoted text; parsing uses the
                                            // current culture.
                                            prop.SetValue(ownerLevel, DateTime.Parse(value.Replace("'", "")), null);
                                            break;
                                        default:
                                            // SetValue throws an ArgumentException if the property
                                            // cannot hold a string.
                                            prop.SetValue(ownerLevel, value, null);
                                            break;
                                    }

                                }
                            }
                        }
                    }

                    ownerLevels.Add(ownerLevel);
                }
            }
            return ownerLevels;
        }
    }
}
