/*
 * Shows a modal dialog that copies list display, record-limit and printing options from an
 * rrListDataExt into tab controls and writes them back only when OK is clicked. The constructor
 * fills the controls, hides the List and Record Limit tabs when their feature is off, and always
 * hides the MultiBand tab. AssignLabel then replaces the designer's fixed English texts with
 * resource strings. cmdOK_Click repeats the constructor's feature checks, so settings whose
 * controls were disabled keep their stored values. Cancel is the form's CancelButton, so it closes
 * the dialog without writing anything.
 */
using System;
using System.Windows.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.RMSPOP.Forms;
using ResAppText = MELDADEX.APP.Resources.ResAppText;

namespace MELDADEX.Central.Manager.WinUI.Forms.Layout
{
	public partial class frmListSettings : Form
	{
		/// <summary>
		/// The constructor reads this object and cmdOK_Click edits it in place, so the caller sees
		/// the changes through its own reference without copying anything back.
		/// </summary>
		rrListDataExt _listData;

		public frmListSettings(rrListDataExt listData)
		{
			if (listData == null) throw new ArgumentNullException("listdata");
			InitializeComponent();

			_listData = listData;

			// List tab
			//--------------------------------------------------------------------
			if (_listData.SettingsEnabled)
			{
				// Builds the AutoFit choices from a resource string. Selecting index 0 gives the
				// combo a defined selection before the stored value is applied.
				FormOptionText.StringToValueListCollection(
					this.cmbAutoFit.Items,
					ResAppText.Text("FRM_LISTSET_AUTOFIT_POP"));
				this.cmbAutoFit.SelectedIndex = 0;

				// Init the controls
				rrListSettings settings = _listData.Settings;

				// The enum is stored as its int value, so the combo item values must use the
				// enum's integers. cmdOK_Click casts the value back to the enum.
				this.cmbAutoFit.Value = (int)settings.AutoFit;
				this.chkSearchBox.Checked = settings.SearchBox;
				this.chkFiltering.Checked = settings.Filtering;
				this.chkGroupBy.Checked = settings.GroupBy;
				this.chkSummaries.Checked = settings.Summaries;
				this.chkFixHeaders.Checked = settings.FixHeaders;
				this.chkFixRows.Checked = settings.FixRows;

				// Enable the controls
				this.cmbAutoFit.Enabled = _listData.IsSettingsFeatureOK(rrListSettingsFeature.AutoFit);
				// A feature rejected by IsSettingsFeatureOK still shows its stored value, but its
				// control is disabled and cmdOK_Click skips it.
				this.chkSearchBox.Enabled = _listData.IsSettingsFeatureOK(rrListSettingsFeature.SearchBox);
				this.chkFiltering.Enabled = _listData.IsSettingsFeatureOK(rrListSettingsFeature.Filtering);
				this.chkGroupBy.Enabled = _listData.IsSettingsFeatureOK(rrListSettingsFeature.GroupBy);
				this.chkSummaries.Enabled = _listData.IsSettingsFeatureOK(rrListSettingsFeature.Summaries);
				this.chkFixHeaders.Enabled = _listData.IsSettingsFeatureOK(rrListSettingsFeature.FixHeaders);
				this.chkFixRows.Enabled = _listData.IsSettingsFeatureOK(rrListSettingsFeature.FixRows);

				// Tabs visible
				this.ultraTC.Tabs["LIST"].Visible = true;
			}
			else
			{
				// Tabs visible
				this.ultraTC.Tabs["LIST"].Visible = false;
			}


			// MultiBand tab
			//--------------------------------------------------------------------
			this.ultraTC.Tabs["BAND"].Visible = false;


			// Record limit tab
			//--------------------------------------------------------------------
			if (_listData.RecLimitEnabled)
			{
				// Tab visible
				this.ultraTC.Tabs["SIZE"].Visible = true;

				// Init the controls
				this.chkMaxRecord.Checked = (_listData.iMaxRecords != 0);
				// The check box is set from iMaxRecords being nonzero, while the editor shows
				// MaxRecords. Setting Checked to true fires chkMaxRecord_CheckedChanged, which
				// enables the editor. If iMaxRecords is 0, the editor stays disabled as the
				// designer set it.
				this.numMaxRecord.Value = _listData.MaxRecords;

				if (_listData.RecLimitType == rrListRecLimitType.Full)
				{
					this.chkForceFilter.Checked = _listData.ForceFilters;
				}
				else
				{
					// Enforced filters are offered only for the Full limit type. For other types
					// the box is hidden and cmdOK_Click does not write iForceFilters.
					this.chkForceFilter.Visible = false;
				}
			}
			else
			{
				// Tabs visible
				this.ultraTC.Tabs["SIZE"].Visible = false;
			}


			// Printing tab
			//--------------------------------------------------------------------
			this.chkPrintPortrait.Checked = _listData.Printing.Portrait;
			// Printing values are loaded whatever the other flags are. The designer limits the
			// editor to 0 through 100000.
			this.numPrintPages.Value = _listData.Printing.Pages;

			// Runs last so the resource texts replace the designer's texts, including the captions
			// of tabs that are hidden.
			AssignLabel();
		}

