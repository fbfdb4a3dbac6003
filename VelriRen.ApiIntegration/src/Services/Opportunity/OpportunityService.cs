/*
 * Reads, creates, updates and deletes opportunities through a remote API. Get, create and update
 * each ask OpportunityApiHelper for request XML that carries the stored credential. They send it
 * with IApiWebService.ProcessClientAction and convert the reply into an Opportunity object. Create
 * and update share one add-or-update request format and differ only in their Id guards. Delete
 * goes through an ActionService that shares the same web service and credential.
 */
using System;
using VelriRen.ApiIntegration.Helpers;
using VelriRen.ApiIntegration.Helpers.Opportunity;
using VelriRen.ApiIntegration.Interfaces;
using VelriRen.ApiIntegration.Models;
using VelriRen.ApiIntegration.Models.Actions;
using VelriRen.ApiIntegration.Models.Opportunity;

namespace VelriRen.ApiIntegration.Services.Opportunity
{
    public class OpportunityService
    {
        IApiWebService apiWebService;
        ApiHelper apiHelper;
        OpportunityApiHelper opportunityApiHelper;
        AuthenticationCredential authenticationCredential;
        ActionService actionSvc;

        /// <summary>
        /// Created on first use only, so an instance that never deletes an opportunity never builds
        /// an ActionService.
        /// </summary>
        protected ActionService ActionSvc
        {
            get
            {
                if (actionSvc == null)
                {
                    actionSvc = new ActionService(apiWebService, authenticationCredential);
                }
                return actionSvc;
            }
        }

        /// <summary>
        /// authenticationCredential.Url is read while chaining, so a null credential throws a
        /// NullReferenceException before any constructor body runs.
        /// </summary>
        public OpportunityService(AuthenticationCredential authenticationCredential)
            : this(new SimpleApiWebService(authenticationCredential.Url), authenticationCredential) 
        {
        }

        public OpportunityService(IApiWebService apiWebService, AuthenticationCredential authenticationCredential)
        {
            this.authenticationCredential = authenticationCredential;
            opportunityApiHelper = new OpportunityApiHelper();
            this.apiWebService = apiWebService;
            apiHelper = new ApiHelper();
        }

        public Models.Opportunity.Opportunity GetOpportunity(int id)
        {
            string xmlClientAction = opportunityApiHelper.FormatGetOpportunityByRecIdXml(id, authenticationCredential);
            string response = apiWebService.ProcessClientAction(xmlClientAction);
            return opportunityApiHelper.ConvertXmlToOpportunity(response);
        }

        public Models.Opportunity.Opportunity CreateOpportunity(Models.Opportunity.Opportunity opportunity)
        {
            if (opportunity == null) throw new ArgumentNullException("opportunity");
            // Only an Id of 0 or less is accepted; for example, an opportunity with Id 7 is
            // rejected here and has to go through UpdateOpportunity.
            if (opportunity.Id > 0) throw new ArgumentException("opportunity has already been saved to database.");

            string xmlClientAction = opportunityApiHelper.ConvertOpportunityToAddOrUpdateXml(opportunity, authenticationCredential);
            string response = apiWebService.ProcessClientAction(xmlClientAction);
            // The result is an object parsed from the reply rather than the argument passed in.
            return opportunityApiHelper.ConvertXmlToOpportunity(response);
        }

        public Models.Opportunity.Opportunity UpdateOpportunity(Models.Opportunity.Opportunity opportunity)
        {
            if (opportunity == null) throw new ArgumentNullException("opportunity");
            // An Id of 0 or less is unsaved, as CreateOpportunity treats it.
            if (opportunity.Id <= 0) throw new ArgumentException("opportunity is new. only existint opportunities can be updated.");

            string xmlClientAction = opportunityApiHelper.ConvertOpportunityToAddOrUpdateXml(opportunity, authenticationCredential);
            string response = apiWebService.ProcessClientAction(xmlClientAction);
            return opportunityApiHelper.ConvertXmlToOpportunity(response);
        }

        public void DeleteOpportunity(int opportunityRecId)
        {
            // An id of 0 or less is ignored, with no call and no exception.
            if (opportunityRecId > 0)
            {
                var action = new DeleteOpportunityAction { Id = opportunityRecId };
                ActionSvc.RunAction<DeleteOpportunityAction>(action);
            }
        }
    }
}
