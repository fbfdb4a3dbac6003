using System;
using System.Collections.Generic;
using System.Linq;
using VelriRen.ApiIntegration.Interfaces;
using VelriRen.ApiIntegration.Models.Actions;
using VelriRen.ApiIntegration.Models.Company;
using VelriRen.ApiIntegration.Models;
using VelriRen.ApiIntegration.Helpers.Company;
using VelriRen.ApiIntegration.Helpers;
using VelriRen.ApiIntegration.Models.FindResult;
using System.Text.RegularExpressions;

namespace VelriRen.ApiIntegration.Services.Company
{
	/// <summary>
	/// This class is used for CRUD operations on Companies.
	/// </summary>
	public class CompanyService
	{

		/// <summary>
		/// Upper bound on generated company IDs; both the formatting step and the uniqueness
		/// padding truncate to this length.
		/// </summary>
		public const int MAX_COMPANY_ID_LENGTH = 20;

		/// <summary>
		/// Interface for Api Calls.
		/// </summary>
		private IApiWebService apiWebService;

		private ApiHelper apiHelper;

		/// <summary>
		/// Helper class specific to Company API Login.
		/// </summary>
		private CompanyApiHelper companyApiHelper;

		/// <summary>
		/// Reference to the AuthenticationInformation object passed in the constructor.
		/// This object is used to pass passed into constructors on all other possibly needed services. 
		/// </summary>
		private AuthenticationCredential authenticationCredential;

		private ActionService actionSvc;

		/// <summary>
		/// Created on first use and then reused, so every action this service runs shares its web
		/// service and credential.
		/// </summary>
		protected ActionService ActionSvc
		{
			get
			{
				if (actionSvc == null)
				{
					actionSvc = new ActionService(apiWebService, this.authenticationCredential);
				}
				return actionSvc;
			}
		}

		/// <summary>
		/// Builds a default web service from the credential's Url; a null credential throws here
		/// before any call is made.
		/// </summary>
		public CompanyService(AuthenticationCredential authenticationCredential) : this(new SimpleApiWebService(authenticationCredential.Url), authenticationCredential)
		{ 
		}

		public CompanyService(IApiWebService apiWebService, AuthenticationCredential authenticationCredential)
		{
			this.authenticationCredential = authenticationCredential;
			companyApiHelper = new CompanyApiHelper();
			this.apiWebService = apiWebService;
			apiHelper = new ApiHelper();
		}

		/// <summary>
		/// Creates a company and first contact without setting the contact as the companies default contact.
		/// </summary>
		/// <param name="companyName"></param>
		/// <param name="contactFirstName"></param>
		/// <returns>Returns a model containing both the created Company and the created Contact.</returns>
		public CompanyAndContact CreateCompanyAndContact(string companyName, string contactFirstName)
		{
			return CreateCompanyAndContact(companyName, contactFirstName, false);
		}

		/// <summary>
		/// Creates a company and first contact and optionally set the contact as the companies default contact.
		/// </summary>
		/// <param name="companyName"></param>
		/// <param name="contactFirstName"></param>
		/// <returns>Returns a model containing both the created Company and the created Contact.</returns>
		public CompanyAndContact CreateCompanyAndContact(string companyName, string contactFirstName, bool setAsDefault)
		{
			// This contact service builds its own web service from the credential rather than
			// reusing the one injected into this instance.
			PartnerContactService contactService = new PartnerContactService(authenticationCredential);
			// The company must exist first because the contact is created against its CompanyID.
			Models.Company.Company company = CreateCompany(companyName);
			PartnerContact contact = contactService.CreateContact(company.CompanyID, contactFirstName);
			// Setting the default costs a third call; when it is false the company is left with no
			// default contact set here.
			if (setAsDefault)
			{
				SetDefaultContact(company, contact);
			}
			return new CompanyAndContact(company, contact);
		}


