/*
 * Holds an optional start and end time, and builds one DateTime from the date part of one value
 * and the time of day of another.
 */
using System;

namespace VelriRen.ApiIntegration.Models.Activity
{
    public class TimeRange
    {
        DateTime? _timeRangeStart;
        DateTime? _timeRangeEnd;

        public DateTime? StartTime
        {
            get { return _timeRangeStart; }
            set { _timeRangeStart = value; }
        }

        public DateTime? EndTime
        {
            get { return _timeRangeEnd; }
            set { _timeRangeEnd = value; }
        }

        /// <summary>
        /// Both arguments must have values, since Value on a null nullable throws
        /// InvalidOperationException; milliseconds are dropped and the result has Unspecified kind.
        /// </summary>
        public static DateTime GetTime(DateTime? dueDate, DateTime? time)
        {
            return new DateTime(dueDate.Value.Year, dueDate.Value.Month, dueDate.Value.Day, time.Value.Hour, time.Value.Minute, time.Value.Second);
        }
    }
}
