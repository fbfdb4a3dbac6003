/*
 * Holds the web service and authentication credential that derived services reach through
 * protected properties.
 */
using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Services
{
    public class ApiService
    {
        private IApiWebService m_apiWebService;
        private AuthenticationCredential m_authenticationCredential;

        /// <summary>
        /// Gets or sets the API web service.
        /// </summary>
        /// <value>The API web service.</value>
        protected IApiWebService ApiWebService
        {
            get { return m_apiWebService; }
            set { m_apiWebService = value; }
        }
        /// <summary>
        /// Gets or sets the authentication credential.
        /// </summary>
        /// <value>The authentication credential.</value>
        protected AuthenticationCredential AuthenticationCredential
        {
            get { return m_authenticationCredential; }
            set { m_authenticationCredential = value; }
        }

        /// <summary>
        /// credential.Url is read in the constructor initializer, so a null credential throws
        /// before the body runs.
        /// </summary>
        public ApiService(AuthenticationCredential authenticationCredential)
            : this(new SimpleApiWebService(authenticationCredential.Url), authenticationCredential)
        {
        }

        public ApiService(IApiWebService apiWebService, AuthenticationCredential authenticationCredential)
        {
            this.ApiWebService = apiWebService;
            this.AuthenticationCredential = authenticationCredential;
        }
    }
}
