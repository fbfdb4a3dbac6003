using VelriRen.ApiIntegration.Helpers;
using VelriRen.ApiIntegration.Interfaces;
using VelriRen.ApiIntegration.Models;
using System.Collections.Generic;
using System.Xml;

namespace VelriRen.ApiIntegration.Services
{
    /// <summary>
    /// Wraps the partner contact calls of the web service API. Every call builds a request XML that
    /// carries the stored credentials, sends it through IApiWebService.ProcessClientAction, and
    /// converts the returned XML into model objects. The credentials are fixed at construction, so
    /// a different login needs a new instance.
    /// </summary>
    public class PartnerContactService
    {
        private IApiWebService apiWebService;
        private ApiHelper apiHelper;
        private PartnerContactServiceApiHelper partnerContactApiHelper;
        private string userName;
        private string password;
        private string companyName;
        private string companyId;

        /// <summary>
        /// Constructor for the partnerContact service object that users can make calls on through the API.
        /// </summary>
        /// <param Name="authenticationCredential">A class containing the credentials necessary to login to the VelriRen API (url, username, password, companyName)</param>
        public PartnerContactService(AuthenticationCredential authenticationCredential) : this(new SimpleApiWebService(authenticationCredential.Url), authenticationCredential) { }

        /// <summary>
        /// Constructor to be called from unit tests.  Allows for mocking the API Web Service.
        /// </summary>
        /// <param Name="apiWebService">Interface with a function to process API XML.</param>
        /// <param Name="authenticationCredential">A class containing the credentials necessary to login to the VelriRen API (url, username, password, companyName)</param>
        public PartnerContactService(IApiWebService apiWebService, AuthenticationCredential authenticationCredential)
        {
            this.userName = authenticationCredential.Username;
            this.password = authenticationCredential.Password;
            this.companyName = authenticationCredential.CompanyName;
            this.companyId = authenticationCredential.CompanyId;
            this.apiWebService = apiWebService;
            this.partnerContactApiHelper = new PartnerContactServiceApiHelper();
            this.apiHelper = new ApiHelper();
        }

        /// <summary>
        /// This overload does not use apiWebServiceUrl. The URL placed in credentials for the
        /// search calls always comes from apiWebService.Url, so the service passed in must already
        /// point at the right endpoint.
        /// </summary>
        public PartnerContactService(IApiWebService apiWebService, string apiWebServiceUrl, string userName, string password, string companyName, string companyId)
        {
            this.userName = userName;
            this.password = password;
            this.companyName = companyName;
            this.companyId = companyId;
            this.apiWebService = apiWebService;
            this.partnerContactApiHelper = new PartnerContactServiceApiHelper();
            this.apiHelper = new ApiHelper();
        }

        /// <summary>
        /// Creates a partnerContact with the given company id and first name
        /// </summary>
        /// <param Name="companyId">Company id of the partnerContact</param>
        /// <param Name="firstName">First name of the partnerContact</param>
        /// <returns></returns>
        public PartnerContact CreateContact(string companyId, string firstName)
        {
            // Only the company id and first name are set here, so every other field goes out as
            // the PartnerContact constructor leaves it.
            var partnerContactToCreate = new PartnerContact(companyId, firstName);
            return AddOrUpdateContact(partnerContactToCreate);
        }

        /// <summary>
        /// Creates a new, or updates an existing, partnerContact in VelriRen
        /// </summary>
        /// <param Name="contact"></param>
        /// <returns></returns>
        public PartnerContact AddOrUpdateContact(PartnerContact contact)
        {
            // The add-or-update request carries companyName, userName and password but not
            // companyId, unlike the get and search requests.
            string addOrUpdatepartnerContactXml = partnerContactApiHelper.ConvertPartnerContactToAddOrUpdateXml(contact, companyName, userName, password);

            string partnerContactXml = apiWebService.ProcessClientAction(addOrUpdatepartnerContactXml);

            var newPartnerContact = partnerContactApiHelper.ConvertXmlToPartnerContact(partnerContactXml);

            return newPartnerContact;
        }

