/*
 * Flat shape that puts a sales team's fields and the fields of a single team member in one object.
 */
namespace VelriRen.ApiIntegration.Models
{
    public class SalesTeam
    {
        public int Sales_Team_RecID { get; set; }
        public string Sales_Team_ID { get; set; }
        public int Owner_Level_recid { get; set; }

        public int Sales_Team_Member_RecID { get; set; }
        public string Member_ID { get; set; }
        public int Member_RecID { get; set; }
    }
}
