using System.ComponentModel;

namespace MELDADEX.APP.BO
{
    /// <summary>
    /// A login's role in one application (RR_LoginRole): the application (ID, Name) and the code
    /// of the role, whose name is shown beside it.
    /// </summary>
    public class borSysLoginRole : INotifyPropertyChanged
    {
        private readonly SysAppRoleList _roles;
        private string _roleCode;

        public borSysLoginRole(int appId, string appName, string roleCode, SysAppRoleList roles)
        {
            ID = appId;
            Name = appName;
            _roleCode = roleCode;
            _roles = roles;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public int ID { get; }

        public string Name { get; }

        public string RoleCode
        {
            get { return _roleCode; }
            set
            {
                _roleCode = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("RoleCode"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("RoleName"));
            }
        }

        public string RoleName
        {
            get
            {
                borSysAppRole role = string.IsNullOrEmpty(_roleCode) ? null : _roles.Find(ID, _roleCode);
                return role == null ? null : role.Name;
            }
        }
    }
}
