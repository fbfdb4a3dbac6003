/*
 * Exposes three JSONP script methods that follow one pattern: read the stored account using the
 * application root, call the account, report or release services, then wrap a data object or an
 * error object in a ResponseJsonObject written out by WriteJsonpResponse. SetAccount has to store
 * an account first, because GetSetupData and ProcessSubmission stop with an accountSetupException
 * when GetAccount finds none. Exceptions raised inside each handler's try block become an
 * "exception" entry in the error object rather than escaping the method.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Services;
using System.Web.Script.Services;
using VelriRen.ApiIntegration.Services;
using VelriRen.ApiIntegration.Models;
using VelriRen.ApiIntegration.Models.Company;
using VelriRen.ApiIntegration.Models.ReportResult;
using VelriRen.ApiIntegration.Models.Activity;
using LeadApi.Model.Services;
using LeadApi.Model.JsonMappings;

namespace LeadApi.Website
{
    [System.ComponentModel.ToolboxItem(false)]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.Web.Services.WebServiceAttribute(Namespace = "http://tempuri.org/")]
    [ScriptService]
    public class LeadApi : System.Web.Services.WebService
    {
        /// <summary>
        /// The method returns nothing and writes to the response itself, so the client receives the
        /// JSONP text from WriteJsonpResponse rather than a serialized return value.
        /// </summary>
        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public void SetAccount(string callback, string url, string site, string username, string password, string memberId, string memberPassword)
        {
            JObject error, data;
            string appDataPath;

            try
            {
                // Server.MapPath("~") gives the physical application root, which every account and
                // freemail call in this class takes as its base path.
                appDataPath = Server.MapPath("~");

                // The member id and password are checked before anything is written; on refusal
                // SetAccount is never called and only the error is returned.
                if (AccountManagementService.HasPermissionsToSetAccount(appDataPath, memberId, memberPassword))
                {
                    AccountManagementService.SetAccount(appDataPath, url, site, username, password);

                    data = new JObject();
                    data.Add("accountSet", true);
                    error = null;
                }
                else
                {
                    data = null;
                    error = new JObject();
                    error.Add("memberAuthenticationException", "The member name and password are invalid. A valid member id and password are required to update an existing account.");
                }
            }
            catch (Exception e)
            {
                error = new JObject();
                error.Add("exception", e.ToString());
                data = null;
            }

            // Every path above leaves exactly one of error and data non-null before they are
            // wrapped.
            var result = new ResponseJsonObject(error, data);
            WriteJsonpResponse(callback, result.ToString());
        }

        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public void GetSetupData(string callback)
        {
            JObject error, data;
            // The account is read outside the try block, so only failures in the report calls
            // below are turned into an exception entry.
            var account = AccountManagementService.GetAccount(Server.MapPath("~"));

            if (account != null)
            {
                try
                {
                    #region Get Setup Data
                    // Seven reports run one after another with the account's credential; the first
                    // argument is either empty or a condition such as Inactive_Flag = False, and
                    // the second lists field names, e.g. First_Name, Last_Name for members.
                    var reportService = new ReportService(account.AuthenticationCredential);
                    var companyTypes = reportService.RunReport<CompanyType>(string.Empty, "Company_Type_Desc");
                    var owners = reportService.RunReport<OwnerLevel>(string.Empty, "Location");
                    var activityTypes = reportService.RunReport<ActivityType>("Inactive_Flag = False", "SO_Activity_Type_Desc");
                    var members = reportService.RunReport<Member>("Inactive_Flag = False", "First_Name, Last_Name");
                    var campaigns = reportService.RunReport<MarketingCampaign>("Inactive_Flag = False", "Marketing_ID");
                    var countries = reportService.RunReport<CountriesReportResult>(string.Empty, "Country");
                    var states = reportService.RunReport<StatesReportResult>(string.Empty, "State_ID");
                    // The account is read a second time and passed to the setup object together
                    // with the report results.
                    var acc = AccountManagementService.GetAccount(Server.MapPath("~"));
                    data = new SetupDataJsonObject(companyTypes, owners, activityTypes, members, campaigns, countries, states, acc);
                    error = null;
                    #endregion
                }
                catch (Exception e)
                {
                    error = new JObject();
                    error.Add("exception", e.ToString());
                    data = null;
                }
            }
            else
            {
                error = new JObject();
                error.Add("accountSetupException", "Account setup file doesn't exist. Account must be set with url, site, username, and password before using any other LeadApi web methods.");
                data = null;
            }

            var result = new ResponseJsonObject(error, data);
            WriteJsonpResponse(callback, result.ToString());
        }

        [WebMethod(EnableSession = true)]
        [ScriptMethod(ResponseFormat = ResponseFormat.Json)]
        public void ProcessSubmission(string callback, string leadSubmission)
        {
            JObject error, data;
            var appDataPath = Server.MapPath("~");
            var account = AccountManagementService.GetAccount(appDataPath);

            if (account != null)
            {
                Model.InputModels.LeadSubmissionInputModel input = null;
                // Empty or malformed text is validated as a submission with no fields.
                try { input = JsonConvert.DeserializeObject<Model.InputModels.LeadSubmissionInputModel>(leadSubmission); } catch (JsonException) { }
                // Falls back to an empty model so the validator never receives null.
                input = input ?? new Model.InputModels.LeadSubmissionInputModel();
                var validator = new SubmissionValidationService(account.AuthenticationCredential);
                // Validation uses the account's credential; only an empty message collection lets
                // the submission go on to release.
                var errorMessages = validator.GetValidation(input);
                
                if (errorMessages.Count < 1)
                {
                    try
                    {
                        // The freemail list is loaded on each submission and handed to the release
                        // service together with the credential.
                        var freemail = FreemailManagementService.GetFreemail(appDataPath);
                        var releaseService = new ReleaseManagementService(
                            account.AuthenticationCredential,
                            freemail.FreemailList);

                        releaseService.Release(input);

                        data = new JObject();
                        data.Add("leadSubmittedSuccessfully", true);
                        error = null;
                    }
                    catch (Exception e)
                    {
                        error = new JObject();
                        error.Add("exception", e.ToString());
                        data = null;
                    }
                }
                else
                {
                    error = new JObject();
                    // Each validation message is copied into a JSON array, so two failures give
                    // validationException: ["first", "second"].
                    var e = new { errorList = new JArray() };
                    errorMessages.ToList().ForEach(x => e.errorList.Add(x));
                    error.Add("validationException", e.errorList);
                    data = null;
                }
            }
            else
            {
                error = new JObject();
                error.Add("accountSetupException", "Account setup file doesn't exist. Account must be set with url, site, username, and password before using any other LeadApi web methods.");
                data = null;
            }
            
            var response = new ResponseJsonObject(error, data);
            WriteJsonpResponse(callback, response.ToString());
        }

        /// <summary>
        /// Accepts only dotted JavaScript identifiers such as cb_1 or app.handlers.onLead; names
        /// containing brackets, spaces, parentheses or a leading digit do not match.
        /// </summary>
        private static readonly Regex CallbackNamePattern = new Regex(
            @"^[A-Za-z_$][A-Za-z0-9_$]*(\.[A-Za-z_$][A-Za-z0-9_$]*)*$",
            RegexOptions.CultureInvariant);

        private void WriteJsonpResponse(string callback, string json)
        {
            var response = HttpContext.Current.Response;

            // A missing or non-matching callback ends the response with status 400 and no body, so
            // the JSON built by the caller is never sent.
            if (string.IsNullOrEmpty(callback) || !CallbackNamePattern.IsMatch(callback))
            {
                response.StatusCode = 400;
                response.End();
                return;
            }

            response.ContentType = "application/javascript";
            // Wraps the JSON as a function call, e.g. cb({"data":...});, which a page loading this
            // URL through a script tag runs as JavaScript.
            response.Write(string.Format("{0}({1});", callback, json));
            response.End();
        }
    }
}
