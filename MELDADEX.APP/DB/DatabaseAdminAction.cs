/*
 * Pairs an administration action code with the text shown for it. The static factories build the
 * five fixed pairs, each taking its title from the application's resources, and ToString returns
 * that title so lists and combo boxes that render items as text show it.
 */
using MELDADEX.APP.Resources;

namespace MELDADEX.APP.DB
{
    /// <summary>
    /// An action the administration screen offers, shown by its title.
    /// </summary>
    public class DatabaseAdminAction
    {
        public DatabaseAdminAction(DatabaseAdminActionEnum action, string title)
        {
            Action = action;
            Title = title;
        }

        public DatabaseAdminActionEnum Action { get; }

        /// <summary>
        /// The action, as the module's script is asked for.
        /// </summary>
        public DatabaseAdminActionEnum Number
        {
            // Returns the same value as Action, so the two properties never differ.
            get { return Action; }
        }

        public string Title { get; }

        public override string ToString()
        {
            return Title;
        }

        /// <summary>
        /// Each call builds a new instance and the class keeps reference equality, so two results
        /// of the same factory are different objects; compare their Action values instead.
        /// </summary>
        public static DatabaseAdminAction GetZeroAction() { return new DatabaseAdminAction(DatabaseAdminActionEnum.Nothing, AppResource.TXT_ACTION_NONE); }
        public static DatabaseAdminAction GetInstallAction() { return new DatabaseAdminAction(DatabaseAdminActionEnum.Install, AppResource.TXT_ACTION_INSTALL); }
        public static DatabaseAdminAction GetUpgradeAction() { return new DatabaseAdminAction(DatabaseAdminActionEnum.Upgrade, AppResource.TXT_ACTION_UPGRADE); }
        public static DatabaseAdminAction GetRemoveAction() { return new DatabaseAdminAction(DatabaseAdminActionEnum.Remove, AppResource.TXT_ACTION_REMOVE); }
        public static DatabaseAdminAction GetScriptAction() { return new DatabaseAdminAction(DatabaseAdminActionEnum.Run, AppResource.TXT_ACTION_SCRIPT); }
    }
}
