namespace MELDADEX.APP.Forms
{
    using System.Linq;
    using Infragistics.Win.UltraWinToolbars;

    public static class RibbonGroupExtension
    {
        #region Public Methods

        /// <summary>
        /// Enables or disables every tool of the ribbon group, except the tools whose keys are
        /// given, which keep their state.
        /// </summary>
        public static void SetToolbarAccessibilityMELDEZOMode(this RibbonGroup group, bool enabled, params string[] exceptKeys)
        {
            foreach (ToolBase tool in group.Tools)
            {
                if (!exceptKeys.Contains(tool.Key))
                {
                    tool.SharedProps.Enabled = enabled;
                }
            }
        }

        #endregion Public Methods
    }
}
