/*
 * Holds one row of the Opportunity report as read-write properties, each a pass-through to a
 * private field with no validation. Related values are stored side by side rather than derived
 * from each other: record ids sit next to their display text, per-category costs and revenues sit
 * next to the totals, and a date sits next to its own formatted string. Nothing keeps any of these
 * pairs in step. Property names keep the mixed casing shown, and GetReportName returns the fixed
 * report name for IReportResult.
 */
using System;

using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.ReportResult
{
    public class OpportunityReportResult : IReportResult
    {
        /// <summary>
        /// The id fields are Int32 and default to 0, so a row with no company, contact or status
        /// still reads 0 rather than null, and the type alone cannot tell unset from a zero id.
        /// </summary>
        private Int32 __opportunity_recid__;
        private String __opportunity_name__;
        private Int32 __so_type_recid__;
        /// <summary>
        /// Date_Became_Lead, Expected_Close_Date, Date_Closed and Date_Update are nullable, so
        /// missing dates stay null; the money fields below are not nullable and read 0 when unset.
        /// </summary>
        private DateTime? __date_became_lead__;
        private String __so_type__;
        private String __opportunity_desc__;
        private Int32 __owner_level_recid__;
        private String __location__;
        private Int32 __billing_unit_recid__;
        private String __busgroup__;
        private Int32 __company_recid__;
        private String __company_name__;
        private Int32 __contact_recid__;
        private String __contact_name__;
        private Int32 __status_recid__;
        private String __status__;
        /// <summary>
        /// Closed_Status, Closed_Flag, Date_Closed and Closed_By are separate values, and setting
        /// one does not change the others; for example, Closed_Flag can be true while Date_Closed
        /// is null.
        /// </summary>
        private String __closed_status__;
        private String __sales_stage__;
        private String __forecast__;
        private String __rating__;
        /// <summary>
        /// Stored as a plain Int32 with no bounds, so any value, including a negative number or one
        /// over 100, is kept exactly as set.
        /// </summary>
        private Int32 __probability__;
        private DateTime? __expected_close_date__;
        private DateTime? __date_closed__;
        private String __closed_by__;
        private Boolean __closed_flag__;
        /// <summary>
        /// Decimal stores base-ten amounts exactly, so a value such as 0.10 is stored and returned
        /// without binary rounding.
        /// </summary>
        private Decimal __product_revenue__;
        private Decimal __product_cost__;
        private Decimal __service_revenue__;
        private Decimal __service_cost__;
        /// <summary>
        /// Other1 and Other2 are two more revenue and cost pairs alongside product and service, and
        /// each amount is stored on its own.
        /// </summary>
        private Decimal __other1_revenue__;
        private Decimal __other1_cost__;
        private Decimal __other2_revenue__;
        private Decimal __other2_cost__;
        /// <summary>
        /// The totals are independent fields, not sums of the product, service and other amounts.
        /// Setting Product_Revenue to 100 and Service_Revenue to 50 on a new instance leaves
        /// Total_Revenue at 0 until it is set directly.
        /// </summary>
        private Decimal __total_revenue__;
        private Decimal __total_cost__;
        private String __marketing__;
        private String __agreement_type__;
        private String __sales_rep1__;
        private String __sales_rep1_fullname__;
        private String __sales_rep2__;
        private String __sales_rep2_fullname__;
        /// <summary>
        /// An integer rather than a Boolean like Closed_Flag, so it can hold values other than 0
        /// and 1 and must be compared as a number.
        /// </summary>
        private Int32 __referral_flag__;
        private DateTime? __date_update__;
        /// <summary>
        /// Kept apart from Date_Update: assigning Date_Update does not refresh this string, so the
        /// two can disagree.
        /// </summary>
        private String __universal_formatted_date_update__;
        private String __entered_by__;

        public Int32 Opportunity_RecID
        {
            get { return __opportunity_recid__; }
            set { __opportunity_recid__ = value; }
        }

        public String Opportunity_Name
        {
            get { return __opportunity_name__; }
            set { __opportunity_name__ = value; }
        }

        /// <summary>
        /// Lower-case property names such as so_type_recid, owner_level_recid, billing_unit_recid,
        /// so_Type and marketing are the public member names exactly as written. Renaming one
        /// changes what callers, and any reflection over the type, see.
        /// </summary>
        public Int32 so_type_recid
        {
            get { return __so_type_recid__; }
            set { __so_type_recid__ = value; }
        }

        public DateTime? Date_Became_Lead
        {
            get { return __date_became_lead__; }
            set { __date_became_lead__ = value; }
        }

        public String so_Type
        {
            get { return __so_type__; }
            set { __so_type__ = value; }
        }

        public String Opportunity_Desc
        {
            get { return __opportunity_desc__; }
            set { __opportunity_desc__ = value; }
        }

        public Int32 owner_level_recid
        {
            get { return __owner_level_recid__; }
            set { __owner_level_recid__ = value; }
        }

        public String Location
        {
            get { return __location__; }
            set { __location__ = value; }
        }

        public Int32 billing_unit_recid
        {
            get { return __billing_unit_recid__; }
            set { __billing_unit_recid__ = value; }
        }

        public String BusGroup
        {
            get { return __busgroup__; }
            set { __busgroup__ = value; }
        }

        public Int32 Company_RecID
        {
            get { return __company_recid__; }
            set { __company_recid__ = value; }
        }

        public String Company_Name
        {
            get { return __company_name__; }
            set { __company_name__ = value; }
        }

        public Int32 Contact_RecID
        {
            get { return __contact_recid__; }
            set { __contact_recid__ = value; }
        }

        public String Contact_Name
        {
            get { return __contact_name__; }
            set { __contact_name__ = value; }
        }

        public Int32 Status_RecID
        {
            get { return __status_recid__; }
            set { __status_recid__ = value; }
        }

        /// <summary>
        /// Status holds text for Status_RecID but is not looked up from it, so changing the id
        /// leaves the text as it was.
        /// </summary>
        public String Status
        {
            get { return __status__; }
            set { __status__ = value; }
        }

        public String Closed_Status
        {
            get { return __closed_status__; }
            set { __closed_status__ = value; }
        }

        public String Sales_Stage
        {
            get { return __sales_stage__; }
            set { __sales_stage__ = value; }
        }

        public String Forecast
        {
            get { return __forecast__; }
            set { __forecast__ = value; }
        }

        public String Rating
        {
            get { return __rating__; }
            set { __rating__ = value; }
        }

        public Int32 Probability
        {
            get { return __probability__; }
            set { __probability__ = value; }
        }

        public DateTime? Expected_Close_Date
        {
            get { return __expected_close_date__; }
            set { __expected_close_date__ = value; }
        }

        public DateTime? Date_Closed
        {
            get { return __date_closed__; }
            set { __date_closed__ = value; }
        }

        public String Closed_By
        {
            get { return __closed_by__; }
            set { __closed_by__ = value; }
        }

        public Boolean Closed_Flag
        {
            get { return __closed_flag__; }
            set { __closed_flag__ = value; }
        }

        public Decimal Product_Revenue
        {
            get { return __product_revenue__; }
            set { __product_revenue__ = value; }
        }

        public Decimal Product_Cost
        {
            get { return __product_cost__; }
            set { __product_cost__ = value; }
        }

        public Decimal Service_Revenue
        {
            get { return __service_revenue__; }
            set { __service_revenue__ = value; }
        }

        public Decimal Service_Cost
        {
            get { return __service_cost__; }
            set { __service_cost__ = value; }
        }

        public Decimal Other1_Revenue
        {
            get { return __other1_revenue__; }
            set { __other1_revenue__ = value; }
        }

        public Decimal Other1_Cost
        {
            get { return __other1_cost__; }
            set { __other1_cost__ = value; }
        }

        public Decimal Other2_Revenue
        {
            get { return __other2_revenue__; }
            set { __other2_revenue__ = value; }
        }

        public Decimal Other2_Cost
        {
            get { return __other2_cost__; }
            set { __other2_cost__ = value; }
        }

        public Decimal Total_Revenue
        {
            get { return __total_revenue__; }
            set { __total_revenue__ = value; }
        }

        public Decimal Total_Cost
        {
            get { return __total_cost__; }
            set { __total_cost__ = value; }
        }

        public String marketing
        {
            get { return __marketing__; }
            set { __marketing__ = value; }
        }

        public String Agreement_Type
        {
            get { return __agreement_type__; }
            set { __agreement_type__ = value; }
        }

        /// <summary>
        /// Each sales rep has a short value and a separate full name. They are not linked, so
        /// updating one leaves the other unchanged.
        /// </summary>
        public String Sales_Rep1
        {
            get { return __sales_rep1__; }
            set { __sales_rep1__ = value; }
        }

        public String Sales_Rep1_FullName
        {
            get { return __sales_rep1_fullname__; }
            set { __sales_rep1_fullname__ = value; }
        }

        public String Sales_Rep2
        {
            get { return __sales_rep2__; }
            set { __sales_rep2__ = value; }
        }

        public String Sales_Rep2_FullName
        {
            get { return __sales_rep2_fullname__; }
            set { __sales_rep2_fullname__ = value; }
        }

        public Int32 Referral_Flag
        {
            get { return __referral_flag__; }
            set { __referral_flag__ = value; }
        }

        public DateTime? Date_Update
        {
            get { return __date_update__; }
            set { __date_update__ = value; }
        }

        public String Universal_Formatted_Date_Update
        {
            get { return __universal_formatted_date_update__; }
            set { __universal_formatted_date_update__ = value; }
        }

        public String Entered_By
        {
            get { return __entered_by__; }
            set { __entered_by__ = value; }
        }

        /// <summary>
        /// Returns "Opportunity" on every call, without the ReportResult suffix that appears in the
        /// class name.
        /// </summary>
        public String GetReportName()
        {
            return "Opportunity";
        }

    }
}
