/*
 * Turns report XML into lists of typed result rows. Each method loads the XML, visits every child
 * of the root named "Results", and treats each child of that element as one row. For each public
 * property of the row type, it scans the row's child nodes and passes to ApiHelper.SetValue any
 * node that has an attribute whose value equals the property name. Four methods fix the row type,
 * and the generic method builds each row with Activator. A fresh ApiHelper is created per call, so
 * no state is shared between calls.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using VelriRen.ApiIntegration.Models.ReportResult;

namespace VelriRen.ApiIntegration.Helpers
{
    internal class ReportApiHelper
    {
        /// <summary>
        /// An empty RunReportQueryAction root that declares the xsi and xsd namespaces, held as a
        /// string so each use can load its own document.
        /// </summary>
        public static readonly string StarterRunReportQueryAction = "<RunReportQueryAction xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"></RunReportQueryAction>";

        /// <summary>
        /// Matches by attribute value, not by element name. A row child such as &lt;Field
        /// Name="Hours"&gt;12&lt;/Field&gt; is handed to SetValue for a property named Hours,
        /// whatever the element is called. If several children match one property, SetValue runs
        /// once per match in document order.
        /// </summary>
        public static IList<ActivityReportResult> ConvertFromReportXmlToActivityReportResult(string xml)
        {
            var apiHelper = new ApiHelper();
            var myList = new List<ActivityReportResult>();

            // With XmlResolver set to null, the parser does not fetch external resources such as
            // DTDs referenced by the response.
            var xmlDocument = new XmlDocument { XmlResolver = null };
            // LoadXml throws XmlException on malformed input, and this method does not catch it.
            xmlDocument.LoadXml(xml);

            foreach (XmlNode resultNode in xmlDocument.DocumentElement.ChildNodes)
            {
                // The name comparison is exact and case-sensitive. Root children with other names
                // are ignored, and if there are several "Results" elements, all of their rows go
                // into one list.
                if (resultNode.Name != "Results")
                    continue;

                foreach (XmlNode activityReportResultNode in resultNode.ChildNodes)
                {
                    var activityReportResult = new ActivityReportResult();
                    // The property loop is the outer loop, so the work grows as properties × row
                    // children × attributes.
                    foreach (var propertyInfo in activityReportResult.GetType().GetProperties())
                    {
                        foreach (XmlNode node in activityReportResultNode.ChildNodes)
                        {
                            foreach (XmlAttribute attribute in node.Attributes)
                            {
                                // Any attribute is checked, not one particular attribute name. The
                                // string comparison is ordinal and case-sensitive.
                                if (attribute.Value != propertyInfo.Name)
                                    continue;

                                apiHelper.SetValue(activityReportResult, node, propertyInfo);
                            }     
                        }
                    }
                    // A row is added even when no node matched, so every child of "Results" yields
                    // one item, possibly with only default values.
                    myList.Add(activityReportResult);
                }
            }
            return myList;
        }

        /// <summary>
        /// Same walk and matching as the activity conversion, producing BillingUnitReportResult
        /// rows.
        /// </summary>
        public static IList<BillingUnitReportResult> ConvertFromReportXmlToBillingUnitReportResult(string xml)
        {
            var apiHelper = new ApiHelper();
            var returnResultsList = new List<BillingUnitReportResult>();

            var xmlDocument = new XmlDocument { XmlResolver = null };
            xmlDocument.LoadXml(xml);


            foreach (XmlNode resultNode in xmlDocument.DocumentElement.ChildNodes)
            {
                if (resultNode.Name != "Results")
                    continue;

                foreach (XmlNode reportResultNode in resultNode.ChildNodes)
                {
                    var reportResult = new BillingUnitReportResult();

                    foreach (var propertyInfo in reportResult.GetType().GetProperties())
                    {

                        foreach (XmlNode node in reportResultNode.ChildNodes)
                        {
                            foreach (XmlAttribute attribute in node.Attributes)
                            {
                                if (attribute.Value != propertyInfo.Name)
                                    continue;

                                apiHelper.SetValue(reportResult, node, propertyInfo);
                            }
                        }
                    }
                    returnResultsList.Add(reportResult);
                }
            }
            return returnResultsList;
        }

        /// <summary>
        /// Same walk and matching as the activity conversion, producing ConfigurationTypeResult
        /// rows.
        /// </summary>
        public static IList<ConfigurationTypeResult> ConvertFromReportXmlToConfigurationTypeResult(string xml)
        {
            var apiHelper = new ApiHelper();
            var returnResults = new List<ConfigurationTypeResult>();

            var xmlDocument = new XmlDocument { XmlResolver = null };
            xmlDocument.LoadXml(xml);


            foreach (XmlNode resultNode in xmlDocument.DocumentElement.ChildNodes)
            {
                if (resultNode.Name != "Results")
                    continue;

                foreach (XmlNode reportResultNode in resultNode.ChildNodes)
                {
                    var reportResult = new ConfigurationTypeResult();

                    foreach (var propertyInfo in reportResult.GetType().GetProperties())
                    {

                        foreach (XmlNode node in reportResultNode.ChildNodes)
                        {
                            foreach (XmlAttribute attribute in node.Attributes)
                            {
                                if (attribute.Value != propertyInfo.Name)
                                    continue;

                                apiHelper.SetValue(reportResult, node, propertyInfo);

                            }
                        }
                    }
                    returnResults.Add(reportResult);
                }
            }
            return returnResults;
        }

        /// <summary>
        /// Same walk and matching as the activity conversion, producing ConfigurationStatusResult
        /// rows.
        /// </summary>
        public static IList<ConfigurationStatusResult> ConvertFromReportXmlToConfigurationStatusResult(string xml)
        {
            var apiHelper = new ApiHelper();
            var returnResults = new List<ConfigurationStatusResult>();

            var xmlDocument = new XmlDocument { XmlResolver = null };
            xmlDocument.LoadXml(xml);


            foreach (XmlNode resultNode in xmlDocument.DocumentElement.ChildNodes)
            {
                if (resultNode.Name != "Results")
                    continue;

                foreach (XmlNode reportResultNode in resultNode.ChildNodes)
                {
                    var reportResult = new ConfigurationStatusResult();

                    foreach (var propertyInfo in reportResult.GetType().GetProperties())
                    {

                        foreach (XmlNode node in reportResultNode.ChildNodes)
                        {
                            foreach (XmlAttribute attribute in node.Attributes)
                            {
                                if (attribute.Value != propertyInfo.Name)
                                    continue;

                                apiHelper.SetValue(reportResult, node, propertyInfo);

                            }
                        }
                    }
                    returnResults.Add(reportResult);
                }
            }
            return returnResults;
        }
        /// <summary>
        /// Generic form of the conversions above. T needs a public parameterless constructor,
        /// otherwise Activator.CreateInstance throws MissingMethodException. Properties come from
        /// the runtime type of the created instance.
        /// </summary>
        public static List<T> ConvertFromReportXmlToReportResult<T>(string xml)
        {
            var apiHelper = new ApiHelper();
            var returnResults = new List<T>();

            var xmlDocument = new XmlDocument { XmlResolver = null };
            xmlDocument.LoadXml(xml);

            foreach (XmlNode resultNode in xmlDocument.DocumentElement.ChildNodes)
            {
                if (resultNode.Name != "Results")
                    continue;

                foreach (XmlNode reportResultNode in resultNode.ChildNodes)
                {
                    var reportResult = System.Activator.CreateInstance<T>();

                    foreach (var propertyInfo in reportResult.GetType().GetProperties())
                    {

                        foreach (XmlNode node in reportResultNode.ChildNodes)
                        {
                            foreach (XmlAttribute attribute in node.Attributes)
                            {
                                if (attribute.Value != propertyInfo.Name)
                                    continue;

                                apiHelper.SetValue(reportResult, node, propertyInfo);

                            }
                        }
                    }
                    returnResults.Add(reportResult);
                }
            }
            return returnResults;
        }
    }
}
