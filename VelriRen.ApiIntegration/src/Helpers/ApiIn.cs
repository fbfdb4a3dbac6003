/*
 * Builds an or-joined list of quoted equality conditions for one field.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelriRen.ApiIntegration.Helpers
{
    public class ApiIn
    {
        public string GetIn(string field, int[] ids)
        {
            var stringIds = ids.Select(x => x.ToString()).ToArray();
            return GetIn(field, stringIds);
        }

        public string GetIn(string field, string[] values)
        {
            var list = new List<string>();

            foreach (var value in values)
            {
                // Each value goes through DataCleanser.CleanseQuotedValue before quoting; the
                // field name is inserted as given, and an empty array gives an empty string.
                list.Add(String.Format("{0} = '{1}'", field, DataCleanser.CleanseQuotedValue(value)));
            }

            return string.Join(" or ", list.ToArray());
        }
    }
}
