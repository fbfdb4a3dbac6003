/*
 * Builds and parses the XML bodies for partner contact communication items. The two outgoing
 * builders work the same way. Each loads a starter root element and adds credentials and a
 * ContactId element. Each then appends one element per public property of the communication
 * object, skipping read-only names and values that ApiHelper rejects. The parser goes the other
 * way: it fills a new PartnerContactCommunication by looking up an element for each property name
 * anywhere in the response.
 */
using System;
using System.Xml;
using VelriRen.ApiIntegration.Models;

namespace VelriRen.ApiIntegration.Helpers
{    
    internal class PartnerContactCommunicationApiHelper
    {
        private static readonly string StarterGetAllPartnerCommunicationAction =
            "<GetAllPartnerContactCommunicationItemsAction  xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"></GetAllPartnerContactCommunicationItemsAction >";
        /// <summary>
        /// Root skeletons loaded with LoadXml; doc.FirstChild is then this root element, so every
        /// node the builders append lands inside it.
        /// </summary>
        private static readonly string StarterUpdatePartnerContactCommunicationAction =
            "<UpdatePartnerContactCommunicationItemAction xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"></UpdatePartnerContactCommunicationItemAction>";
        private static readonly string StarterSetPartnerContactCommunicationTypeDefaultAction =
            "<SetPartnerContactCommunicationTypeDefaultAction xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"></SetPartnerContactCommunicationTypeDefaultAction>";

        /// <summary>
        /// IsReadOnly compares property names against these member names, so Id is never written to
        /// outgoing XML. Adding a member whose name matches a model property drops that property
        /// from both builders.
        /// </summary>
        private enum PartnerContactCommmunicationReadOnlyFields
        {
            Id
        }

		/// <summary>
		/// The root's children come out in call order: credential nodes first, then ContactId, then
		/// the property elements in the order reflection returns the properties.
		/// </summary>
		public static string ConvertPartnerContactCommunicationToAddOrUpdateXml(AuthenticationCredential credential, PartnerContactCommunication contactCommunication, int contactId)
        {
            var doc = new XmlDocument();
            var apiHelper = new ApiHelper();

            doc.LoadXml(StarterUpdatePartnerContactCommunicationAction);
            apiHelper.AddCommonCredentialsToXmlDocument(doc, doc.FirstChild, credential.CompanyName, credential.Username, credential.Password, credential.CompanyId);
            doc.FirstChild.AppendChild(getContactIdNode(contactId, doc));
            

            // Property order here decides element order in the request, and the shown code does
            // not sort it.
            foreach (var prop in contactCommunication.GetType().GetProperties())
            {
                if (!IsReadOnly(prop.Name))
                {
                    var element = doc.CreateElement(prop.Name);

                    var val = apiHelper.GetStringValue(contactCommunication, prop);
                    // A value that fails DataIsValid produces no element at all rather than an
                    // empty one, so the receiver sees the field as absent.
                    if (apiHelper.DataIsValid(prop.PropertyType, val))
                    {
                        element.AppendChild(doc.CreateTextNode(val));
                        doc.FirstChild.AppendChild(element);
                    }
                }
            }

            return doc.OuterXml;
        }

        /// <summary>
        /// Builds the same body as the add-or-update method, under the
        /// SetPartnerContactCommunicationTypeDefaultAction root instead; the two loops must be
        /// changed together to stay in step.
        /// </summary>
        public static string ConvertPartnerContactCommunicationToSetDefaultXml(AuthenticationCredential credential, PartnerContactCommunication contactCommunication, int contactId)
        {
            var doc = new XmlDocument();
            var apiHelper = new ApiHelper();

            doc.LoadXml(StarterSetPartnerContactCommunicationTypeDefaultAction);
            apiHelper.AddCommonCredentialsToXmlDocument(doc, doc.FirstChild, credential.CompanyName, credential.Username, credential.Password, credential.CompanyId);
            doc.FirstChild.AppendChild(getContactIdNode(contactId, doc));


            foreach (var prop in contactCommunication.GetType().GetProperties())
            {
                if (!IsReadOnly(prop.Name))
                {
                    var element = doc.CreateElement(prop.Name);

                    var val = apiHelper.GetStringValue(contactCommunication, prop);
                    if (apiHelper.DataIsValid(prop.PropertyType, val))
                    {
                        element.AppendChild(doc.CreateTextNode(val));
                        doc.FirstChild.AppendChild(element);
                    }
                }
            }

            return doc.OuterXml;
        }

        /// <summary>
        /// Properties with no matching element keep the defaults of a freshly constructed
        /// PartnerContactCommunication. LoadXml throws on malformed input.
        /// </summary>
        public static PartnerContactCommunication ConvertXmlToPartnerContactCommunication(string xml)
        {
            var apiHelper = new ApiHelper();
            var doc = new XmlDocument();
            doc.LoadXml(xml);

            var partnerContactCommunication = new PartnerContactCommunication();

            foreach (var prop in partnerContactCommunication.GetType().GetProperties())
            {
                // The "//" path searches the whole document and takes the first element with that
                // name in document order, whatever its parent.
                var node = doc.SelectSingleNode("//" + prop.Name);
                if (node != null)
                {
                    apiHelper.SetValue(partnerContactCommunication, node, prop);
                }
            }

            return partnerContactCommunication;
        }

        /// <summary>
        /// The int is written with ToString, so 42 becomes &lt;ContactId&gt;42&lt;/ContactId&gt;.
        /// </summary>
        private static XmlNode getContactIdNode(int contactId, XmlDocument xmlDoc)
        {
            var element = xmlDoc.CreateElement("ContactId");
            var text = xmlDoc.CreateTextNode(contactId.ToString());
            element.AppendChild(text);
            return element;
        }

        /// <summary>
        /// Returns true when propertyName equals the name of any member of the read-only enum; with
        /// only Id defined, IsReadOnly("Id") is true and every other name gives false.
        /// </summary>
        private static bool IsReadOnly(string propertyName)
        {
            foreach (var value in Enum.GetValues(typeof(PartnerContactCommmunicationReadOnlyFields)))
            {
                if (propertyName.CompareTo(value.ToString()) == 0)
                    return true;
            }

            return false;
        }
    }
}
