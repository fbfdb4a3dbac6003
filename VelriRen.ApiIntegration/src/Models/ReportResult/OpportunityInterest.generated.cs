/*
 * Holds one row of the OpportunityInterest report as read-write properties over private fields,
 * and returns the fixed report name from GetReportName.
 */
using System;

using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.ReportResult
{
    public class OpportunityInterestReportResult : IReportResult
    {
        private Int32 __so_interest_recid__;
        private String __so_interest_desc__;
        /// <summary>
        /// A plain integer with no range check, and an unset value reads as 0, so rows with equal
        /// orders, including several unset rows, cannot be told apart by this field.
        /// </summary>
        private Int32 __sort_order__;
        private DateTime __last_update__;

        public Int32 SO_Interest_RecID
        {
            get { return __so_interest_recid__; }
            set { __so_interest_recid__ = value; }
        }

        public String SO_Interest_Desc
        {
            get { return __so_interest_desc__; }
            set { __so_interest_desc__ = value; }
        }

        public Int32 Sort_Order
        {
            get { return __sort_order__; }
            set { __sort_order__ = value; }
        }

        public DateTime Last_Update
        {
            get { return __last_update__; }
            set { __last_update__ = value; }
        }

        public String GetReportName()
        {
            return "OpportunityInterest";
        }

    }
}