		/// <summary>
		/// This method parses a company name and creates a company with a unique company id
		/// </summary>
		/// <param name="companyName"></param>
		/// <returns>Returns a Models.Company</returns>
		public Models.Company.Company CreateCompany(string companyName)
		{
			// The ID is derived from the name and checked for uniqueness, which can take several
			// report queries before the create call.
			var company = new Models.Company.Company(GetUniqueFormattedCompanyIdFromCompanyName(companyName), companyName);
			return CreateCompany(company);
		}


		/// <summary>
		/// Create a company exactly as given. 
        /// This method runs no checks or cleansing on the data provided.
        /// If you need the data formatted for you, you should use the other CreateCompany methods.
		/// </summary>
		/// <param name="company"></param>
		/// <returns></returns>
		public Models.Company.Company CreateCompany(Models.Company.Company company)
		{
			return CreateCompany(company, false);
		}

		/// <summary>
		/// Create a company object exactly as it is passed.
		/// </summary>
		/// <param name="company">A Company object to save to the database. CompanyID must not already exist.</param>
		/// <param name="cleanseCompany">If true, strings on the company object are cleansed.</param>
		/// <returns>Returns the saved company object.</returns>
		public virtual Models.Company.Company CreateCompany(Models.Company.Company company, bool cleanseCompany)
		{
			// A company with Id above zero is rejected, so a saved object can never be sent as a
			// create.
			if (company == null) throw new ArgumentNullException("company");
			if (company.Id > 0) throw new ArgumentException("company has already been saved to database.");

            if (cleanseCompany)
            {
                // Cleansing changes the passed object in place, so the caller sees the cleansed
                // strings too.
                DataCleanser.CleanseCompany(company);
            }

			string xml = companyApiHelper.ConvertCompanyToXml(Constants.XmlType.Create, company, authenticationCredential);
			string xmlResult = apiWebService.ProcessClientAction(xml);
			// Only the first company in the response is read and returned, not the object passed
			// in.
			return companyApiHelper.ConvertXmlToCompany(xmlResult, 1);
		}

		/// <summary>
		/// Updates a company in VelriRen. Must have VelriRen RecId property set.
		/// </summary>
		/// <param name="company"></param>
		/// <returns>Returns Models.Company.Company</returns>
        public Models.Company.Company UpdateCompany(Models.Company.Company company)
        {
            return UpdateCompany(company, false);
        }

		/// <summary>
		/// Updates a company in VelriRen. Must have VelriRen RecId property set.
		/// </summary>
		/// <param name="company">A company Id must be set to something other than 0.</param>
        /// <param name="cleanseCompany">If true, the company object's string properties will be cleansed.</param>
		/// <returns>Returns Models.Company.Company</returns>
        public virtual Models.Company.Company UpdateCompany(Models.Company.Company company, bool cleanseCompany)
		{
			// Runs before the create or edit choice so that a company with only one of Id or
			// CompanyRecID set is still sent as an edit.
			syncCompanyRecIdProperties(company);
            if (cleanseCompany)
            {
                DataCleanser.CleanseCompany(company);
            }

			//The ProcessAction API will not recognize an 
			//edit with Recid = 0, so if we have a Recid = 0, we will use an add.
			Constants.XmlType xmlType = company.CompanyRecID == 0 || company.Id == 0 ? Constants.XmlType.Create : Constants.XmlType.Update;
			string xml = companyApiHelper.ConvertCompanyToXml(xmlType, company, authenticationCredential);
			string xmlResult = apiWebService.ProcessClientAction(xml);
			return companyApiHelper.ConvertXmlToCompany(xmlResult, 1);
		}

		/// <summary>
		/// Gets a company.
		/// </summary>
		/// <param name="id">RecID of company</param>
		/// <returns></returns>
		public Models.Company.Company GetCompany(int id)
		{
			string xml = companyApiHelper.FormatGetCompanyByRecIdXml(id, authenticationCredential);
			string xmlResult = apiWebService.ProcessClientAction(xml);
			return companyApiHelper.ConvertXmlToCompany(xmlResult, 1);
		}

