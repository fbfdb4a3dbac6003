using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using VelriRen.ApiIntegration.Models.Company;
using VelriRen.ApiIntegration.Helpers.Company;

namespace VelriRen.ApiIntegration.Helpers
{
    public class DataCleanser
    {
        /// <summary>
        /// Cleases a phone string of all special characters. 
        /// </summary>
        /// <param name="phone">Phone to cleanse</param>
        /// <returns>Cleansed string</returns>
        public static string CleansePhone(string phone)
        {
            string cleansedPhone = "";
            // Removes every run of characters other than digits. Example: "(555) 123-4567"
            // becomes "5551234567". A null phone throws.
            string expression = @"[^\d]+";
            cleansedPhone = Regex.Replace(phone, expression, string.Empty);
            return cleansedPhone;
        }

        /// <summary>
        /// Escapes special characters required in some xml contexts when it's being subbed in a quoted string
        /// E.g. 'And then she said, "That's weird!"' would become 'And then she said, \"That\'s weird!\"'
        /// Standardization of string data
        /// </summary>
        /// <param name="str">String to be cleansed</param>
        /// <returns>Cleansed string</returns>
        public static string CleanseQuotedValue(string str)
        {
            str = str ?? string.Empty;
            // Backslashes must be doubled before quotes are escaped; otherwise the backslashes
            // added for quotes would themselves be doubled.
            str = str.Replace(@"\", @"\\");
            str = str.Replace(@"'", @"\'");
            str = str.Replace(@"""", @"\""");
            return str;
        }

        /// <summary>
        /// Performs data cleansing of a company and all of its properties.
        /// </summary>
        /// <param name="company">company to cleanse</param>
        public static void CleanseCompany(Models.Company.Company company)
        {
            CleanseCompanyAddress(company.Addresses);
        }

        /// <summary>
        /// Applies data cleansing to each address in the list
        /// </summary>
        /// <param name="companyAddressList">company addresses to cleanse</param>
        public static void CleanseCompanyAddress(List<CompanyAddress> companyAddressList)
        {
            foreach (var companyAddress in companyAddressList)
            {
                CleanseCompanyAddress(companyAddress);
            }
        }

        /// <summary>
        /// Applies data cleansing to a company address
        /// </summary>
        /// <param name="companyAddress">Company Address to cleanse</param>
        public static void CleanseCompanyAddress(CompanyAddress companyAddress)
        {
            // A null address is skipped, but a null list passed to the overload above throws.
            if (companyAddress == null) return;
            if (!CompanyAddressApiHelper.CompanyAddressIsValid(companyAddress))
            {
                // Invalid addresses are kept and marked with a placeholder line rather than
                // removed, so the record can still be sent.
                companyAddress.SetAddressLine1("PLEASE UPDATE");
            }
        }
    }
}
