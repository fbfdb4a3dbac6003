/*
 * Holds one company type record as properties over private fields, and implements IReportResult by
 * returning a fixed report name. Only Last_Update is nullable; the flags read false when unset.
 */
using System;

using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.Company
{
    public class CompanyType : IReportResult
    {
        int _recId;
        string _description;
        bool _importFlag;
        bool _defaultFlag;
        DateTime? _lastUpdate;

        public int Company_Type_RecID { 
            get { return _recId; }
            set { _recId = value; }
        }
		
        public string Company_Type_Desc { 
            get { return _description; }
            set { _description = value; }
        }

        public bool Import_Flag { 
            get { return _importFlag; }
            set { _importFlag = value; }
        }		

        public bool Default_Flag { 
            get { return _defaultFlag; }
            set { _defaultFlag = value; }
        }
		
        public DateTime? Last_Update { 
            get { return _lastUpdate; }
            set { _lastUpdate = value; }
        }
        
        /// <summary>
        /// Returns the same constant for every instance, whatever the property values.
        /// </summary>
        public string GetReportName()
        {
            return "CompanyType";
        }
    }
}