		/// <summary>
		/// Gets a company.
		/// </summary>
		/// <param name="companyId">CompanyId of the company</param>
		/// <returns>Company with all attributes</returns>
        public Models.Company.Company GetCompany(string companyId)
		{
            // Costs two calls, one find and one full get by rec id; First throws when no company
            // has that ID.
            Models.Company.Company company = FindCompany(companyId);
            Models.Company.Company complete = GetCompany(company.CompanyRecID);
			return complete;
		}

        /// <summary>
        /// Finds a company by it's CompanyId in VelriRen.
        /// </summary>
        /// <param name="companyId"></param>
        /// <returns></returns>
        public Models.Company.Company FindCompany(string companyId)
        {
            string xml = companyApiHelper.FormatFindCompanyByCompanyId(companyId, authenticationCredential);
            string xmlResult = apiWebService.ProcessClientAction(xml);
            var results = companyApiHelper.ConvertXmlToCompanies(xmlResult);
            // First throws InvalidOperationException on no match, unlike the rec id overload,
            // which returns null.
            return results.First();
        }

		/// <summary>
		/// Finds a company by its RecId in VelriRen.
		/// </summary>
		/// <param name="recId">
		/// RecId in VelriRen. Searchs the VelriRen system-wide Id.
		/// </param>
		/// <returns>
		/// Will return the company if found. If not found, returns null.
		/// </returns>
		public Models.Company.Company FindCompany(int recId)
		{
			string xml = companyApiHelper.FormatFindCompanyByRecId(recId.ToString(), authenticationCredential);
			string xmlResult = apiWebService.ProcessClientAction(xml);
			// FirstOrDefault gives null when nothing matches.
			return companyApiHelper.ConvertXmlToCompanies(xmlResult).FirstOrDefault();
		}



		/// <summary>
		/// This method finds a company matching exactly the name provided
		/// </summary>
		/// <param name="name"></param>
		/// <returns>Returns a list of Models.Company</returns>
		public List<Models.Company.Company> GetCompaniesByExactName(string name, int maxCompaniesToReturn)
		{
			string xml = companyApiHelper.FormatFindCompaniesByNameXml(name, maxCompaniesToReturn, true, authenticationCredential);
			string xmlResult = apiWebService.ProcessClientAction(xml);
			return companyApiHelper.ConvertXmlToCompanies(xmlResult);
		}

		/// <summary>
		/// Determines if the companyId is unique or not in VelriRen.
		/// </summary>
		/// <returns></returns>
        [Obsolete("The reporting api should be used to perform queries which must include deleted companies.")]
        public virtual bool CompanyIdIsUnique(string companyId)
		{
            // A new ReportService is built on every call and shares this instance's web service
            // and credential.
            ReportService reportService = new ReportService(apiWebService, this.authenticationCredential);
            return reportService.CompanyIdIsUnique(companyId);
		}

		/// <summary>
		/// Sets the default contact for a company.
		/// </summary>
		public void SetDefaultContact(Models.Company.Company company, PartnerContact contact)
		{
			// Takes Id, not CompanyRecID, so the objects must carry their saved Id.
			SetDefaultContact(company.Id, contact.Id);
		}

		/// <summary>
		/// This method returns a list of companies matching a specific company name.
		/// </summary>
		/// <param name="companyName"></param>
		/// <returns>Returns a list of matching companies</returns>
		public IList<Models.Company.Company> SearchForCompanyMatchByName(string companyName)
		{
			// Non-exact match, capped at 1000 results.
			string xml = companyApiHelper.FormatFindCompaniesByNameXml(companyName, 1000, false, authenticationCredential);
			string xmlResult = apiWebService.ProcessClientAction(xml);
			return companyApiHelper.ConvertXmlToCompanies(xmlResult);
		}

