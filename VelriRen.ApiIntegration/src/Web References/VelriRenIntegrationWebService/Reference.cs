using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace VelriRen.ApiIntegration.VelriRenIntegrationWebService
{
    /// <summary>
    /// SOAP proxy of the integration_io web service: one operation that takes an action document
    /// and returns the response document.
    /// </summary>
    [WebServiceBinding(Name = "integration_ioSoap", Namespace = integration_io.SoapNamespace)]
    public class integration_io : SoapHttpClientProtocol
    {
        public const string SoapNamespace = "http://api.example/integration_io/";

        public integration_io()
        {
            Url = Properties.Settings.Default.VelriRen_Integration_VelriRenIntegrationWebService_integration_io;
        }

        [SoapDocumentMethod(SoapNamespace + "ProcessClientAction", RequestNamespace = SoapNamespace, ResponseNamespace = SoapNamespace,
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string ProcessClientAction(string actionString)
        {
            return (string)Invoke("ProcessClientAction", new object[] { actionString })[0];
        }
    }
}
