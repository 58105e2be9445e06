/*
 * Defines the access tokens of the manager's screens as a tree. Each group's KEY is created from a
 * number alone, and each member's token from its group's KEY plus a number. Setup holds a nested
 * Miscellaneous group. Build turns these tokens into rrAccessRule entries with display names,
 * listing each group before its members.
 */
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
                /// <summary>
                /// Setup.KEY is named in full here, because a plain KEY inside Miscellaneous would
                /// mean Miscellaneous.KEY itself.
                /// </summary>
                public static readonly string KEY = AccessTokenHelper.Create(Setup.KEY, 10);

                /// <summary>
                /// KEY here resolves to Miscellaneous.KEY, so this token sits one level below
                /// Setup.Miscellaneous. It must stay after KEY, because static fields initialise in
                /// declaration order and an earlier one would see KEY as null.
                /// </summary>
                public static readonly string CUSTOM_FIELDS = AccessTokenHelper.Create(KEY, 10);

                public static readonly string RANDOM_WEIGHT_EAN13 = AccessTokenHelper.Create(KEY, 20);
            }
        }
        public static class Merchandising
        {
            public static readonly string KEY = AccessTokenHelper.Create(100);

            public static readonly string ITEM = AccessTokenHelper.Create(KEY, 10);

            public static readonly string MERCH_DEPT = AccessTokenHelper.Create(KEY, 20);

            public static readonly string MERCH_CATEGORY = AccessTokenHelper.Create(KEY, 30);
        }

        public static class ItemsPrivileges
        {
            public static readonly string KEY = AccessTokenHelper.Create(110);

            public static readonly string ALLOW_TO_CHANGE_ITEM_ON_HAND_QUANTITY = AccessTokenHelper.Create(KEY, 10);
        }

        public static class Customer
        {
            public static readonly string KEY = AccessTokenHelper.Create(200);

            public static readonly string CUSTOMERS = AccessTokenHelper.Create(KEY, 10);

            public static readonly string ACCOUNT = AccessTokenHelper.Create(KEY, 20);
        }

        /// <summary>
        /// The rights a role of the manager can grant, each group before its members.
        /// </summary>
        public static rrAccessRule[] Build()
        {
            // A new array is built on each call. The groups come in the order Merchandising, Items
            // Privileges, Customers, Setup, which is not the order they are declared. The Customer
            // group and its first member share the display name "Customers".
            return new[]
            {
                new rrAccessRule(Merchandising.KEY, "Merchandising", false, false),
                new rrAccessRule(Merchandising.ITEM, "Items", false, false),
                new rrAccessRule(Merchandising.MERCH_DEPT, "Departments", false, false),
                new rrAccessRule(Merchandising.MERCH_CATEGORY, "Categories", false, false),
                new rrAccessRule(ItemsPrivileges.KEY, "Items Privileges", false, false),
                new rrAccessRule(ItemsPrivileges.ALLOW_TO_CHANGE_ITEM_ON_HAND_QUANTITY, "Allow to change item on-hand quantity", false, false),
                new rrAccessRule(Customer.KEY, "Customers", false, false),
                new rrAccessRule(Customer.CUSTOMERS, "Customers", false, false),
                new rrAccessRule(Customer.ACCOUNT, "Accounts", false, false),
                new rrAccessRule(Setup.KEY, "Setup", false, false),
                new rrAccessRule(Setup.Miscellaneous.KEY, "Miscellaneous", false, false),
                new rrAccessRule(Setup.Miscellaneous.CUSTOM_FIELDS, "Custom Fields", false, false),
                new rrAccessRule(Setup.Miscellaneous.RANDOM_WEIGHT_EAN13, "Random Weight EAN13", false, false),
            };
        }
    }
}
