
/*
 * Holds one discovered port as a name, a display description and a numeric type. All three are set
 * through the constructor and can be changed later.
 */
namespace Sps.Net.Port.Win32Sdk
{
    public class PortInfo
    {
        string _name;
        string _description;
        int _type;
        
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public int Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public PortInfo(string name, string description, int type)
        {
            Name = name;
            Description = description;
            Type = type;
        }

        public override string ToString()
        {
            // Because this returns Description, a list that shows these objects displays the
            // description rather than the name.
            return Description;
        }

    }
}
