/*
 * Lets the user pick one random-weight EAN13 layout from a fixed list and stores it in the
 * extended configuration. The constructors build the code-to-text dictionary and bind it to the
 * combo. They then show only the save and close tools on the ribbon, load the stored code and
 * select the matching item. Each selection change writes the chosen key into
 * configurationModelExt. Save reads the configuration again, copies only that code onto it and
 * writes it inside a transaction before the form closes.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Common;
using MELDADEX.APP.Core.Shared;
using MELDADEX.APP.Core.Shared.Contracts;
using MELDADEX.APP.DB;
using MELDADEX.APP.Resources;
using MELDADEX.Entities.ExtendedProperties;
using MELDADEX.RMSPOP.DB;

namespace MELDADEX.APP.Forms
{
    public partial class frmRandomWeightEAN13 : frmBaseCard
    {
        #region Properties
        /// <summary>
        /// True only when the database is not RMSPOP and the user has no view-only access, checked
        /// both in general and for this form's right key; when false the combo is made read-only.
        /// </summary>
        private bool _editable;
        /// <summary>
        /// Maps each stored code (key) to the text shown in the combo; the empty-string key is the
        /// "None" choice.
        /// </summary>
        private Dictionary<string, string> listConfigRandomWeightEAN13;

        /// <summary>
        /// Filled by LoadConfig; selection changes set its CodeRandomWeightEAN13, and SaveData
        /// reads that value back.
        /// </summary>
        private ConfigurationModelExt configurationModelExt;

        protected override string GetManagerRightKey => ManagerRights.Setup.Miscellaneous.RANDOM_WEIGHT_EAN13;
        #endregion

        #region Constructors
        public frmRandomWeightEAN13()
        {
            InitializeComponent();

            // In this constructor a null AccessManager counts as full access, so the form stays
            // editable unless the database is RMSPOP.
            _editable = AppSettings.Database.DatabaseType != DatabaseType.RMSPOP && (AccessManager == null || (AccessManager != null && !AccessManager.HasViewOnlyAccess && !AccessManager.CheckHasViewOnlyAccess(GetManagerRightKey)));

            AssignLabel();
            // InitData must run before SetDataSource, because the binding source wraps the
            // dictionary it creates.
            InitData();
            SetDataSource();

            InitForm();
            // Runs after SetDataSource so the combo items already exist when the stored code is
            // matched against them.
            LoadConfig();
        }

        public frmRandomWeightEAN13(IModuleContext context)
            : base(context)
        {
            InitializeComponent();

            _editable = AppSettings.Database.DatabaseType != DatabaseType.RMSPOP && !AccessManager.HasViewOnlyAccess && !AccessManager.CheckHasViewOnlyAccess(GetManagerRightKey);

            AssignLabel();
            InitData();
            SetDataSource();

            InitForm();
            LoadConfig();
        }
        #endregion

        #region Implementation
        private void InitData()
        {
            listConfigRandomWeightEAN13 = new Dictionary<string, string>
            {
                {string.Empty, "None"},
                {"4I-V-5P", "4I-V-5P (IIIIVPPPPP)"},
                {"5I-V-4P", "5I-V-4P (IIIIIVPPPP)"},
                {"6I-4P", "6I-4P (IIIIIIPPPP)"},
                {"5I-5P", "5I-5P (IIIIIPPPPP)"},
                {"4I-6P", "4I-6P (IIIIPPPPPP)"},
                {"3I-7P", "3I-7P (IIIPPPPPPP)"},
                {"2I-8P", "2I-8P (IIPPPPPPPP)"}
            };
        }
        private void SetDataSource()
        {
            // A BindingSource over a Dictionary lists KeyValuePair entries, so the code is bound
            // as the value and the readable text as the display.
            cmbConfigRandomWeightEAN13.DataSource = new BindingSource(listConfigRandomWeightEAN13, null);
            cmbConfigRandomWeightEAN13.DisplayMember = "Value";
            cmbConfigRandomWeightEAN13.ValueMember = "Key";
        }

        private void AssignLabel()
        {
            Text = AppResource.TITLE_FORM_RANDOM_WEIGHT_EAN13;
            lblRandomWeightEAN13.Text = AppResource.LBL_RANDOM_WEIGHT_EAN13;
            lblNoteEAN13.Text = AppResource.LBL_NOTE_EAN13;
            lblNoteCodeRandomWeightEAN13.Text = AppResource.LBL_NOTE_CODE_RANDOM_WEIGHT_EAN13;
            lblNoteDescriptionCodeRandomWeightEAN13.Text = AppResource.LBL_NOTE_DESCRIPTION_CODE_RANDOM_WEIGHT_EAN13;
        }
        #endregion

        #region Base Functions
        /// <summary>
        /// Final initialize the form UI.
        /// </summary>
        protected override void InitForm()
        {
            ////HOME
            for (int i = 0; i < ToolBar.Ribbon.Tabs["HOME"].Groups.Count; i++)
            {
                // Hides every group on the HOME tab except SAVE and EXIT.
                if (!(ToolBar.Ribbon.Tabs["HOME"].Groups[i] == ToolBar.Ribbon.Tabs["HOME"].Groups["SAVE"]
                    || ToolBar.Ribbon.Tabs["HOME"].Groups[i] == ToolBar.Ribbon.Tabs["HOME"].Groups["EXIT"]))
                { ToolBar.Ribbon.Tabs["HOME"].Groups[i].Visible = false; }
                else { ToolBar.Ribbon.Tabs["HOME"].Groups[i].Visible = true; }
            }

            ToolBar.Tools[TOOL_RecSave1].SharedProps.Visible = true;
            ToolBar.Tools[TOOL_RecSave2].SharedProps.Visible = false;
            ToolBar.Tools[TOOL_RecSave3].SharedProps.Visible = false;
            // Refresh is hidden here, though ToolbarClicked still reloads the configuration if
            // that tool is clicked.
            ToolBar.Tools[TOOL_Refresh].SharedProps.Visible = false;

            // Caption on Toolbar
            ToolBar.Tools[TOOL_RecSave1].SharedProps.Caption = AppResource.TOOL_BTN_SAVE1;
            ToolBar.Tools[TOOL_Refresh].SharedProps.Caption = AppResource.LBL_REFRESH;
            ToolBar.Tools[TOOL_Close].SharedProps.Caption = AppResource.CMD_CLOSE;

            if (!_editable)
            {
                cmbConfigRandomWeightEAN13.ReadOnly = true;
            }

            cmbConfigRandomWeightEAN13.AutoComplete = true;
        }
        #endregion
        #region Implementations
        private void LoadConfig()
        {
            CommandConfiguration dbConfig = new CommandConfiguration();

            configurationModelExt = dbConfig.GetConfigurationModelExtData();

            SetConfigRandomWeightEAN13Selected(configurationModelExt.CodeRandomWeightEAN13);
        }

        private void SetConfigRandomWeightEAN13Selected(string codeRandomWeightEAN13)
        {
            // Compares each item's DataValue text with the stored code and stops at the first
            // match; if no item matches, the current selection is left as it is.
            for (var i = 0; i < cmbConfigRandomWeightEAN13.Items.Count; i++)
            {
                var valueListItem = cmbConfigRandomWeightEAN13.Items[i];

                if (valueListItem.DataValue.ToString().Equals(codeRandomWeightEAN13))
                {
                    cmbConfigRandomWeightEAN13.SelectedItem = valueListItem;
                    break;
                }
            }
        }

        private void cmbConfigRandomWeightEAN13_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.cmbConfigRandomWeightEAN13.SelectedItem != null)
                {
                    var valueListItem = this.cmbConfigRandomWeightEAN13.SelectedItem;
                    // Stores the key rather than the shown text, e.g. choosing "5I-5P
                    // (IIIIIPPPPP)" stores "5I-5P" and choosing "None" stores an empty string.
                    configurationModelExt.CodeRandomWeightEAN13 = valueListItem.DataValue.ToString();
                }
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
        }

        protected override void ToolbarClicked(ToolClickEventArgs e)
        {
            try
            {
                switch (e.Tool.Key)
                {
                    case TOOL_Refresh: LoadConfig(); break;
                    // Closes only after SaveData returns; if it throws, the catch below reports
                    // the error and the form stays open.
                    case TOOL_RecSave1: SaveData(); Close(); break;

                    case TOOL_Close: Close(); break;
                }
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
        } 
        #endregion

        private void SaveData()
        {
            try
            {
                using (SqlConnection cnn = new SqlConnection(AppSettings.Database.ConnectionString))
                {
                    CommandConfiguration dbConfig = new CommandConfiguration();

                    // A fresh read means only the EAN13 code from this form replaces stored data;
                    // all other configuration values keep what the database already holds.
                    ConfigurationModelExt configurationModelExt = dbConfig.GetConfigurationModelExtData();
                    configurationModelExt.CodeRandomWeightEAN13 = this.configurationModelExt.CodeRandomWeightEAN13;

                    SqlTransaction dbTran = null;

                    cnn.Open();
                    dbTran = cnn.BeginTransaction();

                    dbConfig.SaveConfigurationExtXmlData(dbTran, configurationModelExt);

                    // Reached only if the save call succeeds; if it throws, the transaction is
                    // never committed before the connection is disposed.
                    dbTran.Commit();
                }
            }
            catch (Exception ex)
            {
                // Throw error.
                throw ex;
            }
        }
    }
}
