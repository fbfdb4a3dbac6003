/*
 * Converts activity contacts between a partner contact, reply XML and a Contact request element,
 * and decides whether a contact is worth sending.
 */
using System;
using System.Reflection;
using System.Xml;
using VelriRen.ApiIntegration.Models.Activity;

namespace VelriRen.ApiIntegration.Helpers.Activity
{ 
    public class ActivityContactApiHelper
    {
        private static readonly string ActivityContactContainer = "Contact";

        /// <summary>
        /// A null partner contact gives id 0 and empty names, which HasContact then treats as no
        /// contact.
        /// </summary>
        public static ActivityContact ConvertToActivityContact(VelriRen.ApiIntegration.Models.PartnerContact partnerContact)
        {
            return new ActivityContact
                       {
                           ContactId = partnerContact == null ? 0 : partnerContact.Id,
                           FirstName = partnerContact == null ? string.Empty : partnerContact.FirstName,
                           LastName = partnerContact == null ? string.Empty : partnerContact.LastName
                       };
        }

        public static ActivityContact ConvertToActivityContact(string xml)
        {
            ActivityContact contact = new ActivityContact();
            ApiHelper apiHelper = new ApiHelper();

            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(xml);

            // Searches the whole document: more than one Contact element throws, none returns an
            // empty contact.
            XmlNodeList xmlContactList = xmlDocument.SelectNodes("//" + ActivityContactContainer);

            if (xmlContactList.Count > 1)
            {
                throw new Exception("Unable to convert xml to a single activity contact.  Multiple activity contacts exist in the xml provided: " + xml);
            }
            else if (xmlContactList.Count == 1)
            {
                PropertyInfo[] contactProperties = contact.GetType().GetProperties();

                foreach (PropertyInfo prop in contactProperties)
                {
                    // Relative path, so only direct children of the Contact element are read;
                    // empty text leaves the property at its default.
                    var xmlChildNode = xmlContactList[0].SelectSingleNode(prop.Name);

                    if (xmlChildNode != null)
                    {
                        apiHelper.SetValue<ActivityContact>(contact, xmlChildNode, prop);
                    }
                }
            }

            return contact;
        }

        /// <summary>
        /// Builds a detached Contact element that the caller must append. Values are formatted as
        /// ApiHelper.GetStringValue does, and null or empty nullable values are left out.
        /// </summary>
        public static XmlElement ConvertToXml(ActivityContact activityContact, XmlDocument xmlDoc)
        {
            ApiHelper apiHelper = new ApiHelper();

            var parentElement = xmlDoc.CreateElement(ActivityContactContainer);

            PropertyInfo[] contactProperties = activityContact.GetType().GetProperties();

            foreach (PropertyInfo prop in contactProperties)
            {
                var value = apiHelper.GetStringValue<ActivityContact>(activityContact, prop);

                if (apiHelper.DataIsValid(prop.PropertyType, value))
                {
                    var xmlChildNode = xmlDoc.CreateElement(prop.Name);
                    var childTextNode = xmlDoc.CreateTextNode(value);

                    xmlChildNode.AppendChild(childTextNode);

                    parentElement.AppendChild(xmlChildNode);
                }
            }

            return parentElement;
        }

        /// <summary>
        /// True when the id is positive or both first and last names are non-empty; for example id
        /// 0 with only a first name gives false.
        /// </summary>
        public static bool HasContact(ActivityContact activityContact)
        {
            return (activityContact != null && (activityContact.ContactId > 0 || (!String.IsNullOrEmpty(activityContact.FirstName) && !String.IsNullOrEmpty(activityContact.LastName))));
        }
    }
}
