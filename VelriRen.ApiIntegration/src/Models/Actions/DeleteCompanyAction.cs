/*
 * Delete action named for partner companies, which targets a record by Id.
 */
namespace VelriRen.ApiIntegration.Models.Actions {
    public class DeleteCompanyAction : DeleteActionBase {
        public override string GetActionName() {
            return "DeletePartnerCompanyAction";
        }
    }
}
