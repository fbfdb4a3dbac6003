/*
 * Sends one forecast detail to the API as an add-or-update action and returns the detail described
 * by the reply. OpportunityForecastRevenueHelper performs both conversions, first turning the
 * object and credential into request XML and then turning the response XML back into a
 * ForecastDetail.
 */
using VelriRen.ApiIntegration.Helpers.Opportunity;
using VelriRen.ApiIntegration.Interfaces;
using VelriRen.ApiIntegration.Models.Opportunity;

namespace VelriRen.ApiIntegration.Services.Opportunity
{
    public class OpportunityForecastDetailService
    {
        IApiWebService apiWebService;
        AuthenticationCredential credential;
        OpportunityForecastRevenueHelper helper;

        public OpportunityForecastDetailService(IApiWebService apiWebService, AuthenticationCredential credential)
        {
            this.apiWebService = apiWebService;
            this.credential = credential;
            helper = new OpportunityForecastRevenueHelper();
        }

        public ForecastDetail AddOrUpdateForecastDetail(ForecastDetail forecastDetail)
        {
            string xml = helper.ConvertForecastDetailToAddOrUpdateXml(forecastDetail, credential);
            string response = apiWebService.ProcessClientAction(xml);
            // The returned object is parsed from the reply rather than being the argument.
            return helper.ConvertXmlToForecastDetail(response);
        }
    }
}
