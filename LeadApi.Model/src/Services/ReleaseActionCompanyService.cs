/*
 * Resolves the company for a lead. An existing record is fetched by its record ID; otherwise a new
 * company is built from the lead's fields and created through the company service. The service
 * client is created lazily from the constructor's credential, and model building asks that same
 * client for a unique company ID before the create call.
 */
using VelriRen.ApiIntegration;
using VelriRen.ApiIntegration.Models.Company;
using VelriRen.ApiIntegration.Services.Company;
using System.Collections.Generic;

namespace LeadApi.Model.Services
{
    public class ReleaseActionCompanyService
    {
        #region Properties
        private CompanyService companySvc;
        /// <summary>
        /// Built on first use with the credential held at that time; later credential changes do
        /// not replace it.
        /// </summary>
        protected CompanyService CompanySvc
        {
            get
            {
                if (companySvc == null)
                {
                    companySvc = new CompanyService(this.ApiCredential);
                }
                return companySvc;
            }
        }

        private AuthenticationCredential apiCredential;
        protected AuthenticationCredential ApiCredential
        {
            get { return apiCredential; }
            set { apiCredential = value; }
        }
        #endregion

        #region Constructor
        public ReleaseActionCompanyService(AuthenticationCredential apiCredential)
        {
            ApiCredential = apiCredential;
        }
        #endregion

        #region Public Methods
        public void Release(int companyRecId, string name, string type, string territory, string country, string address1, string city, string state, string zip, string phone, out Company company)
        {
            // A positive ID means the search already matched a company. 0 or a negative value
            // falls through to creation, so the name and address arguments are ignored whenever an
            // ID is given.
            if (companyRecId > 0)
            {
                company = CompanySvc.GetCompany(companyRecId);
            }
            else
            {
                company = CreateCompanyModel(name, type, territory, country, address1, city, state, zip, phone);
                company = CompanySvc.CreateCompany(company);
            }
        }
        #endregion

        #region Protected Methods
        protected Company CreateCompanyModel(string name, string type, string territory, string country, string address1, string city, string state, string zip, string phone)
        {
            Company company = new Company();
            // The company ID is derived from the name through the service before the record
            // exists, so building the model already makes one service call.
            company.CompanyID = CompanySvc.GetUniqueFormattedCompanyIdFromCompanyName(name);
            company.CompanyName = name;
            company.PhoneNumber = phone;
            company.Type = type;
            company.Territory = territory;
            company.Addresses = new List<CompanyAddress>();
            // Exactly one address entry is added, and the following lines fill it through index 0.
            company.Addresses.Add(new CompanyAddress());
            company.Addresses[0].SetAddressLine1(address1);
            company.Addresses[0].City = city;
            company.Addresses[0].State = state;
            company.Addresses[0].Zip = zip;
            company.Addresses[0].Country = country;

            return company;
        }
        #endregion
    }
}
