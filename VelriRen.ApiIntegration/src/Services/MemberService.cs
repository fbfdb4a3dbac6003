/*
 * Maps a report XML reply to Member objects by reflection, creating one per child of each Results
 * element directly under the root. For every public property of Member, it scans the row's field
 * nodes for one whose attribute value equals the property name. It then parses that node's text
 * according to the property type. Nullable int, bool and DateTime properties stay null on empty
 * text, while plain int and bool properties need parseable text.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using VelriRen.ApiIntegration.Models;

namespace VelriRen.ApiIntegration.Services
{
    class MemberService
    {
        public List<Member> ConvertFromReportXmlToMembers(string xml)
        {
            List<Member> members = new List<Member>();
            
            XmlDocument xDoc = new XmlDocument();
            xDoc.LoadXml(xml);

            // Children of the root other than Results are skipped; several Results elements are
            // all read in order.
            foreach (XmlNode xnode in xDoc.DocumentElement.ChildNodes)
            {
                if (xnode.Name != "Results")
                    continue;

                foreach (XmlNode rowNode in xnode.ChildNodes)
                {
                    var member = new Member();
                    PropertyInfo[] props = member.GetType().GetProperties();

                    foreach (var prop in props)
                    {
                        // Work grows with properties times field nodes times attributes, since
                        // every property rescans the whole row.
                        foreach (XmlNode xPropertyNode in rowNode.ChildNodes)
                        {
                            foreach (XmlAttribute xAttribute in xPropertyNode.Attributes)
                            {
                                if (xAttribute.Value == prop.Name)
                                {
                                    var value = xPropertyNode.InnerText;
                                    if (prop.PropertyType == typeof(int?))
                                    {
                                        // Skips to the next attribute, so the property stays null;
                                        // text such as " 42 " parses to 42 because int.Parse
                                        // allows leading and trailing whitespace.
                                        if (string.IsNullOrEmpty(value))
                                            continue;

                                        prop.SetValue(member, int.Parse(value), null);
                                    }
                                    else if (prop.PropertyType == typeof(int))
                                    {
                                        // Empty text here throws a FormatException, and a number
                                        // outside the Int32 range throws an OverflowException.
                                        prop.SetValue(member, int.Parse(value), null);
                                    }
                                    else if (prop.PropertyType == typeof(bool?))
                                    {
                                        if (string.IsNullOrEmpty(value))
                                            continue;

                                        prop.SetValue(member, bool.Parse(value), null);
                                    }
                                    else if (prop.PropertyType == typeof(bool))
                                    {
                                        prop.SetValue(member, bool.Parse(value), null);
                                    }
                                    else if (prop.PropertyType == typeof(DateTime?))
                                    {
                                        if (string.IsNullOrEmpty(value))
                                            continue;

                                        // DateTime.Parse without a format provider uses the
                                        // current culture, so the same text can parse differently
                                        // on machines with different culture settings.
                                        prop.SetValue(member, DateTime.Parse(value), null);
                                    }
                                    else
                                    {
                                        // Strings and all other types land here; SetValue throws
                                        // an ArgumentException if the property cannot hold a
                                        // string.
                                        prop.SetValue(member, value, null);
                                    }
                                }
                            }
                        }
                    }

                    members.Add(member);
                }
            }
            return members;
        }
    }
}
