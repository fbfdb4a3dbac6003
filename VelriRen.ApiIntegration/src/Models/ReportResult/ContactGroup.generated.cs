/*
 * Holds one row of the ContactGroup report as read-write properties that store and return their
 * backing fields unchanged. Nothing checks related values against each other, such as the group
 * type id against its description. GetReportName returns the fixed report name for IReportResult
 * and does not depend on any property.
 */
using System;

using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.ReportResult
{
    public class ContactGroupReportResult : IReportResult
    {
        private Int32 __contact_group_recid__;
        private Int32 __group_type_recid__;
        private String __group_type_desc__;
        private Int32 __contact_recid__;
        private Boolean __unsubscribe_flag__;
        /// <summary>
        /// Not nullable, unlike Last_Update in the contact communication result, so an instance
        /// whose value was never set reports DateTime.MinValue rather than null.
        /// </summary>
        private DateTime __last_update__;
        private Boolean __public_flag__;
        private String __public_description__;
        /// <summary>
        /// The three flags are independent Booleans that default to false; nothing keeps
        /// Inactive_Flag, Public_Flag and Unsubscribe_Flag consistent with one another.
        /// </summary>
        private Boolean __inactive_flag__;
        private Int32 __company_recid__;

        public Int32 Contact_Group_RecID
        {
            get { return __contact_group_recid__; }
            set { __contact_group_recid__ = value; }
        }

        public Int32 Group_Type_RecID
        {
            get { return __group_type_recid__; }
            set { __group_type_recid__ = value; }
        }

        public String Group_Type_Desc
        {
            get { return __group_type_desc__; }
            set { __group_type_desc__ = value; }
        }

        public Int32 Contact_RecID
        {
            get { return __contact_recid__; }
            set { __contact_recid__ = value; }
        }

        public Boolean Unsubscribe_Flag
        {
            get { return __unsubscribe_flag__; }
            set { __unsubscribe_flag__ = value; }
        }

        public DateTime Last_Update
        {
            get { return __last_update__; }
            set { __last_update__ = value; }
        }

        public Boolean Public_Flag
        {
            get { return __public_flag__; }
            set { __public_flag__ = value; }
        }

        public String Public_Description
        {
            get { return __public_description__; }
            set { __public_description__ = value; }
        }

        public Boolean Inactive_Flag
        {
            get { return __inactive_flag__; }
            set { __inactive_flag__ = value; }
        }

        public Int32 Company_RecID
        {
            get { return __company_recid__; }
            set { __company_recid__ = value; }
        }

        /// <summary>
        /// Returns the constant name whatever the instance state, so it is valid before any
        /// property is set.
        /// </summary>
        public String GetReportName()
        {
            return "ContactGroup";
        }

    }
}
