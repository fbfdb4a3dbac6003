/*
 * Describes a service board with its owner level, location, billing unit and business group; every
 * value-type property is nullable, so missing values stay null instead of defaulting.
 */
namespace VelriRen.ApiIntegration.Models
{
    using System;

    public class ServiceBoard
    {
        public int? SR_Board_RecID { get; set; }

        public string Board_Name { get; set; }

        public int? Owner_Level_RecID { get; set; }

        public string Location { get; set; }

        public int? billing_unit_recid { get; set; }

        public string BusGroup { get; set; }

        public bool? Inactive_Flag { get; set; }

        public DateTime? Last_Update { get; set; }
    }
}
