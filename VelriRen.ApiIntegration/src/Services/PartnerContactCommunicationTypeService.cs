/*
 * Fetches partner contact communication types from a remote API, either all of them or only the
 * email ones. GetAllCommuncationTypes loads a fixed request skeleton, has ApiHelper add the stored
 * credential, sends the result through IApiWebService, and converts the reply with
 * PartnerContactCommunicationTypeApiHelper. GetEmailCommuncationTypes filters that result.
 */
using VelriRen.ApiIntegration.Helpers;
using VelriRen.ApiIntegration.Interfaces;
using VelriRen.ApiIntegration.Models;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml;
using System.Diagnostics.Contracts;

namespace VelriRen.ApiIntegration.Services
{
    public class PartnerContactCommunicationTypeService
    {
        /// <summary>
        /// Holds no XML declaration, which keeps the root element as the document's FirstChild once
        /// loaded.
        /// </summary>
        public static readonly string StarterGetAllCommunicationTypesAction = "<GetAllCommunicationTypesAndDescriptionsAction xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"></GetAllCommunicationTypesAndDescriptionsAction>";

        IApiWebService apiWebService;
        ApiHelper apiHelper;
        AuthenticationCredential credential;

        public PartnerContactCommunicationTypeService(IApiWebService apiWebService, AuthenticationCredential credential)
        {
            this.apiWebService = apiWebService;
            apiHelper = new ApiHelper();
            this.credential = credential;
        }

        /// <summary>
        /// Get a partner's email communication types. These may be used to populate a dropdown, etc.
        /// </summary>
        public IList<PartnerContactCommunicationType> GetEmailCommuncationTypes()
        {
            // Each call makes a fresh request; the match ignores case, so a Type of emailaddress
            // is kept, and a null Type never matches.
            return GetAllCommuncationTypes()
                .Where( x => string.Compare("EmailAddress", x.Type, true) == 0)
                .ToList();
        }

        /// <summary>
        /// Get all of a partner's communication types. These may be used to populate a dropdown, etc.
        /// </summary>
        public IList<PartnerContactCommunicationType> GetAllCommuncationTypes()
        {
            var xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(StarterGetAllCommunicationTypesAction);
            var rootNode = xmlDoc.FirstChild;
            apiHelper.AddCommonCredentialsToXmlDocument(
                xmlDoc, rootNode, credential.CompanyName, credential.Username, credential.Password, credential.CompanyId);
            // OuterXml serializes the whole document, including the added credential nodes, as the
            // action text that is sent.
            string response = apiWebService.ProcessClientAction(xmlDoc.OuterXml);

            return PartnerContactCommunicationTypeApiHelper.ConvertXmlToPartnerContactCommunicationTypes(response);
        }
    }
}
