using System.Collections.Generic;

using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.Company
{
    public class CompanyAddress : IAddress, IWhereabouts
    {
        /// <summary>
        /// Starts with an empty list so the getters and setters work at once; the public setter can
        /// still swap in null, which the line methods handle.
        /// </summary>
        public CompanyAddress()
        {
            StreetLines = new List<string>();
        }

        public List<string> StreetLines { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Zip { get; set; }

        public string Country { get; set; }

        public int Id { get; set; }

        public bool DefaultFlag { get; set; }

        public string SiteName { get; set; }
        
        public bool InactiveFlag { get; set; }

        public string GetAddressLine1()
        {
            return (StreetLines != null && StreetLines.Count > 0) ? StreetLines[0] : string.Empty;
        }

        /// <summary>
        /// Adds the line when the list is empty, otherwise replaces index 0 in place; the other
        /// lines keep their positions and the count stays the same.
        /// </summary>
        public void SetAddressLine1(string addressLine1)
        {
            if (StreetLines == null)
            {
                StreetLines = new List<string>();
            }
            
            if (StreetLines.Count <= 0)
            {
                StreetLines.Add(addressLine1);
            }
            else
            {
                // Removing and then inserting at index 0 has the same effect as assigning
                // StreetLines[0].
                StreetLines.RemoveAt(0);
                StreetLines.Insert(0, addressLine1);
            }
        }

        public string GetAddressLine2()
        {
            return (StreetLines != null && StreetLines.Count > 1) ? StreetLines[1] : string.Empty;
        }

        /// <summary>
        /// On an empty list, SetAddressLine2 with "B" gives ["", "B"], so GetAddressLine1 then
        /// returns an empty string; with ["A", "B", "C"] it replaces only "B".
        /// </summary>
        public void SetAddressLine2(string addressLine2)
        {
            if (StreetLines == null)
            {
                StreetLines = new List<string>();
            }
            // When fewer than two lines exist, the value is appended; on an empty list an empty
            // line 1 goes first.
            if (StreetLines.Count == 0)
            {
                StreetLines.Add(string.Empty);
            }
            if (StreetLines.Count <= 1)
            {
                StreetLines.Add(addressLine2);
            }
            else
            {
                // Replaces index 1 while index 0 and any later lines stay where they are.
                StreetLines.RemoveAt(1);
                StreetLines.Insert(1, addressLine2);
            }
        }
    }
}
