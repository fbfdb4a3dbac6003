/*
 * Holds one row of the Configs report: ids, type, status, name, warranty, serial, model and tag
 * numbers, and the owning company, contact and owner level. GetReportName returns Configs.
 */
using System;
using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.ReportResult
{
    public class ConfigsReportResult:IReportResult
    {
        public int Id { get; set; }
        public int ConfigurationTypeId { get; set; }
        /// <summary>
        /// StatusId is nullable, so a row without a status reads as null, while ConfigurationTypeId
        /// always has a value.
        /// </summary>
        public int? StatusId { get; set; }
        public string ConfigurationType { get; set; }
        public string Status { get; set; }
        public string ConfigurationName { get; set; }
        public DateTime WarrantyExpiration { get; set; }
        /// <summary>
        /// The DateTime and this preformatted string are set separately, and nothing here keeps
        /// them in step.
        /// </summary>
        public string Universal_Formatted_Warranty_Expiration { get; set; }
        public string SerialNumber { get; set; }
        public string ModelNumber { get; set; }
        public string TagNumber { get; set; }
        public string CompanyId { get; set; }
        public int CompanyRecId { get; set; }
        public string ContactName { get; set; }
        public bool ClosedFlag { get; set; }
        public int Owner_Level_RecID { get; set; }

        /// <summary>
        /// Returns the same text as ReportDictionary.Configs; changing one without the other makes
        /// them disagree.
        /// </summary>
        public string GetReportName()
        {
            return "Configs";
        }
    }
}
