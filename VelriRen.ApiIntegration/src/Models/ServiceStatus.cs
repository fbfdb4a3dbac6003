/*
 * Holds one service status record as a plain data object: eight private backing fields, each
 * exposed through a get/set property with no checks, plus GetReportName. Sort order, inactive flag
 * and last update are nullable, so a record can carry no value for them, while the default and
 * closed flags always hold true or false.
 */
using System;
using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models
{
    public class ServiceStatus : IReportResult
    {
        private int _servicestatus_id;
        private string _description;
        private string _boardname;
        private int? _sortorder;
        private bool _defaultflag;
        private bool? _inactive_flag;
        private bool _closedflag;
        private DateTime? _last_update;

        public int SR_Status_RecID
        {
            get { return _servicestatus_id; }
            set { _servicestatus_id = value; }
        }

        public string Service_Status_Desc
        {
            get { return _description; }
            set { _description = value; }
        }

        public string Board_Name
        {
            get { return _boardname; }
            set { _boardname = value; }
        }

        public int? Sort_Order
        {
            get { return _sortorder; }
            set { _sortorder = value; }
        }

        public bool Default_Flag
        {
            get { return _defaultflag; }
            set { _defaultflag = value; }
        }

        public bool? Inactive_Flag
        {
            get { return _inactive_flag; }
            set { _inactive_flag = value; }
        }

        public bool Closed_Flag
        {
            get { return _closedflag; }
            set { _closedflag = value; }
        }

        public DateTime? Last_Update
        {
            get { return _last_update; }
            set { _last_update = value; }
        }

        /// <summary>
        /// Returns the same literal on every call, whatever the field values.
        /// </summary>
        public string GetReportName()
        {
            return "ServiceStatus";
        }
    }
}
