/*
 * Overrides GetActionName from FindActionBase to return this class's own name.
 */
namespace VelriRen.ApiIntegration.Models.Actions {
    public class FindPartnerConfigurationsAction : FindActionBase {
        public override string GetActionName() {
            return "FindPartnerConfigurationsAction";
        }
    }
}
