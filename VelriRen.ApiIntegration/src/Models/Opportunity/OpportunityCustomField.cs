/*
 * Carries one opportunity custom field as an id, a field name and a value, plus shared static
 * numbers and a field name for callers to compare against.
 */
namespace VelriRen.ApiIntegration.Models.Opportunity
{
    public class OpportunityCustomField
    {
        /// <summary>
        /// These are static readonly rather than const, so other assemblies read the values at run
        /// time instead of copying them in when compiled.
        /// </summary>
        public static readonly int COMPETITOR_ID = 2;
        public static readonly string COMPETITOR_FIELD = "Competitor";
        public static readonly int CH_ACCT_TYPE_ID = 6;
        public static readonly int DISTRIBUTOR_ID = 14;
        

        private int id;
        private string customField;
        private string customValue;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public string CustomField
        {
            get { return customField; }
            set { customField = value; }
        }
        public string CustomValue
        {
            get { return customValue; }
            set { customValue = value; }
        }
    }
}
