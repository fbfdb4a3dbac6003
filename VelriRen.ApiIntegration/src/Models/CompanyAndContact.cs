/*
 * Pairs a company with a partner contact. Both are set in the constructor and can be replaced
 * through virtual properties.
 */
using VelriRen.ApiIntegration.Models.Company;

namespace VelriRen.ApiIntegration.Models {
    public class CompanyAndContact {
        public CompanyAndContact(Company.Company company, PartnerContact contact) {
            Company = company;
            Contact = contact;
        }

        public virtual Company.Company Company { get; set; }
        public virtual PartnerContact Contact { get; set; }
    }
}
