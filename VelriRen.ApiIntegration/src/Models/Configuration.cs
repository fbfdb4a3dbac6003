/*
 * Holds one configuration record as a plain mutable object: every public property reads and writes
 * its own private backing field with no validation, conversion or change tracking, so values come
 * back exactly as assigned. Related data often appears twice, once as a numeric id and once as
 * text or a nested object, and nothing in the class keeps the two forms in step. No constructor is
 * declared, so a new instance starts with every field at its type default.
 */
using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace

namespace VelriRen.ApiIntegration.Models
{
    public class Configuration
    {
        #region Fields

        /// <summary>
        /// Ids are plain int fields, so an id that was never assigned reads as 0 rather than null,
        /// and a reader cannot tell an unset id from one set to 0.
        /// </summary>
        private int _configurationId;
        private int _configurationTypeId;
        private string _configurationType;
        private int _statusId;
        private string _statusValue;
        private string _configurationName;
        private int _companyId;
        private int _contactId;
        private int _ownerLevelId;
        private int _billingUnitId;
        private int _manufacturerId;
        private string _serialNumber;
        private string _modelNumber;
        private string _tagNumber;
        /// <summary>
        /// Dates are non-nullable DateTime, so an unset date reads as DateTime.MinValue; code that
        /// needs to detect "no date" has to compare against that value.
        /// </summary>
        private DateTime _purchaseDate;
        private DateTime _installationDate;
        private DateTime _warrantyExpiration;
        private DateTime _lastUpdate;
        private int _addressId;
        private string _vendorNotes;
        private string _notes;
        private string _macAddress;
        private string _lastLoginName;
        /// <summary>
        /// BillFlag and IsActive default to false, so a new instance is neither billable nor active
        /// until a caller sets them.
        /// </summary>
        private bool _billFlag;
        private int _backupSuccesses;
        private int _backupIncomplete;
        private int _backupFailed;
        private int _backupRestores;
        private DateTime _lastBackupDate;
        private string _backupServerName;
        private decimal _backupBillablespaceGb;
        private string _backupProtectedDevicelist;
        private int _backupYear;
        private int _backupMonth;
        private string _ipAddress;
        private string _defaultGateway;
        private string _osType;
        private string _osInfo;
        private string _cpuSpeed;
        private string _ram;
        private string _localHardDrives;
        private bool _isActive;
        /// <summary>
        /// Nothing creates this list, so ConfigurationQuestions returns null until a caller assigns
        /// one; check for null before iterating.
        /// </summary>
        private IList<ConfigurationQuestion> _configurationQuestions;
        private Vendor _vendor;
        private Manufacturer _manufacturer;

        #endregion

        #region Properties

        /// <summary>
        /// Id reads and writes _configurationId; the property name and field name differ.
        /// </summary>
        public int Id
        {
            get { return _configurationId; }
            set { _configurationId = value; }
        }

        public int ConfigurationTypeId
        {
            get { return _configurationTypeId; }
            set { _configurationTypeId = value; }
        }

        /// <summary>
        /// The type is held as text next to ConfigurationTypeId; setting one never updates the
        /// other, so a change of type needs both set.
        /// </summary>
        public string ConfigurationType
        {
            get { return _configurationType; }
            set { _configurationType = value; }
        }

        public int StatusId
        {
            get { return _statusId; }
            set { _statusId = value; }
        }

        /// <summary>
        /// Status is backed by _statusValue and sits beside StatusId; the two are independent, so
        /// setting StatusId 3 leaves Status unchanged.
        /// </summary>
        public string Status
        {
            get { return _statusValue; }
            set { _statusValue = value; }
        }

        public string ConfigurationName
        {
            get { return _configurationName; }
            set { _configurationName = value; }
        }

        public int CompanyId
        {
            get { return _companyId; }
            set { _companyId = value; }
        }

        public int ContactId
        {
            get { return _contactId; }
            set { _contactId = value; }
        }

        public int OwnerLevelId
        {
            get { return _ownerLevelId; }
            set { _ownerLevelId = value; }
        }

        public int BillingUnitId
        {
            get { return _billingUnitId; }
            set { _billingUnitId = value; }
        }

        /// <summary>
        /// ManufacturerId and ManufacturerCompany are separate fields; assigning a Manufacturer
        /// object does not change this id, and changing the id does not replace the object.
        /// </summary>
        public int ManufacturerId
        {
            get { return _manufacturerId; }
            set { _manufacturerId = value; }
        }

        public string SerialNumber
        {
            get { return _serialNumber; }
            set { _serialNumber = value; }
        }

        public string ModelNumber
        {
            get { return _modelNumber; }
            set { _modelNumber = value; }
        }

        public string TagNumber
        {
            get { return _tagNumber; }
            set { _tagNumber = value; }
        }

