/*
 * Report row that joins a service type to its board and repeats the board details beside it;
 * unlike ServiceBoard, its ids and flag are non-nullable, so absent values read as 0 or false.
 */
namespace VelriRen.ApiIntegration.Models
{
    using System;

    using VelriRen.ApiIntegration.Interfaces;

    public class ServiceBoardType : IReportResult
    {
        public int SR_Type_RecID { get; set; }
        public string ServiceType { get; set; }
        public int SR_Board_RecID { get; set; }
        public string Board_Name { get; set; }
        public bool Inactive_Flag { get; set; }
        public int Owner_Level_RecID { get; set; }
        public string Location { get; set; }
        public int Billing_Unit_RecID { get; set; }
        public string BusGroup { get; set; }
        public DateTime? Last_Update { get; set; }

        /// <summary>
        /// Returns "ServiceType", which differs from the class name.
        /// </summary>
        public string GetReportName()
        {
            return "ServiceType";
        }
    }
}
