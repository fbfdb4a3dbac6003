/*
 * Base class for find actions. It carries filter conditions, an ordering, an optional nullable
 * Limit and a Skip offset, and subclasses supply the action name.
 */
using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.Actions {
    public abstract class FindActionBase : IFindAction, IAction {
        public abstract string GetActionName();

        public string Conditions { get; set; }
        public string OrderBy { get; set; }
        public int? Limit { get; set; }
        public int Skip { get; set; }

        public string GetActionDataContainer() {
            return "";
        }
    }
}
