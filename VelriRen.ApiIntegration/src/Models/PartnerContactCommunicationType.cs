/*
 * Pairs a Type string with a Description string as a plain holder; it implements no interface and
 * both values stay null until assigned.
 */
namespace VelriRen.ApiIntegration.Models
{
    public class PartnerContactCommunicationType
    {
        private string TypeField;

        private string DescriptionField;

        public string Type
        {
            get
            {
                return TypeField;
            }
            set
            {
                TypeField = value;
            }
        }

        public string Description
        {
            get
            {
                return DescriptionField;
            }
            set
            {
                DescriptionField = value;
            }
        }
    }
}
