/*
 * Converts service ticket notes to and from XML. The builder loads the UpdateTicketNoteAction
 * starter root, adds credentials, then a SrServiceRecid element carrying the ticket id, then a
 * Note element. That Note element is filled with each property that is not listed in
 * ServiceTicketApiAdditionalNoteFields and whose value ApiHelper.DataIsValid accepts. For reading,
 * a named container is located and each of its direct TicketNote children is turned into a note by
 * the single-note parser.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using VelriRen.ApiIntegration.Models;

namespace VelriRen.ApiIntegration.Helpers
{
    internal class ServiceTicketNoteApiHelper
    {
        public static readonly string StarterUpdateServiceTicketNoteAction = "<UpdateTicketNoteAction xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"></UpdateTicketNoteAction>";
        /// <summary>
        /// Names of note properties that IsReadOnly keeps out of outgoing XML.
        /// </summary>
        public enum ServiceTicketApiAdditionalNoteFields
        {
            CreatedBy,
            MemberFullName
        };

        /// <summary>
        /// Enum names used directly as the XML element names searched for in ticket responses.
        /// </summary>
        public enum ServiceTicketApiNoteContainers
        {
            DetailNotes,
            InternalAnalysisNotes,
            ResolutionNotes
        };
        /// <summary>
        /// The children of the root come in order: credentials, SrServiceRecid, then Note. Because
        /// Note is appended last, FirstChild.LastChild refers to it while the properties are
        /// written.
        /// </summary>
        public static string ConvertServiceTicketNoteToAddOrUpdateXml(AuthenticationCredential credential, ServiceTicketNote note, int stRecId)
        {
            var xmlDocument = new XmlDocument();
            var apiHelper = new ApiHelper();
            xmlDocument.LoadXml(StarterUpdateServiceTicketNoteAction);
            apiHelper.AddCommonCredentialsToXmlDocument(xmlDocument, xmlDocument.FirstChild, credential.CompanyName, credential.Username, credential.Password, credential.CompanyId);
            xmlDocument.FirstChild.AppendChild(GetRecIdElement(stRecId, xmlDocument));
            xmlDocument.FirstChild.AppendChild(xmlDocument.CreateElement("Note"));

            foreach (var propertyInfo in note.GetType().GetProperties())
            {
                if (IsReadOnly(propertyInfo.Name)) continue;
                var propertyElement = xmlDocument.CreateElement(propertyInfo.Name);
                var propertyValue = apiHelper.GetStringValue(note, propertyInfo);
                if (!apiHelper.DataIsValid(propertyInfo.PropertyType, propertyValue)) continue;
                propertyElement.AppendChild(xmlDocument.CreateTextNode(propertyValue));
                xmlDocument.FirstChild.LastChild.AppendChild(propertyElement);
            }
            return xmlDocument.OuterXml;
        }
        public static ServiceTicketNote ConvertXmlToServiceTicketNote(string xml)
        {
            var apiHelper = new ApiHelper();

            var xmlDocument = new XmlDocument { XmlResolver = null };
            xmlDocument.LoadXml(xml);

            var note = new ServiceTicketNote();
            foreach (var propertyInfo in note.GetType().GetProperties())
            {
                // "//Name" takes the first element with that name anywhere in the fragment, in
                // document order. A property with no element keeps its default value.
                var node = xmlDocument.SelectSingleNode("//" + propertyInfo.Name);
                if (node == null) continue;

                apiHelper.SetValue(note, node, propertyInfo);
            }

            return note;
        }

        public static IList<ServiceTicketNote> ConvertXmlToServiceTicketNotes(string xml, ServiceTicketApiNoteContainers container)
        {
            IList<ServiceTicketNote> notes = new List<ServiceTicketNote>();

            var xmlDocument = new XmlDocument { XmlResolver = null };
            xmlDocument.LoadXml(xml);

            // Uses the first element with the container's name anywhere in the document. A missing
            // container yields an empty list.
            var containerNode = xmlDocument.SelectSingleNode("//" + container);
            if (containerNode != null)
            {
                // Only direct TicketNote children of the container are read.
                var ticketNodeList = containerNode.SelectNodes("TicketNote");
                foreach (XmlNode node in ticketNodeList)
                {
                    // Each note node is serialised through OuterXml and parsed again as its own
                    // document.
                    var note = ConvertXmlToServiceTicketNote(node.OuterXml);
                    notes.Add(note);
                }
            }
            return notes;
        }

        private static XmlNode GetRecIdElement(int stRecId, XmlDocument xmlDoc)
        {
            var recIdElement = xmlDoc.CreateElement("SrServiceRecid");
            var textNode = xmlDoc.CreateTextNode(stRecId.ToString());
            recIdElement.AppendChild(textNode);
            return recIdElement;
        }

        /// <summary>
        /// Returns true when the name equals any member name of
        /// ServiceTicketApiAdditionalNoteFields, which are CreatedBy and MemberFullName.
        /// </summary>
        private static bool IsReadOnly(string propertyName)
        {
            foreach (var metaField in System.Enum.GetValues(typeof(ServiceTicketApiAdditionalNoteFields)))
            {
                if (propertyName.CompareTo(metaField.ToString()) == 0)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
