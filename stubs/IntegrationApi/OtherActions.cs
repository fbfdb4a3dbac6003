// Part of the stand-in for the business system's integration API: configurations, marketing
// records, member logins and member hashes.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace IntegrationApi.StandIn
{
    public static partial class ApiServer
    {
        static object GetPartnerConfigurationAction(XElement request)
        {
            return Copy(Get("Configuration", Int(request, "Id")));
        }

        /// <summary>
        /// Id 0 creates the configuration. Its type and status names come from the seeded
        /// ConfigurationType and ConfigStatuses rows, its questions get ids and their seeded text.
        /// </summary>
        static object UpdatePartnerConfigurationAction(XElement request)
        {
            var configuration = new XElement(Required(request, "Configuration"));
            var type = SeedRow("ConfigurationType", "RecID", Text(configuration, "ConfigurationTypeId"));
            if (type == null) throw Fault("Configuration type " + Int(configuration, "ConfigurationTypeId") + " was not found.");
            Set(configuration, "ConfigurationType", type.Value("Name"));
            Set(configuration, "Status", SeedValue("ConfigStatuses", "Config_Status_Recid", Text(configuration, "StatusId"), "ConfigStatus_Desc"));
            if (Int(configuration, "CompanyId") > 0) Get("Company", Int(configuration, "CompanyId"));
            if (Int(configuration, "ContactId") > 0) Get("Contact", Int(configuration, "ContactId"));
            Set(configuration, "LastUpdate", DateTime.Now);
            foreach (var question in configuration.Elements("ConfigurationQuestions").Elements())
            {
                if (Int(question, "Id") == 0) Set(question, "Id", NewId());
                var asked = seed.Elements("ConfigurationQuestion").FirstOrDefault(q => (int)q.Attribute("QuestionId") == Int(question, "QuestionId"));
                if (asked == null) throw Fault("Configuration question " + Int(question, "QuestionId") + " was not found.");
                foreach (var attribute in asked.Attributes()) Set(question, attribute.Name.LocalName, attribute.Value);
            }
            if (configuration.Element("ConfigurationQuestions") == null) configuration.Add(new XElement("ConfigurationQuestions"));
            Save("Configuration", configuration, Int(configuration, "Id"), "Id");
            return Copy(configuration);
        }

        static object FindPartnerConfigurationsAction(XElement request)
        {
            return new XElement("ConfigurationFindResults", Query(Table("Configuration").Values.Select(ConfigurationRow), request)
                .Select(row => new XElement("Configuration", new[] { "Id", "ConfigurationTypeId", "ConfigurationType", "StatusId", "Status", "CompanyId",
                    "ConfigurationName", "ContactName", "SerialNumber", "ModelNumber", "TagNumber", "ClosedFlag", "CompanyRecId" }
                    .Select(column => new XElement(column, row.Value(column))))));
        }

        /// <summary>
        /// A configuration as the find and the Configs report see it: the company by its string
        /// id and record id, the contact by name, closed as its status says.
        /// </summary>
        static Row ConfigurationRow(XElement configuration)
        {
            var company = Find("Company", Int(configuration, "CompanyId"));
            var contact = Find("Contact", Int(configuration, "ContactId"));
            return Scalars(configuration)
                .With("CompanyId", Text(company, "CompanyID"))
                .With("CompanyRecId", Int(company, "Id"))
                .With("ContactName", FullName(contact))
                .With("ClosedFlag", Conditions.IsTrue(SeedValue("ConfigStatuses", "Config_Status_Recid", Text(configuration, "StatusId"), "Closed_Flag")));
        }

        static object RecordCampaignImpressionAction(XElement request)
        {
            return RecordMarketing(request);
        }

        static object RecordEmailOpenedAction(XElement request)
        {
            return RecordMarketing(request);
        }

        static object RecordLinkClickedAction(XElement request)
        {
            return RecordMarketing(request);
        }

        static object RecordFormSubmissionAction(XElement request)
        {
            return RecordMarketing(request);
        }

        /// <summary>
        /// Stores a marketing record for a seeded campaign and, when one is named, a stored
        /// contact.
        /// </summary>
        static object RecordMarketing(XElement request)
        {
            var campaign = Text(request, "CampaignRecId");
            if (SeedRow("MarketingCampaign", "Marketing_Campaign_RecID", campaign) == null) throw Fault("Marketing campaign " + campaign + " was not found.");
            if (Int(request, "ContactRecId") > 0) Get("Contact", Int(request, "ContactRecId"));
            var record = new XElement(request.Name.LocalName.Replace("Action", ""), new XElement("Id", 0),
                request.Elements().Where(e => !IsCredential(e)));
            Save("Marketing", record, 0, "Id");
            return null;
        }

        static bool IsCredential(XElement element)
        {
            var name = element.Name.LocalName;
            return name == "CompanyName" || name == "IntegrationLoginId" || name == "IntegrationPassword" || name == "CompanyId";
        }

        static object CheckAuthenticationCredentialsAction(XElement request)
        {
            var login = Required(request, "Request");
            var valid = ActiveMember(Text(login, "MemberID")) != null
                && seed.Elements("MemberLogin").Any(m => string.Equals((string)m.Attribute("Member_ID"), Text(login, "MemberID"), StringComparison.OrdinalIgnoreCase)
                    && (string)m.Attribute("Password") == Text(login, "Password"));
            return new XElement("Response", new XElement("CredentialsCheck", valid ? "Valid" : "Invalid"));
        }

        /// <summary>
        /// A hash of the member, the company it is asked for and this integration login.
        /// </summary>
        static object CreateAuthenticatedMemberHashAction(XElement request)
        {
            var ask = Required(request, "Request");
            var member = ActiveMember(Text(ask, "MemberID"));
            if (member == null) throw Fault("Member " + Text(ask, "MemberID") + " was not found or can't log in.");
            using (var sha = SHA256.Create())
            {
                var bytes = sha.ComputeHash(Encoding.UTF8.GetBytes(member.Value("Member_ID") + "|" + Text(ask, "CompanyName") + "|" + Text(request, "CompanyName") + "|" + loginId));
                return new XElement("Hash", BitConverter.ToString(bytes).Replace("-", ""));
            }
        }

        static Row ActiveMember(string memberId)
        {
            var member = SeedRow("Member", "Member_ID", memberId);
            return member == null || Conditions.IsTrue(member.Value("Inactive_Flag")) || Conditions.IsTrue(member.Value("Disable_Login_Flag")) ? null : member;
        }
    }
}
