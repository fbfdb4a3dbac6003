/*
 * Minimal vendor record with just an integer id and a name.
 */
namespace VelriRen.ApiIntegration.Models
{
    public class Vendor
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
