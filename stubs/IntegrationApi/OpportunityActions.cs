// Part of the stand-in for the business system's integration API: opportunities and their
// forecast details.
using System.Linq;
using System.Xml.Linq;

namespace IntegrationApi.StandIn
{
    public static partial class ApiServer
    {
        static object GetPartnerOpportunityAction(XElement request)
        {
            return OpportunityOut(Get("Opportunity", Int(request, "OpportunityId")));
        }

        /// <summary>
        /// Id 0 creates the opportunity. Company/Id and Contact/Id link it to stored records;
        /// forecast details get ids and custom fields their seeded names.
        /// </summary>
        static object UpdatePartnerOpportunityAction(XElement request)
        {
            var opportunity = new XElement(Required(request, "Opportunity"));
            var company = LinkedId(opportunity.Element("Company"), "Company", "CompanyRecID");
            var contact = LinkedId(opportunity.Element("Contact"), "Contact", "ContactId");
            opportunity.Elements("Company").Remove();
            opportunity.Elements("Contact").Remove();
            opportunity.Add(new XElement("Company", new XElement("Id", company)), new XElement("Contact", new XElement("Id", contact)));
            foreach (var field in opportunity.Elements("OpportunityCustomFields").Elements())
            {
                var definition = seed.Elements("CustomField").FirstOrDefault(d => (int)d.Attribute("Id") == Int(field, "Id"));
                if (definition == null) throw Fault("Custom field " + Int(field, "Id") + " was not found.");
                Set(field, "CustomField", (string)definition.Attribute("Name"));
            }
            var id = Save("Opportunity", opportunity, Int(opportunity, "Id"), "Id");
            foreach (var detail in opportunity.Elements("ForecastDetails").Elements())
            {
                if (Int(detail, "Id") == 0) Set(detail, "Id", NewId());
                Set(detail, "OpportunityId", id);
            }
            return OpportunityOut(opportunity);
        }

        static object DeletePartnerOpportunityAction(XElement request)
        {
            Table("Opportunity").Remove(Int(Get("Opportunity", Int(request, "Id")), "Id"));
            return null;
        }

        /// <summary>
        /// Adds a forecast detail to the opportunity, or replaces one of its details.
        /// </summary>
        static object UpdatePartnerForecastRevenueAction(XElement request)
        {
            var opportunity = Get("Opportunity", Int(request, "OpportunityId"));
            var details = opportunity.Element("ForecastDetails");
            if (details == null) opportunity.Add(details = new XElement("ForecastDetails"));
            var id = Int(request, "Id");
            var old = details.Elements().FirstOrDefault(d => id > 0 && Int(d, "Id") == id);
            if (id > 0 && old == null) throw Fault("Forecast detail " + id + " of opportunity " + Int(opportunity, "Id") + " was not found.");
            var detail = new XElement("ForecastDetail", new XElement("Id", id > 0 ? id : NewId()), new XElement("OpportunityId", Int(opportunity, "Id")),
                request.Elements("ForecastItem").Elements(), request.Elements("RecurringRevenueItem").Elements());
            if (old == null) details.Add(detail);
            else old.ReplaceWith(detail);
            return detail;
        }

        /// <summary>
        /// The id that a nested Company or Contact element names; it must be stored when set.
        /// </summary>
        static int LinkedId(XElement link, string kind, string otherIdName)
        {
            var id = Int(link, "Id") > 0 ? Int(link, "Id") : Int(link, otherIdName);
            return id > 0 ? Int(Get(kind, id), "Id") : 0;
        }

        /// <summary>
        /// The stored opportunity with its company, contact and company address filled in from
        /// the stored records, and every container the reader needs.
        /// </summary>
        static XElement OpportunityOut(XElement stored)
        {
            var opportunity = Copy(stored);
            var company = Find("Company", Int(stored.Element("Company"), "Id"));
            var contact = Find("Contact", Int(stored.Element("Contact"), "Id"));
            opportunity.Element("Company").ReplaceWith(company == null ? new XElement("Company", new XElement("Id", 0), new XElement("CompanyRecID", 0)) : Copy(company));
            opportunity.Element("Contact").ReplaceWith(contact == null ? new XElement("Contact", new XElement("Id", 0)) : Copy(contact));
            var addressId = Int(stored.Element("CompanyAddress"), "Id");
            var address = company == null ? null : company.Elements("Addresses").Elements().FirstOrDefault(a => Int(a, "Id") == addressId);
            opportunity.Elements("CompanyAddress").Remove();
            opportunity.Add(address == null ? new XElement("CompanyAddress", new XElement("Id", 0)) : new XElement("CompanyAddress", address.Elements()));
            foreach (var container in new[] { "ForecastDetails", "OpportunityItems", "OpportunityCustomFields" })
            {
                if (opportunity.Element(container) == null) opportunity.Add(new XElement(container));
            }
            return opportunity;
        }
    }
}
