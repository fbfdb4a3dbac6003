using System;
using VelriRen.ApiIntegration.Helpers;

namespace VelriRen.ApiIntegration
{
    public static class Utility
    {
        public static bool IsNullOrWhiteSpace(string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }

        /// <summary>
        /// Joins the ids as OR terms on the field, e.g. "Id = '3' or Id = '7'"; no ids give an
        /// empty string.
        /// </summary>
        public static string SqlInToOr(string field, int[] values)
        {
            return new ApiIn().GetIn(field, values);
        }

        /// <summary>
        /// Converts a UTC time to the local time of the machine this runs on.
        /// </summary>
        public static DateTime ParseToVelriRenTimeZone(this DateTime utcDateTime)
        {
            return TimeZoneInfo.ConvertTimeFromUtc(utcDateTime, TimeZoneInfo.Local);
        }
    }
}
