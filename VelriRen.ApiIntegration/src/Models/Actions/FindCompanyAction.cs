/*
 * Find action named for searching partner companies with the inherited filters.
 */
namespace VelriRen.ApiIntegration.Models.Actions {
    public class FindCompanyAction : FindActionBase {
        public override string GetActionName() {
            return "FindPartnerCompaniesAction";
        }
    }
}
