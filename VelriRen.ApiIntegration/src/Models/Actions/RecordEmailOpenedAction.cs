/*
 * Holds the campaign and the optional contact for a RecordEmailOpenedAction call, with an empty
 * data container name.
 */
using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.Actions
{
    public class RecordEmailOpenedAction : IAction
    {
        public int CampaignRecId { get; set; }

        /// <summary>
        /// Nullable, so the event can be recorded without a known contact.
        /// </summary>
        public int? ContactRecId { get; set; }

        public string GetActionName()
        {
            return "RecordEmailOpenedAction";
        }

        public string GetActionDataContainer()
        {
            return "";
        }
    }
}
