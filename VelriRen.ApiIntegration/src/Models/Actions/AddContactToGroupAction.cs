/*
 * Holds the data for an UpdateContactGroupAction call that adds a contact to a group or removes
 * it. The add flag is stored as IsSubscription, and the action reports an empty data container
 * name.
 */
using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.Actions
{
    public class AddContactToGroupAction : IAction
    {

        /// <summary>
        /// Default description sent unless the caller assigns another through
        /// TransactionDescription.
        /// </summary>
        string transactionDescription = "Added by VelriRen Website";


        /// <summary>
        /// The parameterless constructor leaves the ids at 0 and IsSubscription false.
        /// </summary>
        public AddContactToGroupAction()
        {
            
        }

        public AddContactToGroupAction(int contactRecId, int groupRecId, bool add)
        {

            ContactID = contactRecId;
            GroupID = groupRecId;
            IsSubscription = add;
        }

        public int ContactID { get; set; }
        public int GroupID { get; set; }
        public bool IsSubscription { get; set; }

        public string TransactionDescription
        {
            get { return transactionDescription; }
            set { transactionDescription = value; }
        }

        public bool TransactionComplete { get; set; }

        public string GetActionName()
        {
            return "UpdateContactGroupAction";
        }

        public string GetActionDataContainer()
        {
            return "";
        }

    }
}
