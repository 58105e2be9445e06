namespace MELDADEX.APP.Common
{
    /// <summary>
    /// The access tokens of the manager's screens that a role can grant.
    /// </summary>
    public static class ManagerRights
    {
        public static class Setup
        {
            public static readonly string KEY = AccessTokenHelper.Create(600);

            public static class Miscellaneous
            {
                public static readonly string KEY = AccessTokenHelper.Create(Setup.KEY, 10);

                public static readonly string CUSTOM_FIELDS = AccessTokenHelper.Create(KEY, 10);

                public static readonly string RANDOM_WEIGHT_EAN13 = AccessTokenHelper.Create(KEY, 20);
            }
        }
    }
}
