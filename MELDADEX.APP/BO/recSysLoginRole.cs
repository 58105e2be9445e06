/*
 * A login's ID, code and name, which are fixed at construction. Its Roles list starts empty and
 * gets one entry per application in boSysLoginRole.OnLoad.
 */
using System.ComponentModel;

namespace MELDADEX.APP.BO
{
    /// <summary>
    /// A login and its role in each application.
    /// </summary>
    public class recSysLoginRole
    {
        public recSysLoginRole(int id, string code, string name)
        {
            ID = id;
            Code = code;
            Name = name;
            Roles = new BindingList<borSysLoginRole>();
        }

        public int ID { get; }

        public string Code { get; }

        public string Name { get; }

        public BindingList<borSysLoginRole> Roles { get; }
    }
}
