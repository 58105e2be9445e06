/*
 * Shows a list's search box, filtering and group-by flags and its record limit. The constructor
 * fills the controls from an rrListDataExt, falling back to its default settings. The OK handler
 * writes them back, creating settings from the defaults first if the list has none. Each tab and
 * checkbox appears or is enabled according to the list's own flags.
 */
using System.Windows.Forms;
using MELDADEX.APP.BO;
using MELDADEX.APP.Core;
using MELDADEX.APP.Forms.Common;
using MELDADEX.APP.Common;

namespace MELDADEX.APP.Forms
{
    public partial class frmListSetting2 : Form
    {
        #region Constructor
        public frmListSetting2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The list's settings: the features on the first tab and the record limit on the third;
        /// OK writes them into the list's data.
        /// </summary>
        public frmListSetting2(rrListDataExt listData)
            : this()
        {
            _listData = listData;
            // Defaults are only displayed here; nothing is stored unless OK is pressed.
            rrListSettings settings = listData.Settings ?? listData.DefaultSettings;
            chkSearchBox.Checked = settings.SearchBox;
            chkFiltering.Checked = settings.Filtering;
            chkGroupBy.Checked = settings.GroupBy;
            // A checkbox for a disallowed feature still shows the stored value but cannot be
            // changed.
            chkSearchBox.Enabled = listData.IsSettingsFeatureOK(rrListSettingsFeature.SearchBox);
            chkFiltering.Enabled = listData.IsSettingsFeatureOK(rrListSettingsFeature.Filtering);
            chkGroupBy.Enabled = listData.IsSettingsFeatureOK(rrListSettingsFeature.GroupBy);
            // The keys match those given to the tabs in InitializeComponent.
            ultraTC.Tabs["LIST"].Visible = listData.SettingsEnabled;
            ultraTC.Tabs["BAND"].Visible = listData.SettingsType == rrListSettingsType.Multiband;
            ultraTC.Tabs["SIZE"].Visible = listData.RecLimitEnabled;
            numMaxRecord.Value = listData.MaxRecords;
            cmdOK.Click += cmdOK_Click;
        }

        /// <summary>
        /// Set only by the constructor that takes list data.
        /// </summary>
        private readonly rrListDataExt _listData;

        private void cmdOK_Click(object sender, System.EventArgs e)
        {
            if (_listData.SettingsEnabled)
            {
                // Settings are created from the defaults only on OK, so Cancel leaves a null
                // Settings as it was.
                if (_listData.Settings == null) _listData.LoadDefaultSettings();
                rrListSettings settings = _listData.Settings;
                // Each flag is written only when its feature is allowed, matching the disabled
                // checkboxes, so disallowed flags keep their stored values.
                if (_listData.IsSettingsFeatureOK(rrListSettingsFeature.SearchBox)) settings.SearchBox = chkSearchBox.Checked;
                if (_listData.IsSettingsFeatureOK(rrListSettingsFeature.Filtering)) settings.Filtering = chkFiltering.Checked;
                if (_listData.IsSettingsFeatureOK(rrListSettingsFeature.GroupBy)) settings.GroupBy = chkGroupBy.Checked;
            }
            if (_listData.RecLimitEnabled)
            {
                // The editor limits the value to 0 through 100000, so it fits in an Int32.
                _listData.iMaxRecords = System.Convert.ToInt32(numMaxRecord.Value);
            }
        }
        #endregion
    }
}