		/// <summary>
		/// Sets a partner contact as the default contact for a company.
		/// </summary>
		/// <param name="companyRecId"></param>
		/// <param name="contactRecId"></param>
		public void SetDefaultContact(int companyRecId, int contactRecId)
		{
			string xml = companyApiHelper.FormatSetDefaultContactXml(companyRecId, contactRecId, authenticationCredential);

			//we're ignoring the return since we're not expecting any information to be returned.
			string xmlresult = apiWebService.ProcessClientAction(xml);
		}

		/// <summary>
		/// Deletes a company.
		/// </summary>
		/// <param name="companyRecId"></param>
		public void DeleteCompany(int companyRecId)
		{
			// Zero or negative ids are ignored with no call and no error.
			if (companyRecId > 0)
			{
				DeleteCompanyAction action = new DeleteCompanyAction();
				action.Id = companyRecId;
				this.ActionSvc.RunAction<DeleteCompanyAction>(action);
			}
		}

		/// <summary>
		/// Finds a company using the company RecId. Returns null if company is not found.
		/// </summary>
		/// <param name="recId"></param>
		/// <returns></returns>
		public CompanyFindResult FindCompanyByRecId(int recId)
		{
			// Only the rec id filter is set; the first match is returned, or null when the list is
			// empty.
			var foundCompanies = FindCompanyBy(recId, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null);
			if (foundCompanies.Count > 0)
				return foundCompanies[0];
			else
				return null;
		}

		/// <summary>
		/// Finds a list of companies by any findable field in the company. Only provide properties which you want to search on. All provided
		/// properties will be used as 'AND' search conditions.
		/// </summary>
		/// <param name="companyFindResult"></param>
		/// <returns></returns>
		public IList<CompanyFindResult> FindCompanyBy(CompanyFindResult companyFindResult)
		{
			return FindCompanyBy(companyFindResult.CompanyRecID
				, companyFindResult.CompanyName
				, companyFindResult.CompanyID
				, companyFindResult.PhoneNumber
				, companyFindResult.FaxNumber
				, companyFindResult.AddressLine1
				, companyFindResult.AddressLine2
				, companyFindResult.City
				, companyFindResult.State
				, companyFindResult.Zip
				, companyFindResult.Country
				, companyFindResult.Type
				, companyFindResult.Status
				, companyFindResult.Territory
				, companyFindResult.Website
				, companyFindResult.Market
				);
		}

