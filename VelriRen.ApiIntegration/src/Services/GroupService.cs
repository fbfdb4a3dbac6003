/*
 * Subscribes or unsubscribes a contact to a group type by running an AddContactToGroupAction
 * through an ActionService built from the base class's web service and credential. The shorter
 * overloads pass a null description, and unsubscribing is routed through the subscribe method
 * rather than sending its own action.
 */
using VelriRen.ApiIntegration.Helpers;
using VelriRen.ApiIntegration.Interfaces;
using VelriRen.ApiIntegration.Models.Actions;

namespace VelriRen.ApiIntegration.Services
{
    /// <summary>
    /// Handles contact subscriptions to group types through the action API.
    /// </summary>
    public class GroupService : ApiService
    {
        public GroupService(IApiWebService webservice, AuthenticationCredential authenticationCredential) : base(webservice, authenticationCredential)
        { }

        /// <summary>
        /// A null credential throws here when its Url is read, before the base constructor runs.
        /// </summary>
        public GroupService(AuthenticationCredential authenticationCredential)
            : base(new SimpleApiWebService(authenticationCredential.Url), authenticationCredential)
        { }

        public void SubscribeContactToGroup(int contactRecId, int groupTypeRecId, bool subscribe)
        {
            SubscribeContactToGroup(contactRecId, groupTypeRecId, subscribe, null);
        }

        public void SubscribeContactToGroup(int contactRecId, int groupTypeRecId, bool subscribe, string description)
        {
            AddContactToGroupAction action = new AddContactToGroupAction(contactRecId, groupTypeRecId, subscribe);
            // A null or empty description leaves TransactionDescription as the action's
            // constructor set it.
            if (!string.IsNullOrEmpty(description))
            {
                action.TransactionDescription = description;
            }
            // A new ActionService is built on every call, so nothing is cached between
            // subscriptions.
            ActionService actionSvc = new ActionService(this.ApiWebService, this.AuthenticationCredential);
            actionSvc.RunAction<AddContactToGroupAction>(action);
        }

        public void UnsubscribeContactFromGroup(int contactRecId, int groupTypeRecId)
        {
            UnsubscribeContactFromGroup(contactRecId, groupTypeRecId, null);
        }

        /// <summary>
        /// Sends a subscribe and then an unsubscribe, so the contact ends unsubscribed whether or
        /// not it was subscribed before; this takes two calls.
        /// </summary>
        public void UnsubscribeContactFromGroup(int contactRecId, int groupTypeRecId, string description)
        {
            // The subscribe is sent first; if it throws, the unsubscribe is never sent.
            SubscribeContactToGroup(contactRecId, groupTypeRecId, true, description);
            SubscribeContactToGroup(contactRecId, groupTypeRecId, false, description);
        }
    }
}
