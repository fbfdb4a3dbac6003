/*
 * Builds request XML for marketing tracking events: campaign impressions, email opens, link clicks
 * and form submissions. Each method loads a fixed root template, runs the common credential step
 * on the root, then appends its own fields as direct children of the root after that step. The
 * form submission method also adds any optional field whose value is non-empty. Each instance
 * holds its own ApiHelper, created in the constructor.
 */
using VelriRen.ApiIntegration.Models;
using VelriRen.ApiIntegration.Models.FindResult;
using System.Xml;

namespace VelriRen.ApiIntegration.Helpers
{
    internal class MarketingApiHelper
    {
        private ApiHelper apiHelper;
        #region Magic Strings
        /// <summary>
        /// Root templates, one per action; none has an XML declaration, so FirstChild of the loaded
        /// document is the root element that every field is appended to.
        /// </summary>
        public static readonly string StarterRecordCampaignImpressionAction = @"<RecordCampaignImpressionAction xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema""></RecordCampaignImpressionAction>";
        public static readonly string StarterRecordEmailOpenedAction = @"<RecordEmailOpenedAction xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema""></RecordEmailOpenedAction>";
        public static readonly string StarterRecordLinkClickedAction = @"<RecordLinkClickedAction xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema""></RecordLinkClickedAction>";
        public static readonly string StarterRecordFormSubmissionAction = @"<RecordFormSubmissionAction  xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema""></RecordFormSubmissionAction >";
        #endregion
        public MarketingApiHelper()
        {
            apiHelper = new ApiHelper();
        }

        public string FormatRecordCampaignImpressionAction(AuthenticationCredential credential, int campaignRecId)
        {
            XmlDocument xmlDoc = new XmlDocument();

            xmlDoc.LoadXml(StarterRecordCampaignImpressionAction);
            // This overload receives the root element and the credential parts separately rather
            // than the whole credential object.
            apiHelper.AddCommonCredentialsToXmlDocument(xmlDoc,
                                                        xmlDoc.FirstChild, //Request
                                                        credential.CompanyName,
                                                        credential.Username,
                                                        credential.Password,
                                                        credential.CompanyId);

            XmlElement campaignRecIdNode = xmlDoc.CreateElement("CampaignRecId");
            // The id is written as its decimal string, e.g. 42 becomes the text 42.
            campaignRecIdNode.AppendChild(xmlDoc.CreateTextNode(campaignRecId.ToString()));
            xmlDoc.FirstChild.AppendChild(campaignRecIdNode);

            return xmlDoc.OuterXml;
        }

        /// <summary>
        /// Same shape as the impression request, with ContactRecId appended after CampaignRecId.
        /// </summary>
        public string FormatRecordEmailOpened(AuthenticationCredential credential, int campaignRecId, int contactRecId)
        {
            XmlDocument xmlDoc = new XmlDocument();

            xmlDoc.LoadXml(StarterRecordEmailOpenedAction);
            apiHelper.AddCommonCredentialsToXmlDocument(xmlDoc,
                                                        xmlDoc.FirstChild, //Request
                                                        credential.CompanyName,
                                                        credential.Username,
                                                        credential.Password,
                                                        credential.CompanyId);

            XmlElement campaignRecIdNode = xmlDoc.CreateElement("CampaignRecId");
            campaignRecIdNode.AppendChild(xmlDoc.CreateTextNode(campaignRecId.ToString()));
            xmlDoc.FirstChild.AppendChild(campaignRecIdNode);

            // The order of these appends is the element order in the request.
            XmlElement contactRecIdNode = xmlDoc.CreateElement("ContactRecId");
            contactRecIdNode.AppendChild(xmlDoc.CreateTextNode(contactRecId.ToString()));
            xmlDoc.FirstChild.AppendChild(contactRecIdNode);

            return xmlDoc.OuterXml;
        }

        /// <summary>
        /// Adds a Url element after the two ids; the url is written as passed, and markup
        /// characters such as &amp; are escaped when OuterXml serializes the document.
        /// </summary>
        public string FormatRecordLinkClicked(AuthenticationCredential credential, int campaignRecId, int contactRecId, string url)
        {
            XmlDocument xmlDoc = new XmlDocument();

            xmlDoc.LoadXml(StarterRecordLinkClickedAction);
            apiHelper.AddCommonCredentialsToXmlDocument(xmlDoc,
                                                        xmlDoc.FirstChild, //Request
                                                        credential.CompanyName,
                                                        credential.Username,
                                                        credential.Password,
                                                        credential.CompanyId);

            XmlElement campaignRecIdNode = xmlDoc.CreateElement("CampaignRecId");
            campaignRecIdNode.AppendChild(xmlDoc.CreateTextNode(campaignRecId.ToString()));
            xmlDoc.FirstChild.AppendChild(campaignRecIdNode);

            XmlElement contactRecIdNode = xmlDoc.CreateElement("ContactRecId");
            contactRecIdNode.AppendChild(xmlDoc.CreateTextNode(contactRecId.ToString()));
            xmlDoc.FirstChild.AppendChild(contactRecIdNode);

            XmlElement urlNode = xmlDoc.CreateElement("Url");
            urlNode.AppendChild(xmlDoc.CreateTextNode(url));
            xmlDoc.FirstChild.AppendChild(urlNode);

            return xmlDoc.OuterXml;
        }

        internal string FormatRecordFormSubmission(AuthenticationCredential credential, RecordFormSubmission recordFormSubmission)
        {
            XmlDocument xmlDoc = new XmlDocument();

            xmlDoc.LoadXml(StarterRecordFormSubmissionAction);


            apiHelper.AddCommonCredentialsToXmlDocument(xmlDoc,
                                                        xmlDoc.FirstChild, //Request
                                                        credential.CompanyName,
                                                        credential.Username,
                                                        credential.Password,
                                                        credential.CompanyId);

            XmlElement campaignRecIdNode = xmlDoc.CreateElement("CampaignRecId");
            // CampaignRecId and Url are written unconditionally, before any optional field.
            campaignRecIdNode.AppendChild(xmlDoc.CreateTextNode(recordFormSubmission.CampaignRecId.ToString()));
            xmlDoc.FirstChild.AppendChild(campaignRecIdNode);

            XmlElement urlNode = xmlDoc.CreateElement("Url");
            urlNode.AppendChild(xmlDoc.CreateTextNode(recordFormSubmission.Url));
            xmlDoc.FirstChild.AppendChild(urlNode);

            //If value is not null, append to xml
            foreach (var property in typeof(RecordFormSubmissionOptionalFields).GetProperties())
            {
                // Each optional field is read from the submission by reflection, using the
                // properties declared on RecordFormSubmissionOptionalFields.
                var valueIsNotNull = apiHelper.GetStringValue<RecordFormSubmissionOptionalFields>(recordFormSubmission, property);
                // Null or empty values are skipped, so only filled optional fields appear, each
                // after Url in the order GetProperties returns them.
                if (valueIsNotNull == null || string.IsNullOrEmpty(valueIsNotNull.ToString()))
                    continue;

                // Element names match the property names exactly, so renaming a property changes
                // the request XML.
                XmlElement node = xmlDoc.CreateElement(property.Name);
                node.AppendChild(xmlDoc.CreateTextNode(valueIsNotNull.ToString()));
                xmlDoc.FirstChild.AppendChild(node);
            }

            return xmlDoc.OuterXml;
        }
    }
}
