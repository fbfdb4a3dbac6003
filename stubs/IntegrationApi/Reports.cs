// Part of the stand-in for the business system's integration API: RunReportQueryAction, over
// the seed file's rows or over views of the stored records.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace IntegrationApi.StandIn
{
    public static partial class ApiServer
    {
        static readonly Dictionary<string, Func<IEnumerable<Row>>> Views = new Dictionary<string, Func<IEnumerable<Row>>>(StringComparer.OrdinalIgnoreCase)
        {
            { "Company", CompanyView },
            { "CompanyAddress", CompanyAddressView },
            { "CompanyGroup", CompanyGroupView },
            { "Contact", ContactView },
            { "Contacts", ContactsView },
            { "ContactName", ContactView },
            { "ContactCommunication", ContactCommunicationView },
            { "ContactGroup", ContactGroupView },
            { "Opportunity", OpportunityView },
            { "OpportunityCustomFields", OpportunityCustomFieldsView },
            { "Activity", ActivityView },
            { "Service", ServiceView },
            { "Configs", ConfigsView },
            { "Configuration", ConfigurationView },
        };

        static object RunReportQueryAction(XElement request)
        {
            var name = Text(request, "ReportName");
            Func<IEnumerable<Row>> view;
            IEnumerable<Row> rows;
            if (Views.TryGetValue(name, out view)) rows = view();
            else if (seed.Elements("Report").Any(r => string.Equals((string)r.Attribute("Name"), name, StringComparison.OrdinalIgnoreCase))) rows = SeedRows(name);
            else throw Fault("Report " + name + " was not found.");
            return new XElement("Results", Query(rows, request).Select(row =>
                new XElement("ResultRow", row.Select(column => new XElement("Value", new XAttribute("Name", column.Key), column.Value)))));
        }

        static IEnumerable<XElement> Companies
        {
            get { return Table("Company").Values; }
        }

        static string OwnerLevelOf(string location)
        {
            return SeedValue("OwnerLevel", "Location", location, "Owner_Level_RecID");
        }

        static IEnumerable<Row> CompanyView()
        {
            return Companies.Select(company =>
            {
                var profile = Find("Profile", Int(company, "Id"));
                return new Row()
                    .With("Company_RecID", Int(company, "Id"))
                    .With("Company_ID", Text(company, "CompanyID"))
                    .With("Company_Name", Text(company, "CompanyName"))
                    .With("Company_Type_Desc", Text(company, "Type"))
                    .With("Market_Desc", Text(company, "Market"))
                    .With("Lead_Flag", Bool(profile, "IsLead"))
                    .With("Lead_Source", Text(profile, "LeadSource"))
                    .With("Owner_Level_RecID", OwnerLevelOf(Text(company, "Territory")))
                    .With("Unsubscribe_Flag", Bool(profile, "IsUnsubscribedFromEmail"))
                    .With("Delete_Flag", false)
                    .With("Date_Entered", (string)company.Attribute("Entered"));
            });
        }

        static IEnumerable<Row> CompanyAddressView()
        {
            return Companies.SelectMany(company => company.Elements("Addresses").Elements().Select(address => new Row()
                .With("Company_Address_RecID", Int(address, "Id"))
                .With("Company_RecID", Int(company, "Id"))
                .With("Company_Name", Text(company, "CompanyName"))
                .With("Company_ID", Text(company, "CompanyID"))
                .With("Site_Name", Text(address, "SiteName"))
                .With("Address_Line1", StreetLine(address, 0))
                .With("Address_Line2", StreetLine(address, 1))
                .With("City", Text(address, "City"))
                .With("State_ID", Text(address, "State"))
                .With("Zip", Text(address, "Zip"))
                .With("Country", Text(address, "Country"))
                .With("PhoneNbr", Text(company, "PhoneNumber"))
                .With("PhoneNbr_Fax", Text(company, "FaxNumber"))
                .With("Default_Mail_Flag", Bool(address, "DefaultFlag"))
                .With("Default_Ship_Flag", Bool(address, "DefaultFlag"))
                .With("Default_Bill_Flag", Bool(address, "DefaultFlag"))
                .With("Default_Flag", Bool(address, "DefaultFlag"))
                .With("Inactive_Flag", Bool(address, "InactiveFlag"))
                .With("Last_Update", (string)company.Attribute("Updated"))));
        }

        static IEnumerable<Row> ContactView()
        {
            return Table("Contact").Values.Select(contact =>
            {
                var company = Find("Company", Int(contact, "CompanyRecID"));
                return new Row()
                    .With("Contact_RecID", Int(contact, "Id"))
                    .With("Company_RecID", Int(contact, "CompanyRecID"))
                    .With("Company_ID", Text(contact, "CompanyId"))
                    .With("First_Name", Text(contact, "FirstName"))
                    .With("Last_Name", Text(contact, "LastName"))
                    .With("Contact_Name", FullName(contact))
                    .With("Default_Email", Text(contact, "Email"))
                    .With("Default_Flag", IsDefaultContact(contact))
                    .With("Company_Address_RecID", Int(DefaultAddress(company), "Id"))
                    .With("Unsubscribe_Flag", Bool(contact, "UnsubscribeFlag"))
                    .With("Inactive_Flag", Bool(contact, "Inactive"));
            });
        }

        static IEnumerable<Row> ContactsView()
        {
            return Table("Contact").Values.Select(contact =>
            {
                var company = Find("Company", Int(contact, "CompanyRecID"));
                var address = DefaultAddress(company);
                return new Row()
                    .With("Contact_RecID", Int(contact, "Id"))
                    .With("First_Name", Text(contact, "FirstName"))
                    .With("Last_Name", Text(contact, "LastName"))
                    .With("Company_Name", Text(company, "CompanyName"))
                    .With("Phone", Text(contact, "Phone"))
                    .With("Email", Text(contact, "Email"))
                    .With("Type", Text(contact, "Type"))
                    .With("Default_Flag", IsDefaultContact(contact))
                    .With("DisablePortalLogin", Bool(contact, "DisablePortalLogin"))
                    .With("Last_Update", (string)contact.Attribute("Updated"))
                    .With("Universal_Formatted_Last_Update", (string)contact.Attribute("Updated"))
                    .With("Portal_Security_Level", Int(contact, "PortalSecurityLevel"))
                    .With("CompanyRecID", Int(contact, "CompanyRecID"))
                    .With("Address1", StreetLine(address, 0))
                    .With("Address2", StreetLine(address, 1))
                    .With("City", Text(address, "City"))
                    .With("State", Text(address, "State"))
                    .With("Zip", Text(address, "Zip"))
                    .With("Country", Text(address, "Country"));
            });
        }

        static IEnumerable<Row> ContactCommunicationView()
        {
            return Table("Communication").Values.Select(item => new Row()
                .With("Contact_Communication_RecID", Int(item, "Id"))
                .With("Contact_RecID", Int(item, "ContactId"))
                .With("Communication_Type_RecID", seed.Elements("CommunicationType")
                    .Where(t => string.Equals((string)t.Attribute("Type"), Text(item, "CommunicationType"), StringComparison.OrdinalIgnoreCase)
                        && string.Equals((string)t.Attribute("Description"), Text(item, "CommunicationDescription"), StringComparison.OrdinalIgnoreCase))
                    .Select(t => (string)t.Attribute("RecID")).FirstOrDefault())
                .With("Communication_Name", Text(item, "CommunicationDescription"))
                .With("Default_Flag", Bool(item, "DefaultFlag"))
                .With("Contact_Communication_Desc", Text(item, "NewCommunicationValue"))
                .With("Extension", Text(item, "NewCommunicationValueExtension"))
                .With("Last_Update", (string)item.Attribute("Updated")));
        }

        static IEnumerable<Row> ContactGroupView()
        {
            return Table("ContactGroup").Values.Select(membership =>
            {
                var group = SeedRow("GroupType", "Group_Type_RecID", Text(membership, "GroupID"));
                return new Row()
                    .With("Contact_Group_RecID", Int(membership, "Id"))
                    .With("Group_Type_RecID", Int(membership, "GroupID"))
                    .With("Group_Type_Desc", group.Value("Company_Group_Name"))
                    .With("Contact_RecID", Int(membership, "ContactID"))
                    .With("Unsubscribe_Flag", Bool(membership, "Unsubscribe_Flag"))
                    .With("Last_Update", (string)membership.Attribute("Updated"))
                    .With("Public_Flag", Conditions.IsTrue(group.Value("Public_Flag")))
                    .With("Public_Description", group.Value("Public_Description"))
                    .With("Inactive_Flag", Conditions.IsTrue(group.Value("Inactive_Flag")))
                    .With("Company_RecID", Int(Find("Contact", Int(membership, "ContactID")), "CompanyRecID"));
            });
        }

        /// <summary>
        /// One row per company and group that its contacts belong to: whether its default
        /// contact and all its contacts are subscribed, and whether none is.
        /// </summary>
        static IEnumerable<Row> CompanyGroupView()
        {
            return ContactGroupView().GroupBy(m => new { Company = m.Value("Company_RecID"), Group = m.Value("Group_Type_RecID") }).Select(g =>
            {
                var subscribed = g.Where(m => !Conditions.IsTrue(m.Value("Unsubscribe_Flag"))).Select(m => int.Parse(m.Value("Contact_RecID"))).ToList();
                var contacts = Table("Contact").Values.Where(c => Text(c, "CompanyRecID") == g.Key.Company).ToList();
                return new Row()
                    .With("Company_RecID", g.Key.Company)
                    .With("Group_Type_RecID", g.Key.Group)
                    .With("DefaultContact_Flag", contacts.Any(c => IsDefaultContact(c) && subscribed.Contains(Int(c, "Id"))))
                    .With("AllContacts_Flag", contacts.All(c => subscribed.Contains(Int(c, "Id"))))
                    .With("Unsubscribe_Flag", subscribed.Count == 0);
            });
        }

        static bool OpportunityIsClosed(XElement opportunity)
        {
            var closed = Text(opportunity, "DateClosed");
            return (closed.Length > 0 && !closed.StartsWith("0001"))
                || Conditions.IsTrue(SeedValue("OpportunityStatus", "SO_Opp_Status_Desc", Text(opportunity, "Status"), "Closed_Flag"));
        }

        static IEnumerable<Row> OpportunityView()
        {
            return Table("Opportunity").Values.Select(opportunity =>
            {
                var company = Find("Company", Int(opportunity.Element("Company"), "Id"));
                var contact = Find("Contact", Int(opportunity.Element("Contact"), "Id"));
                var revenue = opportunity.Elements("ForecastDetails").Elements().Sum(d => Number(d, "Revenue") + Number(d, "RecurringRevenue"));
                var cost = opportunity.Elements("ForecastDetails").Elements().Sum(d => Number(d, "Cost") + Number(d, "RecurringCost"));
                var rep = SeedRow("Member", "Member_ID", Text(opportunity, "PrimarySalesRep"));
                var rep2 = SeedRow("Member", "Member_ID", Text(opportunity, "SecondarySalesRep"));
                return new Row()
                    .With("Opportunity_RecID", Int(opportunity, "Id"))
                    .With("Opportunity_Name", Text(opportunity, "OpportunityName"))
                    .With("so_type_recid", SeedValue("OpportunityType", "SO_Type_Desc", Text(opportunity, "OpportunityType"), "SO_Type_RecID"))
                    .With("so_Type", Text(opportunity, "OpportunityType"))
                    .With("Date_Became_Lead", Text(opportunity, "DateBecameLead"))
                    .With("Opportunity_Desc", Text(opportunity, "Description"))
                    .With("owner_level_recid", OwnerLevelOf(Text(opportunity, "Location")))
                    .With("Location", Text(opportunity, "Location"))
                    .With("billing_unit_recid", SeedValue("BillingUnit", "BusGroup", Text(opportunity, "BusinessUnit"), "Billing_Unit_RecID"))
                    .With("BusGroup", Text(opportunity, "BusinessUnit"))
                    .With("Company_RecID", Int(company, "Id"))
                    .With("CompanyRecId", Int(company, "Id"))
                    .With("Company_Name", Text(company, "CompanyName"))
                    .With("Contact_RecID", Int(contact, "Id"))
                    .With("Contact_Name", FullName(contact))
                    .With("Status_RecID", SeedValue("OpportunityStatus", "SO_Opp_Status_Desc", Text(opportunity, "Status"), "SO_Opp_Status_RecID"))
                    .With("Status", Text(opportunity, "Status"))
                    .With("Sales_Stage", Text(opportunity, "Stage"))
                    .With("Rating", Text(opportunity, "Rating"))
                    .With("Probability", Int(opportunity, "CloseProbability"))
                    .With("Expected_Close_Date", Text(opportunity, "ExpectedCloseDate"))
                    .With("Date_Closed", OpportunityIsClosed(opportunity) ? Text(opportunity, "DateClosed") : "")
                    .With("Closed_By", Text(opportunity, "ClosedBy"))
                    .With("Closed_Flag", OpportunityIsClosed(opportunity))
                    .With("Total_Revenue", revenue)
                    .With("Total_Cost", cost)
                    .With("marketing", Text(opportunity, "MarketingCampaign"))
                    .With("Agreement_Type", Text(opportunity, "AgreementType"))
                    .With("Sales_Rep1", Text(opportunity, "PrimarySalesRep"))
                    .With("Sales_Rep1_FullName", rep == null ? "" : rep.Value("First_Name") + " " + rep.Value("Last_Name"))
                    .With("Sales_Rep2", Text(opportunity, "SecondarySalesRep"))
                    .With("Sales_Rep2_FullName", rep2 == null ? "" : rep2.Value("First_Name") + " " + rep2.Value("Last_Name"))
                    .With("Date_Update", (string)opportunity.Attribute("Updated"))
                    .With("Universal_Formatted_Date_Update", (string)opportunity.Attribute("Updated"))
                    .With("Entered_By", Text(opportunity, "EnteredBy"));
            });
        }

        static IEnumerable<Row> OpportunityCustomFieldsView()
        {
            return Table("Opportunity").Values.SelectMany(opportunity => opportunity.Elements("OpportunityCustomFields").Elements().Select(field => new Row()
                .With("Opportunity_RecID", Int(opportunity, "Id"))
                .With("opportunity_customfield", Text(field, "CustomField"))
                .With("opportunity_customvalue", Text(field, "CustomValue"))));
        }

        static IEnumerable<Row> ActivityView()
        {
            return Table("Activity").Values.Select(activity =>
            {
                var company = CompanyByCompanyId(Text(activity, "CompanyId"));
                var contact = activity.Element("Contact");
                var campaign = SeedRow("MarketingCampaign", "Marketing_ID", Text(activity, "Campaign"));
                var type = SeedRow("ActivityType", "SO_Activity_Type_Desc", Text(activity, "Type"));
                var status = SeedRow("ActivityStatus", "SO_Act_Status_Desc", Text(activity, "Status"));
                var time = activity.Element("TimeRange");
                return new Row()
                    .With("SO_Activity_Recid", Int(activity, "Id"))
                    .With("Contact_RecID", Int(contact, "ContactId"))
                    .With("Opportunity_Recid", Int(activity, "OpportunityId"))
                    .With("Subject", Text(activity, "Subject"))
                    .With("SR_Service_Recid", Int(activity, "TicketId"))
                    .With("Date_Entered", (string)activity.Attribute("Entered"))
                    .With("Company_RecID", Int(company, "Id"))
                    .With("so_activity_type_desc", Text(activity, "Type"))
                    .With("SO_Activity_Type_RecID", type == null ? "" : type.Value("SO_Activity_Type_RecID"))
                    .With("Last_Update", (string)activity.Attribute("Updated"))
                    .With("Opportunity_Name", Text(Find("Opportunity", Int(activity, "OpportunityId")), "OpportunityName"))
                    .With("Company_Name", Text(company, "CompanyName"))
                    .With("Assign_To", Text(activity, "AssignTo"))
                    .With("Company_ID", Text(activity, "CompanyId"))
                    .With("contact_name", FullName(contact))
                    .With("Date_Time_Start", Text(time, "StartTime"))
                    .With("Date_Time_End", Text(time, "EndTime"))
                    .With("Reminder_Minutes", Int(activity, "ReminderMinutes"))
                    .With("so_act_status_recid", status == null ? "" : status.Value("SO_Act_Status_RecID"))
                    .With("statusdesc", Text(activity, "Status"))
                    .With("closed_flag", status != null && Conditions.IsTrue(status.Value("Closed_Flag")))
                    .With("agr_header_recid", Int(activity, "AgreementId"))
                    .With("Marketing_Campaign_RecID", campaign == null ? "" : campaign.Value("Marketing_Campaign_RecID"))
                    .With("Marketing_ID", Text(activity, "Campaign"))
                    .With("Company_Owner_Level_Recid", OwnerLevelOf(Text(company, "Territory")));
            });
        }

        static IEnumerable<Row> ServiceView()
        {
            return Table("Ticket").Values.Select(ticket =>
            {
                var status = SeedRows("ServiceStatus").FirstOrDefault(s => Conditions.CompareValues(s.Value("Service_Status_Desc"), Text(ticket, "StatusName")) == 0
                    && Conditions.CompareValues(s.Value("Board_Name"), Text(ticket, "Board")) == 0);
                return new Row()
                    .With("TicketNbr", Int(ticket, "Id"))
                    .With("owner_level_recid", OwnerLevelOf(Text(ticket, "Location")))
                    .With("Location", Text(ticket, "Location"))
                    .With("SR_Board_RecID", SeedValue("ServiceBoard", "Board_Name", Text(ticket, "Board"), "SR_Board_RecID"))
                    .With("Board_Name", Text(ticket, "Board"))
                    .With("Site_Name", Text(ticket, "SiteName"))
                    .With("sr_status_recid", status == null ? "" : status.Value("SR_Status_RecID"))
                    .With("Urgency", Text(ticket, "Priority"))
                    .With("status_description", Text(ticket, "StatusName"))
                    .With("Closed_Flag", status != null && Conditions.IsTrue(status.Value("Closed_Flag")))
                    .With("Type_RecID", SeedValue("ServiceType", "ServiceType", Text(ticket, "ServiceType"), "SR_Type_RecID"))
                    .With("ServiceType", Text(ticket, "ServiceType"))
                    .With("company_name", Text(ticket, "CompanyName"))
                    .With("company_recid", Int(CompanyByCompanyId(Text(ticket, "CompanyId")), "Id"))
                    .With("contact_name", Text(ticket, "ContactName"))
                    .With("contact_recid", Int(ticket, "ContactRecId"))
                    .With("Address_Line1", Text(ticket, "AddressLine1"))
                    .With("Address_Line2", Text(ticket, "AddressLine2"))
                    .With("City", Text(ticket, "City"))
                    .With("State", Text(ticket, "StateId"))
                    .With("PostalCode", Text(ticket, "Zip"))
                    .With("Country", Text(ticket, "Country"))
                    .With("Summary", Text(ticket, "Summary"))
                    .With("Detail_Description", Text(ticket, "ProblemDescription"))
                    .With("Resolution", Text(ticket, "Resolution"))
                    .With("AGR_Header_RecID", Int(ticket, "AgreementId") > 0 ? Text(ticket, "AgreementId") : "")
                    .With("date_entered", (string)ticket.Attribute("Entered"))
                    .With("Last_Update", (string)ticket.Attribute("Updated"))
                    .With("Date_Required", Text(ticket, "DateReq").StartsWith("0001") ? "" : Text(ticket, "DateReq"))
                    .With("Hours_Budget", Text(ticket, "BudgetHours"));
            });
        }

        static IEnumerable<Row> ConfigsView()
        {
            return Table("Configuration").Values.Select(configuration => ConfigurationRow(configuration)
                .With("Owner_Level_RecID", Int(configuration, "OwnerLevelId"))
                .With("Universal_Formatted_Warranty_Expiration", Text(configuration, "WarrantyExpiration")));
        }

        /// <summary>
        /// One row per configuration question; a configuration without questions gives one row.
        /// </summary>
        static IEnumerable<Row> ConfigurationView()
        {
            return Table("Configuration").Values.SelectMany(configuration =>
            {
                var row = ConfigurationRow(configuration);
                var questions = configuration.Elements("ConfigurationQuestions").Elements().ToList();
                return (questions.Count == 0 ? new List<XElement> { null } : questions).Select(question => new Row()
                    .With("CS_Survey_RecID", Int(question, "Id"))
                    .With("Config_Type", row.Value("ConfigurationType"))
                    .With("Config_Name", row.Value("ConfigurationName"))
                    .With("Manufacturer", Text(configuration.Element("ManufacturerCompany"), "Name"))
                    .With("Serial_Number", row.Value("SerialNumber"))
                    .With("Model_Number", row.Value("ModelNumber"))
                    .With("Tag_Number", row.Value("TagNumber"))
                    .With("Date_Purchased", row.Value("PurchaseDate"))
                    .With("Date_Installed", row.Value("InstallationDate"))
                    .With("Date_Expiration", row.Value("WarrantyExpiration"))
                    .With("Company_RecID", row.Value("CompanyRecId"))
                    .With("Company_Name", Text(Find("Company", Int(configuration, "CompanyId")), "CompanyName"))
                    .With("Contact_RecID", Int(configuration, "ContactId"))
                    .With("Contact_Name", row.Value("ContactName"))
                    .With("Owner_Level_RecID", Int(configuration, "OwnerLevelId"))
                    .With("Billing_Unit_RecID", Int(configuration, "BillingUnitId"))
                    .With("Notes", row.Value("Notes"))
                    .With("ConfigStatus", row.Value("Status"))
                    .With("Seq_Nbr", Int(question, "SequenceNumber"))
                    .With("Question", Text(question, "Question"))
                    .With("Answer", Text(question, "Answer"))
                    .With("Config_RecID", Int(configuration, "Id")));
            });
        }
    }
}
