/*
 * Internal get action for partner configuration. Its only constructor requires the id.
 */
namespace VelriRen.ApiIntegration.Models.Actions {
    internal class GetConfigurationAction : GetActionBase {
        public GetConfigurationAction(int id) : base(id) {}

        public override string GetActionName() {
            return "GetPartnerConfigurationAction";
        }
    }
}
