/*
 * Reads and updates a company profile by record id through one request-and-reply exchange with the
 * API web service. Both operations build request XML from the stored credential with
 * CompanyProfileApiHelper, send it through ProcessClientAction, and parse the reply back into a
 * CompanyProfile.
 */
using VelriRen.ApiIntegration.Helpers.Company;
using VelriRen.ApiIntegration.Interfaces;
using VelriRen.ApiIntegration.Models.Company;

namespace VelriRen.ApiIntegration.Services.Company
{
    public class CompanyProfileService
    {
        private IApiWebService apiWebService;

        private Helpers.ApiHelper apiHelper;

        private AuthenticationCredential credential;

        /// <summary>
        /// Builds a SimpleApiWebService from the credential's Url, so the credential must not be
        /// null here.
        /// </summary>
        public CompanyProfileService(AuthenticationCredential credential)	
            : this(new SimpleApiWebService(credential.Url), credential)
        {
        }

        public CompanyProfileService(IApiWebService apiWebService, AuthenticationCredential credential)
        {
            this.apiWebService = apiWebService;
            this.apiHelper = new Helpers.ApiHelper();
            this.credential = credential;
        }
	
        /// <summary>
        /// The returned profile is parsed from the service reply, not taken from the object passed
        /// in, so it reflects what the service sent back.
        /// </summary>
        public CompanyProfile Update(CompanyProfile companyProfile, int companyRecId)
        {
            string requestXml = CompanyProfileApiHelper.ConvertCompanyProfileToUpdateXml(this.credential, companyProfile, companyRecId);
            string returnXml = this.apiWebService.ProcessClientAction(requestXml);
            return CompanyProfileApiHelper.ConvertXmlToCompanyProfile(returnXml);
        }

        /// <summary>
        /// The request carries only the credential and companyRecId; the reply is parsed by the
        /// same helper that Update uses.
        /// </summary>
        public CompanyProfile Get(int companyRecId)
        {
            string requestXml = CompanyProfileApiHelper.FormatCompanyProfileGetXml(this.credential, companyRecId);
            string returnXml = this.apiWebService.ProcessClientAction(requestXml);
            return CompanyProfileApiHelper.ConvertXmlToCompanyProfile(returnXml);
        }
    }
}
