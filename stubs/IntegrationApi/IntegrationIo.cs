// Stand-in for the business system's integration API: the one SOAP operation that the
// library's integration_io proxy calls. See ApiServer for what it answers.
using System.Web;
using System.Web.Services;

namespace IntegrationApi.StandIn
{
    [WebService(Namespace = "http://api.example/integration_io/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    public class IntegrationIo : WebService
    {
        [WebMethod]
        public string ProcessClientAction(string actionString)
        {
            return ApiServer.Process(actionString, HttpRuntime.AppDomainAppPath);
        }
    }
}
