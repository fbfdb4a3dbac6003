/*
 * Holds one row of the report named "Service", which describes a service ticket through its board,
 * status, type levels, company, contact, address, agreement, territory, audit stamps and hour
 * totals. All members are virtual auto-properties with no logic. Most value-type properties are
 * nullable, so a missing value stays null rather than becoming zero or false.
 */
using System;
using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.ReportResult 
{
    public class ServiceReportResult : IReportResult
    {
        /// <summary>
        /// This property is non-nullable, so it reads zero when never set.
        /// </summary>
        public virtual int TicketNbr { get; set; }
        public virtual int? owner_level_recid { get; set; }
        public virtual string Location { get; set; }
        public virtual int? billing_unit_recid { get; set; }
        public virtual string BusGroup { get; set; }
        public virtual int? SR_Board_RecID { get; set; }
        public virtual string Board_Name { get; set; }
        public virtual string Site_Name { get; set; }
        public virtual int? sr_status_recid { get; set; }
        public virtual string Urgency { get; set; }
        public virtual string service_location { get; set; }
        public virtual int? Status_SortOrder { get; set; }
        public virtual string status_description { get; set; }
        public virtual string Source { get; set; }
        /// <summary>
        /// Unlike Approved below, this flag is nullable, so an unset value is null rather than
        /// false.
        /// </summary>
        public virtual bool? Closed_Flag { get; set; }
        public virtual string ClosedDesc { get; set; }
        public virtual DateTime? date_closed { get; set; }
        public virtual string closed_by { get; set; }
        /// <summary>
        /// Type, subtype and subtype item each pair a nullable numeric id with a text name.
        /// </summary>
        public virtual int? Type_RecID { get; set; }
        public virtual string ServiceType { get; set; }
        public virtual int? SubType_RecID { get; set; }
        public virtual string ServiceSubType { get; set; }
        public virtual int? SubTypeItem_RecID { get; set; }
        public virtual string ServiceSubTypeItem { get; set; }
        public virtual string company_name { get; set; }
        public virtual int? company_recid { get; set; }
        public virtual string contact_name { get; set; }
        /// <summary>
        /// Unlike company_recid, this id is non-nullable and defaults to zero when unset.
        /// </summary>
        public virtual int contact_recid { get; set; }
        public virtual string Address_Line1 { get; set; }
        public virtual string Address_Line2 { get; set; }
        public virtual string City { get; set; }
        public virtual string State { get; set; }
        public virtual string PostalCode { get; set; }
        public virtual string Country { get; set; }
        public virtual string Summary { get; set; }
        public virtual string Detail_Description { get; set; }
        public virtual string Internal_Analysis { get; set; }
        public virtual string Resolution { get; set; }
        /// <summary>
        /// The agreement is given both by a nullable id and by its name.
        /// </summary>
        public virtual int? AGR_Header_RecID { get; set; }
        public virtual string agreement_name { get; set; }
        public virtual string team_name { get; set; }
        public virtual string Territory { get; set; }
        public virtual int? territory_recid { get; set; }
        public virtual string Territory_Manager { get; set; }
        public virtual DateTime? date_entered { get; set; }
        public virtual string entered_by { get; set; }
        /// <summary>
        /// This property is non-nullable, so an unset value reads as false.
        /// </summary>
        public virtual bool Approved { get; set; }
        public virtual DateTime? Last_Update { get; set; }
        public virtual string Updated_By { get; set; }
        public virtual DateTime? Date_Required { get; set; }
        /// <summary>
        /// The hour totals are nullable doubles, so an unset figure is null rather than zero.
        /// </summary>
        public virtual double? Hours_Actual { get; set; }
        public virtual double? Hours_Budget { get; set; }
        public virtual double? Hours_Scheduled { get; set; }
        public virtual double? Hours_Billable { get; set; }
        public virtual double? Hours_NonBillable { get; set; }
        public virtual double? Hours_Invoiced { get; set; }
        public virtual double? Hours_Agreement { get; set; }
        public virtual string Parent { get; set; }
        public virtual string resource_list { get; set; }
        public virtual int? Assigned_By_RecID { get; set; }

        /// <summary>
        /// Returns the constant name of the report these rows belong to.
        /// </summary>
        public string GetReportName()
        {
            return "Service";
        }
    }
}
