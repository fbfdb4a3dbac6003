/*
 * Sends one add-or-update request for a note on a service ticket and returns the note read back
 * from the response, signed with the credential given at construction.
 */
using VelriRen.ApiIntegration;
using VelriRen.ApiIntegration.Helpers;
using VelriRen.ApiIntegration.Interfaces;
using VelriRen.ApiIntegration.Models;

namespace VelriRen.ApiIntegration.Services
{
    public class ServiceTicketNoteService
    {
        private IApiWebService apiWebService;
        private ApiHelper apiHelper;
        private AuthenticationCredential credential;

        public ServiceTicketNoteService(IApiWebService apiWebService, AuthenticationCredential credential)
        {
            this.apiWebService = apiWebService;
            this.apiHelper = new ApiHelper();
            this.credential = credential;
        }

        /// <summary>
        /// The credential, the note and the ticket record id go into one XML request. The raw
        /// response from ProcessClientAction is handed straight to the helper that parses it.
        /// </summary>
        public ServiceTicketNote AddOrUpdateNote(ServiceTicketNote note, int servicetTicketRecId)
        {
            var xml = ServiceTicketNoteApiHelper.ConvertServiceTicketNoteToAddOrUpdateXml(credential, note, servicetTicketRecId);
            var response = apiWebService.ProcessClientAction(xml);

            return ServiceTicketNoteApiHelper.ConvertXmlToServiceTicketNote(response);
        }
    }
}
