/*
 * Describes a service priority level with its description, optional sort order, color, default
 * flag and last update time.
 */
namespace VelriRen.ApiIntegration.Models
{
    using System;

    public class ServicePriority
    {
        public int SR_Urgency_RecID { get; set; }

        public string Service_Priority_Desc { get; set; }

        /// <summary>
        /// Nullable, so a priority without a sort order stays null instead of 0.
        /// </summary>
        public int? Sort_Order { get; set; }

        public string Color { get; set; }

        public bool Default_Flag { get; set; }

        public DateTime? Last_Update { get; set; }
    }
}
