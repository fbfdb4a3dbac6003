/*
 * Holds one company status record as property wrappers over private fields, with no logic of its
 * own. Unlike the activity and company type models here, it does not implement IReportResult and
 * has no GetReportName. Only WF_Track_Header_RecID and Last_Update are nullable; every flag is a
 * plain bool, so an unset flag reads false.
 */
using System;

namespace VelriRen.ApiIntegration.Models.Company
{
    public class CompanyStatus
    {
        int _recId;
        string _description;
        bool _defaultFlag;
        /// <summary>
        /// A plain bool here, whereas the activity models use a nullable Inactive_Flag, so a
        /// missing value becomes false.
        /// </summary>
        bool _inactiveFlag;
        bool _importFlag;
        bool _notifyFlag;
        bool _noServiceFlag;
        /// <summary>
        /// Stored apart from the notify flag; nothing here requires a message when Notify_Flag is
        /// true, or clears it when the flag is false.
        /// </summary>
        string _notifyMessage;
        /// <summary>
        /// The standard and custom note flags are independent, so both may be true together.
        /// </summary>
        bool _standardNoteFlag;
        bool _customNoteFlag;
        bool _cancelTrackFlag;
        /// <summary>
        /// Nullable, so a status with no linked track header holds null rather than zero.
        /// </summary>
        int? _trackHeaderRecId;
        DateTime? _lastUpdate;

        public int Company_Status_RecID { 
            get { return _recId; }
            set { _recId = value; }
        }

        public string Company_Status_Desc { 
            get { return _description; }
            set { _description = value; }
        }

        public bool Default_Flag { 
            get { return _defaultFlag; }
            set { _defaultFlag = value; }
        }

        public bool Inactive_Flag { 
            get { return _inactiveFlag; }
            set { _inactiveFlag = value; }
        }

        public bool Import_Flag { 
            get { return _importFlag; }
            set { _importFlag = value; }
        }

        public bool Notify_Flag { 
            get { return _notifyFlag; }
            set { _notifyFlag = value; }
        }
 
        public bool NoService_Flag { 
            get { return _noServiceFlag; }
            set { _noServiceFlag = value; }
        }
		
        public string Notify_Message { 
            get { return _notifyMessage; }
            set { _notifyMessage = value; }
        }

        public bool StandardNote_Flag { 
            get { return _standardNoteFlag; }
            set { _standardNoteFlag = value; }
        }
		
        public bool CustomNote_Flag { 
            get { return _customNoteFlag; }
            set { _customNoteFlag = value; }
        }
		
        public bool Cancel_Track_Flag { 
            get { return _cancelTrackFlag; }
            set { _cancelTrackFlag = value; }
        }
		
        public int? WF_Track_Header_RecID { 
            get { return _trackHeaderRecId; }
            set { _trackHeaderRecId = value; }
        }

        public DateTime? Last_Update { 
            get { return _lastUpdate; }
            set { _lastUpdate = value; }
        }
    }
}
