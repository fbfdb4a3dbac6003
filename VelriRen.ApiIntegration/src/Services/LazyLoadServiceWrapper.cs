/*
 * Gives callers one object from which the report, company, opportunity, contact and activity
 * services can be reached. Each property builds its service on first read and returns that same
 * instance afterwards. Every service is built from the web service and credential held here, so
 * all of them send their requests through one IApiWebService.
 */
using VelriRen.ApiIntegration.Interfaces;
using VelriRen.ApiIntegration.Services.Company;
using VelriRen.ApiIntegration.Services.Opportunity;
using VelriRen.ApiIntegration.Services.Activity;

namespace VelriRen.ApiIntegration.Services
{
    public class LazyLoadServiceWrapper
    {
        private ReportService reportService;
        private CompanyService companyService;
        private OpportunityService opportunityService;
        private PartnerContactService contactService;
        private ActivityService activityService;

        /// <summary>
        /// These are read only when a service is first built; changing them through the protected
        /// setters afterwards does not affect services already created.
        /// </summary>
        private AuthenticationCredential authenticationCredential;
        private IApiWebService iApiWebService;

        protected AuthenticationCredential AuthenticationCredential
        {
            get { return authenticationCredential; }
            set { authenticationCredential = value; }
        }

        protected IApiWebService IApiWebService
        {
            get { return iApiWebService; }
            set { iApiWebService = value; }
        }

        public ReportService ReportService
        {
            get
            {
                // A null field means the service has not been built yet; it is created once and
                // cached for the life of the wrapper, and the other service properties follow the
                // same pattern.
                if (reportService == null)
                {
                    reportService = new ReportService(IApiWebService, this.AuthenticationCredential);
                }
                return reportService;
            }
        }

        public CompanyService CompanyService
        {
            get
            {
                if (companyService == null)
                {
                    companyService = new CompanyService(IApiWebService, this.AuthenticationCredential);
                }
                return companyService;
            }
        }

        public OpportunityService OpportunityService
        {
            get
            {
                if (opportunityService == null)
                {
                    opportunityService = new OpportunityService(IApiWebService, this.AuthenticationCredential);
                }
                return opportunityService;
            }
        }

        public PartnerContactService ContactService
        {
            get
            {
                if (contactService == null)
                {
                    contactService = new PartnerContactService(IApiWebService, this.AuthenticationCredential);
                }
                return contactService;
            }
        }

        public ActivityService ActivityService
        {
            get
            {
                if (activityService == null)
                {
                    activityService = new ActivityService(IApiWebService, this.AuthenticationCredential);
                }
                return activityService;
            }
        }

        /// <summary>
        /// Builds a SimpleApiWebService from the credential's Url before chaining, so the
        /// credential must not be null here.
        /// </summary>
        public LazyLoadServiceWrapper(AuthenticationCredential authenticationCredential) : this(new SimpleApiWebService(authenticationCredential.Url), authenticationCredential)
        { }

        /// <summary>
        /// Stores both values without building any service; nothing is sent until a service
        /// property is read and one of its methods is called.
        /// </summary>
        public LazyLoadServiceWrapper(IApiWebService iApiWebService, AuthenticationCredential authenticationCredential)
        {
            this.AuthenticationCredential = authenticationCredential;
            this.IApiWebService = iApiWebService;
        }
    }
}
