/*
 * Base class for delete actions. Subclasses give the action name, Id picks the record, and the
 * data container is empty.
 */
using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.Actions {
    public abstract class DeleteActionBase : IAction {
        public abstract string GetActionName();

        public int Id { get; set; }

        public string GetActionDataContainer() {
            return "";
        }
    }
}
