/*
 * Exposes one address of a wrapped PartnerContact through IWhereabouts, choosing between its
 * personal address and its company address info. The chosen object is created empty on first read
 * and stored back on the contact, so reads never return null and later reads return the same
 * instance.
 */
namespace VelriRen.ApiIntegration.Models.Contact
{
    public class ContactAddress
    {
        private PartnerContact contact;

        protected PartnerContact Contact{
        get{ return contact;}
        set{ contact =value;}
        }

        public ContactAddress(PartnerContact contact)
        {
            Contact = contact;
        }

        public Interfaces.IWhereabouts Address {
            get {
                // Personal wins when the flag is set or CompanyId is null or empty; for example,
                // flag false with CompanyId null still returns PersonalAddress. A null Contact
                // throws here.
                if( Contact.PersonalAddressFlag || string.IsNullOrEmpty( Contact.CompanyId ) ) {
                    if (Contact.PersonalAddress == null)
                    {
                        // Assigning the new object back to the contact means a plain read changes
                        // the contact's state.
                        Contact.PersonalAddress = new PartnerContactPersonalAddress();
                    }
                    return Contact.PersonalAddress;
                }

                if (Contact.CompanyAddressInfo == null)
                {
                    Contact.CompanyAddressInfo = new PartnerContactCompanyAddressInfo();
                }
                return Contact.CompanyAddressInfo;
            }
        }
    }
}
