/*
 * Turns report XML into SalesTeam objects by reflection: each child of a top-level Results element
 * becomes one team, and each of its field nodes is copied into the public property whose name
 * equals one of that node's attribute values. Text is converted by the property's type name, and
 * empty text leaves the property at its default.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using VelriRen.ApiIntegration.Interfaces;
using VelriRen.ApiIntegration.Models;
using VelriRen.ApiIntegration.Properties;

namespace VelriRen.ApiIntegration.Services
{
    class SalesTeamService
    {
        public List<SalesTeam> ConvertFromReportXmlToOwnerLevels(string xml)
        {
            List<SalesTeam> teams = new List<SalesTeam>();
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external entities or DTDs referenced by the XML are not fetched
            // during LoadXml.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xml);
            foreach (XmlNode headNode in xmlDoc.DocumentElement.ChildNodes)
            {
                // Only direct children of the root named exactly Results are read; other siblings
                // and deeper Results elements are ignored.
                if (headNode.Name != "Results") continue;
                foreach (XmlNode childNode in headNode.ChildNodes)
                {
                    SalesTeam team = new SalesTeam();
                    foreach (System.Reflection.PropertyInfo property in team.GetType().GetProperties())
                    {
                        foreach (XmlNode node in childNode.ChildNodes)
                        {
                            foreach (XmlAttribute attr in node.Attributes)
                            {
                                // Matching is case-sensitive; if several nodes name the same
                                // property, the last one in document order wins.
                                if (attr.Value == property.Name)
                                {
                                    string value = node.InnerText;
                                    switch (property.PropertyType.Name)
                                    {
                                        case "Boolean":
                                            // This continue leaves the switch and moves to the
                                            // next attribute, so empty text keeps the property's
                                            // default instead of making bool.Parse throw.
                                            if (string.IsNullOrEmpty(value)) continue;
                                            property.SetValue(team, bool.Parse(value), null);
                                            break;
                                        case "String":
                                            property.SetValue(team, value, null);
                                            break;
                                        case "Int32":
                                            if (string.IsNullOrEmpty(value)) continue;
                                            property.SetValue(team, int.Parse(value), null);
                                            break;
                                        case "DateTime":
                                            if (string.IsNullOrEmpty(value)) continue;
                                            // Apostrophes are stripped first, so a date wrapped in
                                            // single quotes still parses; parsing uses the current
                                            // culture.
                                            property.SetValue(team, DateTime.Parse(value.Replace("'", "")), null);
                                            break;
                                        // Any other type name, including nullable types, receives
                                        // the raw text unchanged.
                                        default:
                                            property.SetValue(team, value, null);
                                            break;
                                    }
                                }
                            }
                        }
                    }
                    teams.Add(team);
                }
            }
            return teams;
        }
    }
}
