/*
 * Builds the note update request and reads a note back from XML, both by reflection over
 * PartnerContactNote. The request root gets credentials, then ContactId, then a Note element. That
 * element holds each writable property that ApiHelper.DataIsValid accepts. Reading fills each
 * property from the first element of its name found anywhere in the document.
 */
using System;
using System.Xml;
using VelriRen.ApiIntegration.Models;
using System.Reflection;

namespace VelriRen.ApiIntegration.Helpers
{
	public class PartnerContactNoteApiHelper 
	{
		#region "Enums"

		/// <summary>
		/// Member names are compared with property names, so a note property is excluded from
		/// requests exactly when its name matches one of these.
		/// </summary>
		private enum PartnerContactCommmunicationReadOnlyFields
		{
			EnteredBy,
			LastUpdatedBy,
			LastUpdatedOn
		}

		#endregion

		#region "Local Variables"

		private static readonly string StarterUpdatePartnerContactNoteAction = "<UpdatePartnerContactNoteAction xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"></UpdatePartnerContactNoteAction>";
		
		#endregion

		#region "Xml Building & Conversion Methods"

		public static string ConvertPartnerContactNoteToAddOrUpdateXml(AuthenticationCredential credential, PartnerContactNote contactNote, int contactId)
		{
			XmlDocument xmlDoc = new XmlDocument();
			ApiHelper apiHelper = new ApiHelper();

			xmlDoc.LoadXml(StarterUpdatePartnerContactNoteAction);
			apiHelper.AddCommonCredentialsToXmlDocument(xmlDoc, xmlDoc.FirstChild, 
				credential.CompanyName, credential.Username, credential.Password, credential.CompanyId);

			// ContactId is appended before Note, so it follows the credentials and precedes the
			// note body.
			xmlDoc.FirstChild.AppendChild(getContactIdNode(contactId, xmlDoc));
			XmlElement contactCommunicationElement = xmlDoc.CreateElement("Note");

			// Empty strings are not filtered here beyond what DataIsValid does, unlike in the
			// opportunity builder.
			foreach (PropertyInfo propertyInfo in contactNote.GetType().GetProperties())
			{
				if (!IsReadOnly(propertyInfo.Name))
				{
					XmlElement npropertyElement = xmlDoc.CreateElement(propertyInfo.Name);
					string dataPoint = apiHelper.GetStringValue(contactNote, propertyInfo);
					
					if (!apiHelper.DataIsValid(propertyInfo.PropertyType, dataPoint))
					{
						continue;
					}

					npropertyElement.AppendChild(xmlDoc.CreateTextNode(dataPoint));
					contactCommunicationElement.AppendChild(npropertyElement);
				}
			}

			xmlDoc.FirstChild.AppendChild(contactCommunicationElement);
			return xmlDoc.OuterXml;		
		}

		public static PartnerContactNote ConvertXmlToPartnerContactNote(string xml)
		{
			ApiHelper apiHelper = new ApiHelper();

			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(xml);

			PartnerContactNote contactNote = new PartnerContactNote();

			foreach (PropertyInfo propertyInfo in contactNote.GetType().GetProperties())
			{
				// The first element with the property's name anywhere in the document is used;
				// properties with no such element keep their defaults.
				XmlNode xmlNode = xmlDoc.SelectSingleNode("//" + propertyInfo.Name);

				if (xmlNode != null)
				{
					apiHelper.SetValue(contactNote, xmlNode, propertyInfo);
				}
			}

			return contactNote;
		}

		private static XmlNode getContactIdNode(int contactId, XmlDocument xmlDoc)
		{
			XmlElement xmlElement = xmlDoc.CreateElement("ContactId");
			XmlText xmlText = xmlDoc.CreateTextNode(contactId.ToString());
			xmlElement.AppendChild(xmlText);

			return xmlElement;
		}

		#endregion

		#region "Helper Methods"

		private static bool IsReadOnly(string propertyName)
		{
			// Case-sensitive name match against each enum member; for example LastUpdatedOn is
			// read-only, lastUpdatedOn is not.
			foreach (PartnerContactCommmunicationReadOnlyFields field in Enum.GetValues(typeof(PartnerContactCommmunicationReadOnlyFields)))
				if (propertyName.CompareTo(field.ToString()) == 0)
					return true;

			return false;
		}
		#endregion
	}
}
