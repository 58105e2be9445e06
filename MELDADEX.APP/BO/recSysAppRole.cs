using System.ComponentModel;

namespace MELDADEX.APP.BO
{
    /// <summary>
    /// An application (a main module) and its roles.
    /// </summary>
    public class recSysAppRole
    {
        public recSysAppRole(int id, string name)
        {
            ID = id;
            Name = name;
            Roles = new BindingList<borSysAppRole>();
        }

        public int ID { get; }

        public string Name { get; }

        public BindingList<borSysAppRole> Roles { get; }
    }
}
