using System.Collections.Generic;
using VelriRen.ApiIntegration.Helpers;
using VelriRen.ApiIntegration.Interfaces;
using VelriRen.ApiIntegration.Models.Actions;

namespace VelriRen.ApiIntegration.Services
{
    /// <summary>
    /// This class is used to run actions against VelriRen.
    /// </summary>
    public class ActionService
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
        /// Username, password, and url object for authenticating with VelriRen.
        /// </summary>
        private AuthenticationCredential authenticationCredential;

        /// <summary>
        /// Creates an instance of ActionService.
        /// </summary>    
        /// <param name="authenticationCredential"></param>
        public ActionService(AuthenticationCredential authenticationCredential)
            : this(new SimpleApiWebService(authenticationCredential.Url), authenticationCredential)
        { }

        /// <summary>
        /// Creates an instance of ActionService.
        /// </summary>    
        /// <param name="apiWebService"></param>
        /// <param name="authenticationCredential"></param>
        public ActionService(IApiWebService apiWebService, AuthenticationCredential authenticationCredential)
        {
            this.authenticationCredential = authenticationCredential;
            this.apiWebService = apiWebService;
            this.apiHelper = new ApiHelper();
        }

        /// <summary>
        /// The response is read but not parsed, so nothing is returned to the caller.
        /// </summary>
        public void RunAction<A>(IAction iAction)
        {
            string sendableXML = this.ConvertIActionToXml<A>(iAction);
            string xml = ProcessClientAction(sendableXML);
        }

        /// <summary>
        /// Returns default(R), which is null for reference types, when there are no results; any
        /// results after the first are discarded.
        /// </summary>
        public R RunSingleResultAction<A, R>(IAction iAction) where R : IResult
        {
            IList<R> resultTypes = this.RunAction<A, R>(iAction);
            if (resultTypes.Count > 0)
                return resultTypes[0];
            return default(R);
        }

        /// <summary>
        /// A is the action type used for serialization, and R is the result type parsed from the
        /// response.
        /// </summary>
        public IList<R> RunAction<A,R>(IAction iAction) where R : IResult
        {
            string sendableXML = this.ConvertIActionToXml<A>(iAction);
            string xml = ProcessClientAction(sendableXML);
            IList<R> resultTypes = ActionApiHelper.ConvertXmlToIResult<R>(xml);
            return resultTypes;
        }

        private string ConvertIActionToXml<A>(IAction iAction)
        {
            return ActionApiHelper.ConvertIActionToXml<A>(iAction, authenticationCredential);
        }

        private string ProcessClientAction(string actionXml)
        {
            return apiWebService.ProcessClientAction(actionXml);
        }
    }
}
