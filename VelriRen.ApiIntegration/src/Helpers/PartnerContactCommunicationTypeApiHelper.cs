/*
 * Reads a response holding groups of communication type descriptions and flattens them into a
 * list. Each Description inside a CommunicationTypeDescriptions group becomes one
 * PartnerContactCommunicationType that carries the group's Type attribute.
 */
using System.Collections.Generic;
using System.Xml;
using VelriRen.ApiIntegration.Models;

namespace VelriRen.ApiIntegration.Helpers
{
    public class PartnerContactCommunicationTypeApiHelper
    {
        public static IList<PartnerContactCommunicationType> ConvertXmlToPartnerContactCommunicationTypes(string xml)
        {
            var apiHelper = new ApiHelper();
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            var types = new List<PartnerContactCommunicationType>();

            // Only direct children of the root element are scanned, so a
            // CommunicationTypeDescriptions element nested deeper is ignored.
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                if (node.Name == "CommunicationTypeDescriptions")
                {
                    // If the Type attribute is missing, the indexer returns null and reading Value
                    // throws.
                    var type = node.Attributes["Type"].Value;

                    // A group with Type "X" and two Description children yields two entries, both
                    // with Type "X", in document order. A group with no Description children adds
                    // nothing.
                    foreach (XmlNode item in node.ChildNodes)
                    {
                        if (item.Name == "Description")
                        {
                             var communicationType = new PartnerContactCommunicationType();
                                communicationType.Type = type;
                                communicationType.Description = item.InnerText;
                                types.Add(communicationType);
                        }
                    }
                }
            }

            return types;
        }
    }
}
