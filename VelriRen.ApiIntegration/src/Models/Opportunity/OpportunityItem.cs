/*
 * Holds one product line of an opportunity, with its price, cost, description, billing flags and
 * keys. Quantity here is a double, unlike the int quantity in Component, so fractional amounts are
 * kept.
 */
namespace VelriRen.ApiIntegration.Models.Opportunity
{
    public class OpportunityItem
    {
        public bool Dropship { get; set; }
        public int ForecastDetailId { get; set; }
        public bool Invoice { get; set; }
        public bool Taxable { get; set; }
        public bool Billable { get; set; }
        public double Price { get; set; }
        public double Cost { get; set; }
        public double Quantity { get; set; }
        public int ItemId { get; set; }
        public string Description { get; set; }
        public int Id { get; set; }
        public int OpportunityId { get; set; }
    }
}
