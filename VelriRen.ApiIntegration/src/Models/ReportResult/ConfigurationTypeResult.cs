/*
 * Holds one configuration type row and reports it under the fixed name "ConfigurationType".
 */
using VelriRen.ApiIntegration.Interfaces;
using System;

namespace VelriRen.ApiIntegration.Models.ReportResult
{
    public class ConfigurationTypeResult : IReportResult
    {
        /// <summary>
        /// The properties are virtual, so a subclass can override them. Last_Update is nullable, so
        /// an unassigned update time stays null instead of becoming DateTime.MinValue.
        /// </summary>
        public virtual int RecID { get; set; }
        public virtual string Name { get; set; }
        public virtual string Instructions { get; set; }
        public virtual bool Inactive_Flag { get; set; }
        public virtual string Updated_By { get; set; }
        public virtual DateTime? Last_Update { get; set; }
        public virtual string Time_Zone { get; set; }
        public string GetReportName()
        {
            return "ConfigurationType";
        }
    }
}
