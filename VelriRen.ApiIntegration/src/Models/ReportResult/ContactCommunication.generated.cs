/*
 * Holds one row of the ContactCommunication report as read-write properties, each a pass-through
 * to its own private field with no validation, conversion or change tracking. GetReportName links
 * the class to its report by returning a fixed name, which is how it implements IReportResult.
 */
using System;

using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.ReportResult
{
    public class ContactCommunicationReportResult : IReportResult
    {
        private Int32 __contact_communication_recid__;
        private Int32 __contact_recid__;
        private Int32 __communication_type_recid__;
        private String __communication_name__;
        private Boolean __default_flag__;
        private String __contact_communication_desc__;
        private String __extension__;
        /// <summary>
        /// Nullable, so a row without a last update time can hold null rather than
        /// DateTime.MinValue, unlike the integer and Boolean fields, which read as 0 or false when
        /// never set.
        /// </summary>
        private DateTime? __last_update__;

        public Int32 Contact_Communication_RecID
        {
            get { return __contact_communication_recid__; }
            set { __contact_communication_recid__ = value; }
        }

        public Int32 Contact_RecID
        {
            get { return __contact_recid__; }
            set { __contact_recid__ = value; }
        }

        public Int32 Communication_Type_RecID
        {
            get { return __communication_type_recid__; }
            set { __communication_type_recid__ = value; }
        }

        public String Communication_Name
        {
            get { return __communication_name__; }
            set { __communication_name__ = value; }
        }

        public Boolean Default_Flag
        {
            get { return __default_flag__; }
            set { __default_flag__ = value; }
        }

        public String Contact_Communication_Desc
        {
            get { return __contact_communication_desc__; }
            set { __contact_communication_desc__ = value; }
        }

        public String Extension
        {
            get { return __extension__; }
            set { __extension__ = value; }
        }

        public DateTime? Last_Update
        {
            get { return __last_update__; }
            set { __last_update__ = value; }
        }

        /// <summary>
        /// Returns the same constant on every call and reads no field, so it works on a newly
        /// constructed, empty instance.
        /// </summary>
        public String GetReportName()
        {
            return "ContactCommunication";
        }

    }
}
