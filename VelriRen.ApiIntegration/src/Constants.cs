/*
 * Names the four request kinds: create, get, update and delete.
 */
namespace VelriRen.ApiIntegration
{
    public class Constants
    {
        public enum XmlType
        {
            Create,
            Get,
            Update,
            Delete
        }
    }
}
