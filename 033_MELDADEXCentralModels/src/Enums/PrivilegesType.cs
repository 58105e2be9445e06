namespace MELDADEX.Central.Models.Enums
{
    /// <summary>
    /// Values are positional: StoreManager is 0, POS is 1 and Central is 2.
    /// </summary>
    public enum PrivilegesType
    {
        StoreManager,
        POS,
        Central,
        User,
        BackOffice = User,
        CentralUser = User,
        CentralUsers = Central,
        ManagerUser = Central,
        CentralSecurity = POS,
        StoreCloud = POS,
        // The central users' roles (the central users grid lists User roles).
        OnlyCentralManager = User,
        // The manager users' roles, whose rights the manager's own list builds (ManagerRights).
        Dynamic = Central,
    }
}
