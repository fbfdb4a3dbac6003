// Stand-in for the business system's integration API (integration_io), which can't be had here.
// It answers every action from what it is sent, from the records it keeps in memory while it
// runs and from the seed file beside it (seed.xml); no answer is canned.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.Services.Protocols;
using System.Xml.Linq;

namespace IntegrationApi.StandIn
{
    /// <summary>
    /// Checks the login of an action document, dispatches it on its root element name, and
    /// writes one line per action to integration_io.log.
    /// </summary>
    public static partial class ApiServer
    {
        const string Declaration = "<?xml version=\"1.0\" encoding=\"utf-16\"?>";
        static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";
        static readonly object Gate = new object();
        static readonly Dictionary<string, Func<XElement, object>> Handlers = new Dictionary<string, Func<XElement, object>>();
        static readonly Dictionary<string, SortedDictionary<int, XElement>> Records = new Dictionary<string, SortedDictionary<int, XElement>>();
        static readonly List<int> Assigned = new List<int>();
        static XElement seed;
        static string folder;
        static int lastId = 99;
        static string loginId;

        public static string Process(string actionXml, string appFolder)
        {
            lock (Gate)
            {
                if (seed == null)
                {
                    folder = appFolder;
                    seed = XElement.Load(Path.Combine(folder, "seed.xml"));
                    RegisterHandlers();
                }
                Assigned.Clear();
                var name = "?";
                try
                {
                    var request = XElement.Parse(actionXml);
                    name = request.Name.LocalName;
                    CheckLogin(request);
                    Func<XElement, object> handler;
                    if (!Handlers.TryGetValue(name, out handler)) throw Fault("Unknown action " + name + ".");
                    var response = new XElement(name, new XAttribute(XNamespace.Xmlns + "xsi", Xsi), handler(request));
                    Log(name + Detail(request) + " ids=" + string.Join(",", Assigned));
                    return Declaration + response.ToString(SaveOptions.DisableFormatting);
                }
                catch (Exception e)
                {
                    Log(name + " fault: " + e.Message);
                    throw e as SoapException ?? Fault(e.Message);
                }
            }
        }

        /// <summary>
        /// Every method named after an action handles that action.
        /// </summary>
        static void RegisterHandlers()
        {
            foreach (var method in typeof(ApiServer).GetMethods(BindingFlags.NonPublic | BindingFlags.Static).Where(m => m.Name.EndsWith("Action")))
            {
                Handlers[method.Name] = (Func<XElement, object>)Delegate.CreateDelegate(typeof(Func<XElement, object>), method);
            }
        }

        static string Detail(XElement request)
        {
            var report = Text(request, "ReportName");
            return report.Length > 0 ? " " + report : "";
        }

