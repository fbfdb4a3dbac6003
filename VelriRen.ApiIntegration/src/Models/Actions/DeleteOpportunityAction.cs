/*
 * Internal delete action named for partner opportunities, which targets a record by Id.
 */
namespace VelriRen.ApiIntegration.Models.Actions {
    internal class DeleteOpportunityAction : DeleteActionBase {
        public override string GetActionName() {
            return "DeletePartnerOpportunityAction";
        }
    }
}