		/// <summary>
		/// Finds a list of companies based on parameters passed. All parameters passed are used 
		/// with 'and' as the condition.
		/// </summary>
		/// <param name="companyRecID"></param>
		/// <param name="companyName"></param>
		/// <param name="companyID"></param>
		/// <param name="phoneNumber"></param>
		/// <param name="faxNumber"></param>
		/// <param name="addressLine1"></param>
		/// <param name="addressLine2"></param>
		/// <param name="city"></param>
		/// <param name="state"></param>
		/// <param name="zip"></param>
		/// <param name="country"></param>
		/// <param name="type"></param>
		/// <param name="status"></param>
		/// <param name="territory"></param>
		/// <param name="website"></param>
		/// <param name="market"></param>
		/// <returns></returns>
		public IList<CompanyFindResult> FindCompanyBy(int? companyRecID
			, string companyName
			, string companyID
			, string phoneNumber
			, string faxNumber
			, string addressLine1
			, string addressLine2
			, string city
			, string state
			, string zip
			, string country
			, string type
			, string status
			, string territory
			, string website
			, string market)
		{
			string conditions = string.Empty;
			// A rec id of zero or less adds no condition, so it does not narrow the search.
			if (companyRecID.HasValue && companyRecID.Value > 0)
			{
				conditions = AddCondition(conditions, GetCondition("CompanyRecID", companyRecID.Value));
			}
			// Null or empty strings add no condition; when every argument is empty the find runs
			// unfiltered.
			if (!string.IsNullOrEmpty(companyName))
			{
				conditions = AddCondition(conditions, GetCondition("CompanyName", companyName));
			}
			if (!string.IsNullOrEmpty(companyID))
			{
				conditions = AddCondition(conditions, GetCondition("CompanyID", companyID));
			}
			if (!string.IsNullOrEmpty(phoneNumber))
			{
				conditions = AddCondition(conditions, GetCondition("PhoneNumber", phoneNumber));
			}
			if (!string.IsNullOrEmpty(faxNumber))
			{
				conditions = AddCondition(conditions, GetCondition("FaxNumber", faxNumber));
			}
			if (!string.IsNullOrEmpty(addressLine1))
			{
				conditions = AddCondition(conditions, GetCondition("AddressLine1", addressLine1));
			}
			if (!string.IsNullOrEmpty(addressLine2))
			{
				conditions = AddCondition(conditions, GetCondition("AddressLine2", addressLine2));
			}
			if (!string.IsNullOrEmpty(city))
			{
				conditions = AddCondition(conditions, GetCondition("City", city));
			}
			if (!string.IsNullOrEmpty(state))
			{
				conditions = AddCondition(conditions, GetCondition("State", state));
			}
			if (!string.IsNullOrEmpty(zip))
			{
				conditions = AddCondition(conditions, GetCondition("Zip", zip));
			}
			if (!string.IsNullOrEmpty(country))
			{
				conditions = AddCondition(conditions, GetCondition("Country", country));
			}
			if (!string.IsNullOrEmpty(type))
			{
				conditions = AddCondition(conditions, GetCondition("Type", type));
			}
			if (!string.IsNullOrEmpty(status))
			{
				conditions = AddCondition(conditions, GetCondition("Status", status));
			}
			if (!string.IsNullOrEmpty(territory))
			{
				conditions = AddCondition(conditions, GetCondition("Territory", territory));
			}
			if (!string.IsNullOrEmpty(website))
			{
				conditions = AddCondition(conditions, GetCondition("Website", website));
			}
			if (!string.IsNullOrEmpty(market))
			{
				conditions = AddCondition(conditions, GetCondition("Market", market));
			}

			return FindCompanyBy(conditions);
		}

		private string GetCondition(string fieldName, int fieldValue)
		{
			// Integers go in unquoted, for example CompanyRecID = 42.
			return fieldName + " = " + fieldValue;
		}
		private string GetCondition(string fieldName, string fieldValue)
		{
			// Strings are cleansed for quoting and then wrapped in double quotes, for example City
			// = "Springfield".
			return fieldName + " = " + Quote(VelriRen.ApiIntegration.Helpers.DataCleanser.CleanseQuotedValue(fieldValue));
		}
		private string Quote(string toQuote)
		{
			return "\"" + toQuote + "\"";
		}

		/// <summary>
		/// Joins conditions with " and ", so "A = 1" plus "B = 2" becomes "A = 1 and B = 2".
		/// </summary>
		private string AddCondition(string conditions, string newCondition)
		{
			string retVal;
			if (string.IsNullOrEmpty(conditions))
			{
				retVal = newCondition;
			}
			else
			{
				retVal = conditions + " and " + newCondition;
			}
			return retVal;
		}

		/// <summary>
		/// Finds a list of companies using condition strings. All conditions in the string are used
		/// with 'and' as the condition.
		/// </summary>
		/// <param name="conditions"></param>
		/// <returns></returns>
		public IList<CompanyFindResult> FindCompanyBy(string conditions)
		{
			return FindCompanyBy(conditions, String.Empty, null, null);
		}

