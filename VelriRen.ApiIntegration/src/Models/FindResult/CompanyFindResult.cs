using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.FindResult
{
    /// <summary>
    /// Basic structure for a company definition.
    /// </summary>
    public class CompanyFindResult : IResult
    {
        /// <summary>
        /// CompanyRecID is the integer record key. CompanyID is a separate string identifier, so
        /// the two must not be swapped.
        /// </summary>
        private int _companyRecId;
        private string _companyName;
        /// <summary>
        /// This is a string, unlike the integer record key above.
        /// </summary>
        private string _companyId;
        private string _phoneNbr;
        private string _faxNbr;
        private string _addressLine1;
        private string _addressLine2;
        private string _city;
        private string _state;
        private string _zip;
        private string _country;
        private string _companyType;
        private string _companyStatus;
        private string _territory;
        private string _webSite;
        private string _marketSegment;

        /// <summary>
        /// Gets or sets the company rec ID.
        /// </summary>
        public int CompanyRecID
        {
            get { return _companyRecId; }
            set { _companyRecId = value; }
        }
        /// <summary>
        /// Gets or sets the name of the company.
        /// </summary>
        public string CompanyName
        {
            get { return _companyName; }
            set { _companyName = value; }
        }
        /// <summary>
        /// Gets or sets the company ID.
        /// </summary>
        public string CompanyID
        {
            get { return _companyId; }
            set { _companyId = value; }
        }
        /// <summary>
        /// Gets or sets the phone number.
        /// </summary>
        public string PhoneNumber
        {
            get { return _phoneNbr; }
            set { _phoneNbr = value; }
        }
        /// <summary>
        /// Gets or sets the fax number.
        /// </summary>
        public string FaxNumber
        {
            get { return _faxNbr; }
            set { _faxNbr = value; }
        }
        /// <summary>
        /// Gets or sets the address line1.
        /// </summary>
        public string AddressLine1
        {
            get { return _addressLine1; }
            set { _addressLine1 = value; }
        }
        /// <summary>
        /// Gets or sets the address line2.
        /// </summary>
        public string AddressLine2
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
        /// Gets or sets the zip.
        /// </summary>
        public string Zip
        {
            get { return _zip; }
            set { _zip = value; }
        }
        /// <summary>
        /// Gets or sets the country.
        /// </summary>
        public string Country
        {
            get { return _country; }
            set { _country = value; }
        }
        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        public string Type
        {
            // Type, Status and Market hold the text values returned by the search, not numeric
            // keys.
            get { return _companyType; }
            set { _companyType = value; }
        }
        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        public string Status
        {
            get { return _companyStatus; }
            set { _companyStatus = value; }
        }
        /// <summary>
        /// Gets or sets the territory.
        /// </summary>
        public string Territory
        {
            get { return _territory; }
            set { _territory = value; }
        }
        /// <summary>
        /// Gets or sets the web site.
        /// </summary>
        public string Website
        {
            get { return _webSite; }
            set { _webSite = value; }
        }
        /// <summary>
        /// Gets or sets the market.
        /// </summary>
        public string Market
        {
            get { return _marketSegment; }
            set { _marketSegment = value; }
        }

        /// <summary>
        /// This gives the name of the element that wraps the whole result set. It must match the
        /// name the API uses, or the results will not be located when read.
        /// </summary>
        public string GetResultSetContainer()
        {
            return "Companies";
        }

        /// <summary>
        /// This gives the name of the element for each single company inside the "Companies" set.
        /// </summary>
        public string GetResultContainer()
        {
            return "Company";
        }
    }
}
