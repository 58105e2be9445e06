namespace MELDADEX.APP.Resources
{
    /// <summary>
    /// The captions of the Central Manager's filter-by-attribute dialog (072).
    /// </summary>
    public partial class CentralResource
    {
        public static string LBL_DIM_NAME => ResourceManager.GetString(nameof(LBL_DIM_NAME), Culture);

        public static string LBL_INCLUDE_ALL => ResourceManager.GetString(nameof(LBL_INCLUDE_ALL), Culture);
    }
}
