/*
 * Translates activities to and from the XML of the partner activity service. Reading copies
 * element text into the Activity properties by reflection, then fills the contact through
 * ActivityContactApiHelper and the time range through ApiHelper.XmlDeserialize. Writing loads a
 * fixed root element, appends credentials through ApiHelper, then an Activity element with one
 * child per simple property and optional Contact and TimeRange children. Properties typed Company,
 * ActivityContact or TimeRange are skipped by both reflection loops; Company values are neither
 * read nor written.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;
using VelriRen.ApiIntegration.Models.Activity;

namespace VelriRen.ApiIntegration.Helpers.Activity
{
    class ActivityApiHelper
    {
        private readonly ApiHelper apiHelper;

        /// <summary>
        /// Each call loads a fresh copy of these roots, so the credentials and payload appended
        /// later never change the strings.
        /// </summary>
        public static readonly string StarterUpdateActivityAction = "<UpdatePartnerActivityAction xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"></UpdatePartnerActivityAction>";
        public static readonly string StarterGetActivityAction = "<GetPartnerActivityAction xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"></GetPartnerActivityAction>";
        public static readonly string TimeRangeContainer = "TimeRange";

        public ActivityApiHelper()
        {
            apiHelper = new ApiHelper();
        }

        /// <summary>
        /// Each simple property takes the text of the first element anywhere in the reply with its
        /// name, so a same-named element nested elsewhere, such as inside Contact, wins if it comes
        /// first. Missing elements leave the property at its default.
        /// </summary>
        public Models.Activity.Activity ConvertXmlToActivity(string xml, AuthenticationCredential credential)
        {
            Models.Activity.Activity newActivity = new Models.Activity.Activity();

            XmlDocument doc = new XmlDocument();
            // Clearing the resolver stops the parser from fetching external DTDs or entities named
            // in the reply.
            doc.XmlResolver = null;
            doc.LoadXml(xml);

            List<Type> typesToConvertManually = getTypesToConvertManually();

            foreach (PropertyInfo prop in newActivity.GetType().GetProperties())
            {
                if (typesToConvertManually.Contains(prop.PropertyType))
                {
                    continue;
                }

                XmlNode xmlNode = doc.SelectSingleNode("//" + prop.Name);

                if (xmlNode == null)
                {
                    continue;
                }

                if (prop.PropertyType == typeof(string))
                {
                    prop.SetValue(newActivity, xmlNode.InnerText, null);
                }
                else if (prop.PropertyType == typeof(int) || prop.PropertyType == typeof(int?))
                {
                    // Empty text leaves the property at its default instead of failing in
                    // int.Parse; non-numeric text still throws.
                    if (String.IsNullOrEmpty(xmlNode.InnerText))
                    {
                        continue;
                    }

                    prop.SetValue(newActivity, int.Parse(xmlNode.InnerText), null);
                }
                else if (prop.PropertyType == typeof(DateTime) || prop.PropertyType == typeof(DateTime?))
                {
                    if (String.IsNullOrEmpty(xmlNode.InnerText))
                    {
                        continue;
                    }

                    // DateTime.Parse uses the current culture, unlike the invariant parse used for
                    // doubles below.
                    prop.SetValue(newActivity, DateTime.Parse(xmlNode.InnerText), null);
                }
                else if (prop.PropertyType == typeof(double) || prop.PropertyType == typeof(double?))
                {
                    if (String.IsNullOrEmpty(xmlNode.InnerText))
                    {
                        continue;
                    }

                    // Invariant culture makes the period the decimal separator, so "2.5" reads as
                    // 2.5 on every machine.
                    prop.SetValue(newActivity, double.Parse(xmlNode.InnerText, CultureInfo.InvariantCulture), null);
                }
                else
                {
                    prop.SetValue(newActivity, xmlNode.InnerText, null);
                }
            }

            // Both helpers reparse the whole reply; a reply with more than one Contact element
            // makes the contact step throw.
            newActivity.Contact = ActivityContactApiHelper.ConvertToActivityContact(xml);
            newActivity.TimeRange = this.GetTimeRange(xml);

            return newActivity;
        }

        /// <summary>
        /// Property types skipped by both reflection loops because they are objects rather than
        /// single text values.
        /// </summary>
        private List<Type> getTypesToConvertManually()
        {
            return new List<Type>(new Type[] { typeof(Models.Company.Company), typeof(ActivityContact), typeof(TimeRange) });
        }

        public string ConvertActivityToGetXml(AuthenticationCredential authenticationCredential, int activityRecId)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(StarterGetActivityAction);

            apiHelper.AddCommonCredentialsToXmlDocument(xmlDoc, xmlDoc.FirstChild, authenticationCredential.CompanyName, authenticationCredential.Username, authenticationCredential.Password, authenticationCredential.CompanyId);

            XmlElement activityIdElement = xmlDoc.CreateElement("Id");
            activityIdElement.AppendChild(xmlDoc.CreateTextNode(activityRecId.ToString()));

            xmlDoc.FirstChild.AppendChild(activityIdElement);

            return xmlDoc.OuterXml;
        }

        /// <summary>
        /// Order matters: credentials are appended to the root first and the Activity element last,
        /// so every later xmlDoc.FirstChild.LastChild refers to that Activity element.
        /// </summary>
        public string convertActivityToAddOrUpdateXml(AuthenticationCredential credential, Models.Activity.Activity activity)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(StarterUpdateActivityAction);

            apiHelper.AddCommonCredentialsToXmlDocument(xmlDoc, xmlDoc.FirstChild, credential.CompanyName, credential.Username, credential.Password, credential.CompanyId);

            xmlDoc.FirstChild.AppendChild(xmlDoc.CreateElement(typeof(Models.Activity.Activity).Name));

            List<Type> typesToConvertManually = getTypesToConvertManually();

            foreach (PropertyInfo prop in activity.GetType().GetProperties())
            {
                if (typesToConvertManually.Contains(prop.PropertyType))
                {
                    continue;
                }

                XmlElement element = xmlDoc.CreateElement(prop.Name);
                // Dates become yyyy-MM-ddTHH:mm:ss, bools lower case, numbers invariant; a null
                // int? gives null and a null DateTime? gives an empty string.
                var value = apiHelper.GetStringValue<Models.Activity.Activity>(activity, prop);

                // Skips nulls and empty nullable values, so an unset int? or DateTime? writes no
                // element, while a string property set to "" still writes an empty element.
                if (!apiHelper.DataIsValid(prop.PropertyType, value))
                {
                    continue;
                }

                element.AppendChild(xmlDoc.CreateTextNode(value));

                xmlDoc.FirstChild.LastChild.AppendChild(element);
            }

            // A contact is written only when it has a positive id or both names.
            if (ActivityContactApiHelper.HasContact(activity.Contact))
            {
                XmlElement contactElement = ActivityContactApiHelper.ConvertToXml(activity.Contact, xmlDoc);
                xmlDoc.FirstChild.LastChild.AppendChild(contactElement);
            }

            // TimeRange is written only when at least one end is set, and a missing end is left
            // out rather than written empty.
            if (activity.TimeRange != null && (activity.TimeRange.StartTime.HasValue || activity.TimeRange.EndTime.HasValue))
            {
                XmlElement timeElement = xmlDoc.CreateElement(typeof(TimeRange).Name);

                if (activity.TimeRange.StartTime.HasValue)
                {
                    XmlElement startTimeElement = xmlDoc.CreateElement("StartTime");
                    startTimeElement.AppendChild(xmlDoc.CreateTextNode(activity.TimeRange.StartTime.Value.ToString(@"yyyy-MM-ddTHH:mm:ss")));
                    timeElement.AppendChild(startTimeElement);
                }

                if (activity.TimeRange.EndTime.HasValue)
                {
                    XmlElement endTimeElement = xmlDoc.CreateElement("EndTime");
                    endTimeElement.AppendChild(xmlDoc.CreateTextNode(activity.TimeRange.EndTime.Value.ToString(@"yyyy-MM-ddTHH:mm:ss")));
                    timeElement.AppendChild(endTimeElement);
                }

                xmlDoc.FirstChild.LastChild.AppendChild(timeElement);
            }

            return xmlDoc.OuterXml;
        }

        private TimeRange GetTimeRange(string activityXml)
        {
            activityXml = activityXml ?? string.Empty;

            // If no TimeRange element exists, XmlDeserialize returns a TimeRange with its default
            // property values instead of null.
            var timeRange = apiHelper.XmlDeserialize<TimeRange>(activityXml, TimeRangeContainer);

            return timeRange;
        }
    }
}
