// Part of the stand-in for the business system's integration API: contacts, their
// communication items, notes and groups.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace IntegrationApi.StandIn
{
    public static partial class ApiServer
    {
        static object GetPartnerContactAction(XElement request)
        {
            return Copy(Get("Contact", Int(request, "ContactId")));
        }

        /// <summary>
        /// Id 0 creates the contact. It is linked to the company named by its string CompanyId
        /// (or by CompanyRecID), and its e-mail is kept as its default e-mail item.
        /// </summary>
        static object UpdatePartnerContactAction(XElement request)
        {
            var contact = new XElement(Required(request, "Contact"));
            var company = Text(contact, "CompanyId").Length > 0
                ? CompanyByCompanyId(Text(contact, "CompanyId"))
                : Find("Company", Int(contact, "CompanyRecID"));
            if (company == null && (Text(contact, "CompanyId").Length > 0 || Int(contact, "CompanyRecID") > 0))
            {
                throw Fault("The contact's company " + Text(contact, "CompanyId") + Int(contact, "CompanyRecID") + " was not found.");
            }
            Set(contact, "CompanyId", Text(company, "CompanyID"));
            Set(contact, "CompanyRecID", Int(company, "Id"));
            var id = Save("Contact", contact, Int(contact, "Id") > 0 ? Int(contact, "Id") : Int(contact, "ContactId"), "Id", "ContactId");

            var email = Text(contact, "Email");
            if (email.Length > 0)
            {
                var item = Communications(id).FirstOrDefault(c => IsEmail(c) && Bool(c, "DefaultFlag"));
                SaveCommunication(id, "EmailAddress", item == null ? EmailDescription() : Text(item, "CommunicationDescription"), email, null, true);
            }
            return Copy(contact);
        }

        /// <summary>
        /// Contacts come back flat, with their record id, company name and default flag.
        /// </summary>
        static object FindPartnerContactsAction(XElement request)
        {
            var rows = Table("Contact").Values.Select(contact =>
            {
                var companyRecId = Int(contact, "CompanyRecID");
                return Scalars(contact)
                    .With("ContactRecID", Int(contact, "Id"))
                    .With("CompanyName", Text(Find("Company", companyRecId), "CompanyName"))
                    .With("DefaultFlag", IsDefaultContact(contact));
            });
            return new XElement("Contacts", Query(rows, request).Select(row =>
            {
                var contact = Copy(row.Source);
                contact.Elements().Where(e => e.Name == "PersonalAddress" || e.Name == "CompanyAddressInfo").Remove();
                foreach (var column in new[] { "ContactRecID", "CompanyName", "DefaultFlag" }) Set(contact, column, row[column]);
                return contact;
            }));
        }

        static object UpdatePartnerContactCommunicationItemAction(XElement request)
        {
            var contactId = Int(Get("Contact", Int(request, "ContactId")), "Id");
            return Copy(SaveCommunication(contactId, Text(request, "CommunicationType"), Text(request, "CommunicationDescription"),
                Text(request, "NewCommunicationValue"), Text(request, "NewCommunicationValueExtension"), false));
        }

        /// <summary>
        /// Makes the item the contact's default of its type; a default e-mail becomes the
        /// contact's e-mail.
        /// </summary>
        static object SetPartnerContactCommunicationTypeDefaultAction(XElement request)
        {
            var contact = Get("Contact", Int(request, "ContactId"));
            var item = SaveCommunication(Int(contact, "Id"), Text(request, "CommunicationType"), Text(request, "CommunicationDescription"),
                Text(request, "NewCommunicationValue"), Text(request, "NewCommunicationValueExtension"), true);
            if (IsEmail(item)) Set(contact, "Email", Text(item, "NewCommunicationValue"));
            return Copy(item);
        }

        static object GetAllCommunicationTypesAndDescriptionsAction(XElement request)
        {
            return seed.Elements("CommunicationType").GroupBy(t => (string)t.Attribute("Type")).Select(group =>
                new XElement("CommunicationTypeDescriptions", new XAttribute("Type", group.Key),
                    group.Select(t => new XElement("Description", (string)t.Attribute("Description")))));
        }

        static object UpdatePartnerContactNoteAction(XElement request)
        {
            var contactId = Int(Get("Contact", Int(request, "ContactId")), "Id");
            var note = new XElement(Required(request, "Note"));
            var id = Int(note, "Id");
            var enteredBy = loginId;
            if (id > 0)
            {
                var old = Get("ContactNote", id);
                if ((int)old.Attribute("Contact") != contactId) throw Fault("Note " + id + " is not a note of contact " + contactId + ".");
                enteredBy = Text(old, "EnteredBy");
            }
            note.SetAttributeValue("Contact", contactId);
            Set(note, "EnteredBy", enteredBy);
            Set(note, "LastUpdatedBy", loginId);
            Set(note, "LastUpdatedOn", DateTime.Now);
            Save("ContactNote", note, id, "Id");
            return Copy(note);
        }

        /// <summary>
        /// Subscribes the contact to a seeded group, or marks it unsubscribed.
        /// </summary>
        static object UpdateContactGroupAction(XElement request)
        {
            var contactId = Int(Get("Contact", Int(request, "ContactID")), "Id");
            var groupId = Int(request, "GroupID");
            if (SeedRow("GroupType", "Group_Type_RecID", Str(groupId)) == null) throw Fault("Group " + groupId + " was not found.");
            var membership = Table("ContactGroup").Values.FirstOrDefault(m => Int(m, "ContactID") == contactId && Int(m, "GroupID") == groupId)
                ?? new XElement("ContactGroup", new XElement("Id", 0), new XElement("ContactID", contactId), new XElement("GroupID", groupId));
            Set(membership, "Unsubscribe_Flag", !Bool(request, "IsSubscription"));
            Save("ContactGroup", membership, Int(membership, "Id"), "Id");
            return null;
        }

        static bool IsDefaultContact(XElement contact)
        {
            int defaultContact;
            return DefaultContacts.TryGetValue(Int(contact, "CompanyRecID"), out defaultContact) && defaultContact == Int(contact, "Id");
        }

        static IEnumerable<XElement> Communications(int contactId)
        {
            return Table("Communication").Values.Where(c => Int(c, "ContactId") == contactId);
        }

        static bool IsEmail(XElement item)
        {
            return string.Equals(Text(item, "CommunicationType"), "EmailAddress", StringComparison.OrdinalIgnoreCase);
        }

        static string EmailDescription()
        {
            var type = seed.Elements("CommunicationType").FirstOrDefault(t => string.Equals((string)t.Attribute("Type"), "EmailAddress", StringComparison.OrdinalIgnoreCase));
            if (type == null) throw Fault("The seed has no EmailAddress communication type.");
            return (string)type.Attribute("Description");
        }

        /// <summary>
        /// Adds or updates the contact's item of a seeded type and description; as the default,
        /// it takes the flag from the contact's other items of that type.
        /// </summary>
        static XElement SaveCommunication(int contactId, string type, string description, string value, string extension, bool makeDefault)
        {
            if (!seed.Elements("CommunicationType").Any(t => string.Equals((string)t.Attribute("Type"), type, StringComparison.OrdinalIgnoreCase)
                && string.Equals((string)t.Attribute("Description"), description, StringComparison.OrdinalIgnoreCase)))
            {
                throw Fault("Communication type " + type + " / " + description + " was not found.");
            }
            var sameType = Communications(contactId).Where(c => string.Equals(Text(c, "CommunicationType"), type, StringComparison.OrdinalIgnoreCase)).ToList();
            var item = sameType.FirstOrDefault(c => string.Equals(Text(c, "CommunicationDescription"), description, StringComparison.OrdinalIgnoreCase))
                ?? new XElement("CommunicationItem", new XElement("Id", 0), new XElement("ContactId", contactId),
                    new XElement("CommunicationType", type), new XElement("CommunicationDescription", description));
            Set(item, "NewCommunicationValue", value);
            if (extension != null) Set(item, "NewCommunicationValueExtension", extension);
            if (makeDefault) sameType.ForEach(c => Set(c, "DefaultFlag", false));
            Set(item, "DefaultFlag", makeDefault || sameType.Count == 0 || Bool(item, "DefaultFlag"));
            Save("Communication", item, Int(item, "Id"), "Id");
            return item;
        }
    }
}
