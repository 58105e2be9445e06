namespace MELDADEX.Central.Models.Enums
{
    /// <summary>
    /// Which of the head office programs a shared screen (the About box) stands in.
    /// </summary>
    public enum CentralEntityType
    {
        Manager,
        Admin
    }
}
