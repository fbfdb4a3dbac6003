/*
 * Holds partner contact data and related communication, address, note and search-result records as
 * plain property bags. The Phone setter passes each non-null value through
 * DataCleanser.CleansePhone before storing it, so the getter returns the cleansed form. A null
 * assignment is ignored, so the previous phone value stays in place.
 * PartnerContactCompanyAddressInfo implements IWhereabouts and can be filled from a
 * CompanyAddress, which lets a contact carry its company's address alongside its own personal
 * address.
 */
using System;
using VelriRen.ApiIntegration.Helpers;
using VelriRen.ApiIntegration.Models.Company;
using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models
{
    public class PartnerContact
    {

        public PartnerContact()
        {
        }

        /// <summary>
        /// Sets only FirstName; every other property keeps its default, so CompanyId is null and
        /// Phone is unset.
        /// </summary>
        public PartnerContact( string firstName)
        {
            this.FirstName = firstName;
        }

        /// <summary>
        /// Sets only the string CompanyId and FirstName; the numeric CompanyRecID stays 0, because
        /// the two ids are independent properties.
        /// </summary>
        public PartnerContact(string companyId , string firstName)
        {
            this.CompanyId = companyId;
            this.FirstName = firstName;
        }

        public int Id { get; set; }
        public int ContactId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string CompanyId { get; set; }
        public int CompanyRecID { get; set; }
        /// <summary>
        /// The getter returns the backing field as it was cleansed at assignment, not the raw
        /// string the caller passed in.
        /// </summary>
        public string Phone {
            get
            {
                return phone;
            }
            set
            {
                // A null value is dropped rather than stored, so once Phone is set it cannot be
                // cleared back to null through this setter; an empty string is still passed to the
                // cleanser.
                if (value == null) return;
                this.phone = DataCleanser.CleansePhone(value);
            }
        }

        /// <summary>
        /// Backing field for Phone; only the Phone setter writes to it.
        /// </summary>
        private string phone; 
        public string Email { get; set; }
        public string Type { get; set; }

        [Obsolete("I don't think anything will be yieleded from this try using the ContactAddress model. If you can write it in a test to share.")]
        public string Country { get; set; }

        public string Title { get; set; }
        public string NickName { get; set; }
        public string Gender { get; set; }
        public string BirthDay { get; set; }
        public string Anniversary { get; set; }
        public string PortalPassword { get; set; }
        public int PortalSecurityLevel { get; set; }
        public bool DisablePortalLogin { get; set; }
        /// <summary>
        /// PersonalAddress and PersonalAddressFlag are separate properties, and nothing here ties
        /// the flag to whether the address is null.
        /// </summary>
        public PartnerContactPersonalAddress PersonalAddress { get; set; }
        public bool PersonalAddressFlag { get; set; }
        public PartnerContactCompanyAddressInfo CompanyAddressInfo { get; set; }

        public bool Inactive { get; set; }
        public string PhoneExt { get; set; }
        /// <summary>
        /// Nullable, so an unset unsubscribe state can be told apart from an explicit false.
        /// </summary>
        public bool? UnsubscribeFlag { get; set; }
    }

    /// <summary>
    /// Every member is virtual, so a derived type can override any of them.
    /// </summary>
    public class PartnerContactCommunication
    {
        public virtual int Id { get; set; }
        public virtual string CommunicationType { get; set; }
        public virtual string CommunicationDescription { get; set; }
        public virtual string NewCommunicationValue { get; set; }
        public virtual string NewCommunicationValueExtension { get; set; }
    }

    public class PartnerContactCompanyAddressInfo : IWhereabouts
    {
        public PartnerContactCompanyAddressInfo()
        {
            
        }

        /// <summary>
        /// The two address lines come from CompanyAddress's GetAddressLine1 and GetAddressLine2
        /// methods, while City, State, Zip and Country are copied directly. A null companyAddress
        /// throws NullReferenceException on the first call.
        /// </summary>
        public PartnerContactCompanyAddressInfo(CompanyAddress companyAddress)
        {
            this.AddressLine1 = companyAddress.GetAddressLine1();
            this.AddressLine2 = companyAddress.GetAddressLine2();
            this.City = companyAddress.City;
            this.State = companyAddress.State;
            this.Zip = companyAddress.Zip;
            this.Country = companyAddress.Country;
        }

        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
    }

    public class PartnerContactNote
    {
        public int Id { get; set; }
        public string NoteType { get; set; }
        public string NoteText { get; set; }
        public bool IsFlagged { get; set; }
        public string EnteredBy { get; set; }
        public string LastUpdatedBy { get; set; }
        /// <summary>
        /// Stored as a string rather than a DateTime, so no date parsing or validation happens
        /// here.
        /// </summary>
        public string LastUpdatedOn { get; set; }
    }

    public class PartnerContactSearchResult
    {
        public int Id { get; set; }
        public int ContactRecID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public int CompanyRecID { get; set; }
        public string CompanyName { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string Type { get; set; }
        public string Relationship { get; set; }
        /// <summary>
        /// These nullable fields let a search result leave a value absent instead of reporting
        /// false or zero.
        /// </summary>
        public bool? DefaultFlag { get; set; }
        public int? PortalSecurityLevel { get; set; }
        public bool? DisablePortalLogin { get; set; }
        public string PortalSecurityCaption { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
        /// <summary>
        /// Kept as a string, like PartnerContactNote.LastUpdatedOn, not as a DateTime.
        /// </summary>
        public string LastUpdate { get; set; }

    }

}
