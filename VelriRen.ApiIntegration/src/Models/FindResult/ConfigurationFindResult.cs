/*
 * Holds one configuration record returned by a find query as a plain set of get/set properties,
 * each backed by a private field with no validation or conversion. Through IResult it also reports
 * two container names, which are constants and do not depend on any property. Value-type fields
 * read 0 or false until set, strings read null, and WarrantyExpiration reads null.
 */
using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.FindResult
{
    public class ConfigurationFindResult : IResult
    {
        private int _Id;
        private int _ConfigurationTypeId;
        private string _ConfigurationType;
        private int _StatusId;
        private string _Status;
        /// <summary>
        /// CompanyId is text while CompanyRecId is an int; the class stores them separately and
        /// never keeps one in step with the other.
        /// </summary>
        private string _CompanyId;
        private string _ConfigurationName;
        private string _ContactName;
        private string _SerialNumber;
        private string _ModelNumber;
        private string _TagNumber;
        /// <summary>
        /// Nullable, so a record with no warranty date reads null rather than DateTime.MinValue;
        /// callers must check HasValue before using Value.
        /// </summary>
        private System.Nullable<System.DateTime> _WarrantyExpiration;
        private bool _ClosedFlag;
        private int _CompanyRecId;

        /// Id property
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        public int ConfigurationTypeId
        {
            get { return _ConfigurationTypeId; }
            set { _ConfigurationTypeId = value; }
        }

        public string ConfigurationType
        {
            get { return _ConfigurationType; }
            set { _ConfigurationType = value; }
        }

        public int StatusId
        {
            get { return _StatusId; }
            set { _StatusId = value; }
        }

        public string Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        public string CompanyId
        {
            get { return _CompanyId; }
            set { _CompanyId = value; }
        }

        public string ConfigurationName
        {
            get { return _ConfigurationName; }
            set { _ConfigurationName = value; }
        }

        public string ContactName
        {
            get { return _ContactName; }
            set { _ContactName = value; }
        }

        public string SerialNumber
        {
            get { return _SerialNumber; }
            set { _SerialNumber = value; }
        }

        public string ModelNumber
        {
            get { return _ModelNumber; }
            set { _ModelNumber = value; }
        }

        public string TagNumber
        {
            get { return _TagNumber; }
            set { _TagNumber = value; }
        }

        public System.Nullable<System.DateTime> WarrantyExpiration
        {
            get { return _WarrantyExpiration; }
            set { _WarrantyExpiration = value; }
        }

        public bool ClosedFlag
        {
            get { return _ClosedFlag; }
            set { _ClosedFlag = value; }
        }

        public int CompanyRecId
        {
            get { return _CompanyRecId; }
            set { _CompanyRecId = value; }
        }

        /// <summary>
        /// Both container methods return constants, so every instance reports the same names;
        /// changing either string changes what all instances report.
        /// </summary>
        public string GetResultSetContainer()
        {
            return "ConfigurationFindResults";
        }

        public string GetResultContainer()
        {
            return "Configuration";
        }
    }
}
