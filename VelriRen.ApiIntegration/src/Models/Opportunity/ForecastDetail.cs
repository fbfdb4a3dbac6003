/*
 * Holds one forecast line of an opportunity. It has one-time revenue and cost, recurring revenue
 * and cost with an optional period, and text fields for type, billing cycle, basis and status.
 */
using System;

namespace VelriRen.ApiIntegration.Models.Opportunity
{
    public class ForecastDetail
    {
        public int Id { get; set; }
        public int OpportunityId { get; set; }
        public string Description { get; set; }
        public double Revenue { get; set; }
        public double Cost { get; set; }
        public bool Included { get; set; }
        public string ForecastType { get; set; }
        public bool Linked { get; set; }
        public double RecurringRevenue { get; set; }
        public double RecurringCost { get; set; }
        /// <summary>
        /// A null start or end date leaves that end of the recurring period unset.
        /// </summary>
        public DateTime? RecurringStartDate { get; set; }
        public DateTime? RecurringEndDate { get; set; }
        public string BillCycle { get; set; }
        public string CycleBasis { get; set; }
        public string Status { get; set; }
    }
}
