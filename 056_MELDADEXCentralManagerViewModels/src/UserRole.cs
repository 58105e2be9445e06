namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// Roles with a fixed id that the screens compare the logged user's UserRoleID with: the system
    /// operator's role (-91933321, as the role queries name it) may open every screen.
    /// </summary>
    public enum UserRole
    {
        Administrator = -91933321,
    }
}
