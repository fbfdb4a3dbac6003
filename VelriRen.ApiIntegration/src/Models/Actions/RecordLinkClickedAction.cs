/*
 * Holds the campaign, the optional contact and the clicked URL for a RecordLinkClickedAction call,
 * with an empty data container name.
 */
using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.Actions
{
    public class RecordLinkClickedAction : IAction
    {
        public int CampaignRecId { get; set; }

        public int? ContactRecId { get; set; }

        public string Url { get; set; }

        public RecordLinkClickedAction()
        {
            // Placeholder URL kept when the caller never sets Url.
            Url = "None Available";
        }

        public string GetActionName()
        {
            return "RecordLinkClickedAction";
        }

        public string GetActionDataContainer()
        {
            return "";
        }
    }
}
