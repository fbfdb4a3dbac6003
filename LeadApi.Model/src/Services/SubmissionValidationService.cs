/*
 * Validates a lead submission one field at a time and returns the list of error messages, which is
 * empty when the submission passes. GetValidation calls every field check in a fixed order. Each
 * check returns either an empty string or one message, and AddIfNotNullOrWhitespace keeps only the
 * non-blank ones. Some checks are local: required, length cap and character whitelist. Lookup
 * checks query a report service through ReportSvc, which is created lazily from the credential
 * given to the constructor. A value counts as missing when its quoted, escaped filter condition
 * returns no rows.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using VelriRen.ApiIntegration;
using VelriRen.ApiIntegration.Helpers;
using VelriRen.ApiIntegration.Models;
using VelriRen.ApiIntegration.Models.Activity;
using VelriRen.ApiIntegration.Models.Company;
using VelriRen.ApiIntegration.Models.ReportResult;
using VelriRen.ApiIntegration.Services;
using LeadApi.Model.InputModels;

namespace LeadApi.Model.Services
{
    public class SubmissionValidationService
    {
        /// <summary>
        /// Text appended to every whitelist failure message. It must describe the same character
        /// set as the pattern below, or the messages will mislead users.
        /// </summary>
        protected const string WHITE_LIST_CHAR_DESCRIPTION_STRING = @"can have only the following characters: a-z, A-Z, 0-9, . (period), ' (single quote), - (hyphen), , (comma), and "" "" (space).";
        /// <summary>
        /// The pattern is anchored and uses *, so an empty string matches and optional fields pass
        /// when blank. For example, "O'Neil-Smith, Jr." matches, while "A&amp;B" and "Café" fail
        /// because &amp; and é are outside the class.
        /// </summary>
        protected const string WHITE_LIST_CHAR_REGEX_STRING = @"^[a-zA-Z0-9.'\-, ]*$";
        /// <summary>
        /// Built once and shared by all instances, so the pattern is not recompiled on each call.
        /// </summary>
        protected static readonly Regex WHITE_LIST_REGEX = new Regex(WHITE_LIST_CHAR_REGEX_STRING);

        /// <summary>
        /// Handed to ReportService on its first use. Changing it after that has no effect on the
        /// already-created service.
        /// </summary>
        protected AuthenticationCredential ApiCredential { get; set; }

        private ReportService reportSvc;
        /// <summary>
        /// Creates the service on first access, so a submission whose lookup fields are all blank
        /// never constructs one. Later lookups on this instance reuse the same object.
        /// </summary>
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

        /// <summary>
        /// Only stores the credential. No report service is built until a lookup needs one.
        /// </summary>
        public SubmissionValidationService(AuthenticationCredential apiCredential)
        {
            ApiCredential = apiCredential;
        }

        /// <summary>
        /// Every check runs even after earlier failures, so the result can hold several messages
        /// and the lookups can issue several report queries. Null fields are turned into empty
        /// strings because several validators read Length without a null check.
        /// ValidateOneAddressExists gets the raw values, since IsNullOrWhiteSpace accepts null. A
        /// null submission throws NullReferenceException on the first property read.
        /// </summary>
        public virtual IList<string> GetValidation(LeadSubmissionInputModel submission)
        {
            IList<string> validationResult = new List<string>();
            AddIfNotNullOrWhitespace(ValidateFirstName(submission.firstName ?? string.Empty), validationResult);
            AddIfNotNullOrWhitespace(ValidateLastName(submission.lastName ?? string.Empty), validationResult);
            AddIfNotNullOrWhitespace(ValidateCompany(submission.company ?? string.Empty), validationResult);
            AddIfNotNullOrWhitespace(ValidateEmail(submission.email ?? string.Empty), validationResult);
            AddIfNotNullOrWhitespace(ValidatePhone(submission.phone ?? string.Empty), validationResult);
            AddIfNotNullOrWhitespace(ValidateAddress1(submission.address1 ?? string.Empty), validationResult);
            AddIfNotNullOrWhitespace(ValidateCity(submission.city ?? string.Empty), validationResult);
            AddIfNotNullOrWhitespace(ValidateState(submission.state ?? string.Empty), validationResult);
            AddIfNotNullOrWhitespace(ValidateZip(submission.zip ?? string.Empty), validationResult);
            AddIfNotNullOrWhitespace(ValidateOneAddressExists(submission.address1, submission.city, submission.state, submission.zip), validationResult);
            AddIfNotNullOrWhitespace(ValidateCountry(submission.country ?? string.Empty), validationResult);
            AddIfNotNullOrWhitespace(ValidateComments(submission.comments ?? string.Empty), validationResult);
            AddIfNotNullOrWhitespace(ValidateCompanyType(submission.companyType ?? string.Empty), validationResult);
            AddIfNotNullOrWhitespace(ValidateCompanyTerritory(submission.companyTerritory ?? string.Empty), validationResult);
            AddIfNotNullOrWhitespace(ValidateActivityType(submission.activityType ?? string.Empty), validationResult);
            AddIfNotNullOrWhitespace(ValidateActivitySubject(submission.activitySubject ?? string.Empty), validationResult);
            AddIfNotNullOrWhitespace(ValidateActivityNote(submission.activityNote ?? string.Empty), validationResult);
            AddIfNotNullOrWhitespace(ValidateMemberId(submission.memberId ?? string.Empty), validationResult);
            AddIfNotNullOrWhitespace(ValidateMarketingCampaign(submission.marketingCampaign ?? string.Empty), validationResult);
            AddIfNotNullOrWhitespace(ValidateSubmissionUrl(submission.submissionUrl ?? string.Empty), validationResult);
            AddIfNotNullOrWhitespace(ValidatePageType(submission.pageType ?? string.Empty), validationResult);
            return validationResult;
        }

        /// <summary>
        /// Treats empty and whitespace-only strings as "no error", which is why validators signal
        /// success with "".
        /// </summary>
        protected virtual void AddIfNotNullOrWhitespace(string possibleValidationMsg, IList<string> validationResult)
        {
            if (!string.IsNullOrWhiteSpace(possibleValidationMsg))
            {
                validationResult.Add(possibleValidationMsg);
            }
        }

        /// <summary>
        /// Doubles single quotes so the value stays inside the quoted literal of a report
        /// condition. For example, O'Brien becomes O''Brien, giving State_ID = 'O''Brien'.
        /// </summary>
        private static string EscapeConditionValue(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Checks run in order and the first failure wins. A 31-letter name gets only the length
        /// message, even if it also holds invalid characters.
        /// </summary>
        protected virtual string ValidateFirstName(string firstName)
        {
            if (string.IsNullOrWhiteSpace(firstName))
            {
                return "First name is required.";
            }
            if (firstName.Length > 30)
            {
                return "First name can't exceed 30 characters.";
            }
            if (!WHITE_LIST_REGEX.IsMatch(firstName))
            {
                return $"First name {WHITE_LIST_CHAR_DESCRIPTION_STRING}";
            }
            return "";
        }

        /// <summary>
        /// Same rules as first name: required, at most 30 characters, whitelist only.
        /// </summary>
        protected virtual string ValidateLastName(string lastName)
        {
            if (string.IsNullOrWhiteSpace(lastName))
            {
                return "Last name is required.";
            }
            if (lastName.Length > 30)
            {
                return "Last name can't exceed 30 characters.";
            }
            if (!WHITE_LIST_REGEX.IsMatch(lastName))
            {
                return $"Last name {WHITE_LIST_CHAR_DESCRIPTION_STRING}";
            }
            return "";
        }

        /// <summary>
        /// Required, capped at 50 characters, whitelist characters only.
        /// </summary>
        protected virtual string ValidateCompany(string company)
        {
            if (string.IsNullOrWhiteSpace(company))
            {
                return "Company is required.";
            }
            if (company.Length > 50)
            {
                return "Company can't exceed 50 characters.";
            }
            if (!WHITE_LIST_REGEX.IsMatch(company))
            {
                return $"Company {WHITE_LIST_CHAR_DESCRIPTION_STRING}";
            }
            return "";
        }

        protected virtual string ValidateEmail(string email)
        {
            if (string.IsNullOrWhiteSpace(email))
            {
                return "Email is required.";
            }
            if (email.Length > 250)
            {
                return "Email can't exceed 250 characters.";
            }
            var validEmailRegex = new System.Text.RegularExpressions.Regex(@"^[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[A-Za-z0-9](?:[A-Za-z0-9-]*[A-Za-z0-9])?\.)+[A-Za-z0-9](?:[A-Za-z0-9-]*[A-Za-z0-9])?$");
            if (!validEmailRegex.IsMatch(email.ToLower()))
            {
                return "Email is invalid e.g. jdoe@company.example.";
            }
            return "";
        }

        /// <summary>
        /// Required and length checks apply to the cleansed value, not the raw input. Input that
        /// cleanses to blank is reported as missing even if the user typed something.
        /// </summary>
        protected virtual string ValidatePhone(string phone)
        {
            phone = DataCleanser.CleansePhone(phone);
            if (string.IsNullOrWhiteSpace(phone))
            {
                return "Phone is required. All non-numeric characters are removed from phone.";
            }

            if (phone.Length > 50)
            {
                return "Phone can't exceed 50 characters.";
            }
            return "";
        }

        /// <summary>
        /// Optional here, because blank passes both checks. Whether some address part is present is
        /// enforced by ValidateOneAddressExists.
        /// </summary>
        protected virtual string ValidateAddress1(string address1)
        {
            if (address1.Length > 50)
            {
                return "Address 1 can't exceed 50 characters.";
            }
            if (!WHITE_LIST_REGEX.IsMatch(address1))
            {
                return $"Address 1 {WHITE_LIST_CHAR_DESCRIPTION_STRING}";
            }
            return "";
        }

        /// <summary>
        /// Optional, capped at 50 characters, whitelist characters only. Blank passes.
        /// </summary>
        protected virtual string ValidateCity(string city)
        {
            if (city.Length > 50)
            {
                return "City can't exceed 50 characters.";
            }
            if (!WHITE_LIST_REGEX.IsMatch(city))
            {
                return $"City {WHITE_LIST_CHAR_DESCRIPTION_STRING}";
            }
            return "";
        }

        /// <summary>
        /// Blank state is allowed. Otherwise the value must match a State_ID row in the states
        /// report. It has no length or whitelist check, so the single quotes it may contain are
        /// escaped before going into the condition.
        /// </summary>
        protected virtual string ValidateState(string state)
        {
            if (!string.IsNullOrWhiteSpace(state))
            {
                var stateCount = ReportSvc.RunReport<StatesReportResult>($"State_ID = '{EscapeConditionValue(state)}'", 1);
                if (stateCount.Count < 1)
                {
                    return $"State {state} doesn't exist.";
                }
            }

            return "";
        }

        /// <summary>
        /// Optional, capped at 12 characters, whitelist characters only.
        /// </summary>
        protected virtual string ValidateZip(string zip)
        {
            if (zip.Length > 12)
            {
                return "Zip can't exceed 12 characters.";
            }
            if (!WHITE_LIST_REGEX.IsMatch(zip))
            {
                return $"Zip {WHITE_LIST_CHAR_DESCRIPTION_STRING}";
            }
            return "";
        }

        /// <summary>
        /// Passes when any one of the four parts is non-blank. For example, only zip "12345"
        /// passes. A state that fails its own lookup still satisfies this rule, because the two
        /// checks are independent.
        /// </summary>
        protected virtual string ValidateOneAddressExists(string address1, string city, string state, string zip)
        {
            if (string.IsNullOrWhiteSpace(address1) && string.IsNullOrWhiteSpace(city) && string.IsNullOrWhiteSpace(state)
                && string.IsNullOrWhiteSpace(zip))
            {
                return "At least one of the following fields are required: address 1, city, state, or zip.";
            }
            return "";
        }

        /// <summary>
        /// Blank country is allowed. Otherwise the value must match the Country column of the
        /// countries report.
        /// </summary>
        protected virtual string ValidateCountry(string country)
        {
            if (!string.IsNullOrWhiteSpace(country))
            {
                var countryCount = ReportSvc.RunReport<CountriesReportResult>($"Country = '{EscapeConditionValue(country)}'", 1);
                if (countryCount.Count < 1)
                {
                    return $"Country {country} doesn't exist.";
                }
            }

            return "";
        }

        /// <summary>
        /// Whitelist only, with no length cap. Empty comments pass.
        /// </summary>
        protected virtual string ValidateComments(string comments)
        {
            if (!WHITE_LIST_REGEX.IsMatch(comments))
            {
                return $"Comments {WHITE_LIST_CHAR_DESCRIPTION_STRING}";
            }
            return "";
        }

        /// <summary>
        /// Required. The description text, not an id, must match Company_Type_Desc in at least one
        /// row.
        /// </summary>
        protected virtual string ValidateCompanyType(string companyType)
        {
            if (string.IsNullOrWhiteSpace(companyType))
            {
                return "Company type is required.";
            }

            var companyTypeCount = ReportSvc.RunReport<CompanyType>($"Company_Type_Desc = '{EscapeConditionValue(companyType)}'", 1);
            if (companyTypeCount.Count < 1)
            {
                return $"Company type {companyType} doesn't exist.";
            }
            return "";
        }

        /// <summary>
        /// The territory text is matched against the Location column of the OwnerLevel report.
        /// </summary>
        protected virtual string ValidateCompanyTerritory(string companyTerritory)
        {
            if (string.IsNullOrWhiteSpace(companyTerritory))
            {
                return "Company territory is required.";
            }

            var counts = ReportSvc.RunReport<OwnerLevel>($"Location = '{EscapeConditionValue(companyTerritory)}'", 1);
            if (counts.Count < 1)
            {
                return $"Company territory {companyTerritory} doesn't exist.";
            }
            return "";
        }

        /// <summary>
        /// The added Inactive_Flag = false condition makes an existing but inactive type fail, with
        /// the "isn't an active" message.
        /// </summary>
        protected virtual string ValidateActivityType(string activityType)
        {
            if (string.IsNullOrWhiteSpace(activityType))
            {
                return "Activity type is required.";
            }

            var counts = ReportSvc.RunReport<ActivityType>($"SO_Activity_Type_Desc = '{EscapeConditionValue(activityType)}' and Inactive_Flag = false", 1);
            if (counts.Count < 1)
            {
                return $"Activity type {activityType} isn't an active activity type.";
            }
            return "";
        }

        /// <summary>
        /// Required, capped at 100 characters, whitelist characters only. The first failing rule
        /// decides the message.
        /// </summary>
        protected virtual string ValidateActivitySubject(string activitySubject)
        {
            if (string.IsNullOrWhiteSpace(activitySubject))
            {
                return "Activity subject is required.";
            }
            if (activitySubject.Length > 100)
            {
                return "Activity subject can't exceed 100 characters.";
            }
            if (!WHITE_LIST_REGEX.IsMatch(activitySubject))
            {
                return $"Activity subject {WHITE_LIST_CHAR_DESCRIPTION_STRING}";
            }
            return "";
        }

        /// <summary>
        /// Optional, with no length cap. Only the whitelist applies, and empty passes.
        /// </summary>
        protected virtual string ValidateActivityNote(string activityNote)
        {
            if (!WHITE_LIST_REGEX.IsMatch(activityNote))
            {
                return $"Activity note {WHITE_LIST_CHAR_DESCRIPTION_STRING}";
            }
            return "";
        }

        /// <summary>
        /// Unlike the other lookups, RunReport is called here without the second argument. Only
        /// rows with Inactive_Flag = false count as a match.
        /// </summary>
        protected virtual string ValidateMemberId(string memberId)
        {
            if (string.IsNullOrWhiteSpace(memberId))
            {
                return "MemberId is required.";
            }

            var counts = ReportSvc.RunReport<Member>($"Member_ID = '{EscapeConditionValue(memberId)}' and Inactive_Flag = false");
            if (counts.Count < 1)
            {
                return $"MemberId {memberId} isn't an active MemberId.";
            }
            return "";
        }

        /// <summary>
        /// Matched against Marketing_ID, so callers must send the campaign's id rather than its
        /// name. Inactive campaigns fail.
        /// </summary>
        protected virtual string ValidateMarketingCampaign(string marketingCampaign)
        {
            if (string.IsNullOrWhiteSpace(marketingCampaign))
            {
                return "Marketing campaign is required.";
            }

            var counts = ReportSvc.RunReport<MarketingCampaign>($"Marketing_ID = '{EscapeConditionValue(marketingCampaign)}' and Inactive_Flag = false", 1);
            if (counts.Count < 1)
            {
                return $"Marketing campaign {marketingCampaign} isn't an active marketing campaign.";
            }
            return "";
        }

        /// <summary>
        /// Only presence is checked. Any non-blank text, including characters outside the whitelist
        /// and any length, passes.
        /// </summary>
        protected virtual string ValidateSubmissionUrl(string submissionUrl)
        {
            if (string.IsNullOrWhiteSpace(submissionUrl))
            {
                return "Submission url is required.";
            }
            return "";
        }

        /// <summary>
        /// Optional, capped at 100 characters, whitelist characters only. Blank passes both checks.
        /// </summary>
        protected virtual string ValidatePageType(string pageType)
        {
            if (pageType.Length > 100)
            {
                return "Page type can't exceed 100 characters.";
            }
            if (!WHITE_LIST_REGEX.IsMatch(pageType))
            {
                return $"Page type {WHITE_LIST_CHAR_DESCRIPTION_STRING}";
            }
            return "";
        }
    }
}
