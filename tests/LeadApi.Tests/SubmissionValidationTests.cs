/*
 * Builds a validator on a default credential and checks its messages in two ways. For a blank
 * submission it compares the whole list. For a submission that breaks length, character and email
 * rules it checks the message for each field.
 */
using LeadApi.Model.InputModels;
using LeadApi.Model.Services;
using VelriRen.ApiIntegration;
using Xunit;

namespace LeadApi.Tests
{
    /// <summary>
    /// The local rules of SubmissionValidationService. Blank lookup fields stop before any report
    /// is sent, so these need no server.
    /// </summary>
    public class SubmissionValidationTests
    {
        /// <summary>
        /// One validator serves both tests, since each GetValidation call is given its own fresh
        /// model.
        /// </summary>
        static readonly SubmissionValidationService Validator = new SubmissionValidationService(new AuthenticationCredential());

        [Fact]
        public void BlankSubmissionListsEveryRequiredField()
        {
            // The phone holds only punctuation, so once non-digits are removed it is empty and
            // gets the missing-phone message. Messages come in field order, and one message covers
            // all four blank address fields.
            var messages = Validator.GetValidation(new LeadSubmissionInputModel { phone = "()-" });

            Assert.Equal(new[]
            {
                "First name is required.",
                "Last name is required.",
                "Company is required.",
                "Email is required.",
                "Phone is required. All non-numeric characters are removed from phone.",
                "At least one of the following fields are required: address 1, city, state, or zip.",
                "Company type is required.",
                "Company territory is required.",
                "Activity type is required.",
                "Activity subject is required.",
                "MemberId is required.",
                "Marketing campaign is required.",
                "Submission url is required.",
            }, messages);
        }

        [Fact]
        public void LengthWhitelistAndEmailRulesGiveOneMessagePerField()
        {
            // The apostrophe-and-hyphen last name, the formatted phone and the comment with a
            // comma and period are all meant to pass. The angle brackets and the semicolon fall
            // outside the allowed characters.
            var messages = Validator.GetValidation(new LeadSubmissionInputModel
            {
                firstName = new string('a', 31),
                lastName = "O'Brien-Smith",
                company = "Acme <script>",
                email = "jdoe at example",
                phone = "(555) 123-4567",
                zip = "1234567890123",
                comments = "fine, thanks.",
                pageType = "a;b",
            });

            // 31 characters is one past the 30-character limit. The Single check below shows the
            // first name gets only this length message.
            Assert.Contains("First name can't exceed 30 characters.", messages);
            Assert.DoesNotContain(messages, m => m.StartsWith("Last name"));
            Assert.Contains(messages, m => m.StartsWith("Company can have only"));
            Assert.Contains("Email is invalid e.g. jdoe@company.example.", messages);
            Assert.DoesNotContain(messages, m => m.StartsWith("Phone"));
            Assert.Contains("Zip can't exceed 12 characters.", messages);
            // A zip alone satisfies the address rule, even though the same zip is too long.
            Assert.DoesNotContain(messages, m => m.StartsWith("At least one"));
            Assert.DoesNotContain(messages, m => m.StartsWith("Comments"));
            Assert.Contains(messages, m => m.StartsWith("Page type can have only"));
            Assert.Single(messages, m => m.StartsWith("First name"));
            // A display name with the address in angle brackets is not accepted as an email.
            Assert.Contains("Email is invalid e.g. jdoe@company.example.", Validator.GetValidation(new LeadSubmissionInputModel { email = "Jo <jo@acme.example>" }));
        }
    }
}
