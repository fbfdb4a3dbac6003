/*
 * Holds one row of the Time report as a flat set of get/set properties, each backed by a private
 * field and storing exactly what is assigned. No property is computed from another: hours, amounts
 * and dates are kept as separate values, and nothing checks that they agree. GetReportName
 * provides the report name for IReportResult. Every property is virtual while the fields stay
 * private, so a derived class can override an accessor but reaches the stored value only through
 * the base property.
 */
using System;
using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.ReportResult
{
    public class TimeReportResult : IReportResult
    {

        /// <summary>
        /// Every int field reads 0 until set, so an id of 0 cannot be told apart from one that was
        /// never assigned; none of these fields is nullable.
        /// </summary>
        private int Time_RecID_Backing;

        private int member_recid_Backing;

        private string member_id_Backing;

        /// <summary>
        /// String fields read null until set; the setters do not trim, check for empty text or
        /// limit length.
        /// </summary>
        private string first_name_Backing;

        private string last_name_Backing;

        private int owner_level_recid_Backing;

        private string Location_Backing;

        private int billing_log_recid_Backing;

        private string BusGroup_Backing;

        private int billing_unit_recid_Backing;

        private int company_recid_Backing;

        private string company_name_Backing;

        /// <summary>
        /// te_status_id and time_status are stored separately; setting one does not update the
        /// other, so a caller must set both to keep them matching.
        /// </summary>
        private int te_status_id_Backing;

        private string time_status_Backing;

        private string option_id_Backing;

        /// <summary>
        /// billable_flag and invoice_flag are plain bools that read false until set, and neither is
        /// tied to Billable_Hrs or Billable_Amt; a row can hold billable_flag false with nonzero
        /// Billable_Hrs if that is what was assigned.
        /// </summary>
        private bool billable_flag_Backing;

        private bool invoice_flag_Backing;

        /// <summary>
        /// Date_Start, time_start and time_end are three independent DateTime values; the class
        /// does not combine them, and nothing checks that time_end is later than time_start.
        /// </summary>
        private DateTime Date_Start_Backing;

        private DateTime time_start_Backing;

        private DateTime time_end_Backing;

        /// <summary>
        /// The setter stores whatever DateTime it is given, including its Kind; it does not convert
        /// to or from UTC.
        /// </summary>
        private DateTime date_entered_utc_Backing;

        private string work_role_Backing;

        private string work_type_Backing;

        /// <summary>
        /// Hourly_Rate is a decimal while Hourly_Cost is a string, so Hourly_Cost has to be parsed
        /// before any arithmetic and may hold text that is not a number.
        /// </summary>
        private decimal Hourly_Rate_Backing;

        private string Hourly_Cost_Backing;

        /// <summary>
        /// All amount and hour fields are decimal, which stores base-10 fractions exactly: adding
        /// 0.1m and 0.2m gives exactly 0.3m, so totals over many rows do not drift as they can with
        /// double.
        /// </summary>
        private decimal hours_actual_Backing;

        /// <summary>
        /// Billable_Amt is not derived from Hourly_Rate and Billable_Hrs; with a rate of 100 and
        /// 1.5 hours it reads 150 only if 150 was assigned, and 0 if nothing was.
        /// </summary>
        private decimal Billable_Amt_Backing;

        /// <summary>
        /// Billable_Hrs and NonBillable_Hrs are not checked against hours_actual; nothing requires
        /// them to add up to it.
        /// </summary>
        private decimal Billable_Hrs_Backing;

        private decimal NonBillable_Hrs_Backing;

        private decimal AgrAmtCovered_Backing;

        private decimal AgrHrsCovered_Backing;

        /// <summary>
        /// The four adjustment values are kept as given, with no sign rule; a negative adjustment
        /// is stored as negative.
        /// </summary>
        private decimal InvAdj_Total_Backing;

        private decimal InvAdj_Firm_Backing;

        private decimal AgrAdj_Total_Backing;

        private decimal AgrAdj_Firm_Backing;

        /// <summary>
        /// Agreement is stored as text, with no accompanying id field in this class.
        /// </summary>
        private string Agreement_Backing;

        /// <summary>
        /// Each of these ids is set on its own; no text property next to it is looked up or
        /// refreshed when it changes.
        /// </summary>
        private int pm_project_recid_Backing;

        private string project_name_Backing;

        private string Project_Phase_Backing;

        private int pm_activity_recid_Backing;

        private string Project_Activity_Backing;

        private string Charge_Code_Backing;

        private int sr_service_recid_Backing;

        private string sr_summary_Backing;

        /// <summary>
        /// sr_status is text rather than an id like te_status_id, so comparing it with == is an
        /// ordinal, case-sensitive string comparison.
        /// </summary>
        private string sr_status_Backing;

        private int te_charge_code_recid_Backing;

        private string charge_to_Backing;

        private string invoice_number_Backing;

        /// <summary>
        /// date_invoice is not nullable, unlike invoice_number which reads null when missing; a row
        /// never given an invoice date reads DateTime.MinValue, so test for that value rather than
        /// for null.
        /// </summary>
        private DateTime date_invoice_Backing;

        /// <summary>
        /// Notes and internal_note are separate strings; the class never merges them or copies one
        /// into the other.
        /// </summary>
        private string Notes_Backing;

        private string internal_note_Backing;

        private string territory_Backing;

        private int Time_Sheet_RecID_Backing;

        /// <summary>
        /// Each property is virtual, so a derived class may override its getter or setter; because
        /// the backing field is private, an override must go through base.Time_RecID to read or
        /// change the stored id.
        /// </summary>
        public virtual int Time_RecID
        {
            get
            {
                return Time_RecID_Backing;
            }
            set
            {
                Time_RecID_Backing = value;
            }
        }

        public virtual int member_recid
        {
            get
            {
                return member_recid_Backing;
            }
            set
            {
                member_recid_Backing = value;
            }
        }

        public virtual string member_id
        {
            get
            {
                return member_id_Backing;
            }
            set
            {
                member_id_Backing = value;
            }
        }

        public virtual string first_name
        {
            get
            {
                return first_name_Backing;
            }
            set
            {
                first_name_Backing = value;
            }
        }

        public virtual string last_name
        {
            get
            {
                return last_name_Backing;
            }
            set
            {
                last_name_Backing = value;
            }
        }

        public virtual int owner_level_recid
        {
            get
            {
                return owner_level_recid_Backing;
            }
            set
            {
                owner_level_recid_Backing = value;
            }
        }

        public virtual string Location
        {
            get
            {
                return Location_Backing;
            }
            set
            {
                Location_Backing = value;
            }
        }

        public virtual int billing_log_recid
        {
            get
            {
                return billing_log_recid_Backing;
            }
            set
            {
                billing_log_recid_Backing = value;
            }
        }

        public virtual string BusGroup
        {
            get
            {
                return BusGroup_Backing;
            }
            set
            {
                BusGroup_Backing = value;
            }
        }

        public virtual int billing_unit_recid
        {
            get
            {
                return billing_unit_recid_Backing;
            }
            set
            {
                billing_unit_recid_Backing = value;
            }
        }

        public virtual int company_recid
        {
            get
            {
                return company_recid_Backing;
            }
            set
            {
                company_recid_Backing = value;
            }
        }

        public virtual string company_name
        {
            get
            {
                return company_name_Backing;
            }
            set
            {
                company_name_Backing = value;
            }
        }

        public virtual int te_status_id
        {
            get
            {
                return te_status_id_Backing;
            }
            set
            {
                te_status_id_Backing = value;
            }
        }

        public virtual string time_status
        {
            get
            {
                return time_status_Backing;
            }
            set
            {
                time_status_Backing = value;
            }
        }

        public virtual string option_id
        {
            get
            {
                return option_id_Backing;
            }
            set
            {
                option_id_Backing = value;
            }
        }

        public virtual bool billable_flag
        {
            get
            {
                return billable_flag_Backing;
            }
            set
            {
                billable_flag_Backing = value;
            }
        }

        public virtual bool invoice_flag
        {
            get
            {
                return invoice_flag_Backing;
            }
            set
            {
                invoice_flag_Backing = value;
            }
        }

        public virtual DateTime Date_Start
        {
            get
            {
                return Date_Start_Backing;
            }
            set
            {
                Date_Start_Backing = value;
            }
        }

        /// <summary>
        /// Reading an unset time returns DateTime.MinValue rather than throwing, so time_end -
        /// time_start gives TimeSpan.Zero when neither has been set.
        /// </summary>
        public virtual DateTime time_start
        {
            get
            {
                return time_start_Backing;
            }
            set
            {
                time_start_Backing = value;
            }
        }

        public virtual DateTime time_end
        {
            get
            {
                return time_end_Backing;
            }
            set
            {
                time_end_Backing = value;
            }
        }

        public virtual DateTime date_entered_utc
        {
            get
            {
                return date_entered_utc_Backing;
            }
            set
            {
                date_entered_utc_Backing = value;
            }
        }

        public virtual string work_role
        {
            get
            {
                return work_role_Backing;
            }
            set
            {
                work_role_Backing = value;
            }
        }

        public virtual string work_type
        {
            get
            {
                return work_type_Backing;
            }
            set
            {
                work_type_Backing = value;
            }
        }

        /// <summary>
        /// Stored as given; the setter accepts zero or negative rates without complaint.
        /// </summary>
        public virtual decimal Hourly_Rate
        {
            get
            {
                return Hourly_Rate_Backing;
            }
            set
            {
                Hourly_Rate_Backing = value;
            }
        }

        /// <summary>
        /// Returned exactly as stored, so a caller cannot assume it parses; decimal.TryParse lets
        /// code handle text that is not a number.
        /// </summary>
        public virtual string Hourly_Cost
        {
            get
            {
                return Hourly_Cost_Backing;
            }
            set
            {
                Hourly_Cost_Backing = value;
            }
        }

        /// <summary>
        /// Fractional hours such as 0.25 are kept exactly because the value is a decimal.
        /// </summary>
        public virtual decimal hours_actual
        {
            get
            {
                return hours_actual_Backing;
            }
            set
            {
                hours_actual_Backing = value;
            }
        }

        public virtual decimal Billable_Amt
        {
            get
            {
                return Billable_Amt_Backing;
            }
            set
            {
                Billable_Amt_Backing = value;
            }
        }

        public virtual decimal Billable_Hrs
        {
            get
            {
                return Billable_Hrs_Backing;
            }
            set
            {
                Billable_Hrs_Backing = value;
            }
        }

        public virtual decimal NonBillable_Hrs
        {
            get
            {
                return NonBillable_Hrs_Backing;
            }
            set
            {
                NonBillable_Hrs_Backing = value;
            }
        }

        public virtual decimal AgrAmtCovered
        {
            get
            {
                return AgrAmtCovered_Backing;
            }
            set
            {
                AgrAmtCovered_Backing = value;
            }
        }

        public virtual decimal AgrHrsCovered
        {
            get
            {
                return AgrHrsCovered_Backing;
            }
            set
            {
                AgrHrsCovered_Backing = value;
            }
        }

        public virtual decimal InvAdj_Total
        {
            get
            {
                return InvAdj_Total_Backing;
            }
            set
            {
                InvAdj_Total_Backing = value;
            }
        }

        public virtual decimal InvAdj_Firm
        {
            get
            {
                return InvAdj_Firm_Backing;
            }
            set
            {
                InvAdj_Firm_Backing = value;
            }
        }

        public virtual decimal AgrAdj_Total
        {
            get
            {
                return AgrAdj_Total_Backing;
            }
            set
            {
                AgrAdj_Total_Backing = value;
            }
        }

        public virtual decimal AgrAdj_Firm
        {
            get
            {
                return AgrAdj_Firm_Backing;
            }
            set
            {
                AgrAdj_Firm_Backing = value;
            }
        }

        public virtual string Agreement
        {
            get
            {
                return Agreement_Backing;
            }
            set
            {
                Agreement_Backing = value;
            }
        }

        public virtual int pm_project_recid
        {
            get
            {
                return pm_project_recid_Backing;
            }
            set
            {
                pm_project_recid_Backing = value;
            }
        }

        public virtual string project_name
        {
            get
            {
                return project_name_Backing;
            }
            set
            {
                project_name_Backing = value;
            }
        }

        public virtual string Project_Phase
        {
            get
            {
                return Project_Phase_Backing;
            }
            set
            {
                Project_Phase_Backing = value;
            }
        }

        public virtual int pm_activity_recid
        {
            get
            {
                return pm_activity_recid_Backing;
            }
            set
            {
                pm_activity_recid_Backing = value;
            }
        }

        public virtual string Project_Activity
        {
            get
            {
                return Project_Activity_Backing;
            }
            set
            {
                Project_Activity_Backing = value;
            }
        }

        public virtual string Charge_Code
        {
            get
            {
                return Charge_Code_Backing;
            }
            set
            {
                Charge_Code_Backing = value;
            }
        }

        public virtual int sr_service_recid
        {
            get
            {
                return sr_service_recid_Backing;
            }
            set
            {
                sr_service_recid_Backing = value;
            }
        }

        public virtual string sr_summary
        {
            get
            {
                return sr_summary_Backing;
            }
            set
            {
                sr_summary_Backing = value;
            }
        }

        public virtual string sr_status
        {
            get
            {
                return sr_status_Backing;
            }
            set
            {
                sr_status_Backing = value;
            }
        }

        public virtual int te_charge_code_recid
        {
            get
            {
                return te_charge_code_recid_Backing;
            }
            set
            {
                te_charge_code_recid_Backing = value;
            }
        }

        public virtual string charge_to
        {
            get
            {
                return charge_to_Backing;
            }
            set
            {
                charge_to_Backing = value;
            }
        }

        public virtual string invoice_number
        {
            get
            {
                return invoice_number_Backing;
            }
            set
            {
                invoice_number_Backing = value;
            }
        }

        /// <summary>
        /// Unlike the string getters, this never returns null; an unset invoice date comes back as
        /// DateTime.MinValue.
        /// </summary>
        public virtual DateTime date_invoice
        {
            get
            {
                return date_invoice_Backing;
            }
            set
            {
                date_invoice_Backing = value;
            }
        }

        public virtual string Notes
        {
            get
            {
                return Notes_Backing;
            }
            set
            {
                Notes_Backing = value;
            }
        }

        public virtual string internal_note
        {
            get
            {
                return internal_note_Backing;
            }
            set
            {
                internal_note_Backing = value;
            }
        }

        public virtual string territory
        {
            get
            {
                return territory_Backing;
            }
            set
            {
                territory_Backing = value;
            }
        }

        /// <summary>
        /// Returns 0 for an entry never given a time sheet id, so checks for a missing link compare
        /// with 0 rather than null.
        /// </summary>
        public virtual int Time_Sheet_RecID
        {
            get
            {
                return Time_Sheet_RecID_Backing;
            }
            set
            {
                Time_Sheet_RecID_Backing = value;
            }
        }

        /// <summary>
        /// GetReportName is the only method and is not virtual, so a derived class can hide it with
        /// new but not override it; it returns the same constant for every instance.
        /// </summary>
        public string GetReportName()
        {
            return "Time";
        }
    }
}
