/*
 * Converts partner contacts between model objects and the XML request and response bodies of a
 * partner contact service. Outgoing requests start from a starter root element and get credentials
 * through the shared ApiHelper. They then get either a Contact element or a Conditions text, with
 * optional Limit and OrderBy, appended under that root. Incoming responses are read by reflection:
 * each model property is looked up as a same-named child element and set through
 * ApiHelper.SetValue. PersonalAddress and CompanyAddressInfo have their own paths. A separate
 * method merges two contact models, skipping values it counts as empty.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Xml;
using VelriRen.ApiIntegration.Models;

namespace VelriRen.ApiIntegration.Helpers
{
    internal class PartnerContactServiceApiHelper
    {
        public static readonly string StarterGetPartnerContactAction =
            "<GetPartnerContactAction xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"></GetPartnerContactAction>";

        public static readonly string StarterUpdatePartnerContactAction =
            "<UpdatePartnerContactAction xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"></UpdatePartnerContactAction>";

        public static readonly string StarterFindPartnerContactAction =
            "<FindPartnerContactsAction xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"></FindPartnerContactsAction>";

        /// <summary>
        /// Name of the element wrapping a single contact, used both when reading a response and as
        /// the element name the builder creates.
        /// </summary>
        public static readonly string ContactContainer = "Contact";

        /// <summary>
        /// Compared case-insensitively against property and node names to route the company address
        /// through XmlSerialize and XmlDeserialize.
        /// </summary>
        public static readonly string CompanyAddressContainer = "CompanyAddressInfo";
        /// <summary>
        /// One ApiHelper per instance, shared by every method here; it holds no state that these
        /// methods set.
        /// </summary>
        private readonly ApiHelper apiHelper;

        public PartnerContactServiceApiHelper()
        {
            apiHelper = new ApiHelper();
        }

        /// <summary>
        /// Overwrites copyTo only where copyFrom has a significant value, so empty fields in
        /// copyFrom leave copyTo's existing values intact. For example, a null Email or a
        /// DateTime.MinValue date is skipped. A bool false or an int 0 is still copied, because
        /// their ToString is not empty.
        /// </summary>
        public void CopyValuesFromOldPartnerContactToNewPartnerContact(PartnerContact copyTo, PartnerContact copyFrom)
        {
            foreach (PropertyInfo pi in copyFrom.GetType().GetProperties())
            {
                object testValue = pi.GetValue(copyFrom, null);
                string testType = pi.PropertyType.Name;

                // CanWrite guards against read-only properties, since SetValue on them would
                // throw.
                if (!isInsignificant(testValue, testType) && pi.CanWrite)
                {
                    pi.SetValue(copyTo, testValue, null);
                }
            }
        }

        /// <summary>
        /// Only the first Contact element in the response is read; properties with no matching
        /// child keep their defaults.
        /// </summary>
        public PartnerContact ConvertXmlToPartnerContact(string xml)
        {
            var partnerContact = new PartnerContact();

            var doc = new XmlDocument();
            doc.LoadXml(xml);

            foreach (PropertyInfo pi in partnerContact.GetType().GetProperties())
            {
                // For a property named Email the path is //Contact/Email: a direct child of any
                // Contact element, first match in document order.
                var node = doc.SelectSingleNode("//" + ContactContainer + "/" + pi.Name);
                if (node != null)
                {
                    if (node.Name == "PersonalAddress")
                    {
                        partnerContact.PersonalAddress = ConvertXmlToPartnerContactPersonalAddress(node);
                    }
                    else if (String.Compare(node.Name, CompanyAddressContainer, true) == 0)
                    {
                        // The company address is deserialized from the whole response string by
                        // container name, not from the node just found.
                        partnerContact.CompanyAddressInfo =
                            apiHelper.XmlDeserialize<PartnerContactCompanyAddressInfo>(xml, CompanyAddressContainer);
                    }
                    else
                    {
                        apiHelper.SetValue(partnerContact, node, pi);
                    }
                }
            }

            return partnerContact;
        }

        /// <summary>
        /// Counts a value as empty when it is null, equals DateTime.MinValue for a DateTime
        /// property, or has an empty ToString. The null check has to come first, because the later
        /// checks cast and call ToString on the value.
        /// </summary>
        private bool isInsignificant(object value, string type)
        {
            //make sure we are not putting in bad data
            if (value == null) return true;
            // The type is compared by simple name, so a property of type Nullable<DateTime>
            // reports "Nullable`1" and skips this check; such a value is then only tested by the
            // null and ToString checks.
            if (type == typeof (DateTime).Name && (DateTime) value == DateTime.MinValue) return true;
            if (String.IsNullOrEmpty(value.ToString())) return true;

            return false;
        }

        /// <summary>
        /// Credentials go in with an empty company id, unlike the find builders, which pass the
        /// credential's CompanyId.
        /// </summary>
        public string ConvertPartnerContactToAddOrUpdateXml(PartnerContact contact, string companyName,
                                                            string integratorLoginId, string integratorPassword)
        {
            var doc = new XmlDocument();
            doc.LoadXml(StarterUpdatePartnerContactAction);
            apiHelper.AddCommonCredentialsToXmlDocument(doc, doc.FirstChild, companyName, integratorLoginId,
                                                        integratorPassword, String.Empty);
            doc.FirstChild.AppendChild(CreateContactAddOrUpdateXml(contact, doc));
            return doc.OuterXml;
        }
        
        /// <summary>
        /// Builds a Contact element from every public property of the contact. PersonalAddress is
        /// always appended, as an empty element if the address is null. CompanyAddressInfo is
        /// serialized through ApiHelper. Any other property whose value fails DataIsValid is left
        /// out entirely.
        /// </summary>
        public XmlElement CreateContactAddOrUpdateXml(PartnerContact contact, XmlDocument xmlDoc)
        {
            XmlElement contactContainer = xmlDoc.CreateElement("Contact");
            foreach (PropertyInfo prop in contact.GetType().GetProperties())
            {
                if (prop.Name == "PersonalAddress")
                {
                    AddPartnerAddressXml(contact.PersonalAddress, xmlDoc, contactContainer);
                }
                else if (String.Compare(prop.Name, CompanyAddressContainer, true) == 0)
                {
                    contactContainer.AppendChild(apiHelper.XmlSerialize<PartnerContactCompanyAddressInfo>(contact.CompanyAddressInfo,
                                                                        CompanyAddressContainer, xmlDoc));
                }
                else
                {
                    XmlElement element = xmlDoc.CreateElement(prop.Name);
                    object value = prop.GetValue(contact, null);
                    if (!apiHelper.DataIsValid(prop.PropertyType, value)) continue;

                    // Bools are lowercased so True becomes true, the form XML Schema booleans use;
                    // a nullable bool holding a value takes the same path.
                    if (prop.PropertyType == typeof (bool) || prop.PropertyType == typeof (Nullable<bool>))
                    {
                        element.AppendChild(xmlDoc.CreateTextNode(value.ToString().ToLower()));
                    }
                    else
                    {
                        element.AppendChild(xmlDoc.CreateTextNode(value.ToString()));
                    }

                    contactContainer.AppendChild(element);
                }
            }
            return contactContainer;
        }

        /// <summary>
        /// Appends a PersonalAddress element to insertionNode, with one child per address property.
        /// A null address still appends an empty PersonalAddress element.
        /// </summary>
        protected void AddPartnerAddressXml(PartnerContactPersonalAddress address, XmlDocument xmlDoc,
                                            XmlNode insertionNode)
        {
            var addressContainer = xmlDoc.CreateElement("PersonalAddress");

            if (address != null && address.GetType() != null)
            {
                foreach (PropertyInfo prop in address.GetType().GetProperties())
                {
                    XmlElement element = xmlDoc.CreateElement(prop.Name);
                    // StreetLines becomes one child per line, named from the line's runtime type:
                    // ["1 Main St", "Unit 2"] gives <StreetLines><string>1 Main
                    // St</string><string>Unit 2</string></StreetLines>.
                    if (prop.Name == "StreetLines")
                    {
                        foreach (string line in address.StreetLines)
                        {
                            XmlElement lineNode = xmlDoc.CreateElement(line.GetType().Name.ToLower());
                            var val = line;
                            if (!apiHelper.DataIsValid(prop.PropertyType, val)) continue;
                            lineNode.AppendChild(xmlDoc.CreateTextNode(val.ToString()));
                            element.AppendChild(lineNode);
                        }
                    }
                    else
                    {
                        object value = prop.GetValue(address, null);
                        if (!apiHelper.DataIsValid(prop.PropertyType, value)) continue;
                        element.AppendChild(xmlDoc.CreateTextNode(value.ToString()));
                    }

                    // The property element is appended even when StreetLines yielded no valid
                    // lines, giving an empty StreetLines element.
                    addressContainer.AppendChild(element);
                }
            }

            insertionNode.AppendChild(addressContainer);
        }

        /// <summary>
        /// Expects the root element to be the document's second child node, with index 0 typically
        /// the XML declaration. Under the root there must be a Contacts element, and each of its
        /// children becomes one PartnerContact. A response without a leading node, or without
        /// Contacts, throws rather than returning an empty list.
        /// </summary>
        public List<PartnerContact> ConvertXmlToPartnerContacts(string xml)
        {
            var contacts = new List<PartnerContact>();

            var doc = new XmlDocument();
            doc.LoadXml(xml);

            var rootContactNodes = doc.ChildNodes[1].SelectSingleNode("Contacts").ChildNodes;

            foreach (XmlNode node in rootContactNodes)
            {
                var contact = new PartnerContact();

                foreach (PropertyInfo pi in contact.GetType().GetProperties())
                {
                    // Looks only at direct children of this contact node, so values from other
                    // contacts cannot leak into it.
                    var contactNode = node.SelectSingleNode(pi.Name);
                    if (contactNode == null) continue;

                    apiHelper.SetValue(contact, contactNode, pi);
                }

                contacts.Add(contact);
            }

            return contacts;
        }

        /// <summary>
        /// Same traversal as ConvertXmlToPartnerContacts, filling PartnerContactSearchResult
        /// objects instead; a change to the expected response shape must be made in both.
        /// </summary>
        public List<PartnerContactSearchResult> ConvertXmlToPartnerContactSearchResult(string xml)
        {
            var contacts = new List<PartnerContactSearchResult>();

            var doc = new XmlDocument();
            doc.LoadXml(xml);

            var rootContactNodes = doc.ChildNodes[1].SelectSingleNode("Contacts").ChildNodes;

            foreach (XmlNode node in rootContactNodes)
            {
                var contact = new PartnerContactSearchResult();

                foreach (PropertyInfo pi in contact.GetType().GetProperties())
                {
                    var contactNode = node.SelectSingleNode(pi.Name);
                    if (contactNode == null) continue;

                    apiHelper.SetValue(contact, contactNode, pi);
                }

                contacts.Add(contact);
            }

            return contacts;
        }

        /// <summary>
        /// Builds an address from a PersonalAddress node. StreetLines is always set, to an empty
        /// list when the element is absent, so callers never see it null from here.
        /// </summary>
        public PartnerContactPersonalAddress ConvertXmlToPartnerContactPersonalAddress(XmlNode node)
        {
            var address = new PartnerContactPersonalAddress();

            foreach (PropertyInfo prop in address.GetType().GetProperties())
            {
                if (prop.Name == "StreetLines")
                {
                    var lines = new List<String>();
                    XmlNode linesNode = node.SelectSingleNode(prop.Name);
                    if (linesNode != null)
                    {
                        foreach (XmlNode lineNode in linesNode.ChildNodes)
                        {
                            // Every child of StreetLines counts as a line whatever its element
                            // name, matching the <string> children written by
                            // AddPartnerAddressXml.
                            lines.Add(lineNode.InnerText);
                        }
                    }
                    address.StreetLines = lines;
                }
                else
                {
                    XmlNode addressProp = node.SelectSingleNode(prop.Name);
                    if (addressProp != null)
                    {
                        apiHelper.SetValue(address, addressProp, prop);
                    }
                }
            }

            return address;
        }

        /// <summary>
        /// Produces a Conditions text such as CompanyName like "Acme" after the value passes
        /// through DataCleanser.CleanseQuotedValue. No % wildcards are added here, unlike the
        /// multi-field finders, and no Limit element is written.
        /// </summary>
        public string FormatFindpartnerContactsByPartnerCompanyNameXml(string companyName,
                                                                AuthenticationCredential authenticationCredential)
        {
            var doc = new XmlDocument();

            doc.LoadXml(StarterFindPartnerContactAction);

            apiHelper.AddCommonCredentialsToXmlDocument(doc, doc.FirstChild, authenticationCredential.CompanyName,
                                                        authenticationCredential.Username, authenticationCredential.Password,
                                                        authenticationCredential.CompanyId);

            XmlNode conditions = doc.CreateNode(XmlNodeType.Element, "Conditions", String.Empty);

            var whereClause = String.Format("CompanyName like \"{0}\"", DataCleanser.CleanseQuotedValue(companyName));
            conditions.AppendChild(doc.CreateTextNode(whereClause));

            doc.FirstChild.AppendChild(conditions);

            return doc.OuterXml;
        }

        public string FormatFindpartnerContactsByPartnerCompanyRecIdXml(int companyRecId,
                                                                     AuthenticationCredential authenticationCredential)
        {
            var doc = new XmlDocument();

            doc.LoadXml(StarterFindPartnerContactAction);

            apiHelper.AddCommonCredentialsToXmlDocument(doc, doc.FirstChild, authenticationCredential.CompanyName,
                                                        authenticationCredential.Username, authenticationCredential.Password,
                                                        authenticationCredential.CompanyId);

            XmlNode conditions = doc.CreateNode(XmlNodeType.Element, "Conditions", String.Empty);

            // The id is an int, so it is formatted straight into the clause: 17 gives CompanyRecID
            // = 17.
            var whereClause = String.Format("CompanyRecID = {0}", companyRecId);
            conditions.AppendChild(doc.CreateTextNode(whereClause));

            doc.FirstChild.AppendChild(conditions);

            return doc.OuterXml;
        }

        /// <summary>
        /// Like match on the email, with no wildcards added; the shared builder adds credentials,
        /// Conditions and an optional Limit.
        /// </summary>
        public string FormatFindpartnerContactsByEmailAddressXml(string emailAddress, int? maxResults,
                                                          AuthenticationCredential authenticationCredential)
        {
            string emailWhereClause = String.Format("Email like \"{0}\"", DataCleanser.CleanseQuotedValue(emailAddress));
            return RunFindPartnerContactByEmail(emailWhereClause, maxResults, authenticationCredential);
        }

        /// <summary>
        /// Exact match with =, otherwise built the same way as the like variant.
        /// </summary>
        public string FormatFindpartnerContactsByExactEmailAddressXml(string emailAddress, int? maxResults,
                                                          AuthenticationCredential authenticationCredential)
        {
            string emailWhereClause = String.Format("Email = \"{0}\"", DataCleanser.CleanseQuotedValue(emailAddress));
            return RunFindPartnerContactByEmail(emailWhereClause, maxResults, authenticationCredential);
        }

        /// <summary>
        /// Joins the supplied criteria with or, each wrapped in % wildcards. First and last name
        /// together form one parenthesized and-group. For example, companyName "Acme" plus lastName
        /// "Lee" gives CompanyName like '%Acme%' or LastName like '%Lee%'. With every argument null
        /// or empty, Conditions is an empty element.
        /// </summary>
        public string FormatFindWithOrPartnerContactsXml(string companyName, string emailAddress,
                                                        string firstName, string lastName, int? maxResults,
                                                        AuthenticationCredential authenticationCredential)
        {
            var doc = new XmlDocument();

            doc.LoadXml(StarterFindPartnerContactAction);

            apiHelper.AddCommonCredentialsToXmlDocument(doc, doc.FirstChild, authenticationCredential.CompanyName,
                                                        authenticationCredential.Username, authenticationCredential.Password,
                                                        authenticationCredential.CompanyId);

            XmlNode conditions = doc.CreateNode(XmlNodeType.Element, "Conditions", String.Empty);

            var whereClause = new StringBuilder();

            if (!String.IsNullOrEmpty(companyName))
            {
                var where = String.Format("CompanyName like '%{0}%'", DataCleanser.CleanseQuotedValue(companyName));
                // The Length check decides whether a separator is needed: only the first criterion
                // added is written without a leading " or ".
                if (whereClause.Length > 0)
                    whereClause.Append(" or " + where);
                else
                    whereClause.Append(where);
            }

            if (!String.IsNullOrEmpty(emailAddress))
            {
                var where = String.Format("Email like '%{0}%'", DataCleanser.CleanseQuotedValue(emailAddress));
                if (whereClause.Length > 0)
                    whereClause.Append(" or " + where);
                else
                    whereClause.Append(where);
            }

            // Only one name branch runs: the combined form when both names are given, otherwise
            // whichever single name is present.
            if (!String.IsNullOrEmpty(firstName) && !String.IsNullOrEmpty(lastName))
            {
                var where = String.Format("(FirstName like '%{0}%' and LastName like '%{1}%')", DataCleanser.CleanseQuotedValue(firstName), DataCleanser.CleanseQuotedValue(lastName));
                if (whereClause.Length > 0)
                    whereClause.Append(" or " + where);
                else
                    whereClause.Append(where);
            }
            else if (!String.IsNullOrEmpty(firstName))
            {
                var where = String.Format("FirstName like '%{0}%'", DataCleanser.CleanseQuotedValue(firstName));
                if (whereClause.Length > 0)
                    whereClause.Append(" or " + where);
                else
                    whereClause.Append(where);
            }
            else if (!String.IsNullOrEmpty(lastName))
            {
                var where = String.Format("LastName like '%{0}%'", DataCleanser.CleanseQuotedValue(lastName));
                if (whereClause.Length > 0)
                    whereClause.Append(" or " + where);
                else
                    whereClause.Append(where);
            }


            conditions.AppendChild(doc.CreateTextNode(whereClause.ToString()));

            doc.FirstChild.AppendChild(conditions);

            // Limit is written only when maxResults has a value; null leaves the row count to the
            // service.
            if (maxResults.HasValue)
            {
                XmlNode maxRows = doc.CreateNode(XmlNodeType.Element, "Limit", String.Empty);
                maxRows.AppendChild(doc.CreateTextNode(maxResults.ToString()));
                doc.FirstChild.AppendChild(maxRows);
            }

            return doc.OuterXml;
        }

        /// <summary>
        /// Same shape as the or-builder, but every supplied criterion is joined with and, and first
        /// and last name are separate terms. companyName "Acme" with firstName "Jo" gives
        /// CompanyName like '%Acme%' and FirstName like '%Jo%'.
        /// </summary>
        public string FormatFindPartnerContactsXml(string companyName, string emailAddress,
                                                        string firstName, string lastName, int? maxResults,
                                                        AuthenticationCredential authenticationCredential)
        {
            var doc = new XmlDocument();

            doc.LoadXml(StarterFindPartnerContactAction);

            apiHelper.AddCommonCredentialsToXmlDocument(doc, doc.FirstChild, authenticationCredential.CompanyName,
                                                        authenticationCredential.Username, authenticationCredential.Password,
                                                        authenticationCredential.CompanyId);

            XmlNode conditions = doc.CreateNode(XmlNodeType.Element, "Conditions", String.Empty);

            var whereClause = new StringBuilder();

            if (!String.IsNullOrEmpty(companyName))
            {
                var where = String.Format("CompanyName like '%{0}%'", DataCleanser.CleanseQuotedValue(companyName));
                if (whereClause.Length > 0)
                    whereClause.Append(" and " + where);
                else
                    whereClause.Append(where);
            }

            if (!String.IsNullOrEmpty(emailAddress))
            {
                var where = String.Format("Email like '%{0}%'", DataCleanser.CleanseQuotedValue(emailAddress));
                if (whereClause.Length > 0)
                    whereClause.Append(" and " + where);
                else
                    whereClause.Append(where);
            }

            if (!String.IsNullOrEmpty(firstName))
            {
                var where = String.Format("FirstName like '%{0}%'", DataCleanser.CleanseQuotedValue(firstName));
                if (whereClause.Length > 0)
                    whereClause.Append(" and " + where);
                else
                    whereClause.Append(where);
            }

            if (!String.IsNullOrEmpty(lastName))
            {
                var where = String.Format("LastName like '%{0}%'", DataCleanser.CleanseQuotedValue(lastName));
                if (whereClause.Length > 0)
                    whereClause.Append(" and " + where);
                else
                    whereClause.Append(where);
            }


            conditions.AppendChild(doc.CreateTextNode(whereClause.ToString()));

            doc.FirstChild.AppendChild(conditions);

            if (maxResults.HasValue)
            {
                XmlNode maxRows = doc.CreateNode(XmlNodeType.Element, "Limit", String.Empty);
                maxRows.AppendChild(doc.CreateTextNode(maxResults.ToString()));
                doc.FirstChild.AppendChild(maxRows);
            }

            return doc.OuterXml;
        }

        /// <summary>
        /// whereClause is placed into Conditions as given, without passing through DataCleanser.
        /// Limit is appended before OrderBy, and OrderBy only when orderBy is not null or empty.
        /// </summary>
        public string FormatFindPartnerContactsXml(string whereClause, string orderBy, int? maxResults,
                                                    AuthenticationCredential authenticationCredential)
        {
            var doc = new XmlDocument();

            doc.LoadXml(StarterFindPartnerContactAction);

            apiHelper.AddCommonCredentialsToXmlDocument(doc, doc.FirstChild, authenticationCredential.CompanyName,
                                                        authenticationCredential.Username, authenticationCredential.Password,
                                                        authenticationCredential.CompanyId);

            XmlNode conditions = doc.CreateNode(XmlNodeType.Element, "Conditions", String.Empty);
            conditions.AppendChild(doc.CreateTextNode(whereClause));

            doc.FirstChild.AppendChild(conditions);

            if (maxResults.HasValue)
            {
                XmlNode maxRows = doc.CreateNode(XmlNodeType.Element, "Limit", String.Empty);
                maxRows.AppendChild(doc.CreateTextNode(maxResults.ToString()));
                doc.FirstChild.AppendChild(maxRows);
            }
            
            if (!String.IsNullOrEmpty(orderBy))
            {
                XmlNode orderByNode = doc.CreateNode(XmlNodeType.Element, "OrderBy", String.Empty);
                orderByNode.AppendChild(doc.CreateTextNode(orderBy.ToString()));
                doc.FirstChild.AppendChild(orderByNode);
            }
            return doc.OuterXml;
        }

        protected string getServiceApiXmlAsString()
        {
            return apiHelper.GetXmlDocumentAsString(ApiHelper.ApiXmlDocument.ServiceTicket);
        }

        /// <summary>
        /// Shared body for both email finders: credentials, then the given clause in Conditions,
        /// then Limit when maxResults has a value.
        /// </summary>
        private string RunFindPartnerContactByEmail(string emailWhereClause, int? maxResults,
                                             AuthenticationCredential authenticationCredential)
        {
            var doc = new XmlDocument();

            doc.LoadXml(StarterFindPartnerContactAction);

            apiHelper.AddCommonCredentialsToXmlDocument(doc, doc.FirstChild, authenticationCredential.CompanyName,
                                                        authenticationCredential.Username, authenticationCredential.Password,
                                                        authenticationCredential.CompanyId);

            XmlNode conditions = doc.CreateNode(XmlNodeType.Element, "Conditions", String.Empty);
            conditions.AppendChild(doc.CreateTextNode(emailWhereClause));

            doc.FirstChild.AppendChild(conditions);

            if (maxResults.HasValue)
            {
                XmlNode maxRows = doc.CreateNode(XmlNodeType.Element, "Limit", String.Empty);
                maxRows.AppendChild(doc.CreateTextNode(maxResults.ToString()));
                doc.FirstChild.AppendChild(maxRows);
            }

            return doc.OuterXml;
        }
    }
}
