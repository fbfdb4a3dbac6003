/*
 * Holds one row of the LocationBusGroup report, linking a billing unit record id to a BusGroup
 * value and an owner level record id.
 */
using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models.ReportResult
{
    public class BillingUnitLocationReportResult: IReportResult
    {
        private int billingUnitRecID;
        private string busGroup;
        private int ownerLevelRecID;
        public virtual int Billing_Unit_RecID
        {
            get { return billingUnitRecID; }
            set { billingUnitRecID = value; }
        }

        public virtual string BusGroup
        {
            get { return busGroup; }
            set { busGroup = value; }
        }


        public virtual int Owner_Level_RecID
        {
            get { return ownerLevelRecID; }
            set { ownerLevelRecID = value; }
        }

        /// <summary>
        /// The report name LocationBusGroup differs from the class name, so a search by class name
        /// will not find where it is used.
        /// </summary>
        public string GetReportName()
        {
            return "LocationBusGroup";
        }

    }
}
