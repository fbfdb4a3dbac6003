using System;

namespace VelriRen.ApiIntegration.Models.Activity {
    /// <summary>
    /// Keeps the time range anchored to the due date: start and end times are re-dated whenever
    /// either the due date or the range is assigned.
    /// </summary>
    public class Activity {
        private DateTime? dueDate;

        private TimeRange timeRange;

        public int Id { get; set; }

        public string CompanyId { get; set; }

        public string Subject { get; set; }

        public string Status { get; set; }

        public string Type { get; set; }

        /// <summary>
        /// Reading always drops the time of day, so a due date of 14:30 on a day reads back as
        /// midnight of that day.
        /// </summary>
        public DateTime? DueDate {
            get {
                if (dueDate.HasValue) {
                    return dueDate.Value.Date;
                }

                return dueDate;
            }
            set {
                // Stored before the times are re-dated, because GetTime is given the new DueDate
                // through the getter.
                dueDate = value;

                // The TimeRange getter never returns null; only times that are already set get
                // moved, and clearing the due date leaves them as they are.
                if (TimeRange != null && DueDate.HasValue) {
                    if (TimeRange.StartTime.HasValue) {
                        TimeRange.StartTime = TimeRange.GetTime(DueDate, TimeRange.StartTime);
                    }

                    if (TimeRange.EndTime.HasValue) {
                        TimeRange.EndTime = TimeRange.GetTime(DueDate, TimeRange.EndTime);
                    }
                }
            }
        }

        /// <summary>
        /// Returns a TimeRange instance associated with the activity.
        /// If TimeRange has not been set, an empty instance will be
        /// returned.
        /// </summary>
        public TimeRange TimeRange {
            get {
                if (timeRange == null) {
                    timeRange = new TimeRange();
                }

                return timeRange;
            }
            set {
                // With a due date set, the times are copied into the existing instance after
                // re-dating, so the assigned object itself is not kept.
                if (DueDate != null && value != null) {
                    if (timeRange == null) {
                        timeRange = new TimeRange();
                    }

                    if (value.StartTime != null) {
                        timeRange.StartTime = TimeRange.GetTime(DueDate, value.StartTime.Value);
                    }
                    else {
                        timeRange.StartTime = null;
                    }

                    if (value.EndTime != null) {
                        timeRange.EndTime = TimeRange.GetTime(DueDate, value.EndTime.Value);
                    }
                    else {
                        timeRange.EndTime = null;
                    }
                }
                else {
                    // Without a due date, or when null, the instance is stored as given; a null here
                    // is replaced by an empty range on the next read.
                    timeRange = value;
                }
            }
        }

        public int ReminderMinutes { get; set; }

        public string Campaign { get; set; }

        public string Notes { get; set; }

        public string AssignTo { get; set; }

        public ActivityContact Contact { get; set; }

        public int OpportunityId { get; set; }

        public int AgreementId { get; set; }

        /// <summary>
        /// Non-nullable, so an unset value reads as DateTime.MinValue.
        /// </summary>
        public DateTime DateClosed { get; set; }

        public int TicketId { get; set; }

        public Activity(){}

        public Activity(string companyId, string subject, string assignTo) {
            CompanyId = companyId;
            Subject = subject;
            AssignTo = assignTo;
        }
    }
}
