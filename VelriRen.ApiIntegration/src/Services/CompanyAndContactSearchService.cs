/*
 * Finds the companies, and where known the contacts, that match a person's email, name or company
 * name by querying the API through the lazily loaded contact, company and report services. Each
 * public GetCompanyAndContactMatches overload runs a fixed cascade of protected searches and stops
 * at the first whose result has at least one company. If none has one, it returns a fresh empty
 * result. Email and name searches pass their hits through TryAddCompany, which fetches each
 * company and, when filterDuplicates is set, skips those already present. Company-name searches
 * take their list straight from the company service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelriRen.ApiIntegration.Helpers;
using VelriRen.ApiIntegration.Interfaces;
using VelriRen.ApiIntegration.Models;
using VelriRen.ApiIntegration.Models.FindResult;
using VelriRen.ApiIntegration.Models.ReportResult;
using Cooper.Extensions;

namespace VelriRen.ApiIntegration.Services
{
    public class CompanyAndContactSearchService
    {
        /// <summary>
        /// Upper bound on rows requested from FindCompanyBy in the company-name searches.
        /// </summary>
        private const int MAX_RECORDS_RETURNED = 2000;
        protected IApiWebService IApiWebService { get; set; }

        protected IFreeMailService IFreeMailService { get; set; }	  
	  
        protected AuthenticationCredential AuthenticationCredential { get; set; }

        protected LazyLoadServiceWrapper ServiceWrapper { get; set; }

        /// <summary>
        /// When true, a company already in a result is not added again, and the contact that led to
        /// it is not recorded either.
        /// </summary>
        readonly bool filterDuplicates;
        /// <summary>
        /// When true, domain searches use the full text after '@' and require the address to end
        /// there. When false they use only the part before the first dot and allow any text after
        /// it.
        /// </summary>
        readonly bool filterExactEmailDomain;

        /// <summary>
        /// Wraps the free-mail list in a SimpleFreeMailService and ends up with the defaults below:
        /// duplicates filtered and loose domain matching.
        /// </summary>
        public CompanyAndContactSearchService(IList<string> freemailList, AuthenticationCredential authenticationCredential) : this(new SimpleFreeMailService(freemailList),  authenticationCredential)
        {
        }

        public CompanyAndContactSearchService(IFreeMailService iFreeMailService, AuthenticationCredential authenticationCredential) : this(new SimpleApiWebService(authenticationCredential.Url), iFreeMailService, authenticationCredential, true, false)
        {
        }

        public CompanyAndContactSearchService(IApiWebService iApiWebService, IFreeMailService iFreeMailService, AuthenticationCredential authenticationCredential) : this(iApiWebService, iFreeMailService, authenticationCredential, true, false)
        {
        }

        /// <summary>
        /// The LazyLoadServiceWrapper is created from the same web service and credential, so every
        /// search goes through the given IApiWebService.
        /// </summary>
        public CompanyAndContactSearchService(IApiWebService iApiWebService, IFreeMailService iFreeMailService, AuthenticationCredential authenticationCredential, bool filterDuplicates, bool filterExactEmailDomain)
        {
            IApiWebService = iApiWebService;
            IFreeMailService = iFreeMailService;
            AuthenticationCredential = authenticationCredential;
            ServiceWrapper = new LazyLoadServiceWrapper(iApiWebService, authenticationCredential);
            this.filterDuplicates = filterDuplicates;
            this.filterExactEmailDomain = filterExactEmailDomain;
        }

        /// <summary>
        /// Both searches here are limited to companyRecId, with 0 meaning no company filter. Exact
        /// email is tried first, and first and last name only when email yields no company.
        /// </summary>
        public CompanyAndContactSearchResult GetCompanyAndContactMatches(string email, string firstName, string lastName, int companyRecId)
        {
            var findByEmailOnSpecificCustomerCompanyResult = this.GetExactEmailMatches(email, companyRecId);
            if (findByEmailOnSpecificCustomerCompanyResult.CompanyMatches.Count == 0)
            {
                findByEmailOnSpecificCustomerCompanyResult = this.GetFirstAndLastNameMatches(firstName, lastName, companyRecId);
            }

            if (findByEmailOnSpecificCustomerCompanyResult.CompanyMatches.Count == 0)
            {
                // Replacing a zero-company result drops its search type and any contact ids
                // gathered for companies that could not be fetched, so callers see a plain empty
                // result.
                findByEmailOnSpecificCustomerCompanyResult = new CompanyAndContactSearchResult();
            }

            return findByEmailOnSpecificCustomerCompanyResult;
        }

        /// <summary>
        /// Tries exact email, then the email's domain; free-mail addresses skip the domain step.
        /// </summary>
        public CompanyAndContactSearchResult GetCompanyAndContactMatches(string email)
        {
            var findByEmailResult = this.GetExactEmailMatches(email);
            if (findByEmailResult.CompanyMatches.Count == 0)
            {
                findByEmailResult = this.GetLikeEmailDomains(email);
            }

            if (findByEmailResult.CompanyMatches.Count == 0)
            {
                findByEmailResult = new CompanyAndContactSearchResult();
            }

            return findByEmailResult;
        }

        /// <summary>
        /// After email and domain, tries the company name exactly as given and then with a legal
        /// suffix removed. For example, "Acme, Inc." is looked up first verbatim, then as "Acme".
        /// </summary>
        public CompanyAndContactSearchResult GetCompanyAndContactMatches(string email, string companyName)
        {
            var findByEmailResult = this.GetExactEmailMatches(email);
            if (findByEmailResult.CompanyMatches.Count == 0)
            {
                findByEmailResult = this.GetLikeEmailDomains(email);
            }

            if (findByEmailResult.CompanyMatches.Count == 0)
            {
                findByEmailResult = this.GetExactCompanyNameMatches(companyName, false);
            }
            if (findByEmailResult.CompanyMatches.Count == 0)
            {
                findByEmailResult = this.GetExactCompanyNameMatches(companyName, true);
            }

            if (findByEmailResult.CompanyMatches.Count == 0)
            {
                findByEmailResult = new CompanyAndContactSearchResult();
            }

            return findByEmailResult;
        }

        /// <summary>
        /// Falls back from email and domain to a wildcard match on the scrubbed company name, then
        /// to an exact first-and-last-name contact search across all companies.
        /// </summary>
        public CompanyAndContactSearchResult GetCompanyAndContactMatches(string email, string companyName, string firstName, string lastName)
        {
            var findByEmailResult = this.GetExactEmailMatches(email);
            if (findByEmailResult.CompanyMatches.Count == 0)
            {
                findByEmailResult = this.GetLikeEmailDomains(email);
            }

            if (findByEmailResult.CompanyMatches.Count == 0)
            {
                findByEmailResult = this.GetCompanyNameMatches(companyName);
            }

            if (findByEmailResult.CompanyMatches.Count == 0)
            {
                findByEmailResult = this.GetFirstAndLastNameMatches(firstName, lastName);
            }

            if (findByEmailResult.CompanyMatches.Count == 0)
            {
                findByEmailResult = new CompanyAndContactSearchResult();
            }

            return findByEmailResult;
        }

        /// <summary>
        /// Applies every suffix removal in turn, so one name can lose several suffixes: "Acme Co,
        /// Inc." loses ", Inc." and then " Co", ending as "Acme". Inc is checked before Corp, so
        /// "Acme Inc Corp" ends as "Acme Inc". Longer forms with a period come before their shorter
        /// forms.
        /// </summary>
        public static string ScrubCompanyName(string companyName)
        {
            companyName = companyName.RemoveEndingIfPresent(", Inc.");
            companyName = companyName.RemoveEndingIfPresent(", Inc");
            companyName = companyName.RemoveEndingIfPresent(",Inc.");
            companyName = companyName.RemoveEndingIfPresent(",Inc");
            companyName = companyName.RemoveEndingIfPresent(" Inc.");
            companyName = companyName.RemoveEndingIfPresent(" Inc");
            companyName = companyName.RemoveEndingIfPresent(", Co.");
            companyName = companyName.RemoveEndingIfPresent(", Co");
            companyName = companyName.RemoveEndingIfPresent(",Co.");
            companyName = companyName.RemoveEndingIfPresent(",Co");
            companyName = companyName.RemoveEndingIfPresent(" Co.");
            companyName = companyName.RemoveEndingIfPresent(" Co");
            companyName = companyName.RemoveEndingIfPresent(", LLC.");
            companyName = companyName.RemoveEndingIfPresent(", LLC");
            companyName = companyName.RemoveEndingIfPresent(",LLC.");
            companyName = companyName.RemoveEndingIfPresent(",LLC");
            companyName = companyName.RemoveEndingIfPresent(" LLC.");
            companyName = companyName.RemoveEndingIfPresent(" LLC");
            companyName = companyName.RemoveEndingIfPresent(", Corp.");
            companyName = companyName.RemoveEndingIfPresent(", Corp");
            companyName = companyName.RemoveEndingIfPresent(",Corp.");
            companyName = companyName.RemoveEndingIfPresent(",Corp");
            companyName = companyName.RemoveEndingIfPresent(" Corp.");
            companyName = companyName.RemoveEndingIfPresent(" Corp");
            return companyName;
        }

        protected CompanyAndContactSearchResult GetExactEmailMatches(string email)
        {
            return this.GetExactEmailMatches(email, 0);
        }

        /// <summary>
        /// A null or empty email returns an empty ExactEmail result without a service call. A
        /// companyRecId of 0 leaves the query unrestricted by company. Each matching contact adds
        /// its company and its contact id.
        /// </summary>
        protected CompanyAndContactSearchResult GetExactEmailMatches(string email, int companyRecId)
        {
            var result = new CompanyAndContactSearchResult(CompanyAndContactSearchResultType.ExactEmail);
            if (!String.IsNullOrEmpty(email))
            {
                // The email goes through DataCleanser.CleanseQuotedValue before it is placed
                // inside the quotes.
                var initialQuery = "Email = '" + DataCleanser.CleanseQuotedValue(email) + "'";
                var finalQuery = companyRecId == 0 ? initialQuery : initialQuery + " and CompanyRecID = " + companyRecId;

                var contactQueryResults = this.ServiceWrapper.ContactService.Find(finalQuery);
                foreach (var contactResult in contactQueryResults)
                {
                    this.TryAddCompany(contactResult.CompanyRecID, contactResult.Id, result);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns an empty result for free-mail addresses so that unrelated companies are not
        /// matched on a shared provider, and for an email without '@', which has no domain.
        /// </summary>
        protected CompanyAndContactSearchResult GetLikeEmailDomains(string email)
        {
            var result = new CompanyAndContactSearchResult(CompanyAndContactSearchResultType.EmailDomain);

            if (String.IsNullOrEmpty(email) || !email.Contains("@") || this.IFreeMailService.IsFreeMail(email))
            {
                return result;
            }

            IList<int> contactQueryResultsRecIds = this.ServiceWrapper.ReportService.RunContactCommunicationReportAndReturnContactRecIDs("Contact_Communication_Desc like '%@" + DataCleanser.CleanseQuotedValue(this.getDomainFromEmail(email)) + GetEmailDomainQueryEnd());

            // For 1 to 9 report hits, each contact is fetched by id and only the first row's
            // company is added. No contact ids are recorded for domain matches.
            if (contactQueryResultsRecIds.Count > 0 && contactQueryResultsRecIds.Count < 10)
            {
                foreach (int contactRecId in contactQueryResultsRecIds)
                {
                    var specificContactQueryResults = this.ServiceWrapper.ContactService.Find("ContactRecID = " + contactRecId);
                    if (specificContactQueryResults.Count > 0)
                    {
                        var contactResult = specificContactQueryResults.ElementAt(0);
                        this.TryAddCompany(contactResult.CompanyRecID, result);
                    }
                }
            }
            else if (contactQueryResultsRecIds.Count >= 10)
            {
                // At 10 or more report hits, a single contact query on the Email field with the
                // same pattern replaces the per-id lookups. Zero hits fall through and return the
                // empty result.
                var domainMatches = this.ServiceWrapper.ContactService.Find("Email LIKE '%@" + DataCleanser.CleanseQuotedValue(this.getDomainFromEmail(email)) + GetEmailDomainQueryEnd());
                foreach (var contactResult in domainMatches)
                {
                    this.TryAddCompany(contactResult.CompanyRecID, result);
                }
            }
            return result;
        }

        /// <summary>
        /// Closes the quoted LIKE pattern opened by the domain searches: just a quote for exact
        /// domains, or '.%' and a quote so that any text after the first label's dot matches.
        /// </summary>
        protected string GetEmailDomainQueryEnd()
        {
            if (this.filterExactEmailDomain)
            {
                return "'";
            }
            return ".%'";
        }

        /// <summary>
        /// Wildcard search on the scrubbed name; for example, "Acme, Inc." becomes CompanyName like
        /// '*Acme*'.
        /// </summary>
        protected CompanyAndContactSearchResult GetCompanyNameMatches(string rawCompanyName)
        {
            return this.GetCompanyNameMatches(rawCompanyName, true, "CompanyName like '*{0}*'");
        }

        protected CompanyAndContactSearchResult GetExactCompanyNameMatches(string rawCompanyName, bool scrubCompanyName)
        {
            return this.GetCompanyNameMatches(rawCompanyName, scrubCompanyName, "CompanyName = '{0}'");
        }

        /// <summary>
        /// A null name becomes empty before scrubbing and formatting. The company list comes
        /// straight from FindCompanyBy, with "CompanyName" and the 2000 cap, and bypasses
        /// TryAddCompany. As a result no duplicate filtering applies and no contact ids are
        /// recorded.
        /// </summary>
        protected CompanyAndContactSearchResult GetCompanyNameMatches(string rawCompanyName, bool scrubCompanyName, string queryTemplate)
        {
            var result = new CompanyAndContactSearchResult(CompanyAndContactSearchResultType.CompanyName);

            var scrubbedCompanyName = rawCompanyName ?? String.Empty;
            if (scrubCompanyName)
            {
                scrubbedCompanyName = ScrubCompanyName(scrubbedCompanyName);
            }

            string companyQuery = String.Format(queryTemplate, DataCleanser.CleanseQuotedValue(scrubbedCompanyName));

            result.CompanyMatches = this.ServiceWrapper.CompanyService.FindCompanyBy(companyQuery, "CompanyName", MAX_RECORDS_RETURNED, null);

            return result;
        }

        protected CompanyAndContactSearchResult GetFirstAndLastNameMatches(string firstName, string lastName)
        {
            return this.GetFirstAndLastNameMatches(firstName, lastName, 0);
        }

        /// <summary>
        /// Runs when either name is non-empty, but the query requires both names to match, and
        /// Inactive_Flag = false leaves out inactive contacts. A companyRecId of 0 means all
        /// companies. This report uses underscored field names such as First_Name and
        /// Company_RecID, unlike the contact Find queries.
        /// </summary>
        protected CompanyAndContactSearchResult GetFirstAndLastNameMatches(string firstName, string lastName, int companyRecId)
        {
            var result = new CompanyAndContactSearchResult(CompanyAndContactSearchResultType.FirstAndLastName);
            if (!String.IsNullOrEmpty(firstName) || !String.IsNullOrEmpty(lastName))
            {
                var initialQuery = String.Format("First_Name = '{0}' and Last_Name = '{1}' and Inactive_Flag = false", DataCleanser.CleanseQuotedValue(firstName), DataCleanser.CleanseQuotedValue(lastName));
                var finalQuery = companyRecId == 0 ? initialQuery : initialQuery + " and Company_RecID = " + companyRecId;

                var contactQueryResults = this.ServiceWrapper.ReportService.RunReport<ContactReportResult>(finalQuery);
                foreach (var contactReportResult in contactQueryResults)
                {
                    // Each report row contributes its company and its contact id.
                    this.TryAddCompany(contactReportResult.Company_RecID, contactReportResult.Contact_RecID, result);
                }
            }

            return result;
        }

        /// <summary>
        /// A contact id of 0 means no contact is recorded.
        /// </summary>
        protected void TryAddCompany(int companyRecId, CompanyAndContactSearchResult result)
        {
            this.TryAddCompany(companyRecId, 0, result);
        }

        /// <summary>
        /// Uniqueness is checked before the company is fetched, so a duplicate costs no service
        /// call and adds neither company nor contact. A company that cannot be fetched is left out,
        /// yet a positive contact id is still recorded.
        /// </summary>
        protected void TryAddCompany(int companyRecId, int contactRecId, CompanyAndContactSearchResult result)
        {
            if (!this.filterDuplicates || this.IsCompanyUnique(companyRecId, result.CompanyMatches))
            {
                var company = this.AttemptGetCompany(companyRecId);
                if (company != null)
                {
                    result.CompanyMatches.Add(company);
                }
                if (contactRecId > 0)
                {
                    result.ContactMatches.Add(contactRecId);
                }
            }
        }

        /// <summary>
        /// Adds a company that is already fetched. A null company is ignored entirely, and
        /// duplicates are handled as in the id-based overload.
        /// </summary>
        protected void TryAddCompany(CompanyFindResult companyFindResult, int contactRecId, CompanyAndContactSearchResult result)
        {
            if (companyFindResult != null && (!this.filterDuplicates || this.IsCompanyUnique(companyFindResult, result.CompanyMatches)))
            {
                result.CompanyMatches.Add(companyFindResult);
                if (contactRecId > 0)
                {
                    result.ContactMatches.Add(contactRecId);
                }
            }
        }

        /// <summary>
        /// Ids of 0 or below return null without a service call.
        /// </summary>
        protected CompanyFindResult AttemptGetCompany(int companyRecId)
        {
            CompanyFindResult result = null;
            if (companyRecId > 0)
            {
                result = this.ServiceWrapper.CompanyService.FindCompanyByRecId(companyRecId);
            }
            return result;
        }

        /// <summary>
        /// Linear scan by CompanyRecID, so building a result of n companies takes on the order of n
        /// squared comparisons.
        /// </summary>
        protected bool IsCompanyUnique(CompanyFindResult company, IList<CompanyFindResult> companyList)
        {
            foreach (CompanyFindResult c in companyList)
            {
                if (c.CompanyRecID == company.CompanyRecID)
                {
                    return false;
                }
            }
            return true;
        }

        protected bool IsCompanyUnique(int companyRecId, IList<CompanyFindResult> companyList)
        {
            foreach (CompanyFindResult c in companyList)
            {
                if (c.CompanyRecID == companyRecId)
                {
                    return false;
                }
            }
            return true;
        }

        protected string getDomainFromEmail(string email)
        {
            string[] hostNameParts = email.Split('@');
            if (this.filterExactEmailDomain)
            {
                return hostNameParts[1];
            }
            return hostNameParts[1].Split('.')[0];
        }
    }
}
