/*
 * Holds one row of the GroupType report as get/set properties over private backing fields, with no
 * logic beyond storing what is assigned. GetReportName supplies the report name required by
 * IReportResult. The three plain bool flags read false until set, while Public_Flag and
 * Last_Update are nullable and so can also read null.
 */
using System;
using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models
{
    public class GroupType : IReportResult
    {

        private int Group_Type_RecID_Backing;

        private string Company_Group_Name_Backing;

        /// <summary>
        /// Company_Flag, Contact_Flag and Inactive_Flag are independent bools; nothing here stops
        /// several of them, or none, from being true at once.
        /// </summary>
        private bool Company_Flag_Backing;

        private bool Contact_Flag_Backing;

        private bool Inactive_Flag_Backing;

        /// <summary>
        /// Last_Update is null until assigned, so code reading it must handle the missing case
        /// before calling Value.
        /// </summary>
        private Nullable<DateTime> Last_Update_Backing;

        /// <summary>
        /// Unlike the other flags this one is bool?, so it has three states: true, false, and null
        /// for a value that was never supplied.
        /// </summary>
        private Nullable<bool> Public_Flag_Backing;

        private string Public_Description_Backing;

        public int Group_Type_RecID
        {
            get
            {
                return Group_Type_RecID_Backing;
            }
            set
            {
                Group_Type_RecID_Backing = value;
            }
        }

        public string Company_Group_Name
        {
            get
            {
                return Company_Group_Name_Backing;
            }
            set
            {
                Company_Group_Name_Backing = value;
            }
        }

        public bool Company_Flag
        {
            get
            {
                return Company_Flag_Backing;
            }
            set
            {
                Company_Flag_Backing = value;
            }
        }

        public bool Contact_Flag
        {
            get
            {
                return Contact_Flag_Backing;
            }
            set
            {
                Contact_Flag_Backing = value;
            }
        }

        public bool Inactive_Flag
        {
            get
            {
                return Inactive_Flag_Backing;
            }
            set
            {
                Inactive_Flag_Backing = value;
            }
        }

        public Nullable<DateTime> Last_Update
        {
            get
            {
                return Last_Update_Backing;
            }
            set
            {
                Last_Update_Backing = value;
            }
        }

        public Nullable<bool> Public_Flag
        {
            get
            {
                return Public_Flag_Backing;
            }
            set
            {
                Public_Flag_Backing = value;
            }
        }

        public string Public_Description
        {
            get
            {
                return Public_Description_Backing;
            }
            set
            {
                Public_Description_Backing = value;
            }
        }

        /// <summary>
        /// Returns the same constant for every instance, whatever the property values are.
        /// </summary>
        public string GetReportName()
        {
            return "GroupType";
        }
    }
}
