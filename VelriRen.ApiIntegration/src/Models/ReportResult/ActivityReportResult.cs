/*
 * Holds one row of the "Activity" report as a flat set of settable properties, and implements
 * IReportResult by returning that fixed report name from GetReportName. The class has no logic or
 * validation of its own: every member is an auto-property that keeps its type's default value
 * until something assigns it.
 */
using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.ReportResult
{
    public class ActivityReportResult : IReportResult
    {
        public int SO_Activity_Recid { get; set; }
        public int Contact_RecID { get; set; }
        public int Opportunity_Recid { get; set; }
        public string Subject { get; set; }
        public int SR_Service_Recid { get; set; }
        public System.DateTime Date_Entered { get; set; }
        public string Entered_By { get; set; }
        public int Company_RecID { get; set; }
        public string so_activity_type_desc { get; set; }
        public int SO_Activity_Type_RecID { get; set; }
        /// <summary>
        /// Date_Closed, like the other DateTime members here, is not nullable, so an activity with
        /// no close date assigned reads as DateTime.MinValue rather than null.
        /// </summary>
        public System.DateTime Date_Closed { get; set; }
        public string Closed_By { get; set; }
        public string Updated_By { get; set; }
        public System.DateTime Last_Update { get; set; }
        public int SO_Reference_RecID { get; set; }
        public int Owner_ID { get; set; }
        public string Opportunity_Name { get; set; }
        public string Company_Name { get; set; }
        public string Assign_To { get; set; }
        public string Assigned_By { get; set; }
        public string SO_Activity_Type_ID { get; set; }
        public string Company_ID { get; set; }
        public string contact_name { get; set; }
        public bool Inactive_Flag { get; set; }
        public string PhoneNbr { get; set; }
        public string Country { get; set; }
        public bool Notify_Complete_Flag { get; set; }
        public System.DateTime Date_Time_Start { get; set; }
        public System.DateTime Date_Time_End { get; set; }
        public bool Read_Flag { get; set; }
        public bool Reminder_Flag { get; set; }
        public int Reminder_Minutes { get; set; }
        public int Schedule_RecID { get; set; }
        public int Schedule_Type_RecID { get; set; }
        public int Xref_Mbr_RecID { get; set; }
        /// <summary>
        /// Close_flag and closed_flag are two separate properties, each holding its own value, so
        /// setting one does not change the other.
        /// </summary>
        public bool Close_flag { get; set; }
        public int SR_Location_RecID { get; set; }
        public string Sr_Location_Desc { get; set; }
        public string Reminder_Time_Desc { get; set; }
        public int so_act_status_recid { get; set; }
        public bool closed_flag { get; set; }
        public string statusdesc { get; set; }
        public int agr_header_recid { get; set; }
        public string agr_name { get; set; }
        public int Marketing_Campaign_RecID { get; set; }
        public string Marketing_ID { get; set; }
        public string State_ID { get; set; }
        public int Company_Owner_Level_Recid { get; set; }
        /// <summary>
        /// Returns a constant that does not depend on any property value, so every instance reports
        /// the same name.
        /// </summary>
        public string GetReportName()
        {
            return "Activity";
        }
    }
}
