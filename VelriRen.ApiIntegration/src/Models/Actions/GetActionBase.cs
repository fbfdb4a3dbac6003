/*
 * Base class for get actions that fetch one record by Id. Subclasses name the action.
 */
using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.Actions {
    public abstract class GetActionBase : IAction {
        public abstract string GetActionName();

        /// <summary>
        /// With this constructor, Id stays zero until it is set.
        /// </summary>
        public GetActionBase(){}

        public GetActionBase(int id) {
            Id = id;
        }

        public int Id { get; set; }

        public string GetActionDataContainer() {
            return "";
        }
    }
}
