/*
 * Holds one component line of an opportunity product: its quantity, cost, price and taxable flag,
 * plus flags for which details are hidden. It carries no behavior.
 */
namespace VelriRen.ApiIntegration.Models.Opportunity
{
    public class Component
    {
        public int SequenceNumber { get; set; }
        public int ParentrecID { get; set; }
        public int Quantity { get; set; }
        public int ProductRecID { get; set; }
        public bool HidePrice { get; set; }
        public bool HideItemID { get; set; }
        public string HideDescription { get; set; }
        public bool HideQuantity { get; set; }
        public double Cost { get; set; }
        public int ItemID { get; set; }
        public double Price { get; set; }
        public bool Taxable { get; set; }
    }
}
