/*
 * Maps service tickets between ServiceTicket objects and the ticket XML actions, and copies values
 * between two tickets. On reading, every property except the nested note list is taken from the
 * element of the same name under a Ticket element, and notes are then gathered from three note
 * containers through ServiceTicketNoteApiHelper. On writing, a document is built from the
 * UpdateTicketAction starter root, credentials are added through ApiHelper, and a Ticket element
 * is appended. That element receives one child per property whose string value
 * ApiHelper.DataIsValid accepts. The create form leaves out the read-only fields, and the update
 * form leaves out both the read-only and the create-only fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using VelriRen.ApiIntegration.Models;

namespace VelriRen.ApiIntegration.Helpers
{
    internal class ServiceTicketApiHelper
    {

        /// <summary>
        /// Shared by every conversion on this instance for getting, setting and validating property
        /// values.
        /// </summary>
        readonly ApiHelper _apiHelper;

        /// <summary>
        /// Property types skipped when reading ticket XML, because SetValue takes a single node.
        /// The notes are filled by GetNotes instead.
        /// </summary>
        readonly List<Type> _nestedObjects = new List<Type>()
            {
                typeof(IList<ServiceTicketNote>)
            };

        /// <summary>
        /// Sent when a ticket is created but left out of update XML.
        /// </summary>
        readonly IList<string> _createOnlyFields = new List<string>()
            {
                "ProblemDescription",
            };

        /// <summary>
        /// Never written to either create or update XML.
        /// </summary>
        readonly IList<string> _readOnlyFields = new List<string>()
            {
                "Notes"
            };

        public static readonly string StarterGetServiceTicketAction = "<GetTicketAction xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"></GetTicketAction>";
        public static readonly string StarterUpdateServiceTicketAction = "<UpdateTicketAction xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"></UpdateTicketAction>";

        /// <summary>
        /// Element name used both to find ticket fields in responses and to wrap fields in
        /// requests.
        /// </summary>
        public static readonly string TicketContainer = "Ticket";

        public ServiceTicketApiHelper()
        {
            _apiHelper = new ApiHelper();
        }


        /// <summary>
        /// Copies each property of copyFromServiceTicket onto copyToServiceTicket unless its value
        /// is insignificant, so the target keeps its own value where the source is null or
        /// DateTime.MinValue. ProblemDescription is always copied, even when null. Value types such
        /// as an int holding 0 count as significant and are copied.
        /// </summary>
        public void CopyValuesFromOldTicketToNewTicket(ServiceTicket copyToServiceTicket,
                                                       ServiceTicket copyFromServiceTicket)
        {
            foreach (PropertyInfo propertyInfo in copyFromServiceTicket.GetType().GetProperties())
            {
                var copyFromValue = propertyInfo.GetValue(copyFromServiceTicket, null);
                // Only the simple type name is passed on; isInsignificant compares it by name.
                var type = propertyInfo.PropertyType.Name;
                if (propertyInfo.Name == "ProblemDescription" || !isInsignificant(copyFromValue, type))
                    propertyInfo.SetValue(copyToServiceTicket, copyFromValue, null);
            }
        }


        /// <summary>
        /// Each scalar property is read from the first element matching //Ticket/PropertyName
        /// anywhere in the document. A property with no such element keeps its default value.
        /// </summary>
        public ServiceTicket ConvertXmlToServiceTicket(string xml)
        {
            var serviceTicket = new ServiceTicket();

            var xmlDocument = new XmlDocument { XmlResolver = null };
            xmlDocument.LoadXml(xml);


            foreach (var propertyInfo in serviceTicket.GetType().GetProperties())
            {

                if (_nestedObjects.Contains(propertyInfo.PropertyType)) continue;

                var node = xmlDocument.SelectSingleNode("//" + TicketContainer + "/" + propertyInfo.Name);
                if (node == null) continue;

                _apiHelper.SetValue(serviceTicket, node, propertyInfo);

            }
            // Notes are parsed from the same XML string again, once per note container.
            serviceTicket.Notes = GetNotes(xml);
            return serviceTicket;
        }


        /// <summary>
        /// Only null and a plain DateTime equal to DateTime.MinValue count as insignificant.
        /// Because the comparison uses the type name, a DateTime? property reports "Nullable`1", so
        /// a nullable date holding MinValue is still treated as significant.
        /// </summary>
        private bool isInsignificant(object value, string type)
        {
            if (value == null)
                return true;
            if (type == typeof(DateTime).Name && (DateTime)value == DateTime.MinValue)
                return true;
            return false;
        }


        /// <summary>
        /// Chooses the builder by XmlType. Any XmlType other than Update or Create yields an empty
        /// string.
        /// </summary>
        public string ConvertServiceTicketToXml(Constants.XmlType type, ServiceTicket serviceTicket, string companyName, string integratorLoginId, string integratorPassword, string companyId, string newTicketContactEmailLookup = null)
        {
            switch (type)
            {
                case Constants.XmlType.Update:
                    return ConvertServiceTicketToUpdateXml(serviceTicket, companyName, integratorLoginId, integratorPassword, companyId);
                    
                case Constants.XmlType.Create:
                    return ConvertServiceTicketToCreateXml(serviceTicket, companyName, integratorLoginId, integratorPassword, companyId, newTicketContactEmailLookup);

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The root receives credentials first and the Ticket element last, which keeps
        /// FirstChild.LastChild pointing at Ticket. If a contact email lookup is given, it becomes
        /// the first child of Ticket, ahead of the property elements.
        /// </summary>
        public string ConvertServiceTicketToCreateXml(ServiceTicket serviceTicket, string companyName, string integratorLoginId, string integratorPassword, string companyId, string newTicketContactEmailLookup = null)
        {
            var xmlDocument = new XmlDocument();
            // This uses the UpdateTicketAction starter, the same root as the update builder.
            xmlDocument.LoadXml(StarterUpdateServiceTicketAction);

            _apiHelper.AddCommonCredentialsToXmlDocument(xmlDocument, xmlDocument.FirstChild, companyName, integratorLoginId, integratorPassword, companyId);

            // From here on, FirstChild.LastChild is this Ticket element, because it is appended
            // after the credentials.
            xmlDocument.FirstChild.AppendChild(xmlDocument.CreateElement(TicketContainer));

            if (!string.IsNullOrEmpty(newTicketContactEmailLookup))
            {
                var newTicketContactEmailLookupNode = xmlDocument.CreateElement("NewTicketContactEmailLookup");
                newTicketContactEmailLookupNode.AppendChild(xmlDocument.CreateTextNode(newTicketContactEmailLookup));
                xmlDocument.FirstChild.LastChild.AppendChild(newTicketContactEmailLookupNode);
            }


            // A property is excluded when its name compares equal to an entry in _readOnlyFields,
            // so Notes is never written.
            foreach (var propertyInfo in serviceTicket.GetType().GetProperties().Where(propertyInfo => !_readOnlyFields.Any(x => x.CompareTo(propertyInfo.Name) == 0)))
            {
                
                var propertyElement = xmlDocument.CreateElement(propertyInfo.Name);

                string propertyValue = _apiHelper.GetStringValue(serviceTicket, propertyInfo);
                
                // A value that DataIsValid rejects is left out entirely instead of being sent as
                // an empty element.
                if (!_apiHelper.DataIsValid(propertyInfo.PropertyType, propertyValue)) continue;

                propertyElement.AppendChild(xmlDocument.CreateTextNode(propertyValue));

                xmlDocument.FirstChild.LastChild.AppendChild(propertyElement);
            }
            return xmlDocument.OuterXml;
        }

        /// <summary>
        /// Same document shape as the create builder, without the email lookup element.
        /// ProblemDescription and Notes are both excluded.
        /// </summary>
        public string ConvertServiceTicketToUpdateXml(ServiceTicket serviceTicket, string companyName, string integratorLoginId, string integratorPassword, string companyId)
        {
            var xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(StarterUpdateServiceTicketAction);

            _apiHelper.AddCommonCredentialsToXmlDocument(xmlDocument, xmlDocument.FirstChild, companyName, integratorLoginId, integratorPassword, companyId);

            xmlDocument.FirstChild.AppendChild(xmlDocument.CreateElement(TicketContainer));


            // The union of read-only and create-only names is rebuilt for each property tested.
            foreach (var propertyInfo in serviceTicket.GetType().GetProperties().Where(propertyInfo => !_readOnlyFields.Union(_createOnlyFields).ToList().Any(x => x.CompareTo(propertyInfo.Name) == 0)))
            {

                var propertyElement = xmlDocument.CreateElement(propertyInfo.Name);

                var propertyValue = _apiHelper.GetStringValue(serviceTicket, propertyInfo);

                if (!_apiHelper.DataIsValid(propertyInfo.PropertyType, propertyValue)) continue;

                propertyElement.AppendChild(xmlDocument.CreateTextNode(propertyValue));

                xmlDocument.FirstChild.LastChild.AppendChild(propertyElement);
            }
            return xmlDocument.OuterXml;

        }

        /// <summary>
        /// Returns ApiHelper's ServiceTicket API document as a string.
        /// </summary>
        protected string getServiceApiXmlAsString()
        {
            return _apiHelper.GetXmlDocumentAsString(ApiHelper.ApiXmlDocument.ServiceTicket);
        }

        /// <summary>
        /// Collects notes from the InternalAnalysisNotes, DetailNotes and ResolutionNotes
        /// containers, in that order, whatever the local variable names say. Union drops any note
        /// that ServiceTicketNote's equality treats as already present.
        /// </summary>
        public IList<ServiceTicketNote> GetNotes(string xml)
        {
            IList<ServiceTicketNote> items = new List<ServiceTicketNote>();

            var resolutionNotes = ServiceTicketNoteApiHelper.ConvertXmlToServiceTicketNotes(xml,
                                                                                     ServiceTicketNoteApiHelper.ServiceTicketApiNoteContainers.InternalAnalysisNotes);
            var detailNotes = ServiceTicketNoteApiHelper.ConvertXmlToServiceTicketNotes(xml,
                                                                                     ServiceTicketNoteApiHelper.ServiceTicketApiNoteContainers.DetailNotes);

            var internalAnalysis = ServiceTicketNoteApiHelper.ConvertXmlToServiceTicketNotes(xml,
                                                                                     ServiceTicketNoteApiHelper.ServiceTicketApiNoteContainers.ResolutionNotes);
            return items.Union(resolutionNotes)
                        .Union(detailNotes)
                        .Union(internalAnalysis).Distinct().ToList();
        }


    }
}
