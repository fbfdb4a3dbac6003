/*
 * Builds owner-level filter strings by rec id, location flag, location text, or a list of rec ids.
 */
using VelriRen.ApiIntegration.Helpers;

namespace VelriRen.ApiIntegration.ReportQueries
{
    public static class OwnerLevelReportQueries
    {
        /// <summary>
        /// Default rec-id set. The parameterless GetOwnerLevelByRecIdsQuery uses it, and
        /// MemberReportQueries uses it for default-location filtering.
        /// </summary>
        public static int[] VELRIREN_GROUP = {
	            10,
	            11,
	            63,
	            133
	        }; //DO NOT CHANGE THIS TO NULLABLE INT! This will break legacy API code

        public static string GetOwnerLevelQuery(int ownerLevelRecId)
        {
            var query = string.Format("Owner_Level_RecID = {0}", ownerLevelRecId);
            return query;
        }

        public static string GetOwnerLevelQuery(bool location)
        {
            // The bool is formatted as True or False.
            var query = string.Format("Location_Flag = {0}", location);
            return query;
        }

        public static string GetOwnerLevelQuery(string location)
        {
            // The location text is cleansed before it is placed inside single quotes.
            var cleanLocation = DataCleanser.CleanseQuotedValue(location);
            var query = string.Format("Location = '{0}'", cleanLocation);
            return query;
        }

        public static string GetOwnerLevelByRecIdsQuery()
        {
            // Uses VELRIREN_GROUP as the rec-id list.
            return GetOwnerLevelByRecIdsQuery(VELRIREN_GROUP);
        }

        public static string GetOwnerLevelByRecIdsQuery(int[] ownerLevelRecIds)
        {
            return Utility.SqlInToOr("Owner_Level_RecID", ownerLevelRecIds);
        }
    }
}
