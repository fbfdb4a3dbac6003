namespace VelriRen.ApiIntegration.Models
{
    using System;

    /// <summary>
    /// The service ticket note.
    /// </summary>
    public class ServiceTicketNote : IEquatable<ServiceTicketNote>
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the note text.
        /// </summary>
        public string NoteText { get; set; }

        /// <summary>
        /// Gets or sets the is part of detail description.
        /// </summary>
        public bool IsPartOfDetailDescription { get; set; }

        /// <summary>
        /// Gets or sets the is part of internal analysis.
        /// </summary>
        public bool IsPartOfInternalAnalysis { get; set; }

        /// <summary>
        /// Gets or sets the is part of resolution.
        /// </summary>
        public bool IsPartOfResolution { get; set; }

        /// <summary>
        /// Gets or sets the portal is internal note.
        /// </summary>
        public bool PortalIsInternalNote { get; set; }

        /// <summary>
        /// Gets or sets the portal is external note.
        /// </summary>
        public bool PortalIsExternalNote { get; set; }

        /// <summary>
        /// Gets or sets the member rec id.
        /// </summary>
        public int MemberRecID { get; set; }

        /// <summary>
        /// Gets or sets the contact rec id.
        /// </summary>
        public int ContactRecID { get; set; }

        /// <summary>
        /// Gets or sets the date created.
        /// </summary>
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// Gets or sets the customer updated flag.
        /// </summary>
        public bool CustomerUpdatedFlag { get; set; }

        /// <summary>
        /// Gets or sets the process notifications.
        /// </summary>
        public bool ProcessNotifications { get; set; }

        /// <summary>
        /// Gets or sets the created by.
        /// </summary>
        public string CreatedBy { get; set; }

        /// <summary>
        /// Gets or sets the member full name.
        /// </summary>
        public string MemberFullName { get; set; }

        /// <inheritdoc />
        public bool Equals(ServiceTicketNote other)
        {
            // A null argument is never equal, so comparing against null returns false instead of
            // throwing.
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            // Same instance short-circuits to true before comparing fields.
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Identity is the Id alone: two notes with Id 5 but different text compare equal, and
            // all unsaved notes with Id 0 compare equal to each other.
            return (Id == other.Id);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Hashes on Id only, consistent with Equals, so hash sets and dictionaries treat notes
            // sharing an Id as duplicates. Object.Equals(object) is not overridden, so non-generic
            // comparisons still use reference equality.
            return Id.GetHashCode();
        }
    }
}
