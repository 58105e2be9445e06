// Stand-in for the legacy AR account texts: the option lists the account filter offers
// (entries separated by ';', numbered from 0).
namespace MELDADEX.RMS.AR.BO
{
    public static class rhAccount
    {
        public static class Option
        {
            public static class Text
            {
                public static string Type(bool withAll) => List(withAll, "Open item", "Balance forward");
                public static string Role(bool withAll) => List(withAll, "Account", "Bill to", "Ship to");
                public static string Status(bool withAll) => List(withAll, "Active", "Inactive", "Closed");
                public static string CreditLimitCheck(bool withAll) => List(withAll, "None", "Warning", "Stop");
                public static string ApplicationMethod(bool withAll) => List(withAll, "Oldest first", "Manual");

                private static string List(bool withAll, params string[] entries) => (withAll ? "All;" : "") + string.Join(";", entries);
            }
        }
    }
}
