/*
 * Builds XML report-query requests for a remote API, sends each through an IApiWebService with
 * retries, and turns the XML reply into typed results. Every request starts from
 * ReportApiHelper.StarterRunReportQueryAction. The stored credentials and a report name are
 * appended to its first node, followed by Limit, Conditions and OrderBy elements only when a value
 * is supplied. The generic RunReport<T> takes the report name from a throwaway instance of T and
 * hands parsing to ReportApiHelper. The per-report methods hard-code the name and pass the reply
 * to a matching converter; three of them instead pull distinct record ids straight out of the
 * reply. Shorter overloads chain to the fullest one, passing null or an empty string, and both
 * mean "leave this element out"; each call builds its own XmlDocument, so calls share only the
 * credentials and the web service set at construction.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Linq;
using VelriRen.ApiIntegration.Interfaces;
using VelriRen.ApiIntegration.Models;
using VelriRen.ApiIntegration.Helpers;
using VelriRen.ApiIntegration.Models.Activity;
using VelriRen.ApiIntegration.Models.Company;
using VelriRen.ApiIntegration.Models.Opportunity;
using VelriRen.ApiIntegration.Models.ReportResult;
using VelriRen.ApiIntegration.Services.Activity;
using VelriRen.ApiIntegration.Services.Company;
using VelriRen.ApiIntegration.Services.Opportunity;

namespace VelriRen.ApiIntegration.Services
{
    /// <summary>
    /// Holds one credential set and one web service for its lifetime. Each public method sends one
    /// report request, except RunReportInChunks, which sends one per chunk of ids.
    /// </summary>
    public class ReportService
    {
        /// <summary>
        /// Names of the child elements added under the request root. REPORT_NAME is added on every
        /// request; the other three are added only when the caller passes a non-null limit or a
        /// non-empty string.
        /// </summary>
        const string REPORT_NAME = "ReportName";
        const string REPORT_LIMIT    = "Limit";
        const string REPORT_CONDITIONS = "Conditions";
        const string REPORT_ORDER = "OrderBy";

        /// <summary>
        /// Every request in this class goes out through ProcessClientActionWithRetries on this
        /// object, which returns the reply as an XML string.
        /// </summary>
        IApiWebService apiWebService;
        /// <summary>
        /// Appends the credential elements and each named element to the request document; every
        /// method passes the document and its root node explicitly.
        /// </summary>
        ApiHelper apiHelper;
        ReportApiHelper reportApiHelper;

        /// <summary>
        /// Copied into every request by AddCommonCredentialsToXmlDocument, in the argument order
        /// companyName, userName, password, companyId.
        /// </summary>
        string userName;
        string password;
        string companyName;
        string companyId;

        /// <summary>
        /// Builds a SimpleApiWebService from the credential's Url and then runs the two-argument
        /// constructor. authenticationCredential is dereferenced before any field is set, so
        /// passing null throws here.
        /// </summary>
        public ReportService(AuthenticationCredential authenticationCredential)
            : this(new SimpleApiWebService(authenticationCredential.Url), authenticationCredential)
        {
        }

        /// <summary>
        /// The four strings are read once here. Reassigning properties on the credential object
        /// later does not change what this service sends.
        /// </summary>
        public ReportService(IApiWebService apiWebService, AuthenticationCredential authenticationCredential)
        {
            userName = authenticationCredential.Username;
            password = authenticationCredential.Password;
            companyName = authenticationCredential.CompanyName;
            companyId = authenticationCredential.CompanyId;

            this.apiWebService = apiWebService;
            reportApiHelper = new ReportApiHelper();
            apiHelper = new ApiHelper();
        }

        /// <summary>
        /// Same setup as the credential-object constructor, with the values passed as separate
        /// strings. The web service instance is used as given.
        /// </summary>
        public ReportService(IApiWebService apiWebService, string apiWebServiceUrl, string userName, string password,
                             string companyName, string companyId)
        {
            this.userName = userName;
            this.password = password;
            this.companyName = companyName;
            this.companyId = companyId;

            this.apiWebService = apiWebService;
            reportApiHelper = new ReportApiHelper();
            apiHelper = new ApiHelper();
        }

        /// <summary>
        /// Looks up one row by id with the condition built as "MarketId = " followed by the number;
        /// for id 42 the Conditions element reads "MarketId = 42". The field name is MarketId for
        /// every T. If nothing matches, the result is default(T).
        /// </summary>
        public T GetById<T>(int id)
            where T : IReportResult
        {
            return RunTop1Report<T>("MarketId = " + id);
        }

        /// <summary>
        /// Wraps the cleansed name in double quotes, so a name that cleanses to Alpha gives the
        /// condition MarketName = "Alpha". CleanseQuotedValue runs before the quotes are added, so
        /// only the caller's text passes through it.
        /// </summary>
        public T GetByName<T>(string name)
            where T : IReportResult
        {
            return RunTop1Report<T>("MarketName = \"" + DataCleanser.CleanseQuotedValue(name) + "\"");
        }

        /// <summary>
        /// Returns the MarketName of the row with the given id, or an empty string when GetById
        /// finds no row.
        /// </summary>
        public string GetDescriptionById<T>(int id) 
            where T : MarketReportResult
        {
            var market = GetById<T>(id);
            // GetById returns default(T) when the reply has no rows, which is null for a class
            // type; this check turns that case into string.Empty instead of a null dereference.
            if (market == null)
                return string.Empty;
            return market.MarketName;
        }

        /// <summary>
        /// Fetches every row of T's report, with no condition and sorted by MarketName. The empty
        /// where clause leaves the Conditions element out.
        /// </summary>
        public List<T> GetOrderedByName<T>() 
            where T : IReportResult
        {
            return RunReport<T>(string.Empty, "MarketName");
        }

        /// <summary>
        /// Returns the first row of the whole report, or default(T) when the report is empty.
        /// </summary>
        public T RunTop1Report<T>()
            where T : IReportResult
        {
            return RunTop1Report<T>(string.Empty);
        }

        /// <summary>
        /// Sends a Limit of 1, so the reply carries at most one row. The first element is read only
        /// when the list is non-empty; otherwise default(T) is returned, which is null for
        /// reference types.
        /// </summary>
        public T RunTop1Report<T>(string whereClause)
            where T : IReportResult
        {
            var models = RunReport<T>(whereClause, 1);
            return models.Count > 0 ? models[0] : default(T);
        }

        /// <summary>
        /// Runs the chunked query with no extra condition appended.
        /// </summary>
        public List<T> RunReportInChunks<T>(string recIdField, IEnumerable<int> recIds)
            where T : IReportResult
        {
            return RunReportInChunks<T>(recIdField, recIds, string.Empty);
        }

        /// <summary>
        /// Splits a possibly long id list into groups and sends one request per group, then
        /// concatenates all rows in chunk order. No duplicates are removed across chunks.
        /// </summary>
        public List<T> RunReportInChunks<T>(string recIdField, IEnumerable<int> recIds, string additionalQueryString)
            where T : IReportResult
        {
            // Chunk receives a size of 500. If Chunk yields no chunks, the loop never runs, no
            // request is sent and an empty list is returned.
            var chunks = new Chunker().Chunk(recIds, 500);
            var results = new List<T>();
            var apiIn = new ApiIn();
            foreach (var chunk in chunks)
            {
                // GetIn turns the field name and this chunk's ids into one condition string.
                var whereClause = apiIn.GetIn(recIdField, chunk.ToArray());
                // The parentheses keep the generated id condition as one group.
                // additionalQueryString is then appended after a single space, so it needs its own
                // leading operator, such as "and Closed = false", to combine with the group. With
                // an empty additionalQueryString the clause simply ends in a trailing space.
                var chunkResults = RunReport<T>("(" + whereClause + ") " + additionalQueryString);
                results.AddRange(chunkResults);
            }

            return results;
        }

        /// <summary>
        /// Passes null as the where clause; RunReport treats null and an empty string alike, so the
        /// request has no Conditions element.
        /// </summary>
        public List<T> RunReport<T>()
            where T : IReportResult
        {
            return RunReport<T>(null);
        }

        public List<T> RunReport<T>(string whereClause) 
            where T : IReportResult
        {
            return RunReport<T>(whereClause, null, null);
        }

        /// <summary>
        /// Calling RunReport&lt;T&gt;(clause, null) does not compile: a bare null converts equally
        /// well to string and to int?, so it is ambiguous between this overload and the next. Cast
        /// the null or use the three-argument form.
        /// </summary>
        public List<T> RunReport<T>(string whereClause, string orderBy)
            where T : IReportResult
        {
            return RunReport<T>(whereClause, null, orderBy);
        }

        /// <summary>
        /// A limit of null omits the Limit element entirely. Any non-null value, including 0 or a
        /// negative number, is sent as written.
        /// </summary>
        public List<T> RunReport<T>(string whereClause, int? limit) 
            where T : IReportResult
        {
            return RunReport<T>(whereClause, limit, null);
        }

        /// <summary>
        /// The general path for every result type that implements IReportResult. The report name
        /// comes from T itself, and parsing is done by
        /// ReportApiHelper.ConvertFromReportXmlToReportResult&lt;T&gt;.
        /// </summary>
        public List<T> RunReport<T>(string whereClause, int? limit, string orderBy) 
            where T : IReportResult
        {
            // An instance is created only to ask it for its report name. T has no new()
            // constraint, so a type without a public parameterless constructor compiles but fails
            // here at run time.
            IReportResult dummyReport = Activator.CreateInstance<T>();

            // Each call loads a fresh copy of the starter template, so elements added for one
            // request never leak into another.
            var doc = new XmlDocument();
            doc.LoadXml(ReportApiHelper.StarterRunReportQueryAction);
            // All elements are appended under the document's first child, so the starter
            // template's first node must be the element that takes them.
            var rootNode = doc.FirstChild;

            // The credentials are added first, then the report name, then the optional elements in
            // the order Limit, Conditions, OrderBy.
            apiHelper.AddCommonCredentialsToXmlDocument(doc, rootNode, companyName, userName, password, companyId);
            apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_NAME, dummyReport.GetReportName());

            if (limit != null)
            {
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_LIMIT, limit.Value.ToString());
            }

            // The where clause is inserted exactly as given, with no quoting or escaping here.
            // Callers quote string values themselves, as GetByName and CompanyIdIsUnique do.
            if (!string.IsNullOrEmpty(whereClause))
            {
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_CONDITIONS, whereClause);
            }

            // Like the where clause, orderBy is skipped when it is null or empty, so passing
            // string.Empty leaves the server's default order.
            if (!string.IsNullOrEmpty(orderBy))
            {
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_ORDER, orderBy);
            }

            // The request is serialized with OuterXml, and any retrying happens inside the web
            // service before the reply string comes back.
            var results = apiWebService.ProcessClientActionWithRetries(doc.OuterXml);

            return ReportApiHelper.ConvertFromReportXmlToReportResult<T>(results);
        }

        /// <summary>
        /// Runs the Member report with no condition.
        /// </summary>
        public List<Member> RunMemberReport()
        {
            return RunMemberReport(string.Empty);
        }

        /// <summary>
        /// Filters on a single member, building the condition as "Member_RecID=7" for 7. A list is
        /// still returned, since the reply can hold any number of rows.
        /// </summary>
        public List<Member> RunMemberReport(int memberRecId)
        {
            return RunMemberReport(string.Format("Member_RecID={0}", memberRecId));
        }

        public List<Member> RunMemberReport(string whereClause)
        {
            return RunMemberReport(whereClause, null, null);
        }

        public List<Member> RunMemberReport(string whereClause, int? limit)
        {
            return RunMemberReport(whereClause, limit, null);
        }

        /// <summary>
        /// Same request shape as RunReport&lt;T&gt; but with the report name fixed to "Member". The
        /// reply is parsed by MemberService rather than ReportApiHelper.
        /// </summary>
        public List<Member> RunMemberReport(string whereClause, int? limit, string orderBy)
        {
            var doc = new XmlDocument();
            doc.LoadXml(ReportApiHelper.StarterRunReportQueryAction);
            var rootNode = doc.FirstChild;

            apiHelper.AddCommonCredentialsToXmlDocument(doc, rootNode, companyName, userName, password, companyId);
            apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_NAME, "Member");

            if (limit != null)
            {
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_LIMIT, limit.Value.ToString());
            }

            if (!string.IsNullOrEmpty(whereClause))
            {
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_CONDITIONS, whereClause);
            }

            if (!string.IsNullOrEmpty(orderBy))
            {
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_ORDER, orderBy);
            }

            var results = apiWebService.ProcessClientActionWithRetries(doc.OuterXml);

            // A new MemberService is created on every call just to convert the reply; it shares no
            // state with this class.
            var memberService = new MemberService();
            return memberService.ConvertFromReportXmlToMembers(results);
        }

        /// <summary>
        /// Returns every owner level; the empty string means no Conditions element.
        /// </summary>
        public List<OwnerLevel> RunOwnerLevelReport()
        {
            return RunOwnerLevelReport(string.Empty);
        }

        /// <summary>
        /// Returns one owner level, or default when none matches, by filtering on
        /// "Owner_Level_RecID = 5" for 5. No Limit is sent, so every matching row comes back and
        /// only the first is kept.
        /// </summary>
        public OwnerLevel RunOwnerLevelReport(int ownerLevelRecId)
        {
            return RunOwnerLevelReport(string.Format("Owner_Level_RecID = {0}", ownerLevelRecId)).FirstOrDefault();
        }

        public List<OwnerLevel> RunOwnerLevelReport(string whereClause)
        {
            return RunOwnerLevelReport(whereClause, null);
        }

        /// <summary>
        /// This report takes no order-by argument, so rows arrive in the server's order. The reply
        /// is converted by a fresh OwnerLevelService.
        /// </summary>
        public List<OwnerLevel> RunOwnerLevelReport(string whereClause, int? limit)
        {
            var doc = new XmlDocument();
            doc.LoadXml(ReportApiHelper.StarterRunReportQueryAction);
            var rootNode = doc.FirstChild;

            apiHelper.AddCommonCredentialsToXmlDocument(doc, rootNode, companyName, userName, password, companyId);
            apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_NAME, "OwnerLevel");

            if (limit != null)
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_LIMIT, limit.Value.ToString());

            if (!string.IsNullOrEmpty(whereClause))
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_CONDITIONS, whereClause);

            var results = apiWebService.ProcessClientActionWithRetries(doc.OuterXml);

            var ownerLevelService = new OwnerLevelService();
            return ownerLevelService.ConvertFromReportXmlToOwnerLevels(results);
        }

        /// <summary>
        /// Runs the BillingUnit report with no condition; the result is typed as IList rather than
        /// List.
        /// </summary>
        public IList<BillingUnitReportResult> RunBillingUnitReport()
        {
            return RunBillingUnitReport(string.Empty);
        }

        public IList<BillingUnitReportResult> RunBillingUnitReport(string whereClause)
        {
            return RunBillingUnitReport(whereClause, null);
        }

        public IList<BillingUnitReportResult> RunBillingUnitReport(string whereClause, int? limit)
        {
            return RunBillingUnitReport(whereClause, limit, null);
        }

        /// <summary>
        /// Builds a BillingUnit request with optional limit, condition and order, and parses the
        /// reply with ReportApiHelper's billing-unit converter.
        /// </summary>
        public IList<BillingUnitReportResult> RunBillingUnitReport(string whereClause, int? limit, string orderBy)
        {
            var doc = new XmlDocument();
            doc.LoadXml(ReportApiHelper.StarterRunReportQueryAction);
            var rootNode = doc.FirstChild;

            apiHelper.AddCommonCredentialsToXmlDocument(doc, rootNode, companyName, userName, password, companyId);
            apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_NAME, "BillingUnit");

            if (limit != null)
            {
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_LIMIT,
                                                          limit.Value.ToString());
            }

            if (!string.IsNullOrEmpty(whereClause))
            {
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_CONDITIONS, whereClause);
            }

            if (!string.IsNullOrEmpty(orderBy))
            {
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_ORDER, orderBy);
            }

            var results = apiWebService.ProcessClientActionWithRetries(doc.OuterXml);

            return ReportApiHelper.ConvertFromReportXmlToBillingUnitReportResult(results);
        }

        /// <summary>
        /// Passes both an empty where clause and a null limit, so the request carries only the
        /// credentials and report name.
        /// </summary>
        public List<ServicePriority> RunServicePriorityReport()
        {
            return RunServicePriorityReport(string.Empty, null);
        }

        public List<ServicePriority> RunServicePriorityReport(string whereClause)
        {
            return RunServicePriorityReport(whereClause, null);
        }

        /// <summary>
        /// Fixed report name "ServicePriority"; the reply is converted by a new
        /// ServicePriorityService.
        /// </summary>
        public List<ServicePriority> RunServicePriorityReport(string whereClause, int? limit)
        {
            var doc = new XmlDocument();
            doc.LoadXml(ReportApiHelper.StarterRunReportQueryAction);
            var rootNode = doc.FirstChild;

            apiHelper.AddCommonCredentialsToXmlDocument(doc, rootNode, companyName, userName, password, companyId);
            apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_NAME, "ServicePriority");

            if (limit != null)
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_LIMIT, limit.Value.ToString());
            if (!string.IsNullOrEmpty(whereClause))
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_CONDITIONS, whereClause);

            var results = apiWebService.ProcessClientActionWithRetries(doc.OuterXml);

            var servicePriorityService = new ServicePriorityService();
            return servicePriorityService.ConvertFromReportXmlToServicePriorities(results);
        }

        /// <summary>
        /// Lists every service type with no condition or limit.
        /// </summary>
        public List<ServiceBoardType> RunServiceTypeReport()
        {
            return RunServiceTypeReport(string.Empty, null);
        }

        public List<ServiceBoardType> RunServiceTypeReport(string whereClause)
        {
            return RunServiceTypeReport(whereClause, null);
        }

        /// <summary>
        /// Sends the "ServiceType" report and returns ServiceBoardType objects built by
        /// ServiceTypeService.
        /// </summary>
        public List<ServiceBoardType> RunServiceTypeReport(string whereClause, int? limit)
        {
            var doc = new XmlDocument();
            doc.LoadXml(ReportApiHelper.StarterRunReportQueryAction);
            var rootNode = doc.FirstChild;

            apiHelper.AddCommonCredentialsToXmlDocument(doc, rootNode, companyName, userName, password, companyId);
            apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_NAME, "ServiceType");

            if (limit != null)
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_LIMIT, limit.Value.ToString());
            if (!string.IsNullOrEmpty(whereClause))
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_CONDITIONS, whereClause);

            var results = apiWebService.ProcessClientActionWithRetries(doc.OuterXml);

            var serviceTypeService = new ServiceTypeService();
            return serviceTypeService.ConvertFromReportXmlToServiceTypes(results);
        }

        /// <summary>
        /// Lists every service status with no condition or limit.
        /// </summary>
        public List<ServiceStatus> RunServiceStatusReport()
        {
            return RunServiceStatusReport(string.Empty, null);
        }

        public List<ServiceStatus> RunServiceStatusReport(string whereClause)
        {
            return RunServiceStatusReport(whereClause, null);
        }

        /// <summary>
        /// Fixed report name "ServiceStatus"; conversion is done by a new ServiceStatusService.
        /// </summary>
        public List<ServiceStatus> RunServiceStatusReport(string whereClause, int? limit)
        {
            var doc = new XmlDocument();
            doc.LoadXml(ReportApiHelper.StarterRunReportQueryAction);
            var rootNode = doc.FirstChild;

            apiHelper.AddCommonCredentialsToXmlDocument(doc, rootNode, companyName, userName, password, companyId);
            apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_NAME, "ServiceStatus");

            if (limit != null)
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_LIMIT, limit.Value.ToString());
            if (!string.IsNullOrEmpty(whereClause))
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_CONDITIONS, whereClause);

            var results = apiWebService.ProcessClientActionWithRetries(doc.OuterXml);

            var serviceStatusService = new ServiceStatusService();
            return serviceStatusService.ConvertFromReportXmlToServiceStatuses(results);
        }

        /// <summary>
        /// Lists every service board with no condition or limit.
        /// </summary>
        public List<ServiceBoard> RunServiceBoardReport()
        {
            return RunServiceBoardReport(string.Empty, null);
        }

        public List<ServiceBoard> RunServiceBoardReport(string whereClause)
        {
            return RunServiceBoardReport(whereClause, null);
        }

        /// <summary>
        /// Requests the "ServiceBoard" report and converts the rows with
        /// ConvertFromReportXmlToServiceBoards.
        /// </summary>
        public List<ServiceBoard> RunServiceBoardReport(string whereClause, int? limit)
        {
            var doc = new XmlDocument();
            doc.LoadXml(ReportApiHelper.StarterRunReportQueryAction);
            var rootNode = doc.FirstChild;

            apiHelper.AddCommonCredentialsToXmlDocument(doc, rootNode, companyName, userName, password, companyId);
            apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_NAME, "ServiceBoard");

            if (limit != null)
            {
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_LIMIT, limit.Value.ToString());
            }

            if (!string.IsNullOrEmpty(whereClause))
            {
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_CONDITIONS, whereClause);
            }

            var results = apiWebService.ProcessClientActionWithRetries(doc.OuterXml);

            var serviceBoardService = new ServiceBoardService();
            return serviceBoardService.ConvertFromReportXmlToServiceBoards(results);
        }

        /// <summary>
        /// Lists every service board through the NoDate converter, with no condition or limit.
        /// </summary>
        public List<ServiceBoard> RunServiceBoardNoDateReport()
        {
            return RunServiceBoardNoDateReport(string.Empty, null);
        }

        public List<ServiceBoard> RunServiceBoardNoDateReport(string whereClause)
        {
            return RunServiceBoardNoDateReport(whereClause, null);
        }

        /// <summary>
        /// Sends exactly the same "ServiceBoard" request as RunServiceBoardReport. The only
        /// difference is the converter, ConvertFromReportXmlToServiceBoardsNoDate, applied to the
        /// reply.
        /// </summary>
        public List<ServiceBoard> RunServiceBoardNoDateReport(string whereClause, int? limit)
        {
            var doc = new XmlDocument();
            doc.LoadXml(ReportApiHelper.StarterRunReportQueryAction);
            var rootNode = doc.FirstChild;

            apiHelper.AddCommonCredentialsToXmlDocument(doc, rootNode, companyName, userName, password, companyId);
            apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_NAME, "ServiceBoard");

            if (limit != null)
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_LIMIT, limit.Value.ToString());
            if (!string.IsNullOrEmpty(whereClause))
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_CONDITIONS, whereClause);

            var results = apiWebService.ProcessClientActionWithRetries(doc.OuterXml);

            var serviceBoardService = new ServiceBoardService();
            return serviceBoardService.ConvertFromReportXmlToServiceBoardsNoDate(results);
        }

        /// <summary>
        /// Lists every activity; the empty where clause omits the Conditions element.
        /// </summary>
        public IList<ActivityReportResult> RunActivityReport()
        {
            return RunActivityReport(string.Empty);
        }

        public IList<ActivityReportResult> RunActivityReport(string whereClause)
        {
            return RunActivityReport(whereClause, null, null);
        }

        public IList<ActivityReportResult> RunActivityReport(string whereClause, int? limit)
        {
            return RunActivityReport(whereClause, limit, null);
        }

        /// <summary>
        /// Like the generic RunReport, calling RunActivityReport(clause, null) is ambiguous between
        /// this overload and the int? one. Pass a typed value to pick one.
        /// </summary>
        public IList<ActivityReportResult> RunActivityReport(string whereClause, string orderBy)
        {
            return RunActivityReport(whereClause, null, orderBy);
        }

        /// <summary>
        /// The Activity request supports limit, condition and order, and the reply is parsed by
        /// ReportApiHelper's activity converter into an IList.
        /// </summary>
        public IList<ActivityReportResult> RunActivityReport(string whereClause, int? limit, string orderBy)
        {
            var doc = new XmlDocument();
            doc.LoadXml(ReportApiHelper.StarterRunReportQueryAction);
            var rootNode = doc.FirstChild;

            apiHelper.AddCommonCredentialsToXmlDocument(doc, rootNode, companyName, userName, password, companyId);
            apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_NAME, "Activity");

            if (limit != null)
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_LIMIT, limit.Value.ToString());

            if (!string.IsNullOrEmpty(whereClause))
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_CONDITIONS, whereClause);

            if (!string.IsNullOrEmpty(orderBy))
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_ORDER, orderBy);

            var results = apiWebService.ProcessClientActionWithRetries(doc.OuterXml);

            return ReportApiHelper.ConvertFromReportXmlToActivityReportResult(results);
        }

        /// <summary>
        /// Lists every activity status, with no condition or limit.
        /// </summary>
        public List<ActivityStatus> RunActivityStatusReport()
        {
            return RunActivityStatusReport(string.Empty, null);
        }

        /// <summary>
        /// Filters with "SO_Act_Status_RecID=3" for 3. A list is still returned, which is empty
        /// when the id does not exist.
        /// </summary>
        public List<ActivityStatus> RunActivityStatusReport(int activityStatusRecId)
        {
            return RunActivityStatusReport(string.Format("SO_Act_Status_RecID={0}", activityStatusRecId));
        }

        public List<ActivityStatus> RunActivityStatusReport(string whereClause)
        {
            return RunActivityStatusReport(whereClause, null);
        }

        /// <summary>
        /// Fixed report name "ActivityStatus"; conversion is done by a new ActivityStatusService.
        /// </summary>
        public List<ActivityStatus> RunActivityStatusReport(string whereClause, int? limit)
        {
            var doc = new XmlDocument();
            doc.LoadXml(ReportApiHelper.StarterRunReportQueryAction);
            var rootNode = doc.FirstChild;

            apiHelper.AddCommonCredentialsToXmlDocument(doc, rootNode, companyName, userName, password, companyId);
            apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_NAME, "ActivityStatus");

            if (limit != null)
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_LIMIT, limit.Value.ToString());
            if (!string.IsNullOrEmpty(whereClause))
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_CONDITIONS, whereClause);

            var results = apiWebService.ProcessClientActionWithRetries(doc.OuterXml);

            var activityStatusService = new ActivityStatusService();
            return activityStatusService.ConvertFromReportXmlToActivityStatuses(results);
        }

        /// <summary>
        /// Lists every activity type, with no condition or limit.
        /// </summary>
        public List<ActivityType> RunActivityTypeReport()
        {
            return RunActivityTypeReport(string.Empty, null);
        }

        /// <summary>
        /// Filters with "SO_Activity_Type_RecID=4" for 4 and returns the matching rows as a list.
        /// </summary>
        public List<ActivityType> RunActivityTypeReport(int activityTypeRecId)
        {
            return RunActivityTypeReport(string.Format("SO_Activity_Type_RecID={0}", activityTypeRecId));
        }

        public List<ActivityType> RunActivityTypeReport(string whereClause)
        {
            return RunActivityTypeReport(whereClause, null);
        }

        /// <summary>
        /// Fixed report name "ActivityType"; conversion is done by a new ActivityTypeService.
        /// </summary>
        public List<ActivityType> RunActivityTypeReport(string whereClause, int? limit)
        {
            var doc = new XmlDocument();
            doc.LoadXml(ReportApiHelper.StarterRunReportQueryAction);
            var rootNode = doc.FirstChild;

            apiHelper.AddCommonCredentialsToXmlDocument(doc, rootNode, companyName, userName, password, companyId);
            apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_NAME, "ActivityType");

            if (limit != null)
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_LIMIT, limit.Value.ToString());
            if (!string.IsNullOrEmpty(whereClause))
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_CONDITIONS, whereClause);

            var results = apiWebService.ProcessClientActionWithRetries(doc.OuterXml);


            var activityTypeService = new ActivityTypeService();
            return activityTypeService.ConvertFromReportXmlToActivityTypes(results);
        }

        /// <summary>
        /// Marked obsolete, so callers get a compiler warning. Runs with no condition and no limit.
        /// </summary>
        [Obsolete("Use RunReport<>.")]
        public List<OpportunityStatusReportResult> RunOpportunityStatusReport()
        {
            return RunOpportunityStatusReport(string.Empty, null);
        }

        [Obsolete("Use RunReport<>.")]
        public List<OpportunityStatusReportResult> RunOpportunityStatusReport(string whereClause)
        {
            return RunOpportunityStatusReport(whereClause, null);
        }

        /// <summary>
        /// Forwards to the generic RunReport, so the report name here comes from
        /// OpportunityStatusReportResult.GetReportName rather than a literal.
        /// </summary>
        [Obsolete("Use RunReport<>.")]
        public List<OpportunityStatusReportResult> RunOpportunityStatusReport(string whereClause, int? limit)
        {
            return RunReport<OpportunityStatusReportResult>(whereClause, limit);
        }

        /// <summary>
        /// Lists every company address, with no condition or limit.
        /// </summary>
        public List<CompanyAddressResult> RunCompanyAddressReport()
        {
            return RunCompanyAddressReport(string.Empty, null);
        }

        /// <summary>
        /// Filters on the owning company with "Company_RecID=12" for 12, so a company with several
        /// addresses yields several rows.
        /// </summary>
        public List<CompanyAddressResult> RunCompanyAddressReport(int companyRecId)
        {
            return RunCompanyAddressReport(string.Format("Company_RecID={0}", companyRecId));
        }

        /// <summary>
        /// Filters on the address's own id with "Company_Address_RecID=30" for 30, which narrows
        /// the result to that address.
        /// </summary>
        public List<CompanyAddressResult> RunCompanyAddressByAddressIdReport(int companyAddressRecId)
        {
            return RunCompanyAddressReport(string.Format("Company_Address_RecID={0}", companyAddressRecId));
        }


        public List<CompanyAddressResult> RunCompanyAddressReport(string whereClause)
        {
            return RunCompanyAddressReport(whereClause, null);
        }

        /// <summary>
        /// Fixed report name "CompanyAddress"; conversion is done by a new CompanyAddressService.
        /// </summary>
        public List<CompanyAddressResult> RunCompanyAddressReport(string whereClause, int? limit)
        {
            var doc = new XmlDocument();
            doc.LoadXml(ReportApiHelper.StarterRunReportQueryAction);
            var rootNode = doc.FirstChild;

            apiHelper.AddCommonCredentialsToXmlDocument(doc, rootNode, companyName, userName, password, companyId);
            apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_NAME, "CompanyAddress");

            if (limit != null)
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_LIMIT, limit.Value.ToString());
            if (!string.IsNullOrEmpty(whereClause))
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_CONDITIONS, whereClause);

            var results = apiWebService.ProcessClientActionWithRetries(doc.OuterXml);

            var companyAddressService = new CompanyAddressService();
            return companyAddressService.ConvertFromReportXmlToCompanyAddresses(results);
        }

        /// <summary>
        /// Lists every opportunity type, with no condition or limit.
        /// </summary>
        public List<OpportunityType> RunOpportunityTypeReport()
        {
            return RunOpportunityTypeReport(string.Empty, null);
        }

        public List<OpportunityType> RunOpportunityTypeReport(string whereClause)
        {
            return RunOpportunityTypeReport(whereClause, null);
        }

        /// <summary>
        /// Fixed report name "OpportunityType"; conversion is done by a new OpportunityTypeService.
        /// </summary>
        public List<OpportunityType> RunOpportunityTypeReport(string whereClause, int? limit)
        {
            var doc = new XmlDocument();
            doc.LoadXml(ReportApiHelper.StarterRunReportQueryAction);
            var rootNode = doc.FirstChild;

            apiHelper.AddCommonCredentialsToXmlDocument(doc, rootNode, companyName, userName, password, companyId);
            apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_NAME, "OpportunityType");

            if (limit != null)
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_LIMIT, limit.Value.ToString());
            if (!string.IsNullOrEmpty(whereClause))
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_CONDITIONS, whereClause);

            var results = apiWebService.ProcessClientActionWithRetries(doc.OuterXml);

            var opportunityTypeService = new OpportunityTypeService();
            return opportunityTypeService.ConvertFromReportXmlToOpportunityTypes(results);
        }

        /// <summary>
        /// Lists every company type, with no condition or limit.
        /// </summary>
        public List<CompanyType> RunCompanyTypeReport()
        {
            return RunCompanyTypeReport(string.Empty, null);
        }

        /// <summary>
        /// Filters with "Company_Type_RecID=2" for 2 and returns the matching rows as a list.
        /// </summary>
        public List<CompanyType> RunCompanyTypeReport(int companyTypeRecId)
        {
            return RunCompanyTypeReport(string.Format("Company_Type_RecID={0}", companyTypeRecId));
        }

        public List<CompanyType> RunCompanyTypeReport(string whereClause)
        {
            return RunCompanyTypeReport(whereClause, null);
        }

        /// <summary>
        /// Fixed report name "CompanyType"; conversion is done by a new CompanyTypeService.
        /// </summary>
        public List<CompanyType> RunCompanyTypeReport(string whereClause, int? limit)
        {
            var doc = new XmlDocument();
            doc.LoadXml(ReportApiHelper.StarterRunReportQueryAction);
            var rootNode = doc.FirstChild;

            apiHelper.AddCommonCredentialsToXmlDocument(doc, rootNode, companyName, userName, password, companyId);
            apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_NAME, "CompanyType");

            if (limit != null)
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_LIMIT, limit.Value.ToString());
            if (!string.IsNullOrEmpty(whereClause))
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_CONDITIONS, whereClause);

            var results = apiWebService.ProcessClientActionWithRetries(doc.OuterXml);

            var companyTypeService = new CompanyTypeService();
            return companyTypeService.ConvertFromReportXmlToCompanyTypes(results);
        }

        /// <summary>
        /// Lists every company status, with no condition or limit.
        /// </summary>
        public List<CompanyStatus> RunCompanyStatusReport()
        {
            return RunCompanyStatusReport(string.Empty, null);
        }

        /// <summary>
        /// Filters with "Company_Status_RecID=1" for 1 and returns the matching rows as a list.
        /// </summary>
        public List<CompanyStatus> RunCompanyStatusReport(int companyStatusRecId)
        {
            return RunCompanyStatusReport(string.Format("Company_Status_RecID={0}", companyStatusRecId));
        }

        public List<CompanyStatus> RunCompanyStatusReport(string whereClause)
        {
            return RunCompanyStatusReport(whereClause, null);
        }

        /// <summary>
        /// Fixed report name "CompanyStatus"; conversion is done by a new CompanyStatusService.
        /// </summary>
        public List<CompanyStatus> RunCompanyStatusReport(string whereClause, int? limit)
        {
            var doc = new XmlDocument();
            doc.LoadXml(ReportApiHelper.StarterRunReportQueryAction);
            var rootNode = doc.FirstChild;

            apiHelper.AddCommonCredentialsToXmlDocument(doc, rootNode, companyName, userName, password, companyId);
            apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_NAME, "CompanyStatus");

            if (limit != null)
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_LIMIT, limit.Value.ToString());
            if (!string.IsNullOrEmpty(whereClause))
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_CONDITIONS, whereClause);

            var results = apiWebService.ProcessClientActionWithRetries(doc.OuterXml);

            var companyStatusService = new CompanyStatusService();
            return companyStatusService.ConvertFromReportXmlToCompanyStatuses(results);
        }

        /// <summary>
        /// The parameter hides the companyId field inside this method. The parameter goes into the
        /// condition, while RunReport still sends the field in the credentials. Returns true only
        /// when the Company report returns no row with that Company_ID.
        /// </summary>
        public bool CompanyIdIsUnique(string companyId)
        {
            // Null is treated as an empty id, and each single quote is doubled before the value is
            // wrapped in single quotes. For example, O'Neil becomes Company_ID = 'O''Neil'.
            var whereClause = string.Format("Company_ID = '{0}'", (companyId ?? string.Empty).Replace("'", "''"));
            var companies = this.RunReport<CompanyReportResult>(whereClause);
            return companies.Count() < 1;
        }

        /// <summary>
        /// Returns the distinct company record ids of the whole Company report.
        /// </summary>
        public List<int> RunCompanyReportAndReturnCompanyRecIDs()
        {
            return RunCompanyReportAndReturnCompanyRecIDs(string.Empty, null);
        }

        public List<int> RunCompanyReportAndReturnCompanyRecIDs(string whereClause)
        {
            return RunCompanyReportAndReturnCompanyRecIDs(whereClause, null);
        }

        /// <summary>
        /// Sends the "Company" report and reads the reply XML directly instead of through a
        /// converter. Only the record-id fields are kept.
        /// </summary>
        public List<int> RunCompanyReportAndReturnCompanyRecIDs(string whereClause, int? limit)
        {
            var doc = new XmlDocument();
            doc.LoadXml(ReportApiHelper.StarterRunReportQueryAction);
            var rootNode = doc.FirstChild;

            apiHelper.AddCommonCredentialsToXmlDocument(doc, rootNode, companyName, userName, password, companyId);
            apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_NAME, "Company");

            if (limit != null)
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_LIMIT, limit.Value.ToString());
            if (!string.IsNullOrEmpty(whereClause))
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_CONDITIONS, whereClause);

            var results = apiWebService.ProcessClientActionWithRetries(doc.OuterXml);
            var chd = new XmlDocument();
            // The reply must be well-formed XML; LoadXml throws otherwise, and no retry applies at
            // this point.
            chd.LoadXml(results);
            var ids = new List<int>();

            // Walks each Results child of the reply root, then each row under it, then each field
            // in the row. A field counts when any of its attributes has the value Company_RecID,
            // whatever that attribute is called.
            foreach (XmlNode node in chd.DocumentElement.ChildNodes)
                if (node.Name == "Results")
                    foreach (XmlNode result in node.ChildNodes)
                    foreach (XmlNode field in result.ChildNodes)
                        foreach (XmlAttribute attribute in field.Attributes)
                        if (attribute.Value == "Company_RecID")
                        {
                            // Int32.Parse throws on empty or non-numeric field text, so one bad
                            // value aborts the whole call.
                            var id = Int32.Parse(field.InnerText);
                            // The Contains check drops repeats while keeping first-seen order.
                            // Rows carrying 5, 9, 5 produce [5, 9].
                            if (!ids.Contains(id))
                            {
                                ids.Add(id);
                            }
                            // Leaves only the attribute loop, so the scan moves on to the next
                            // field of the same row. A second matching field in one row is still
                            // read.
                            break;
                        }

            return ids;
        }

        /// <summary>
        /// Returns the distinct contact ids of the whole ContactCommunication report.
        /// </summary>
        public List<int> RunContactCommunicationReportAndReturnContactRecIDs()
        {
            return RunContactCommunicationReportAndReturnContactRecIDs(string.Empty, null);
        }

        public List<int> RunContactCommunicationReportAndReturnContactRecIDs(string whereClause)
        {
            return RunContactCommunicationReportAndReturnContactRecIDs(whereClause, null);
        }

        /// <summary>
        /// Sends "ContactCommunication" and extracts distinct Contact_RecID values in first-seen
        /// order, using the same walk as the company id method.
        /// </summary>
        public List<int> RunContactCommunicationReportAndReturnContactRecIDs(string whereClause, int? limit)
        {
            var doc = new XmlDocument();
            doc.LoadXml(ReportApiHelper.StarterRunReportQueryAction);
            var rootNode = doc.FirstChild;

            apiHelper.AddCommonCredentialsToXmlDocument(doc, rootNode, companyName, userName, password, companyId);
            apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_NAME, "ContactCommunication");

            if (limit != null)
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_LIMIT, limit.Value.ToString());
            if (!string.IsNullOrEmpty(whereClause))
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_CONDITIONS, whereClause);

            var results = apiWebService.ProcessClientActionWithRetries(doc.OuterXml);
            var chd = new XmlDocument();
            chd.LoadXml(results);
            var ids = new List<int>();

            foreach (XmlNode node in chd.DocumentElement.ChildNodes)
                if (node.Name == "Results")
                    foreach (XmlNode result in node.ChildNodes)
                    foreach (XmlNode field in result.ChildNodes)
                        foreach (XmlAttribute attribute in field.Attributes)
                        if (attribute.Value == "Contact_RecID")
                        {
                            // Int32.Parse throws on empty or non-numeric field text, ending the
                            // call.
                            var id = Int32.Parse(field.InnerText);
                            if (!ids.Contains(id))
                            {
                                ids.Add(id);
                            }
                            // Ends the attribute loop only, so scanning continues with the next
                            // field.
                            break;
                        }

            return ids;
        }

        /// <summary>
        /// Builds the condition as "CompanyRecID = 12 and Default_Flag = true" for 12 and runs it
        /// through the generic RunReport.
        /// </summary>
        public IList<ContactsReportResult> GetDefaultContacts(int companyRecId)
        {
            return RunReport<ContactsReportResult>(string.Format("CompanyRecID = {0} and Default_Flag = true", companyRecId));
        }

        /// <summary>
        /// Returns the distinct contact ids of the whole ContactName report.
        /// </summary>
        public List<int> RunContactNameReportAndReturnContactRecIDs()
        {
            return RunContactNameReportAndReturnContactRecIDs(string.Empty, null);
        }

        public List<int> RunContactNameReportAndReturnContactRecIDs(string whereClause)
        {
            return RunContactNameReportAndReturnContactRecIDs(whereClause, null);
        }

        /// <summary>
        /// Same extraction as the communication variant, but from the "ContactName" report. A
        /// contact appearing on several rows is listed once.
        /// </summary>
        public List<int> RunContactNameReportAndReturnContactRecIDs(string whereClause, int? limit)
        {
            var doc = new XmlDocument();
            doc.LoadXml(ReportApiHelper.StarterRunReportQueryAction);
            var rootNode = doc.FirstChild;

            apiHelper.AddCommonCredentialsToXmlDocument(doc, rootNode, companyName, userName, password, companyId);
            apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_NAME, "ContactName");

            if (limit != null)
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_LIMIT, limit.Value.ToString());
            if (!string.IsNullOrEmpty(whereClause))
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_CONDITIONS, whereClause);

            var results = apiWebService.ProcessClientActionWithRetries(doc.OuterXml);
            var chd = new XmlDocument();
            chd.LoadXml(results);
            var ids = new List<int>();

            foreach (XmlNode node in chd.DocumentElement.ChildNodes)
                if (node.Name == "Results")
                    foreach (XmlNode result in node.ChildNodes)
                    foreach (XmlNode field in result.ChildNodes)
                        foreach (XmlAttribute attribute in field.Attributes)
                        if (attribute.Value == "Contact_RecID")
                        {
                            // Int32.Parse throws on empty or non-numeric field text, ending the
                            // call.
                            var id = Int32.Parse(field.InnerText);
                            if (!ids.Contains(id))
                            {
                                ids.Add(id);
                            }
                            // Ends the attribute loop only, so scanning continues with the next
                            // field.
                            break;
                        }

            return ids;
        }

        /// <summary>
        /// Lists every sales team, with no condition or limit.
        /// </summary>
        public List<SalesTeam> RunSalesTeamReport()
        {
            return RunSalesTeamReport(string.Empty, null);
        }

        public List<SalesTeam> RunSalesTeamReport(string whereClause)
        {
            return RunSalesTeamReport(whereClause, null);
        }

        /// <summary>
        /// The report name is sent as "Sales_Team", with an underscore. The rows are converted into
        /// SalesTeam objects by a new SalesTeamService.
        /// </summary>
        public List<SalesTeam> RunSalesTeamReport(string whereClause, int? limit)
        {
            var doc = new XmlDocument();
            doc.LoadXml(ReportApiHelper.StarterRunReportQueryAction);
            var rootNode = doc.FirstChild;

            apiHelper.AddCommonCredentialsToXmlDocument(doc, rootNode, companyName, userName, password, companyId);
            apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_NAME, "Sales_Team");

            if (limit != null)
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_LIMIT, limit.Value.ToString());
            if (!string.IsNullOrEmpty(whereClause))
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_CONDITIONS, whereClause);

            var results = apiWebService.ProcessClientActionWithRetries(doc.OuterXml);

            var salesTeamService = new SalesTeamService();
            return salesTeamService.ConvertFromReportXmlToOwnerLevels(results);
        }

        /// <summary>
        /// Lists every marketing campaign; the empty string omits the Conditions element.
        /// </summary>
        public List<MarketingCampaign> RunMarketingCampaignReport()
        {
            return RunMarketingCampaignReport(string.Empty);
        }

        public List<MarketingCampaign> RunMarketingCampaignReport(string whereClause)
        {
            return RunMarketingCampaignReport(whereClause, null);
        }

        /// <summary>
        /// Fixed report name "MarketingCampaign"; conversion is done by a new
        /// MarketingCampaignService.
        /// </summary>
        public List<MarketingCampaign> RunMarketingCampaignReport(string whereClause, int? limit)
        {
            var doc = new XmlDocument();
            doc.LoadXml(ReportApiHelper.StarterRunReportQueryAction);
            var rootNode = doc.FirstChild;

            apiHelper.AddCommonCredentialsToXmlDocument(doc, rootNode, companyName, userName, password, companyId);
            apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_NAME, "MarketingCampaign");

            if (limit != null)
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_LIMIT, limit.Value.ToString());
            if (!string.IsNullOrEmpty(whereClause))
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_CONDITIONS, whereClause);

            var results = apiWebService.ProcessClientActionWithRetries(doc.OuterXml);

            var marketingCampaignService = new MarketingCampaignService();
            return marketingCampaignService.ConvertFromReportXmlToMarketingCampaigns(results);
        }

        /// <summary>
        /// Lists every group type through the generic path.
        /// </summary>
        public List<GroupType> RunGroupTypeReport()
        {
            return RunGroupTypeReport(string.Empty);
        }

        public List<GroupType> RunGroupTypeReport(string whereClause)
        {
            return RunGroupTypeReport(whereClause, null);
        }

        /// <summary>
        /// The report name comes from GroupType.GetReportName. ToList copies the list RunReport
        /// already returns.
        /// </summary>
        public List<GroupType> RunGroupTypeReport(string whereClause, int? limit)
        {
            return RunReport<GroupType>(whereClause, limit).ToList();
        }

        /// <summary>
        /// Lists every configuration type, with no condition, limit or order.
        /// </summary>
        public IList<ConfigurationTypeResult> RunConfigurationTypeReport()
        {
            return RunConfigurationTypeReport(string.Empty);
        }

        public IList<ConfigurationTypeResult> RunConfigurationTypeReport(string whereClause)
        {
            return RunConfigurationTypeReport(whereClause, null, null);
        }

        public IList<ConfigurationTypeResult> RunConfigurationTypeReport(string whereClause, int? limit)
        {
            return RunConfigurationTypeReport(whereClause, limit, null);
        }

        /// <summary>
        /// Same overload ambiguity as RunActivityReport: a bare null as the second argument matches
        /// both this and the int? overload.
        /// </summary>
        public IList<ConfigurationTypeResult> RunConfigurationTypeReport(string whereClause, string orderBy)
        {
            return RunConfigurationTypeReport(whereClause, null, orderBy);
        }

        /// <summary>
        /// Fixed report name "ConfigurationType", with optional limit, condition and order. Parsing
        /// is done by ReportApiHelper into an IList.
        /// </summary>
        public IList<ConfigurationTypeResult> RunConfigurationTypeReport(string whereClause, int? limit, string orderBy)
        {
            var doc = new XmlDocument();
            doc.LoadXml(ReportApiHelper.StarterRunReportQueryAction);
            var rootNode = doc.FirstChild;

            apiHelper.AddCommonCredentialsToXmlDocument(doc, rootNode, companyName, userName, password, companyId);
            apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_NAME, "ConfigurationType");

            if (limit != null)
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_LIMIT, limit.Value.ToString());

            if (!string.IsNullOrEmpty(whereClause))
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_CONDITIONS, whereClause);

            if (!string.IsNullOrEmpty(orderBy))
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_ORDER, orderBy);

            var results = apiWebService.ProcessClientActionWithRetries(doc.OuterXml);

            return ReportApiHelper.ConvertFromReportXmlToConfigurationTypeResult(results);
        }

        /// <summary>
        /// Lists every configuration status, with no condition, limit or order.
        /// </summary>
        public IList<ConfigurationStatusResult> RunConfigurationStatusReport()
        {
            return RunConfigurationStatusReport(string.Empty);
        }

        public IList<ConfigurationStatusResult> RunConfigurationStatusReport(string whereClause)
        {
            return RunConfigurationStatusReport(whereClause, null, null);
        }

        public IList<ConfigurationStatusResult> RunConfigurationStatusReport(string whereClause, int? limit)
        {
            return RunConfigurationStatusReport(whereClause, limit, null);
        }

        public IList<ConfigurationStatusResult> RunConfigurationStatusReport(string whereClause, string orderBy)
        {
            return RunConfigurationStatusReport(whereClause, null, orderBy);
        }

        /// <summary>
        /// Builds the same request shape as the configuration type report and parses the reply with
        /// ReportApiHelper's status converter.
        /// </summary>
        public IList<ConfigurationStatusResult> RunConfigurationStatusReport(string whereClause, int? limit, string orderBy)
        {
            var doc = new XmlDocument();
            doc.LoadXml(ReportApiHelper.StarterRunReportQueryAction);
            var rootNode = doc.FirstChild;

            apiHelper.AddCommonCredentialsToXmlDocument(doc, rootNode, companyName, userName, password, companyId);
            // The report name sent is "ConfigStatuses", which differs from the method and result
            // type names.
            apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_NAME, "ConfigStatuses");

            if (limit != null)
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_LIMIT, limit.Value.ToString());

            if (!string.IsNullOrEmpty(whereClause))
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_CONDITIONS, whereClause);

            if (!string.IsNullOrEmpty(orderBy))
                apiHelper.AddElementToXmlDocument(doc, rootNode, REPORT_ORDER, orderBy);

            var results = apiWebService.ProcessClientActionWithRetries(doc.OuterXml);

            return ReportApiHelper.ConvertFromReportXmlToConfigurationStatusResult(results);
        }

    }
}
