using System.Collections.Generic;
using VelriRen.ApiIntegration.Helpers;
using VelriRen.ApiIntegration.Interfaces;
using VelriRen.ApiIntegration.Models;
using VelriRen.ApiIntegration.Models.Actions;
using VelriRen.ApiIntegration.Models.FindResult;

namespace VelriRen.ApiIntegration.Services
{
    /// <summary>
    /// This class is used to perform CRUD operations on Configurations in VelriRen.
    /// </summary>
    public class ConfigurationService
    {
        /// <summary>
        /// Interface for web service calls to VelriRen.
        /// </summary>
        private IApiWebService apiWebService;

        /// <summary>
        /// Helper class used for general VelriRen API manipulation/constants.
        /// </summary>
        private ApiHelper apiHelper;

        /// <summary>
        /// Helper class specific to Configuration API logic.
        /// </summary>
        private ConfigurationApiHelper configurationApiHelper;

        /// <summary>
        /// Username, password, and url object for authenticating with VelriRen.
        /// </summary>
        private AuthenticationCredential authenticationCredential;

        /// <summary>
        /// Creates an instance of ConfigurationService.
        /// </summary>    
        /// <param name="apiWebService"></param>
        /// <param name="authenticationCredential"></param>
        public ConfigurationService(IApiWebService apiWebService, AuthenticationCredential authenticationCredential)
        {
            this.authenticationCredential = authenticationCredential;
            this.apiWebService = apiWebService;
            this.configurationApiHelper = new ConfigurationApiHelper();
            this.apiHelper = new ApiHelper();
        }

        /// <summary>
        /// Adds a configuration to a company if not already persisted.
        /// </summary>
        /// <param name="configuration"></param>
        /// <returns></returns>
        public Configuration AddOrUpdateConfiguration(Configuration configuration)
        {
            // Whether this adds or updates is decided by the helper from the configuration passed
            // in.
            string sendableXML = this.configurationApiHelper.ConvertConfigurationToAddOrUpdateXml(this.authenticationCredential, configuration);
            string xml = apiWebService.ProcessClientAction(sendableXML);
            Configuration configurationReturned = this.configurationApiHelper.ConvertXmlToConfiguration(xml);
            return configurationReturned;
        }

        /// <summary>
        /// Gets a configuration by passing the VelriRen configuration RecId.
        /// </summary>
        /// <param name="configurationRecId"></param>
        /// <returns></returns>
        public Configuration GetConfiguration(int configurationRecId)
        {
            // A rec id of zero or less returns null without calling the service.
            if (configurationRecId > 0)
            {
                GetConfigurationAction getConfigurationAction = new GetConfigurationAction(configurationRecId);
                string sendableXML = ActionApiHelper.ConvertIActionToXml<GetConfigurationAction>(getConfigurationAction, this.authenticationCredential);
                string xml = apiWebService.ProcessClientAction(sendableXML);
                Configuration configurationReturned = this.configurationApiHelper.ConvertXmlToConfiguration(xml);
                return configurationReturned;
            }
            return null;
        }

        /// <summary>
        /// Finds configurations whose company rec id and configuration type match both ids.
        /// </summary>
        public IList<ConfigurationFindResult> FindConfigurationsByCompanyAndType(int companyRecId, int configurationTypeRecId)
        {
            FindPartnerConfigurationsAction action = new FindPartnerConfigurationsAction();
            // Integer ids are formatted straight into the condition string, unquoted.
            action.Conditions = string.Format("companyRecId = {0} and ConfigurationTypeId = {1}", companyRecId, configurationTypeRecId);
            string xml = ActionApiHelper.ConvertIActionToXml<FindPartnerConfigurationsAction>(action, authenticationCredential);
            string responseXml = apiWebService.ProcessClientAction(xml);
            List<ConfigurationFindResult> configurationsList = this.configurationApiHelper.ConvertFindXmlToConfigurations(responseXml);
            return configurationsList;
        }
    }
}
