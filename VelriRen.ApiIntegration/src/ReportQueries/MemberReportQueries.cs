using System;
using VelriRen.ApiIntegration.Helpers;

namespace VelriRen.ApiIntegration.ReportQueries
{
    /// <summary>
    /// Builds filter strings for member report queries.
    /// </summary>
    public static class MemberReportQueries
    {
        
        /// <summary>
        /// This member type is excluded by both human-member queries below, so changing it changes
        /// which members they return.
        /// </summary>
        public static int MEMBER_TYPE_NON_EMPLOYEE = 14; //DO NOT CHANGE

        /// <summary>
        /// Matches only when the record id and both names agree. The names are cleansed because
        /// they sit inside quotes.
        /// </summary>
        public static string GetMemberExistsQuery(int recId, string firstName, string lastName)
        {
            return string.Format("Member_RecID = {0} and First_Name = '{1}' and Last_Name = '{2}'", 
                recId, 
                DataCleanser.CleanseQuotedValue(firstName), 
                DataCleanser.CleanseQuotedValue(lastName));
        }
        
        /// <summary>
        /// Returns the member query for a single member ID.
        /// </summary>
        /// <param name="memberId">The unique member ID (the 'Identifier' field on the member record in VelriRen.)</param>
        /// <returns>The member query to send to the VelriRen API.</returns>
        public static string GetMemberQuery(string memberId)
        {
            return String.Format("Member_ID = '{0}'", DataCleanser.CleanseQuotedValue(memberId));
        }
        
        /// <summary>
        /// Users with the following criteria:
        /// Inactive != true
        /// Disable_Login_Flag != true
        /// Member Type != 14 (non-employee)
        /// The user has no default location
        /// OR
        /// if there is a default location ~ is a member of one of the groups specified
        /// 
        /// NOTE:
        /// The query uses the Velriren group
        /// </summary>
        public static string GetHumanActiveLoginEnabledMembersByOwnerLevelRecIdQuery()
        {
            // The location term falls back to "1 = 1" when empty, so the OR group below never
            // holds an empty operand.
            var query1 = GetDefaultLocationQuery();

            // Example result: "Inactive_Flag=0 AND Disable_Login_Flag=0 AND Member_Type_RecID !=
            // 14 AND (Default_Loc_RecID=NULL OR ...)".
            string sql = "Inactive_Flag=0 AND Disable_Login_Flag=0 AND Member_Type_RecID != " +
                          MEMBER_TYPE_NON_EMPLOYEE + " AND (Default_Loc_RecID=NULL OR " + query1 + ")";

            return sql;
        }

        /// <summary>
        /// This is the counterpart of the query above: members that are inactive or have login
        /// disabled, under the same type and location rules.
        /// </summary>
        public static string GetHumanInactiveOrLoginDisabledMembersByOwnerLevelRecIdQuery()
        {
            var query1 = GetDefaultLocationQuery();

            string sql = "(Inactive_Flag=1 OR Disable_Login_Flag=1) AND Member_Type_RecID != " +
                MEMBER_TYPE_NON_EMPLOYEE + " AND (Default_Loc_RecID=NULL OR " + query1 + ")";

            return sql;
        }

        /// <summary>
        /// Uses the fixed group of owner levels. A blank result is replaced by "1 = 1" so that it
        /// matches every row.
        /// </summary>
        public static string GetDefaultLocationQuery()
        {
            string locationQuery = GetDefaultLocationQuery(OwnerLevelReportQueries.VELRIREN_GROUP);
            return locationQuery.Trim().Length > 0 ? locationQuery : "1 = 1";
        }

        /// <summary>
        /// The ids are joined as OR terms on Default_Loc_Recid by Utility.SqlInToOr.
        /// </summary>
        public static string GetDefaultLocationQuery(int[] ownerLevelRecIds)
        {
            return Utility.SqlInToOr("Default_Loc_Recid", ownerLevelRecIds);
        }

    }
}