        /// <summary>
        /// Updates the partnerContact across the API, using the original to fill in unprovided fields.
        /// </summary>
        /// <param Name="partnerContact"></param>
        /// <returns></returns>
        [System.Obsolete("Use the add or update call.")]
        public PartnerContact UpdatePartnerContact(PartnerContact partnerContact)
        {
            // This first fetches the current record by Id, so an update costs two round trips. A
            // contact whose Id does not exist on the server fails here before anything is written.
            PartnerContact unModifiedpartnerContact = GetPartnerContactByRecId(partnerContact.Id);

            // The values are merged into unModifiedpartnerContact, and that object, not the
            // argument, is what gets serialized next. The argument only supplies the fields that
            // take part in the copy.
            partnerContactApiHelper.CopyValuesFromOldPartnerContactToNewPartnerContact(unModifiedpartnerContact, partnerContact);

            // unModifiedpartnerContact has to be serialized here rather than partnerContact.
            // Sending the argument would drop the fields that were filled in from the stored
            // record.
            string addOrUpdatepartnerContactXml = partnerContactApiHelper.ConvertPartnerContactToAddOrUpdateXml(unModifiedpartnerContact, companyName, userName, password);

            string partnerContactXml = apiWebService.ProcessClientAction(addOrUpdatepartnerContactXml);

            var newPartnerContact = partnerContactApiHelper.ConvertXmlToPartnerContact(partnerContactXml);

            return newPartnerContact;
        }

        /// <summary>
        /// Retrieves a partnerContact instance by the partnerContact's Recid
        /// </summary>
        /// <param Name="partnerContactRecid">the Recid with which to lookup the partnerContact</param>
        /// <returns></returns>
        public PartnerContact GetPartnerContactByRecId(int partnerContactRecid)
        {
            var doc = new XmlDocument();
            // The starter action template is the root element. FirstChild is used as that root, so
            // the template must not begin with an XML declaration or comment, or the credentials
            // and ContactId would be appended to the wrong node.
            doc.LoadXml(PartnerContactServiceApiHelper.StarterGetPartnerContactAction);
            XmlNode partnerContactAction = doc.FirstChild;

            // The credentials have to be added before ContactId so the child elements come out in
            // that order in the request.
            apiHelper.AddCommonCredentialsToXmlDocument(doc, partnerContactAction, companyName, userName, password, companyId);

            // The id is sent as its decimal string with no range check. Zero or negative ids go to
            // the server unchanged.
            apiHelper.AddElementToXmlDocument(doc, partnerContactAction, "ContactId", partnerContactRecid.ToString());

            var returnXml = apiWebService.ProcessClientAction(doc.OuterXml);

            var partnerContactdetails = partnerContactApiHelper.ConvertXmlToPartnerContact(returnXml);

            return partnerContactdetails;
        }

        /// <summary>
        /// Finds partnerContacts whose email address matched the provided
        /// email address.  The search looks for PartialStringMatches.
        /// </summary>
        /// <param Name="emailAddress"></param>
        /// <param Name="maxpartnerContactsToReturn"></param>
        /// <returns></returns>
        public List<PartnerContact> FindPartnerContactsByEmailAddress(string emailAddress, int maxpartnerContactsToReturn)
        {
            // This builds the same credential object as getAuthenticationCredential. Any change to
            // what the credentials carry has to be made in every find method that builds its own
            // copy.
            AuthenticationCredential authenticationCredential = new AuthenticationCredential()
            {
                CompanyId = this.companyId,
                CompanyName = this.companyName,
                Password = this.password,
                Url = this.apiWebService.Url,
                Username = this.userName
            };

            // This is the partial-match variant. FindPartnerContactsByExactEmailAddress differs
            // only in the formatter it calls.
            string returnXml = partnerContactApiHelper.FormatFindpartnerContactsByEmailAddressXml(emailAddress, maxpartnerContactsToReturn, authenticationCredential);

            string partnerContactsActions = this.apiWebService.ProcessClientAction(returnXml);

            var partnerContactXml = partnerContactApiHelper.ConvertXmlToPartnerContacts(partnerContactsActions);

            return partnerContactXml;
        }