		/// <summary>
		/// Finds a list of companies using condition strings. All conditions in the string are used
		/// with 'and' as the condition.
		/// </summary>
		/// <param name="conditions"></param>
		/// <returns></returns>
		public IList<CompanyFindResult> FindCompanyBy(string conditions, string orderBy, int? limit, int? skip)
		{
			FindCompanyAction action = new FindCompanyAction();
			if (!string.IsNullOrEmpty(conditions))
			{
				action.Conditions = conditions;
			}
			if (!string.IsNullOrEmpty(orderBy))
			{
				action.OrderBy = orderBy;
			}
			// A limit of zero or less is left unset.
			if (limit.HasValue && limit.Value > 0)
			{
				action.Limit = limit.Value;
			}
			// A skip of zero is sent; only negative values are left unset.
			if (skip.HasValue && skip.Value > -1)
			{
				action.Skip = skip.Value;
			}
			return this.ActionSvc.RunAction<FindCompanyAction, CompanyFindResult>(action);
		}

        /// <summary>
        /// Gets a companyName that is guaranteed unique
        /// </summary>
        public string GetUniqueFormattedCompanyIdFromCompanyName(string companyName)
        {
            // The name is stripped to letters and digits and cut to 20 characters before the
            // uniqueness check.
            string uniqueName = GetFormattedCompanyIdFromCompanyName(companyName);
            string companyId = uniqueName;
            int paddingNeeded = 0;
            // This report service is never used; the loop checks uniqueness through
            // CompanyIdIsUnique.
            ReportService reportService = new ReportService(apiWebService, this.authenticationCredential);
            // Each pass is a query; a numeric suffix is appended and the base is shortened to keep
            // the total at 20 or fewer characters.
            while (!CompanyIdIsUnique(companyId))
            {
                paddingNeeded = paddingNeeded + 1;
                // Example: a 20-character base with suffix 1 is 21 characters, 1 over, so the base
                // is cut to 19 and the ID stays at 20.
                int charactersOver = (uniqueName + paddingNeeded).Length - MAX_COMPANY_ID_LENGTH;
                // Once cut, the base stays short, and when the suffix gains a digit it is cut one
                // more character.
                if (charactersOver > 0) uniqueName = uniqueName.Substring(0, MAX_COMPANY_ID_LENGTH - paddingNeeded.ToString().Length);
                companyId = uniqueName + paddingNeeded.ToString();
            }
            return companyId;
        }

		/// <summary>
		/// Gets a formatted, valide companyId from a companyName.
		/// </summary>
		/// <param name="companyName"></param>
		/// <returns></returns>
		public static string GetFormattedCompanyIdFromCompanyName(string companyName)
		{
			// Whitespace and punctuation are removed first; the regex then drops whatever
			// non-alphanumeric characters remain.
			var untruncated = companyName.Trim().Replace(" ", "").Replace("-", "").Replace(".", "").Replace("&", "").Replace("'", "").Replace("\"", "").Replace(",", "").Replace("!", "").Replace("#", "").Replace("$", "").Replace("%", "").Replace("^", "").Replace("*", "").Replace(")", "").Replace("(", "").Replace("@", "").Replace("\\", "");
			//Remove any character not allowed in CW CompanyId.
            untruncated = Regex.Replace(untruncated, @"[^a-zA-Z0-9]+", "");

			// Example: "Acme & Sons, Inc." becomes "AcmeSonsInc". An empty or all-symbol name
			// gives an empty ID, and a null name throws.
			return untruncated.Length > MAX_COMPANY_ID_LENGTH ? untruncated.Substring(0, MAX_COMPANY_ID_LENGTH) : untruncated;
		}

		/// <summary>
		/// Copies whichever of Id or CompanyRecID is positive into the other. When both are
		/// positive and differ, neither is changed.
		/// </summary>
		private void syncCompanyRecIdProperties(Models.Company.Company company)
		{
			if (company == null) return;
			if (company.Id < 1)
			{
				if (company.CompanyRecID < 1) return;
				company.Id = company.CompanyRecID;
			}
			else if (company.CompanyRecID < 1)
			{
				company.CompanyRecID = company.Id;
			}
		}
	}
}
