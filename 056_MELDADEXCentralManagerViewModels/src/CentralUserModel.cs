namespace MELDADEX.Central.Manager.ViewModels
{
    /// <summary>
    /// The context of a central (HQ) user's card, opened from the central users grid; Property
    /// names the grid's columns.
    /// </summary>
    public class CentralUserModel : DetailContext
    {
        public static class Property
        {
            public const string CentralRoleName = "CentralRoleName";
        }
    }
}