        public DateTime PurchaseDate
        {
            get { return _purchaseDate; }
            set { _purchaseDate = value; }
        }

        public DateTime InstallationDate
        {
            get { return _installationDate; }
            set { _installationDate = value; }
        }

        public DateTime WarrantyExpiration
        {
            get { return _warrantyExpiration; }
            set { _warrantyExpiration = value; }
        }

        public DateTime LastUpdate
        {
            get { return _lastUpdate; }
            set { _lastUpdate = value; }
        }

        public int AddressId
        {
            get { return _addressId; }
            set { _addressId = value; }
        }

        public string VendorNotes
        {
            get { return _vendorNotes; }
            set { _vendorNotes = value; }
        }

        public string Notes
        {
            get { return _notes; }
            set { _notes = value; }
        }

        public string MacAddress
        {
            get { return _macAddress; }
            set { _macAddress = value; }
        }

        public string LastLoginName
        {
            get { return _lastLoginName; }
            set { _lastLoginName = value; }
        }

        public bool BillFlag
        {
            get { return _billFlag; }
            set { _billFlag = value; }
        }

        /// <summary>
        /// Each backup counter is a separate int with no rule tying it to the others, so
        /// BackupSuccesses 5 and BackupFailed 2 are stored as given and nothing here derives a
        /// total.
        /// </summary>
        public int BackupSuccesses
        {
            get { return _backupSuccesses; }
            set { _backupSuccesses = value; }
        }

        public int BackupIncomplete
        {
            get { return _backupIncomplete; }
            set { _backupIncomplete = value; }
        }

        public int BackupFailed
        {
            get { return _backupFailed; }
            set { _backupFailed = value; }
        }

        public int BackupRestores
        {
            get { return _backupRestores; }
            set { _backupRestores = value; }
        }

        public DateTime LastBackupDate
        {
            get { return _lastBackupDate; }
            set { _lastBackupDate = value; }
        }

        public string BackupServerName
        {
            get { return _backupServerName; }
            set { _backupServerName = value; }
        }

        /// <summary>
        /// Stored as decimal, so a value such as 12.5 keeps its exact digits instead of being
        /// rounded as a binary floating-point value could be.
        /// </summary>
        public decimal BackupBillableSpaceGb
        {
            get { return _backupBillablespaceGb; }
            set { _backupBillablespaceGb = value; }
        }

        public string BackupProtectedDeviceList
        {
            get { return _backupProtectedDevicelist; }
            set { _backupProtectedDevicelist = value; }
        }

        /// <summary>
        /// BackupYear and BackupMonth are unchecked ints, so a month of 0 or 13 is stored as given,
        /// and 0 is also what an unset month reads as.
        /// </summary>
        public int BackupYear
        {
            get { return _backupYear; }
            set { _backupYear = value; }
        }

        public int BackupMonth
        {
            get { return _backupMonth; }
            set { _backupMonth = value; }
        }

        /// <summary>
        /// Network values are kept as strings with no parsing or format check, so any text,
        /// including null, is accepted here and in DefaultGateway and MacAddress.
        /// </summary>
        public string IPAddress
        {
            get { return _ipAddress; }
            set { _ipAddress = value; }
        }

        public string DefaultGateway
        {
            get { return _defaultGateway; }
            set { _defaultGateway = value; }
        }

        public string OSType
        {
            get { return _osType; }
            set { _osType = value; }
        }

        public string OSInfo
        {
            get { return _osInfo; }
            set { _osInfo = value; }
        }

        public string CPUSpeed
        {
            get { return _cpuSpeed; }
            set { _cpuSpeed = value; }
        }

        /// <summary>
        /// RAM and CPUSpeed are strings, so any unit is part of the text and no numeric comparison
        /// is possible without parsing.
        /// </summary>
        public string RAM
        {
            get { return _ram; }
            set { _ram = value; }
        }

        public string LocalHardDrives
        {
            get { return _localHardDrives; }
            set { _localHardDrives = value; }
        }

        public bool IsActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        /// <summary>
        /// The getter returns the same list instance that was assigned, so adding to or removing
        /// from the returned list changes this configuration's questions directly.
        /// </summary>
        public IList<ConfigurationQuestion> ConfigurationQuestions
        {
            get { return _configurationQuestions; }
            set { _configurationQuestions = value; }
        }

        /// <summary>
        /// VendorCompany is backed by _vendor; there is no vendor id field, and VendorNotes is
        /// separate text that is not read from this object.
        /// </summary>
        public Vendor VendorCompany
        {
            get { return _vendor; }
            set { _vendor = value; }
        }

        public Manufacturer ManufacturerCompany
        {
            get { return _manufacturer; }
            set { _manufacturer = value; }
        }


        #endregion
    }
}
