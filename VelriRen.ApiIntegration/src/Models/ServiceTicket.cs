/*
 * Holds a service ticket's fields, covering board, status, company, priority and type, site
 * address, problem and resolution text, contact details, linked opportunity, agreement and team
 * ids, budget hours and a list of notes. Neither constructor creates Notes, so it stays null until
 * a caller assigns a list.
 */
namespace VelriRen.ApiIntegration.Models
{
    using System;
    using System.Collections.Generic;

    public class ServiceTicket
    {
        public ServiceTicket()
        { }

        /// <summary>
        /// Sets only Summary; every other property keeps its default, such as 0 for the ids and
        /// DateTime.MinValue for DateReq.
        /// </summary>
        public ServiceTicket(string summary)
        {
            this.Summary = summary;
        }

        /// <summary>
        /// A separate integer from Id; nothing in this class links the two.
        /// </summary>
        public int SRServiceRecID { get; set; }

        public int Id { get; set; }

        public string Summary { get; set; }

        public string Board { get; set; }

        public string StatusName { get; set; }

        public string CompanyId { get; set; }

        public string Priority { get; set; }

        public string ServiceType { get; set; }

        public string Location { get; set; }

        public string AddressLine1 { get; set; }

        public string AddressLine2 { get; set; }

        public string City { get; set; }

        public string StateId { get; set; }

        public string Zip { get; set; }

        public string Country { get; set; }

        public string ProblemDescription { get; set; }

        public int OpportunityId { get; set; }

        public DateTime DateReq { get; set; }

        public double BudgetHours { get; set; }

        public string Resolution { get; set; }

        public string SiteName { get; set; }

        public string CompanyName { get; set; }

        public string ContactName { get; set; }

        public string ContactEmailAddress { get; set; }

        public string ContactPhoneNumber { get; set; }

        public string ContactPhoneExtension { get; set; }

        /// <summary>
        /// Notes compare equal by Id alone, so two notes with the same Id count as the same item in
        /// lookups such as Contains.
        /// </summary>
        public IList<ServiceTicketNote> Notes { get; set; }

        public string CustupdateFlag { get; set; }

        public int ContactRecId { get; set; }

        public int AgreementId { get; set; }

        public int TeamId { get; set; }

        public bool ProcessNotifications { get; set; }
    }
}