		private void AssignLabel()
		{
			// Tabs
			//--------------------------------------------------------------------
			// Title
			this.Text = AppResource.FRM_LIST_SETTINGS;

			// List tab
			this.ultraTC.Tabs["LIST"].Text = AppResource.FRM_LISTSET_LIST;
			this.lblAutoFit.Text = AppResource.LBL_AUTO_FIT;
			this.chkSearchBox.Text = AppResource.CHK_SEARCH_BOX;
			this.chkFiltering.Text = AppResource.CHK_FILTERING;
			this.chkGroupBy.Text = AppResource.CHK_GROUP_BY;
			this.chkSummaries.Text = AppResource.CHK_SUMMARIES;
			this.chkFixHeaders.Text = AppResource.CHK_FIXED_HEADERS;
			this.chkFixRows.Text = AppResource.CHK_FIXE_ROWS;

			// MultiBand tab
			this.ultraTC.Tabs["BAND"].Text = AppResource.FRM_LISTSET_MULT;
			// The MultiBand labels reuse the check box resource strings.
			this.lblFiltering.Text = AppResource.CHK_FILTERING;
			this.lblGroupBy.Text = AppResource.CHK_GROUP_BY;
			this.lblSummaries.Text = AppResource.CHK_SUMMARIES;
			this.lblFixHeaders.Text = AppResource.CHK_FIXED_HEADERS;
			this.lblFixRows.Text = AppResource.CHK_FIXE_ROWS;

			// Record limit tab
			this.ultraTC.Tabs["SIZE"].Text = AppResource.TAB_RECORD_LIMIT;
			this.chkMaxRecord.Text = AppResource.CHK_CUSTOM_MAX_RECORDS;
			this.lblMaxRecord.Text = AppResource.LBL_MAX_RECORDS;
			this.chkForceFilter.Text = AppResource.CHK_ENFORCE_FILTERS;

			// Printing tab
			this.ultraTC.Tabs["PRINT"].Text = AppResource.TAB_PRINTING;
			this.chkPrintPortrait.Text = AppResource.CHK_PORTRAIT_ORIENTATION;
			this.lblPrintPages.Text = AppResource.LBL_PAGES_TO_FIT;

			// Buttons
			//--------------------------------------------------------------------
			this.cmdOK.Text = AppResource.CMD_OK;
			this.cmdCancel.Text = AppResource.CMD_CANCEL;
		}

		/// <summary>
		/// Each write-back mirrors a condition the constructor used. Setting DialogResult after all
		/// writes closes the modal dialog with OK.
		/// </summary>
		private void cmdOK_Click(object sender, EventArgs e)
		{
			// List tab
			//--------------------------------------------------------------------
			if (_listData.SettingsEnabled)
			{
				// Save the controls
				rrListSettings settings = _listData.Settings;

				if (_listData.IsSettingsFeatureOK(rrListSettingsFeature.AutoFit))
				{
					// Unboxes the combo value straight to the enum. This relies on the int values
					// the constructor assigned.
					settings.AutoFit = (rrGridAutoFit)this.cmbAutoFit.Value;
				}
				if (_listData.IsSettingsFeatureOK(rrListSettingsFeature.SearchBox))
				{
					settings.SearchBox = this.chkSearchBox.Checked;
				}
				if (_listData.IsSettingsFeatureOK(rrListSettingsFeature.Filtering))
				{
					settings.Filtering = this.chkFiltering.Checked;
				}
				if (_listData.IsSettingsFeatureOK(rrListSettingsFeature.GroupBy))
				{
					settings.GroupBy = this.chkGroupBy.Checked;
				}
				if (_listData.IsSettingsFeatureOK(rrListSettingsFeature.Summaries))
				{
					settings.Summaries = this.chkSummaries.Checked;
				}
				if (_listData.IsSettingsFeatureOK(rrListSettingsFeature.FixHeaders))
				{
					settings.FixHeaders = this.chkFixHeaders.Checked;
				}
				if (_listData.IsSettingsFeatureOK(rrListSettingsFeature.FixRows))
				{
					settings.FixRows = this.chkFixRows.Checked;
				}
			}


			// Record limit tab
			//--------------------------------------------------------------------
			if (_listData.RecLimitEnabled)
			{
				if (this.chkMaxRecord.Checked)
				{
					// A checked box stores the editor value, for example 500 gives iMaxRecords
					// 500. An unchecked box stores 0, which the constructor reads back as no
					// custom limit.
					_listData.iMaxRecords = Convert.ToInt32(this.numMaxRecord.Value);
				}
				else
				{
					_listData.iMaxRecords = 0;
				}

				if (_listData.RecLimitType == rrListRecLimitType.Full)
				{
					// Only the Full type writes this, matching the constructor, which hides the
					// box for other types.
					_listData.iForceFilters = this.chkForceFilter.Checked;
				}
			}

			// Printing tab
			//--------------------------------------------------------------------
			_listData.Printing.Portrait = this.chkPrintPortrait.Checked;
			// Printing is always saved, converting the editor's value to int.
			_listData.Printing.Pages = Convert.ToInt32(this.numPrintPages.Value);

			// Set the dialog result
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// The editor can be used only while a custom limit is chosen. This also runs when the
		/// constructor sets Checked.
		/// </summary>
		private void chkMaxRecord_CheckedChanged(object sender, EventArgs e)
		{
			this.numMaxRecord.Enabled = this.chkMaxRecord.Checked;
		}


	}
}
