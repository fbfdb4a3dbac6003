/*
 * Holds one row of the AgreementList report: agreement name, company record id, type description,
 * status and start date. It implements IReportResult by returning that fixed report name.
 */
using System;
using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.ReportResult
{
    public class AgreementListResult: IReportResult
    {
        private string agrName;
        private int companyRecId;
        private string agrTypeDesc;
        private string agreementStatus;
        /// <summary>
        /// DateTime is a value type, so a row whose start date is never set reads as
        /// DateTime.MinValue, not null.
        /// </summary>
        private DateTime dateStart;

        public string AGR_Name
        {
            get { return agrName; }
            set { agrName = value; }
        }

        public int CompanyRecId
        {
            get { return companyRecId; }
            set { companyRecId = value; }
        }

        public string agr_type_desc
        {
            get { return agrTypeDesc; }
            set { agrTypeDesc = value; }
        }

        public string Agreement_Status
        {
            get { return agreementStatus; }
            set { agreementStatus = value; }
        }

        public DateTime DateStart
        {
            get { return dateStart; }
            set { dateStart = value; }
        }

        

        /// <summary>
        /// Returns a constant, so every instance gives the same name whatever its data.
        /// </summary>
        public string GetReportName()
        {
            return "AgreementList";
        }
    }
}
