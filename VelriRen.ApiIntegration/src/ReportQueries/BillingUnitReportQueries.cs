/*
 * Builds Billing_Unit_RecID filter strings, either as one equality or as a list condition from
 * Utility.SqlInToOr.
 */
using System.Collections.Generic;

namespace VelriRen.ApiIntegration.ReportQueries
{
    public static class BillingUnitReportQueries
    {
        public static string GetBillingUnitRecIdQuery(int billingUnitRecId)
        {
            var query = string.Format("Billing_Unit_RecID = {0}", billingUnitRecId);
            return query;
        }

        public static string GetBillingUnitsByRecIdsQuery(int?[] billingUnitRecIds)
        {
            var intArray = new List<int>();
            // Null entries are dropped before the ids go to SqlInToOr; for example, {3, null, 8}
            // passes [3, 8].
            foreach (var id in billingUnitRecIds)
            {
                if (id.HasValue)
                    intArray.Add(id.Value);
            }

            string query = Utility.SqlInToOr("Billing_Unit_RecID", intArray.ToArray());

            return query;

        }
    }
}
