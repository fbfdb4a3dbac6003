/*
 * Runs the company-and-contact lookup for a lead's email and company name, and hands the matches
 * back through an out parameter. The search service underneath is built on first use from the
 * credential and freemail list given to the constructor, so one instance reuses a single search
 * client across calls.
 */
using VelriRen.ApiIntegration;
using VelriRen.ApiIntegration.Models;
using VelriRen.ApiIntegration.Services;
using System.Collections.Generic;

namespace LeadApi.Model.Services
{
    public class ReleaseActionCompanyAndContactSearchService
    {
        #region Properties
        private CompanyAndContactSearchService searchSvc;
        /// <summary>
        /// Created lazily on first access, using ApiCredential and FreemailList as they are at that
        /// moment; setting either property afterwards does not reach a search service that is
        /// already built.
        /// </summary>
        protected CompanyAndContactSearchService SearchSvc
        {
            get
            {
                if (searchSvc == null)
                {
                    searchSvc = new CompanyAndContactSearchService(this.FreemailList, this.ApiCredential);
                }
                return searchSvc;
            }
        }

        private AuthenticationCredential apiCredential;
        protected AuthenticationCredential ApiCredential
        {
            get { return apiCredential; }
            set { apiCredential = value; }
        }

        private IList<string> freemailList;
        protected IList<string> FreemailList
        {
            get { return freemailList; }
            set { freemailList = value; }
        }
        #endregion

        #region Constructor
        public ReleaseActionCompanyAndContactSearchService(AuthenticationCredential apiCredential, IList<string> freeMailList)
        {
            ApiCredential = apiCredential;
            FreemailList = freeMailList;
        }
        #endregion

        #region Public Methods
        public void Release(string email, string companyName, out CompanyAndContactSearchResult searchResult)
        {
            searchResult = SearchSvc.GetCompanyAndContactMatches(email, companyName);
        }
        #endregion
    }
}
