/*
 * Models a sales opportunity with its forecast lines, item lines, custom fields, company, contact
 * and address, plus pipeline stage, dates, approval and sales-rep names. The class holds no logic
 * beyond its two constructors. Neither constructor creates the ForecastDetails, OpportunityItems
 * or OpportunityCustomFields lists, so each is null until a caller assigns one.
 */
using VelriRen.ApiIntegration.Models.Company;
using System;
using System.Collections.Generic;

namespace VelriRen.ApiIntegration.Models.Opportunity
{
    public class Opportunity
    {
        /// <summary>
        /// Only this constructor stamps LastUpdate, with the current UTC time passed through
        /// ParseToVelriRenTimeZone.
        /// </summary>
        public Opportunity()
        {
            LastUpdate = DateTime.UtcNow.ParseToVelriRenTimeZone();
        }

        /// <summary>
        /// Does not chain to the parameterless constructor, so LastUpdate stays at
        /// default(DateTime), which is DateTime.MinValue, unless set afterwards. All four arguments
        /// are stored as given, nulls included.
        /// </summary>
        public Opportunity(string opportunityName, Company.Company company, PartnerContact contact,
            string primarySalesRep)
        {
            OpportunityName = opportunityName;
            Company = company;
            Contact = contact;
            PrimarySalesRep = primarySalesRep;
        }

        public int Id { get; set; }
        public List<ForecastDetail> ForecastDetails { get; set; }
        public List<OpportunityItem> OpportunityItems { get; set; }
        public string OpportunityName { get; set; }
        public string Stage { get; set; }
        public DateTime? PipelineChangeDate { get; set; }
        public string Rating { get; set; }
        /// <summary>
        /// A plain int, with no range check here.
        /// </summary>
        public int CloseProbability { get; set; }
        public string Source { get; set; }
        public DateTime? DateBecameLead { get; set; }
        public DateTime? ExpectedCloseDate { get; set; }
        public string BusinessUnit { get; set; }
        public DateTime? DateClosed { get; set; }
        public string ClosedBy { get; set; }
        public string EnteredBy { get; set; }
        public string Description { get; set; }
        public string Status { get; set; }
        public string OpportunityType { get; set; }
        public string ProjectName { get; set; }
        public string Location { get; set; }
        public string MarketingCampaign { get; set; }
        public string AgreementType { get; set; }
        /// <summary>
        /// Non-nullable, so an opportunity without a ticket reads as 0.
        /// </summary>
        public int TicketNumber { get; set; }
        public string Urgency { get; set; }
        public string ApprovedBy { get; set; }
        public DateTime? ApprovedDate { get; set; }
        public string PrimarySalesRep { get; set; }
        public string SecondarySalesRep { get; set; }
        /// <summary>
        /// Written as Company.Company because the bare name Company resolves to the imported
        /// Models.Company namespace.
        /// </summary>
        public Company.Company Company { get; set; }
        public PartnerContact Contact { get; set; }
        public CompanyAddress CompanyAddress { get; set; }
        /// <summary>
        /// Virtual, so a derived type can override how this timestamp is read or written.
        /// </summary>
        public virtual DateTime LastUpdate { get; set; }

        public List<OpportunityCustomField> OpportunityCustomFields { get; set; }
    }
}
