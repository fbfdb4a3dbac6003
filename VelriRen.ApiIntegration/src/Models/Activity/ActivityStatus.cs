/*
 * Holds one activity status record as properties over private fields, and implements IReportResult
 * by returning a fixed report name. Default_Flag and Closed_Flag are plain bools that read false
 * when unset, while Inactive_Flag and Last_Update are nullable, so an absent value stays null
 * instead of becoming false or DateTime.MinValue.
 */
using System;

using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.Activity
{
    public class ActivityStatus : IReportResult
    {
        int _recId;
        string _description;
        bool _defaultFlag;
        bool _closedFlag;
        /// <summary>
        /// Nullable, unlike the other two flags, so null is kept apart from an explicit false.
        /// </summary>
        bool? _inactiveFlag;
        DateTime? _lastUpdate;
        
        public int SO_Act_Status_RecID { 
            get { return _recId; }
            set { _recId = value; }
        }
		
        public string SO_Act_Status_Desc 
        { 
            get { return _description; } 
            set { _description = value; }
        }

        public bool Default_Flag { 
            get { return _defaultFlag; } 
            set { _defaultFlag = value; }
        }
		
        public bool Closed_Flag 
        { 
            get { return _closedFlag; } 
            set { _closedFlag = value; }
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
        /// Returns the same constant for every instance, whatever the property values.
        /// </summary>
        public string GetReportName()
        {
            return "ActivityStatus";
        }
    }
}
