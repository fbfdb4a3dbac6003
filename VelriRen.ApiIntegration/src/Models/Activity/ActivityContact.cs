/*
 * Identifies an activity's contact either by numeric ContactId or by first and last name. Each
 * constructor sets only its own fields and leaves the rest at their defaults.
 */
namespace VelriRen.ApiIntegration.Models.Activity {
    public class ActivityContact {
        public ActivityContact() {}

        public ActivityContact(int contactId) {
            ContactId = contactId;
        }

        public ActivityContact(string firstName, string lastName) {
            FirstName = firstName;
            LastName = lastName;
        }

        public int ContactId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }
}
