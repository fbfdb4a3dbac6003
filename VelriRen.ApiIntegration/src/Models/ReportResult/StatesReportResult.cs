/*
 * Holds one row of the report named "states", which gives a state's numeric id, text identifier
 * and description.
 */
using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.ReportResult {
    public class StatesReportResult : IReportResult {
        public virtual int State_RecID { get; set; }
        public virtual string State_ID { get; set; }
        public virtual string State_Desc { get; set; }

        public string GetReportName() {
            return "states";
        }
    }
}