        /// <summary>
        /// Finds partnerContacts whose email address matched the provided
        /// email address.  The search looks for ExactMatches.
        /// </summary>
        /// <param Name="emailAddress"></param>
        /// <param Name="maxpartnerContactsToReturn"></param>
        /// <returns></returns>
        public List<PartnerContact> FindPartnerContactsByExactEmailAddress(string emailAddress, int maxpartnerContactsToReturn)
        {
            AuthenticationCredential authenticationCredential = new AuthenticationCredential()
            {
                CompanyId = this.companyId,
                CompanyName = this.companyName,
                Password = this.password,
                Url = this.apiWebService.Url,
                Username = this.userName
            };

            string returnXml = partnerContactApiHelper.FormatFindpartnerContactsByExactEmailAddressXml(emailAddress, maxpartnerContactsToReturn, authenticationCredential);

            string partnerContactsActions = this.apiWebService.ProcessClientAction(returnXml);

            var partnerContactXml = partnerContactApiHelper.ConvertXmlToPartnerContacts(partnerContactsActions);

            return partnerContactXml;
        }

        /// <summary>
        /// Finds partnerContacts who are associated to partner
        /// companies with names matching the provided name.
        /// </summary>
        /// <param Name="companyName"></param>
        /// <returns></returns>
        public List<PartnerContact> FindPartnerContactsByPartnerCompanyName(string companyName)
        {
            // this.companyName here is the login company, not the search term passed to the
            // method.
            AuthenticationCredential authenticationCredential = new AuthenticationCredential()
            {
                CompanyId = this.companyId,
                CompanyName = this.companyName,
                Password = this.password,
                Url = this.apiWebService.Url,
                Username = this.userName
            };

            string returnXml = partnerContactApiHelper.FormatFindpartnerContactsByPartnerCompanyNameXml(companyName, authenticationCredential);

            string partnerContactsActions = this.apiWebService.ProcessClientAction(returnXml);

            var partnerContactXml = partnerContactApiHelper.ConvertXmlToPartnerContacts(partnerContactsActions);

            return partnerContactXml;
        }

        /// <summary>
        /// Finds partnerContacts who are associated to the company with
        /// the provided ID.
        /// </summary>
        /// <param Name="companyRecId"></param>
        /// <returns></returns>
        public List<PartnerContact> FindPartnerContactsByPartnerCompanyId(int companyRecId)
        {
            AuthenticationCredential authenticationCredential = new AuthenticationCredential()
            {
                CompanyId = this.companyId,
                CompanyName = this.companyName,
                Password = this.password,
                Url = this.apiWebService.Url,
                Username = this.userName
            };

            string returnXml = partnerContactApiHelper.FormatFindpartnerContactsByPartnerCompanyRecIdXml(companyRecId, authenticationCredential);

            string partnerContactsActions = this.apiWebService.ProcessClientAction(returnXml);

            var partnerContactXml = partnerContactApiHelper.ConvertXmlToPartnerContacts(partnerContactsActions);

            return partnerContactXml;
        }

        /// <summary>
        /// Allows you to pass in a where clause to search for contacts.
        /// No limit is set on number of contacts by default.
        /// </summary>
        /// <param Name="whereClause"></param>
        /// <returns></returns>
        public List<PartnerContactSearchResult> Find(string whereClause)
        {
            // Passing null for maxResults means no cap is sent. An empty orderBy means no ordering
            // is requested.
            return this.Find(whereClause, string.Empty, null);
        }

        /// <summary>
        /// Allows you to pass in a where clause to search for contacts, as well as an order by clause.
        /// No limit is set on number of contacts by default.
        /// </summary>
        /// <param Name="whereClause"></param>
        /// <param Name="orderBy"></param>
        /// <returns></returns>
        public List<PartnerContactSearchResult> Find(string whereClause, string orderBy)
        {
            return this.Find(whereClause, orderBy, null);
        }

        /// <summary>
        /// Allows you to pass in a where clause to search for contacts, along with a cap for the
        /// number of results to return.
        /// </summary>
        /// <param Name="whereClause"></param>
        /// <param Name="maxResults"></param>
        /// <returns></returns>
        public List<PartnerContactSearchResult> Find(string whereClause, int? maxResults)
        {
            // This overload always passes string.Empty as the order, so its results come back in
            // whatever order the server returns them.
            AuthenticationCredential authenticationCredential = getAuthenticationCredential();

            string xmlString = partnerContactApiHelper.FormatFindPartnerContactsXml(whereClause, string.Empty, maxResults, authenticationCredential);

            string returnXml = apiWebService.ProcessClientAction(xmlString);

            List<PartnerContactSearchResult> foundPartnerContacts = partnerContactApiHelper.ConvertXmlToPartnerContactSearchResult(returnXml);

            return foundPartnerContacts;
        }

