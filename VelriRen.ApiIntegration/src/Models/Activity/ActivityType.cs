/*
 * Holds one activity type record as properties over private fields, and implements IReportResult
 * by returning a fixed report name. It carries no closed flag, and only Inactive_Flag and
 * Last_Update are nullable, so an unset Default_Flag reads false.
 */
using System;

using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.Activity
{
    public class ActivityType : IReportResult
    {
        int _recId;
        string _description;
        bool _defaultFlag;
        /// <summary>
        /// Nullable, so null is kept apart from an explicit false.
        /// </summary>
        bool? _inactiveFlag;
        DateTime? _lastUpdate;
        
        public int SO_Activity_Type_RecID
        {
            get { return _recId; }
            set { _recId = value; }
        }

        public string SO_Activity_Type_Desc
        {
            get { return _description; }
            set { _description = value; }
        }

        public bool Default_Flag
        {
            get { return _defaultFlag; }
            set { _defaultFlag = value; }
        }

        public bool? Inactive_Flag
        {
            get { return _inactiveFlag; }
            set { _inactiveFlag = value; }
        }
        
        public DateTime? Last_Update
        {
            get { return _lastUpdate; }
            set { _lastUpdate = value; }
        }
        
        /// <summary>
        /// Constant for every instance, independent of the record's values.
        /// </summary>
        public string GetReportName()
        {
            return "ActivityType";
        }
    }
}
