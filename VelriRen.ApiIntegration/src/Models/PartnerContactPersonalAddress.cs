using System.Collections.Generic;
using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models
{
    public class PartnerContactPersonalAddress : IAddress, IWhereabouts
    {

        private List<string> StreetLines_Backing;

        private string City_Backing;

        private string State_Backing;

        private string Zip_Backing;

        private string Country_Backing;

        public PartnerContactPersonalAddress()
        {
            // Starting with an empty list lets the line methods work on a fresh instance; the
            // StreetLines setter can still replace it with null, which every line method checks
            // for.
            StreetLines = new List<string>();
        }

        /// <summary>
        /// Returns the list itself, so changes a caller makes to it show up in GetAddressLine1 and
        /// GetAddressLine2.
        /// </summary>
        public List<string> StreetLines
        {
            get
            {
                return StreetLines_Backing;
            }
            set
            {
                StreetLines_Backing = value;
            }
        }

        public string City
        {
            get
            {
                return City_Backing;
            }
            set
            {
                City_Backing = value;
            }
        }

        public string State
        {
            get
            {
                return State_Backing;
            }
            set
            {
                State_Backing = value;
            }
        }

        public string Zip
        {
            get
            {
                return Zip_Backing;
            }
            set
            {
                Zip_Backing = value;
            }
        }

        public string Country
        {
            get
            {
                return Country_Backing;
            }
            set
            {
                Country_Backing = value;
            }
        }

        public string GetAddressLine1()
        {
            // string.Empty only means the list has no such entry; a null stored by
            // SetAddressLine1(null) comes back as null.
            return StreetLines != null && StreetLines.Count > 0
                ? StreetLines[0]
                : string.Empty;
        }

        public void SetAddressLine1(string addressLine1)
        {
            if (StreetLines == null)
            {
                StreetLines = new List<string>();
            }

            if (StreetLines.Count > 0)
            {
                StreetLines.RemoveAt(0);
                StreetLines.Insert(0, addressLine1);
            }
            else
            {
                StreetLines.Add(addressLine1);
            }
        }

        public string GetAddressLine2()
        {
            return StreetLines != null && StreetLines.Count > 1
                ? StreetLines[1]
                : string.Empty;
        }

        /// <summary>
        /// With fewer than two entries the value is appended. If the list is empty an empty line 1
        /// goes first, e.g. calling SetAddressLine2("B") on an empty list gives ["", "B"].
        /// </summary>
        public void SetAddressLine2(string addressLine2)
        {
            if (StreetLines == null)
            {
                StreetLines = new List<string>();
            }

            if (StreetLines.Count == 0)
            {
                StreetLines.Add(string.Empty);
            }

            // With two or more lines only index 1 is replaced, e.g. ["A", "B", "C"] with "X" gives
            // ["A", "X", "C"].
            if (StreetLines.Count > 1)
            {
                StreetLines.RemoveAt(1);
                StreetLines.Insert(1, addressLine2);
            }
            else
            {
                StreetLines.Add(addressLine2);
            }
        }
    }
}