        /// <summary>
        /// Allows you to pass in a where clause to search for contacts, along with a cap for the
        /// number of results to return, and a result ordering.
        /// </summary>
        /// <param Name="whereClause"></param>
        /// <param Name="orderBy"></param>
        /// <param Name="maxResults"></param>
        /// <returns></returns>
        public List<PartnerContactSearchResult> Find(string whereClause, string orderBy, int? maxResults)
        {
            AuthenticationCredential authenticationCredential = getAuthenticationCredential();

            // whereClause and orderBy are passed to the formatter as they are. Any quoting or
            // escaping is the caller's job.
            string xmlString = partnerContactApiHelper.FormatFindPartnerContactsXml(whereClause, orderBy, maxResults, authenticationCredential);

            string returnXml = apiWebService.ProcessClientAction(xmlString);

            List<PartnerContactSearchResult> foundPartnerContacts = partnerContactApiHelper.ConvertXmlToPartnerContactSearchResult(returnXml);

            return foundPartnerContacts;
        }

        /// <summary>
        /// Finds partnerContacts searching by given params, joined by "And".
        /// If searching for a company name, use the FindPartnerContactsByPartnerCompanyName method to match a company name containing the search criteria.
        /// </summary>
        public List<PartnerContactSearchResult> FindPartnerContacts(string emailAddress, string firstName, string lastname, int? maxpartnerContactsToReturn)
        {
            // Defaults to And, so every non-empty criterion must match.
            return FindPartnerContacts(emailAddress, firstName, lastname, maxpartnerContactsToReturn, SearchCriteriaType.And);
        }

        /// <summary>
        /// Finds partnerContacts searching by given params, joined by "And" OR "Or".
        /// If searching for a company name, use the FindPartnerContactsByPartnerCompanyName method to match a company name containing the search criteria.
        /// </summary>
        public List<PartnerContactSearchResult> FindPartnerContacts(string emailAddress, string firstName, string lastname, int? maxpartnerContactsToReturn, SearchCriteriaType searchCriteriaType)
        {
            AuthenticationCredential authenticationCredential = getAuthenticationCredential();

            // Only the And and Or values exist. Any other cast integer value falls through to the
            // Or formatter, because only And is tested here. The first argument, null, is passed
            // the same way to both formatters.
            string returnXml = searchCriteriaType == SearchCriteriaType.And ?
                partnerContactApiHelper.FormatFindPartnerContactsXml(null, emailAddress, firstName, lastname, maxpartnerContactsToReturn, authenticationCredential) :
                partnerContactApiHelper.FormatFindWithOrPartnerContactsXml(null, emailAddress, firstName, lastname, maxpartnerContactsToReturn, authenticationCredential);

            string returnXmlResult = this.apiWebService.ProcessClientAction(returnXml);

            List<PartnerContactSearchResult> foundPartnerContacts = partnerContactApiHelper.ConvertXmlToPartnerContactSearchResult(returnXmlResult);

            return foundPartnerContacts;
        }

        /// <summary>
        /// Provides the authentication credentials to the supplied method.
        /// </summary>
        /// <returns></returns>
        protected AuthenticationCredential getAuthenticationCredential()
        {
            // A new object is built on each call, so a caller that changes the returned
            // credentials does not affect the stored fields.
            return new AuthenticationCredential()
            {
                CompanyId = this.companyId,
                CompanyName = this.companyName,
                Password = this.password,
                Url = this.apiWebService.Url,
                Username = this.userName
            };
        }

        public enum SearchCriteriaType
        {
            /// <summary>
            /// Or is 0, the enum's default value, so an uninitialized SearchCriteriaType means Or,
            /// while the shorter FindPartnerContacts overload defaults to And.
            /// </summary>
            Or = 0,
            And
        }

    }
}
