/*
 * Finds or creates the open opportunity for a company and contact pair. It first runs an
 * opportunities report filtered to unclosed rows for both record IDs; if that returns anything,
 * the first row's opportunity is fetched. Otherwise a new opportunity is built and created through
 * the opportunity service. Its name is cut to 50 characters, it carries the sales rep and campaign
 * code, and its company and contact objects hold only their record IDs. Both clients are created
 * lazily from the constructor's credential.
 */
using VelriRen.ApiIntegration;
using VelriRen.ApiIntegration.Models;
using VelriRen.ApiIntegration.Models.Company;
using VelriRen.ApiIntegration.Models.Opportunity;
using VelriRen.ApiIntegration.Models.ReportResult;
using VelriRen.ApiIntegration.Services;
using VelriRen.ApiIntegration.Services.Opportunity;
using System.Collections.Generic;

namespace LeadApi.Model.Services
{
    public class ReleaseActionOpportunityService
    {
        #region Properties
        private OpportunityService oppSvc;
        protected OpportunityService OppSvc
        {
            get
            {
                if (oppSvc == null)
                {
                    oppSvc = new OpportunityService(this.ApiCredential);
                }
                return oppSvc;
            }
        }

        private ReportService reportSvc;
        protected ReportService ReportSvc
        {
            get
            {
                if (reportSvc == null)
                {
                    reportSvc = new ReportService(ApiCredential);
                }
                return reportSvc;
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
        public ReleaseActionOpportunityService(AuthenticationCredential apiCredential)
        {
            ApiCredential = apiCredential;
        }
        #endregion

        #region Public Methods
        public void Release(int companyRecId, int contactRecId, string opportunityName, string primarySalesRep, string campaignCode, out Opportunity opportunity)
        {
            // Reuse requires both the same company and the same contact. An open opportunity for
            // the company under another contact does not count, so in that case a new one is
            // created.
            IList<OpportunityReportResult> results = FindOpenOpportunities(companyRecId, contactRecId);
            if (results.Count > 0)
            {
                opportunity = OppSvc.GetOpportunity(results[0].Opportunity_RecID);
            }
            else
            {
                Opportunity opportunityModel = CreateOpportunityModel(companyRecId, contactRecId, opportunityName, primarySalesRep, campaignCode);
                opportunity = OppSvc.CreateOpportunity(opportunityModel);
            }
        }
        #endregion

        #region Protected Methods
        protected string FormatOpportunityName(string opportunityName)
        {
            string formattedName;
            // For example, a 72-character name keeps its first 50 characters; names of 50 or fewer
            // are used as given.
            if (opportunityName.Length > 50)
            {
                formattedName = opportunityName.Substring(0, 50);
            }
            else
            {
                formattedName = opportunityName;
            }
            return formattedName;
        }

        protected IList<OpportunityReportResult> FindOpenOpportunities(int companyRecId, int contactRecId)
        {
            // Both IDs are ints, so the formatted condition reads, for example, Closed_Flag =
            // false AND Company_RecID = 7 AND Contact_RecID = 15.
            string reportCondtions = "Closed_Flag = false AND Company_RecID = {0} AND Contact_RecID = {1}";
            string strConditions = string.Format(reportCondtions, companyRecId, contactRecId);
            return ReportSvc.RunReport<OpportunityReportResult>(strConditions);
        }

        protected Opportunity CreateOpportunityModel(int companyRecId, int contactRecId, string opportunityName, string primarySalesRep, string campaignCode)
        {
            Opportunity opportunity = new Opportunity();
            opportunity.OpportunityName = FormatOpportunityName(opportunityName);
            opportunity.PrimarySalesRep = primarySalesRep;
            opportunity.MarketingCampaign = campaignCode;

            // Only the record IDs are set on the nested company and contact; no other fields are
            // filled.
            opportunity.Company = new Company();
            opportunity.Company.Id = companyRecId;

            opportunity.Contact = new PartnerContact();
            opportunity.Contact.Id = contactRecId;

            return opportunity;
        }
        #endregion
    }
}
