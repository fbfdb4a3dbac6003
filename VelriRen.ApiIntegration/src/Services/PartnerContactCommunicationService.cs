using VelriRen.ApiIntegration.Helpers;
using VelriRen.ApiIntegration.Interfaces;
using VelriRen.ApiIntegration.Models;
using System.Diagnostics.Contracts;

namespace VelriRen.ApiIntegration.Services
{
    /// <summary>
    /// Adds, updates and sets the default partner contact communication through the static API
    /// helper.
    /// </summary>
    public class PartnerContactCommunicationService
    {
        IApiWebService apiWebService;
        ApiHelper apiHelper;
        AuthenticationCredential credential;

        public PartnerContactCommunicationService(IApiWebService apiWebService, AuthenticationCredential credential)
        {
            this.apiWebService = apiWebService;
            apiHelper = new ApiHelper();
            this.credential = credential;
        }

        /// <summary>
        /// Add or update a communication to a partner/contact on the provided contact record id.
        /// </summary>
        /// <param name="partnerContactCommunication">The partner communication record.</param>
        /// <param name="contactRecId">The partner contact's record id.</param>
        /// <returns>The updated partner communication from the API.</returns>
        public PartnerContactCommunication AddOrUpdatePartnerContactCommunication(PartnerContactCommunication partnerContactCommunication, int contactRecId)
        {
            // Whether this adds or updates is decided by the helper from the communication record.
            // The result is parsed from the response, so the caller should use the returned
            // object.
            string xmlClientAction = PartnerContactCommunicationApiHelper.ConvertPartnerContactCommunicationToAddOrUpdateXml(credential, partnerContactCommunication, contactRecId);
            string response = apiWebService.ProcessClientAction(xmlClientAction);
            return PartnerContactCommunicationApiHelper.ConvertXmlToPartnerContactCommunication(response);
        }

        /// <summary>
        /// Set the provided partner communication to the default communication. The communication must already exist.
        /// </summary>
        /// <param name="partnerContactCommunication">The partner communication record.</param>
        /// <param name="contactRecId">The partner contact's record id.</param>
        /// <returns>The updated partner communication from the API.</returns>
        public PartnerContactCommunication SetPartnerCommunicationDefault(PartnerContactCommunication partnerContactCommunication, int contactRecId)
        {
            // The communication must already exist, as the summary states. This code does not
            // check that, so any failure comes from the API response.
            string xmlClientAction = PartnerContactCommunicationApiHelper.ConvertPartnerContactCommunicationToSetDefaultXml(credential, partnerContactCommunication, contactRecId);
            string response = apiWebService.ProcessClientAction(xmlClientAction);
            return PartnerContactCommunicationApiHelper.ConvertXmlToPartnerContactCommunication(response);
        }
    }
}
