using VelriRen.ApiIntegration.Helpers;
using VelriRen.ApiIntegration.Interfaces;
using VelriRen.ApiIntegration.Models;

namespace VelriRen.ApiIntegration.Services
{
    /// <summary>
    /// Adds or updates partner contact notes through the static API helper.
    /// </summary>
    public class PartnerContactNoteService
    {
        IApiWebService apiWebService;
        ApiHelper apiHelper;
        AuthenticationCredential credential;

        public PartnerContactNoteService(IApiWebService apiWebService, AuthenticationCredential credential)
        {
            this.apiWebService = apiWebService;
            apiHelper = new ApiHelper();
            this.credential = credential;
        }

        /// <summary>
        /// Add or update a note to a partner/contact on the provided contact record id.
        /// </summary>
        /// <param name="partnerContactNote">The partner note record.</param>
        /// <param name="contactRecId">The partner contact's record id.</param>
        /// <returns>The updated partner note from the API.</returns>
        public PartnerContactNote AddOrupdatePartnerContactNote(PartnerContactNote partnerContactNote, int contactRecId)
        {
            // The note is tied to contactRecId. The returned note is parsed from the API response,
            // not taken from the argument.
            string xmlClientAction = PartnerContactNoteApiHelper.ConvertPartnerContactNoteToAddOrUpdateXml(
                credential, partnerContactNote, contactRecId);
            string response = apiWebService.ProcessClientAction(xmlClientAction);
            return PartnerContactNoteApiHelper.ConvertXmlToPartnerContactNote(response);
        }
    }
}
