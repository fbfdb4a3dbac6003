// Part of the stand-in for the business system's integration API: companies.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace IntegrationApi.StandIn
{
    public static partial class ApiServer
    {
        /// <summary>
        /// The default contact of each company, by company id.
        /// </summary>
        static readonly Dictionary<int, int> DefaultContacts = new Dictionary<int, int>();

        static object GetPartnerCompanyAction(XElement request)
        {
            return Copy(Get("Company", Int(request, "Id")));
        }

        /// <summary>
        /// Id 0 creates the company; its string CompanyID must not be taken. Otherwise the stored
        /// company is replaced. New addresses get ids too.
        /// </summary>
        static object UpdatePartnerCompanyAction(XElement request)
        {
            var company = new XElement(Required(request, "Company"));
            var id = Int(company, "Id") > 0 ? Int(company, "Id") : Int(company, "CompanyRecID");
            var companyId = Text(company, "CompanyID");
            if (companyId.Length == 0) throw Fault("A company needs a CompanyID.");
            var holder = CompanyByCompanyId(companyId);
            if (holder != null && Int(holder, "Id") != id) throw Fault("Company ID " + companyId + " is already in use.");
            Save("Company", company, id, "Id", "CompanyRecID");
            foreach (var address in company.Elements("Addresses").Elements().Where(a => Int(a, "Id") == 0))
            {
                Set(address, "Id", NewId());
            }
            return Copy(company);
        }

        /// <summary>
        /// Matches the conditions against each company's fields; City, State, Zip, Country and
        /// AddressLine1 come from its default address when the company has none of its own.
        /// </summary>
        static object FindPartnerCompaniesAction(XElement request)
        {
            var rows = Table("Company").Values.Select(company =>
            {
                var row = Scalars(company);
                var address = DefaultAddress(company);
                foreach (var column in new[] { "City", "State", "Zip", "Country" })
                {
                    if (row.Value(column).Length == 0) row[column] = Text(address, column);
                }
                if (row.Value("AddressLine1").Length == 0) row["AddressLine1"] = StreetLine(address, 0);
                return row.With("Website", Text(company, "WebSite"));
            });
            return new XElement("Companies", Query(rows, request).Select(row =>
            {
                var company = Copy(row.Source);
                Set(company, "Website", Text(company, "WebSite"));
                // The flat address columns it was matched on: its own, else those of its address.
                foreach (var column in new[] { "AddressLine1", "City", "State", "Zip", "Country" })
                {
                    if (row.Value(column).Length > 0) Set(company, column, row.Value(column));
                }
                return company;
            }));
        }

        static object SetPartnerCompanyDefaultContactAction(XElement request)
        {
            var companyRecId = Int(Get("Company", Int(request, "CompanyRecId")), "Id");
            var contact = Get("Contact", Int(request, "ContactId"));
            if (Int(contact, "CompanyRecID") != companyRecId) throw Fault("Contact " + Int(contact, "Id") + " is not a contact of company " + companyRecId + ".");
            DefaultContacts[companyRecId] = Int(contact, "Id");
            return null;
        }

        static object DeletePartnerCompanyAction(XElement request)
        {
            var id = Int(Get("Company", Int(request, "Id")), "Id");
            Table("Company").Remove(id);
            DefaultContacts.Remove(id);
            return null;
        }

        static object GetPartnerCompanyProfileAction(XElement request)
        {
            var id = Int(Get("Company", Int(request, "CompanyRecID")), "Id");
            return Find("Profile", id) ?? new XElement("Profile");
        }

        static object UpdatePartnerCompanyProfileAction(XElement request)
        {
            var id = Int(Get("Company", Int(request, "CompanyRecID")), "Id");
            var profile = new XElement(Required(request, "Profile"));
            Table("Profile")[id] = profile;
            return profile;
        }

        static XElement CompanyByCompanyId(string companyId)
        {
            return Table("Company").Values.FirstOrDefault(c => string.Equals(Text(c, "CompanyID"), companyId, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The address flagged as default, else the first one; null when there is none.
        /// </summary>
        static XElement DefaultAddress(XElement company)
        {
            var addresses = company == null ? new List<XElement>() : company.Elements("Addresses").Elements().ToList();
            return addresses.FirstOrDefault(a => Bool(a, "DefaultFlag")) ?? addresses.FirstOrDefault();
        }

        static string StreetLine(XElement address, int index)
        {
            var line = address == null ? null : address.Elements("StreetLines").Elements().ElementAtOrDefault(index);
            return line == null ? "" : line.Value;
        }
    }
}
