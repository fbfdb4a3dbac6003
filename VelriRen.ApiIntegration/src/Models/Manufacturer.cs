/*
 * Holds a manufacturer's integer id and name; the properties are virtual so a subclass can
 * override them.
 */
namespace VelriRen.ApiIntegration.Models
{
    public class Manufacturer
    {
        private int id;
        private string name;

        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }
        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
