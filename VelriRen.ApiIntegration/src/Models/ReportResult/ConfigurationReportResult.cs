using System;
using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.ReportResult
{
    /// <summary>
    /// Class for holding data from the Configuration report.
    /// </summary>
    public class ConfigurationReportResult : IReportResult
    {
        /// <summary>
        /// One row of the "Configuration" report. The property names keep the report's column
        /// spelling, underscores included, and renaming them would stop each column matching its
        /// property.
        /// </summary>
        private int _configSurveyRecId;
        private string _configType;
        private string _configName;
        private string _manufacturer;
        private string _serialNbr;
        private string _modelNbr;
        private string _tagNumber;
        /// <summary>
        /// Non-nullable dates read as DateTime.MinValue when the report leaves them empty.
        /// </summary>
        private DateTime _datePurchased;
        private DateTime _dateInstalled;
        private DateTime _dateExpiration;
        private string _installedBy;
        private int _companyRecId;
        private string _companyName;
        private int _contactRecId;
        private string _contactName;
        private string _addressLine1;
        private string _addressLine2;
        private string _city;
        private string _state;
        private string _postalCode;
        private int _ownerRecId;
        private string _location;
        private int _billingUnitRecId;
        private string _businessGrpName;
        private string _notes;
        private string _deviceId;
        private string _mgmtLink;
        /// <summary>
        /// LastLogin is a string here, unlike LastLoginName on Configuration, and no parsing is
        /// done.
        /// </summary>
        private string _lastLogin;
        private string _configStatus;
        /// <summary>
        /// The report has one row per question and answer. A configuration with several questions
        /// therefore repeats its common columns across several rows.
        /// </summary>
        private double _seqNbr;
        private string _question;
        private string _answer;
        /// <summary>
        /// _configRecId is the configuration key, while _configSurveyRecId identifies the survey
        /// record. Both are needed to tell rows apart.
        /// </summary>
        private int _configRecId;

        /// <summary>
        /// Gets or sets the config survey rec ID.
        /// </summary>
        public int CS_Survey_RecID
        {
            get { return _configSurveyRecId; }
            set { _configSurveyRecId = value; }
        }
        /// <summary>
        /// Gets or sets the type of the config.
        /// </summary>
        public string Config_Type
        {
            get { return _configType; }
            set { _configType = value; }
        }
        /// <summary>
        /// Gets or sets the name of the config.
        /// </summary>
        public string Config_Name
        {
            get { return _configName; }
            set { _configName = value; }
        }
        /// <summary>
        /// Gets or sets the manufacturer.
        /// </summary>
        public string Manufacturer
        {
            get { return _manufacturer; }
            set { _manufacturer = value; }
        }
        /// <summary>
        /// Gets or sets the serial nbr.
        /// </summary>
        public string Serial_Number
        {
            get { return _serialNbr; }
            set { _serialNbr = value; }
        }
        /// <summary>
        /// Gets or sets the model nbr.
        /// </summary>
        public string Model_Number
        {
            get { return _modelNbr; }
            set { _modelNbr = value; }
        }
        /// <summary>
        /// Gets or sets the tag number.
        /// </summary>
        public string Tag_Number
        {
            get { return _tagNumber; }
            set { _tagNumber = value; }
        }
        /// <summary>
        /// Gets or sets the date purchased.
        /// </summary>
        public DateTime Date_Purchased
        {
            get { return _datePurchased; }
            set { _datePurchased = value; }
        }
        /// <summary>
        /// Gets or sets the date installed.
        /// </summary>
        public DateTime Date_Installed
        {
            get { return _dateInstalled; }
            set { _dateInstalled = value; }
        }
        /// <summary>
        /// Gets or sets the date expiration.
        /// </summary>
        public DateTime Date_Expiration
        {
            get { return _dateExpiration; }
            set { _dateExpiration = value; }
        }
        /// <summary>
        /// Gets or sets the installed by.
        /// </summary>
        public string InstalledBy
        {
            get { return _installedBy; }
            set { _installedBy = value; }
        }
        /// <summary>
        /// Gets or sets the company rec ID.
        /// </summary>
        public int Company_RecID
        {
            get { return _companyRecId; }
            set { _companyRecId = value; }
        }
        /// <summary>
        /// Gets or sets the name of the company.
        /// </summary>
        public string Company_Name
        {
            get { return _companyName; }
            set { _companyName = value; }
        }
        /// <summary>
        /// Gets or sets the contact rec ID.
        /// </summary>
        public int Contact_RecID
        {
            get { return _contactRecId; }
            set { _contactRecId = value; }
        }
        /// <summary>
        /// Gets or sets the name of the contact.
        /// </summary>
        public string Contact_Name
        {
            get { return _contactName; }
            set { _contactName = value; }
        }
        /// <summary>
        /// Gets or sets the address line1.
        /// </summary>
        public string Address_line1
        {
            get { return _addressLine1; }
            set { _addressLine1 = value; }
        }
        /// <summary>
        /// Gets or sets the address line2.
        /// </summary>
        public string Address_line2
        {
            get { return _addressLine2; }
            set { _addressLine2 = value; }
        }
        /// <summary>
        /// Gets or sets the city.
        /// </summary>
        public string City
        {
            get { return _city; }
            set { _city = value; }
        }
        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        public string State
        {
            get { return _state; }
            set { _state = value; }
        }
        /// <summary>
        /// Gets or sets the postal code.
        /// </summary>
        public string PostalCode
        {
            get { return _postalCode; }
            set { _postalCode = value; }
        }
        /// <summary>
        /// Gets or sets the owner rec ID.
        /// </summary>
        public int Owner_Level_RecID
        {
            get { return _ownerRecId; }
            set { _ownerRecId = value; }
        }
        /// <summary>
        /// Gets or sets the location.
        /// </summary>
        public string Location
        {
            get { return _location; }
            set { _location = value; }
        }
        /// <summary>
        /// Gets or sets the billing unit rec ID.
        /// </summary>
        public int Billing_Unit_RecID
        {
            get { return _billingUnitRecId; }
            set { _billingUnitRecId = value; }
        }
        /// <summary>
        /// Gets or sets the name of the business group.
        /// </summary>
        public string BusinessGrp
        {
            get { return _businessGrpName; }
            set { _businessGrpName = value; }
        }
        /// <summary>
        /// Gets or sets the notes.
        /// </summary>
        public string Notes
        {
            get { return _notes; }
            set { _notes = value; }
        }
        /// <summary>
        /// Gets or sets the device id.
        /// </summary>
        public string DeviceID
        {
            get { return _deviceId; }
            set { _deviceId = value; }
        }
        /// <summary>
        /// Gets or sets the MGMT link.
        /// </summary>
        public string MgmtLink
        {
            get { return _mgmtLink; }
            set { _mgmtLink = value; }
        }
        /// <summary>
        /// Gets or sets the last login.
        /// </summary>
        public string LastLogin
        {
            get { return _lastLogin; }
            set { _lastLogin = value; }
        }
        /// <summary>
        /// Gets or sets the configuration status.
        /// </summary>
        public string ConfigStatus
        {
            get { return _configStatus; }
            set { _configStatus = value; }
        }
        /// <summary>
        /// Gets or sets the seq_ NBR.
        /// </summary>
        public double Seq_Nbr
        {
            get { return _seqNbr; }
            set { _seqNbr = value; }
        }
        /// <summary>
        /// Gets or sets the question.
        /// </summary>
        public string Question
        {
            get { return _question; }
            set { _question = value; }
        }
        /// <summary>
        /// Gets or sets the answer.
        /// </summary>
        public string Answer
        {
            get { return _answer; }
            set { _answer = value; }
        }
        /// <summary>
        /// Gets or sets the config rec ID.
        /// </summary>
        public int Config_RecID
        {
            get { return _configRecId; }
            set { _configRecId = value; }
        }

        /// <summary>
        /// Gets the name of the report.
        /// </summary>
        public string GetReportName()
        {
            // The returned name must be exactly "Configuration" to select this report. Changing
            // the text changes which report is requested.
            return "Configuration";
        }
    }
}