        static void Log(string line)
        {
            File.AppendAllText(Path.Combine(folder, "integration_io.log"),
                DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss") + " " + line + Environment.NewLine);
        }

        static void CheckLogin(XElement request)
        {
            var matches = seed.Elements("Login").Any(login =>
                string.Equals((string)login.Attribute("CompanyName"), Text(request, "CompanyName"), StringComparison.OrdinalIgnoreCase)
                && string.Equals((string)login.Attribute("IntegrationLoginId"), Text(request, "IntegrationLoginId"), StringComparison.OrdinalIgnoreCase)
                && (string)login.Attribute("IntegrationPassword") == Text(request, "IntegrationPassword"));
            if (!matches) throw Fault("The integration login is not valid for this company.");
            loginId = Text(request, "IntegrationLoginId");
        }

        public static SoapException Fault(string message)
        {
            return new SoapException(message, SoapException.ClientFaultCode);
        }

        #region Records
        static SortedDictionary<int, XElement> Table(string kind)
        {
            SortedDictionary<int, XElement> table;
            if (!Records.TryGetValue(kind, out table)) Records[kind] = table = new SortedDictionary<int, XElement>();
            return table;
        }

        static XElement Find(string kind, int id)
        {
            XElement record;
            return Table(kind).TryGetValue(id, out record) ? record : null;
        }

        static XElement Get(string kind, int id)
        {
            var record = Find(kind, id);
            if (record == null) throw Fault(kind + " " + id + " was not found.");
            return record;
        }

        static int NewId()
        {
            Assigned.Add(++lastId);
            return lastId;
        }

        /// <summary>
        /// Stores a record under its id: a new id when the given one is not positive, otherwise
        /// the id of a record that must already exist, which is then replaced.
        /// </summary>
        static int Save(string kind, XElement record, int id, params string[] idNames)
        {
            var now = Str(DateTime.Now);
            if (id > 0)
            {
                record.SetAttributeValue("Entered", (string)Get(kind, id).Attribute("Entered"));
            }
            else
            {
                id = NewId();
                record.SetAttributeValue("Entered", now);
            }
            record.SetAttributeValue("Updated", now);
            foreach (var idName in idNames) Set(record, idName, id);
            Table(kind)[id] = record;
            return id;
        }

        /// <summary>
        /// A copy for a response, without the stand-in's own bookkeeping attributes.
        /// </summary>
        static XElement Copy(XElement record)
        {
            var copy = new XElement(record);
            copy.Attributes("Entered").Remove();
            copy.Attributes("Updated").Remove();
            return copy;
        }
        #endregion

        #region Seed
        static IEnumerable<Row> SeedRows(string report)
        {
            return seed.Elements("Report")
                .Where(r => string.Equals((string)r.Attribute("Name"), report, StringComparison.OrdinalIgnoreCase))
                .Elements("Row")
                .Select(r =>
                {
                    var row = new Row();
                    foreach (var a in r.Attributes()) row[a.Name.LocalName] = a.Value;
                    return row;
                });
        }

        /// <summary>
        /// The first seed row of the report whose column equals the value, or null.
        /// </summary>
        static Row SeedRow(string report, string column, string value)
        {
            return SeedRows(report).FirstOrDefault(r => r.Has(column) && Conditions.CompareValues(r[column], value ?? "") == 0);
        }

        static string SeedValue(string report, string column, string value, string wanted)
        {
            var row = SeedRow(report, column, value);
            return row == null ? "" : row.Value(wanted);
        }
        #endregion

        #region Xml values
        public static string Str(object value)
        {
            if (value == null) return "";
            if (value is bool) return (bool)value ? "true" : "false";
            if (value is DateTime) return ((DateTime)value).ToString("yyyy-MM-ddTHH:mm:ss");
            var formattable = value as IFormattable;
            return formattable != null ? formattable.ToString(null, CultureInfo.InvariantCulture) : value.ToString();
        }

        static string Text(XElement element, string name)
        {
            var child = element == null ? null : element.Element(name);
            return child == null ? "" : child.Value;
        }

        static int Int(XElement element, string name)
        {
            int value;
            int.TryParse(Text(element, name), out value);
            return value;
        }

        static decimal Number(XElement element, string name)
        {
            decimal value;
            decimal.TryParse(Text(element, name), NumberStyles.Number, CultureInfo.InvariantCulture, out value);
            return value;
        }

        static bool Bool(XElement element, string name)
        {
            return Conditions.IsTrue(Text(element, name));
        }

        static void Set(XElement element, string name, object value)
        {
            var child = element.Element(name);
            if (child == null) element.Add(new XElement(name, Str(value)));
            else child.Value = Str(value);
        }

        /// <summary>
        /// "First Last" of a contact, or of a nested Contact element; empty for none.
        /// </summary>
        static string FullName(XElement contact)
        {
            return (Text(contact, "FirstName") + " " + Text(contact, "LastName")).Trim();
        }

        static XElement Required(XElement request, string name)
        {
            var child = request.Element(name);
            if (child == null) throw Fault(request.Name.LocalName + " needs a " + name + " element.");
            return child;
        }

        /// <summary>
        /// The element's children that hold text only, as a row.
        /// </summary>
        static Row Scalars(XElement element)
        {
            var row = new Row { Source = element };
            foreach (var child in element.Elements().Where(c => !c.HasElements)) row[child.Name.LocalName] = child.Value;
            return row;
        }

        /// <summary>
        /// Filters, orders, skips and limits rows as a find or report request asks.
        /// </summary>
        static List<Row> Query(IEnumerable<Row> rows, XElement request)
        {
            int? limit = request.Element("Limit") == null ? (int?)null : Int(request, "Limit");
            return Conditions.Query(rows, Text(request, "Conditions"), Text(request, "OrderBy"), limit, Int(request, "Skip"));
        }
        #endregion
    }
}
