/*
 * Holds one row of the MarketingCampaign report as get/set properties over private backing fields,
 * and returns its report name for IReportResult. Emails_Sent and Marketing_Campaign_RecID are
 * plain ints that read 0 until set, while Inactive_Flag and Owner_Level_RecID are nullable and
 * read null until set.
 */
using VelriRen.ApiIntegration.Interfaces;

namespace VelriRen.ApiIntegration.Models
{
    public class MarketingCampaign : IReportResult
    {

        private int Emails_Sent_Backing;

        private int Marketing_Campaign_RecID_Backing;

        private string Marketing_ID_Backing;

        /// <summary>
        /// bool? keeps a value that was not supplied (null) apart from false; code that must treat
        /// null as one or the other has to say so, for example by testing Inactive_Flag == true.
        /// </summary>
        private bool? Inactive_Flag_Backing;

        /// <summary>
        /// Nullable, unlike Marketing_Campaign_RecID, so a missing owner level reads null rather
        /// than 0.
        /// </summary>
        private int? Owner_Level_RecID_Backing;

        public int Emails_Sent
        {
            get
            {
                return Emails_Sent_Backing;
            }
            set
            {
                Emails_Sent_Backing = value;
            }
        }

        public int Marketing_Campaign_RecID
        {
            get
            {
                return Marketing_Campaign_RecID_Backing;
            }
            set
            {
                Marketing_Campaign_RecID_Backing = value;
            }
        }

        public string Marketing_ID
        {
            get
            {
                return Marketing_ID_Backing;
            }
            set
            {
                Marketing_ID_Backing = value;
            }
        }

        public bool? Inactive_Flag
        {
            get
            {
                return Inactive_Flag_Backing;
            }
            set
            {
                Inactive_Flag_Backing = value;
            }
        }

        public int? Owner_Level_RecID
        {
            get
            {
                return Owner_Level_RecID_Backing;
            }
            set
            {
                Owner_Level_RecID_Backing = value;
            }
        }

        public string GetReportName()
        {
            return "MarketingCampaign";
        }
    }
}
