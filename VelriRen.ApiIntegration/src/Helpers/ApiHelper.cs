/*
 * Holds the shared XML plumbing for the service requests: writing credential elements, converting
 * property values to and from element text by reflection, and generic serialize and deserialize
 * over a type's public properties. Reading goes through SetValue or GetValueFromChildNode and
 * writing through GetStringValue then DataIsValid, so the text formats of those pairs have to
 * agree. XmlDeserialize and XmlSerialize apply these per-property steps to a whole object,
 * matching each property to an element of the same name. Instances keep only fixed element names;
 * the namespace arrays are static.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace VelriRen.ApiIntegration.Helpers
{
    internal class ApiHelper
    {
        /// <summary>
        /// Member names become part of the embedded resource name read by GetXmlDocumentAsString.
        /// </summary>
        public enum ApiXmlDocument
        {
            ServiceTicket,
            Contact,
            Activity
        }

        /// <summary>
        /// Element names written by AddCommonCredentialsToXmlDocument.
        /// </summary>
        private string companyNameElementName = "CompanyName";
        private string companyIdElementName = "CompanyId";
        private string integratorLoginElementName = "IntegrationLoginId";
        private string integrationPasswordElementName = "IntegrationPassword";
        /// <summary>
        /// Each array is prefix kind, prefix and namespace URI, joined by
        /// AddDefaultNamspacesToDocumentElement into an xmlns:prefix attribute.
        /// </summary>
        private static string[] defaultXmlXsi;
        private static string[] defaultXmlXsd;

        static ApiHelper()
        {
            defaultXmlXsi = new[] { "xmlns", "xsi", "http://www.w3.org/2001/XMLSchema-instance" };
            defaultXmlXsd = new[] { "xmlns", "xsd", "http://www.w3.org/2001/XMLSchema" };
        }

        public static string[] DefaultXmlXsi
        {
            get
            {
                return defaultXmlXsi;
            }
        }

        public static string[] DefaultXmlXsd
        {
            get
            {
                return defaultXmlXsd;
            }
        }

        /// <summary>
        /// Loads an embedded XML resource whose name ends with the enum member, so Contact gives a
        /// name ending in XmlSchema.Contact.xml, and returns the markup of the whole loaded
        /// document.
        /// </summary>
        public string GetXmlDocumentAsString(ApiXmlDocument xmlDocumentType)
        {
            string xml = string.Empty;

            Assembly assembly = Assembly.GetExecutingAssembly();

            using (Stream stream = assembly.GetManifestResourceStream("VelriRen.NHibernate.APIs.XmlSchema." + xmlDocumentType + ".xml"))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(stream);

                xml = doc.InnerXml;
            }

            return xml;
        }

        /// <summary>
        /// Compares case-insensitively, so "TRUE" gives true; Trim only guards the empty check, so
        /// " true " matches neither word and throws ArgumentOutOfRangeException.
        /// </summary>
        public bool GetBoolValueFromString(string boolString)
        {
            if (boolString == null) throw new ArgumentNullException("boolString");
            if (boolString.Trim() == string.Empty) throw new ArgumentException("boolString cannot be whitespace or empty string.");

            if (String.Compare(boolString, bool.TrueString, true) == 0)
                return true;
            if (String.Compare(boolString, bool.FalseString, true) == 0)
                return false;

            throw new ArgumentOutOfRangeException("boolString");
        }

        /// <summary>
        /// Rejects null, and rejects empty text only for Nullable&lt;T&gt; types. An unset
        /// DateTime? gives "" from GetStringValue and is rejected, while a string property holding
        /// "" passes.
        /// </summary>
        public bool DataIsValid(Type type, object value)
        {
            if (value == null)
                return false;

            if (string.IsNullOrEmpty(value.ToString()) && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The element is created in no namespace and appended after any existing children.
        /// </summary>
        public void AddElementToXmlDocument(XmlDocument doc, XmlNode elementToAddNewElementTo, string elementName, string elementValue)
        {
            XmlNode xmlNode = doc.CreateNode(XmlNodeType.Element, elementName, string.Empty);
            xmlNode.AppendChild(doc.CreateTextNode(elementValue));

            elementToAddNewElementTo.AppendChild(xmlNode);
        }

        /// <summary>
        /// Non-generic form that casts the target only to object.
        /// </summary>
        public void SetValue(object obj, XmlNode element, PropertyInfo propertyInfo)
        {
            SetValue<object>(obj, element, propertyInfo);
        }

        /// <summary>
        /// Empty element text leaves the property untouched, so defaults survive. Otherwise the
        /// text is parsed for the property type: int and DateTime with the current culture, double
        /// and decimal invariant, anything else set as the raw string. obj must be a T or the cast
        /// throws.
        /// </summary>
        public void SetValue<T>(object obj, XmlNode element, PropertyInfo propertyInfo)
        {
            if (!string.IsNullOrEmpty(element.InnerText))
            {
                Type type = propertyInfo.PropertyType;

                T obj1 = (T)obj;

                if (type == typeof(string))
                    propertyInfo.SetValue(obj1, element.InnerText, null);
                else if (type == typeof(int))
                    propertyInfo.SetValue(obj1, int.Parse(element.InnerText), null);
                else if (type == typeof(int?))
                {
                    if (!string.IsNullOrEmpty(element.InnerText))
                        propertyInfo.SetValue(obj1, int.Parse(element.InnerText), null);
                }
                else if (type == typeof(double) || type == typeof(double?))
                {
                    if (!string.IsNullOrEmpty(element.InnerText))
                    {
                        propertyInfo.SetValue(obj1, double.Parse(element.InnerText, CultureInfo.InvariantCulture), null);
                    }
                }
                else if (type == typeof(decimal))
                {
                    propertyInfo.SetValue(obj1, decimal.Parse(element.InnerText, CultureInfo.InvariantCulture), null);
                }
                else if (type == typeof(bool) || type == typeof(bool?))
                {
                    bool value;
                    // TryParse accepts True or false in any case with surrounding spaces; text it
                    // rejects, such as "1" or "yes", ends up false because the fallback compare
                    // also fails.
                    var valueSet = bool.TryParse(element.InnerText, out value);
                    if (!valueSet)
                    {
                        value = String.Compare(element.InnerText, bool.TrueString, true) == 0;
                    }
                    propertyInfo.SetValue(obj1, value, null);
                }
                else if (type == typeof(DateTime) || type == typeof(DateTime?))
                {
                    if (!string.IsNullOrEmpty(element.InnerText))
                        propertyInfo.SetValue(obj1, DateTime.Parse(element.InnerText), null);
                }
                else
                    propertyInfo.SetValue(obj1, element.InnerText, null);
            }
        }

        public string GetStringValue(object obj, PropertyInfo propertyInfo)
        {
            return GetStringValue<object>(obj, propertyInfo);
        }

        /// <summary>
        /// Turns a property value into request text: DateTime and DateTime? as yyyy-MM-ddTHH:mm:ss,
        /// decimal invariant, bool as "true" or "false", everything else through invariant
        /// Convert.ToString. A null value gives null, except a null DateTime? gives an empty
        /// string; DataIsValid rejects both for nullable types.
        /// </summary>
        public string GetStringValue<T>(object obj, PropertyInfo propertyInfo)
        {
            Type type = propertyInfo.PropertyType;

            var obj1 = (T)obj;

            if (type == typeof(DateTime?))
            {
                DateTime? value = (DateTime?)propertyInfo.GetValue(obj1, null);
                return value.HasValue ? value.Value.ToString(@"yyyy-MM-ddTHH:mm:ss") : string.Empty;
            }
            else if (type == typeof(DateTime))
            {
                DateTime value = (DateTime)propertyInfo.GetValue(obj1, null);
                return value.ToString(@"yyyy-MM-ddTHH:mm:ss");
            }
            else if (type == typeof(decimal))
            {
                return ((decimal)propertyInfo.GetValue(obj1, null)).ToString(CultureInfo.InvariantCulture);
            }
            else if (type == typeof(bool) || type == typeof(bool?))
            {
                var value = propertyInfo.GetValue(obj1, null);
                return value == null ? null : value.ToString().ToLower();
            }
            else
            {
                // Numbers are written with a period as the decimal separator, whatever the culture.
                var value = propertyInfo.GetValue(obj1, null);
                return value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Reads a child element as T: a missing child gives default(T), and for a nullable T empty
        /// text gives null, so an empty Qty element read as int? gives null while Qty holding 7
        /// gives 7. A non-nullable T with empty text reaches Parse and throws FormatException,
        /// except string, which returns the empty text.
        /// </summary>
        public T GetValueFromChildNode<T>(XmlNode xmlNode, string childNodeName)
        {
            XmlNode childNode = xmlNode.SelectSingleNode(childNodeName);

            object value = new object();

            if (childNode == null)
                return default(T);

            // A nullable type reads empty text as null, and is otherwise parsed as its underlying
            // type.
            Type typeOfObj = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);

            if (string.IsNullOrEmpty(childNode.InnerText) && typeOfObj != typeof(T))
            {
                return default(T);
            }

            if (typeOfObj == typeof(string))
                value = childNode.InnerText;
            else if (typeOfObj == typeof(short))
                value = short.Parse(childNode.InnerText);
            else if (typeOfObj == typeof(Int32) || typeOfObj == typeof(int))
                value = Int32.Parse(childNode.InnerText);
            else if (typeOfObj == typeof(Int64) || typeOfObj == typeof(Int64))
                value = Int64.Parse(childNode.InnerText);
            else if (typeOfObj == typeof(Double) || typeOfObj == typeof(double))
                value = double.Parse(childNode.InnerText, CultureInfo.InvariantCulture);
            else if (typeOfObj == typeof(float))
                value = float.Parse(childNode.InnerText, CultureInfo.InvariantCulture);
            else if (typeOfObj == typeof(bool) || typeOfObj == typeof(Boolean))
                value = bool.Parse(childNode.InnerText);
            else if (typeOfObj == typeof(byte) || typeOfObj == typeof(Byte))
                value = byte.Parse(childNode.InnerText);
            else if (typeOfObj == typeof(sbyte) || typeOfObj == typeof(SByte))
                value = sbyte.Parse(childNode.InnerText);
            else if (typeOfObj == typeof(uint) || typeOfObj == typeof(UInt32))
                value = uint.Parse(childNode.InnerText);
            else if (typeOfObj == typeof(ushort) || typeOfObj == typeof(short))
                value = ushort.Parse(childNode.InnerText);
            else if (typeOfObj == typeof(ulong) || typeOfObj == typeof(UInt64))
                value = UInt64.Parse(childNode.InnerText);
            else if (typeOfObj == typeof(char) || typeOfObj == typeof(Char))
                value = char.Parse(childNode.InnerText);
            else if (typeOfObj == typeof(decimal) || typeOfObj == typeof(decimal))
                value = decimal.Parse(childNode.InnerText, CultureInfo.InvariantCulture);
            else if (typeOfObj == typeof(DateTime))
                value = DateTime.Parse(childNode.InnerText);

            return (T)value;
        }

        public void AddCommonCredentialsToXmlDocument(XmlDocument doc, AuthenticationCredential credential)
        {
            // doc.FirstChild is the root element only when the document has no declaration or
            // leading comment before it.
            AddCommonCredentialsToXmlDocument(doc, doc.FirstChild, credential.CompanyName, credential.Username, credential.Password, credential.CompanyId);
        }

        /// <summary>
        /// Appends four elements to mainNode in a fixed order: company name, login id, password,
        /// company id. They follow whatever children mainNode already has, so callers add
        /// credentials before the payload.
        /// </summary>
        public void AddCommonCredentialsToXmlDocument(XmlDocument doc, XmlNode mainNode, string companyName, string integratorLoginId,
                                                               string integratorPassword, string companyId)
        {
            XmlNode xmlcompanyName = doc.CreateNode(XmlNodeType.Element, companyNameElementName, string.Empty);
            xmlcompanyName.AppendChild(doc.CreateTextNode(companyName));
            mainNode.AppendChild(xmlcompanyName);

            XmlNode xmlUsername = doc.CreateNode(XmlNodeType.Element, integratorLoginElementName, string.Empty);
            xmlUsername.AppendChild(doc.CreateTextNode(integratorLoginId));
            mainNode.AppendChild(xmlUsername);

            XmlNode xmlPassword = doc.CreateNode(XmlNodeType.Element, integrationPasswordElementName, string.Empty);
            xmlPassword.AppendChild(doc.CreateTextNode(integratorPassword));
            mainNode.AppendChild(xmlPassword);

            XmlNode xmlCompanyId = doc.CreateNode(XmlNodeType.Element, companyIdElementName, string.Empty);
            xmlCompanyId.AppendChild(doc.CreateTextNode(companyId));
            mainNode.AppendChild(xmlCompanyId);
        }

        /// <summary>
        /// Same as AddElementToXmlDocument: the new element goes to whatever node is passed, not
        /// necessarily the root.
        /// </summary>
        public void AddXmlElementToRootNode(XmlDocument doc, XmlNode mainNode, string elementName,
                                                      string elementValue)
        {
            XmlNode xmlComp = doc.CreateNode(XmlNodeType.Element, elementName,
                                                   string.Empty);
            xmlComp.AppendChild(doc.CreateTextNode(elementValue));

            mainNode.AppendChild(xmlComp);
        }

        /// <summary>
        /// CLR primitives, DateTime and string count; decimal, enums and any Nullable&lt;T&gt; such
        /// as int? give false.
        /// </summary>
        public static bool IsTypeSupported(Type type)
        {
            if(type.IsPrimitive || type == typeof(DateTime))
            {
                return true;
            }

            if(type == typeof(string))
            {
                return true;
            }

            return false;
        }

        public T XmlDeserialize<T>(string xml)
        {
            return XmlDeserialize<T>(xml, string.Empty);
        }

        /// <summary>
        /// Creates T through its parameterless constructor and fills each public property from the
        /// same-named direct child of the container. With no container name the document node is
        /// the context, so only a property named like the root element can match; otherwise the
        /// first container element anywhere is used. A missing container returns T with default
        /// values.
        /// </summary>
        public T XmlDeserialize<T>(string xml, string xmlContainer)
        {
            T returnObject = Activator.CreateInstance<T>();

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xml);

            XmlNode containerNode;

            if (string.IsNullOrEmpty(xmlContainer))
            {
                containerNode = xmlDoc;
            }
            else
            {
                containerNode = xmlDoc.SelectSingleNode("//" + xmlContainer);
            }

            if(containerNode != null)
            {
                PropertyInfo[] properties = returnObject.GetType().GetProperties();

                foreach (PropertyInfo prop in properties)
                {
                    var xmlChildNode = containerNode.SelectSingleNode(prop.Name);

                    if (xmlChildNode != null)
                    {
                        SetValue<T>(returnObject, xmlChildNode, prop);
                    }
                }
            }

            return returnObject;
        }

        public XmlNode XmlSerialize<T>(object obj, string xmlContainer, XmlDocument xmlDoc)
        {
            return XmlSerialize<T>(obj, xmlContainer, string.Empty, xmlDoc);
        }

        /// <summary>
        /// Builds a detached element named xmlContainer, optionally wrapping an inner element, and
        /// writes one child per public property of T, not of obj's runtime type. Null and empty
        /// values are skipped, empty strings included, and a null obj gives an empty container. The
        /// caller must append the result.
        /// </summary>
        public XmlNode XmlSerialize<T>(object obj, string xmlContainer, string xmlInnerContainer, XmlDocument xmlDoc)
        {
            var parentNode = xmlDoc.CreateElement(xmlContainer);

            XmlElement containerNode;

            if(string.IsNullOrEmpty(xmlInnerContainer))
            {
                containerNode = parentNode;
            }
            else
            {
                containerNode = xmlDoc.CreateElement(xmlInnerContainer);
                parentNode.AppendChild(containerNode);
            }

            if (obj != null)
            {
                PropertyInfo[] properties = typeof(T).GetProperties();

                foreach (PropertyInfo prop in properties)
                {
                    var value = GetStringValue<T>(obj, prop);

                    if (DataIsValid(prop.PropertyType, value) && !string.IsNullOrEmpty(value))
                    {
                        var element = xmlDoc.CreateElement(prop.Name);
                        var childTextNode = xmlDoc.CreateTextNode(value);

                        element.AppendChild(childTextNode);

                        containerNode.AppendChild(element);
                    }
                }
            }

            return parentNode;
        }

        /// <summary>
        /// Adds xmlns:xsi and xmlns:xsd on the root; the document must already have a root element.
        /// </summary>
        public static void AddDefaultNamspacesToDocumentElement(XmlDocument xmlDoc)
        {
            xmlDoc.DocumentElement.SetAttribute(DefaultXmlXsi[0] + ":" + DefaultXmlXsi[1], DefaultXmlXsi[2]);
            xmlDoc.DocumentElement.SetAttribute(DefaultXmlXsd[0] + ":" + DefaultXmlXsd[1], DefaultXmlXsd[2]);
        }

        /// <summary>
        /// Looks up the attribute by its literal qualified name xsi:nil, so another prefix for the
        /// same namespace is not seen. Absent gives false; a present value goes through bool.Parse,
        /// so "1" throws. xmlNode must be an element, since other node kinds return null for
        /// Attributes.
        /// </summary>
        public static bool IsXmlNodeValueNull(XmlNode xmlNode)
        {
            XmlAttribute xa = xmlNode.Attributes["xsi:nil"];

            bool returnValue;
            if (xa == null)
            {
                returnValue = false;
            }
            else
            {
                returnValue = bool.Parse(xa.Value);
            }

            return returnValue;
        }
    }
}
