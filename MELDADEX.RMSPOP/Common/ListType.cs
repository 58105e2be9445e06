namespace MELDADEX.RMSPOP.Common
{
    /// <summary>
    /// The kind of role a role list shows: the value of MELDADEX_ApplicationRole.PrivilegesType
    /// (0 store manager roles, 1 POS roles; 033's PrivilegesType).
    /// </summary>
    public enum ListType
    {
        POS_User = 1
    }
}
