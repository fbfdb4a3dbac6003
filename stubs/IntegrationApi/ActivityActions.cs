// Part of the stand-in for the business system's integration API: activities and service
// tickets.
using System;
using System.Linq;
using System.Xml.Linq;

namespace IntegrationApi.StandIn
{
    public static partial class ApiServer
    {
        static object GetPartnerActivityAction(XElement request)
        {
            return Copy(Get("Activity", Int(request, "Id")));
        }

        /// <summary>
        /// Id 0 creates the activity. Its company (string CompanyId), contact and opportunity
        /// must be stored; the contact's names are filled in.
        /// </summary>
        static object UpdatePartnerActivityAction(XElement request)
        {
            var activity = new XElement(Required(request, "Activity"));
            var companyId = Text(activity, "CompanyId");
            if (companyId.Length > 0 && CompanyByCompanyId(companyId) == null) throw Fault("Company " + companyId + " was not found.");
            if (Int(activity, "OpportunityId") > 0) Get("Opportunity", Int(activity, "OpportunityId"));
            var link = activity.Element("Contact");
            if (Int(link, "ContactId") > 0)
            {
                var contact = Get("Contact", Int(link, "ContactId"));
                Set(link, "FirstName", Text(contact, "FirstName"));
                Set(link, "LastName", Text(contact, "LastName"));
            }
            Save("Activity", activity, Int(activity, "Id"), "Id");
            return Copy(activity);
        }

        /// <summary>
        /// An unknown ticket comes back as an empty Ticket, which the library reads as not found.
        /// </summary>
        static object GetTicketAction(XElement request)
        {
            var ticket = Find("Ticket", Int(request, "SrServiceRecid"));
            return ticket == null ? new XElement("Ticket") : TicketOut(ticket);
        }

        /// <summary>
        /// Id 0 creates the ticket on a seeded board, with the board's default status when none
        /// is given, its problem description as the first detail note, and the contact found by
        /// NewTicketContactEmailLookup.
        /// </summary>
        static object UpdateTicketAction(XElement request)
        {
            var ticket = new XElement(Required(request, "Ticket"));
            var lookup = Text(ticket, "NewTicketContactEmailLookup");
            ticket.Elements("NewTicketContactEmailLookup").Remove();
            var id = Int(ticket, "SRServiceRecID") > 0 ? Int(ticket, "SRServiceRecID") : Int(ticket, "Id");
            var board = Text(ticket, "Board");
            if (SeedRow("ServiceBoard", "Board_Name", board) == null) throw Fault("Service board " + board + " was not found.");
            if (Text(ticket, "StatusName").Length == 0)
            {
                var status = SeedRows("ServiceStatus").FirstOrDefault(s => Conditions.CompareValues(s.Value("Board_Name"), board) == 0 && Conditions.IsTrue(s.Value("Default_Flag")));
                Set(ticket, "StatusName", status == null ? "" : status.Value("Service_Status_Desc"));
            }
            var company = CompanyByCompanyId(Text(ticket, "CompanyId"));
            if (Text(ticket, "CompanyId").Length > 0 && company == null) throw Fault("Company " + Text(ticket, "CompanyId") + " was not found.");
            Set(ticket, "CompanyName", Text(company, "CompanyName"));
            var contact = Table("Contact").Values.FirstOrDefault(c => lookup.Length > 0 && string.Equals(Text(c, "Email"), lookup, StringComparison.OrdinalIgnoreCase));
            if (Int(ticket, "ContactRecId") == 0 && contact != null)
            {
                Set(ticket, "ContactRecId", Int(contact, "Id"));
                Set(ticket, "ContactName", FullName(contact));
                Set(ticket, "ContactEmailAddress", Text(contact, "Email"));
            }
            if (id > 0 && Text(ticket, "ProblemDescription").Length == 0) Set(ticket, "ProblemDescription", Text(Get("Ticket", id), "ProblemDescription"));
            var isNew = id == 0;
            id = Save("Ticket", ticket, id, "SRServiceRecID", "Id");
            if (isNew && Text(ticket, "ProblemDescription").Length > 0)
            {
                var note = new XElement("TicketNote", new XElement("Id", 0), new XElement("NoteText", Text(ticket, "ProblemDescription")),
                    new XElement("IsPartOfDetailDescription", true), new XElement("IsPartOfInternalAnalysis", false), new XElement("IsPartOfResolution", false));
                SaveTicketNote(id, note);
            }
            return TicketOut(ticket);
        }

        static object UpdateTicketNoteAction(XElement request)
        {
            var ticketId = Int(Get("Ticket", Int(request, "SrServiceRecid")), "Id");
            var note = new XElement(Required(request, "Note"));
            note.Name = "TicketNote";
            if (Int(note, "Id") > 0 && (int)Get("TicketNote", Int(note, "Id")).Attribute("Ticket") != ticketId)
            {
                throw Fault("Note " + Int(note, "Id") + " is not a note of ticket " + ticketId + ".");
            }
            return Copy(SaveTicketNote(ticketId, note));
        }

        static XElement SaveTicketNote(int ticketId, XElement note)
        {
            note.SetAttributeValue("Ticket", ticketId);
            if (Text(note, "DateCreated").Length == 0 || Text(note, "DateCreated").StartsWith("0001")) Set(note, "DateCreated", DateTime.Now);
            Set(note, "CreatedBy", loginId);
            Save("TicketNote", note, Int(note, "Id"), "Id");
            return note;
        }

        /// <summary>
        /// The ticket with its notes: internal-analysis and resolution notes in their own
        /// containers, every other note among the detail notes.
        /// </summary>
        static XElement TicketOut(XElement ticket)
        {
            var output = Copy(ticket);
            var notes = Table("TicketNote").Values.Where(n => (int)n.Attribute("Ticket") == Int(ticket, "Id")).ToList();
            Func<XElement, string> container = n => Bool(n, "IsPartOfInternalAnalysis") ? "InternalAnalysisNotes"
                : Bool(n, "IsPartOfResolution") ? "ResolutionNotes" : "DetailNotes";
            foreach (var name in new[] { "DetailNotes", "InternalAnalysisNotes", "ResolutionNotes" })
            {
                output.Add(new XElement(name, notes.Where(n => container(n) == name).Select(Copy)));
            }
            return output;
        }
    }
}
