/*
 * Builds the JSON object of setup data: each input collection becomes an array of one field per
 * item under a fixed key, and the account is added without its password. Each array keeps the
 * input order; an empty collection gives an empty array, a null one throws when enumerated, and a
 * null account throws inside AccountJsonOjbect.
 */
using System.Collections.Generic;
using VelriRen.ApiIntegration.Models;
using VelriRen.ApiIntegration.Models.Activity;
using VelriRen.ApiIntegration.Models.Company;
using VelriRen.ApiIntegration.Models.ReportResult;
using LeadApi.Model.Entities;
using Newtonsoft.Json.Linq;

namespace LeadApi.Model.JsonMappings
{
    public class SetupDataJsonObject : JObject
    {
        /// <summary>
        /// The helper methods are virtual and called from this constructor, so an override in a
        /// subclass runs before that subclass's own constructor body and cannot rely on fields it
        /// sets there.
        /// </summary>
        public SetupDataJsonObject(IEnumerable<CompanyType> companyTypes, IEnumerable<OwnerLevel> companyTerritories, IEnumerable<ActivityType> activityTypes, IEnumerable<Member> members, 
            IEnumerable<MarketingCampaign> marketingCampaigns, IEnumerable<CountriesReportResult> countries, IEnumerable<StatesReportResult> states, Account account) {
            // Key names and the fields read differ in places: memberIds holds Member_ID values,
            // states holds State_ID values, and countries holds Country values.
            Add("companyTypes", GetCompanyTypesAr(companyTypes));
            Add("companyTerritories", GetCompanyTerritoriesAr(companyTerritories));
            Add("activityTypes", GetActivityTypesAr(activityTypes));
            Add("memberIds", GetMemberIdsAr(members));
            Add("marketingCampaigns", GetMarketingCampaignsAr(marketingCampaigns));
            Add("countries", GetCountriesAr(countries));
            Add("states", GetStatesAr(states));
            Add("account", new AccountJsonOjbect(account));
        }

        /// <summary>
        /// Each of these helpers maps items one to one, so duplicates stay and nothing is sorted or
        /// filtered; override one to emit a different field under the same key.
        /// </summary>
        protected virtual JArray GetCompanyTypesAr(IEnumerable<CompanyType> companyTypes) {
            var companyTypesValue = new JArray();
            foreach (var companyType in companyTypes)
            {
                companyTypesValue.Add(companyType.Company_Type_Desc);
            }

            return companyTypesValue;
        }

        /// <summary>
        /// Territories are emitted by their Location values, not by any identifier.
        /// </summary>
        protected virtual JArray GetCompanyTerritoriesAr(IEnumerable<OwnerLevel> companyTerritories)
        {
            var companyTerritoriesAr = new JArray();
            foreach (var companyTerritory in companyTerritories)
            {
                companyTerritoriesAr.Add(companyTerritory.Location);
            }

            return companyTerritoriesAr;
        }

        protected virtual JArray GetActivityTypesAr(IEnumerable<ActivityType> activityTypes)
        {
            var activityTypesAr = new JArray();
            foreach (var activityType in activityTypes)
            {
                activityTypesAr.Add(activityType.SO_Activity_Type_Desc);
            }

            return activityTypesAr;
        }

        protected virtual JArray GetMemberIdsAr(IEnumerable<Member> members)
        {
            var memberIdsAr = new JArray();
            foreach (var member in members)
            {
                memberIdsAr.Add(member.Member_ID);
            }

            return memberIdsAr;
        }

        protected virtual JArray GetMarketingCampaignsAr(IEnumerable<MarketingCampaign> marketingCampaigns)
        {
            var marketingCampaignsAr = new JArray();
            foreach (var marketingCampaign in marketingCampaigns)
            {
                marketingCampaignsAr.Add(marketingCampaign.Marketing_ID);
            }

            return marketingCampaignsAr;
        }

        protected virtual JArray GetCountriesAr(IEnumerable<CountriesReportResult> countries)
        {
            var countriesAr = new JArray();
            foreach (var country in countries)
            {
                countriesAr.Add(country.Country);
            }

            return countriesAr;
        }

        protected virtual JArray GetStatesAr(IEnumerable<StatesReportResult> states)
        {
            var statesAr = new JArray();
            foreach (var state in states)
            {
                statesAr.Add(state.State_ID);
            }

            return statesAr;
        }
    }
}
