/*
 * Builds a WinForms dialog that lists worksheets in an Infragistics grid, and also serves as the
 * view model that the controller reads and writes. Initialize creates every control, wires its
 * events and attaches it to the form. SetContext must supply the WizardDetailContext before the
 * form is shown, because the Shown handler passes it to the controller and the detail dialog reads
 * its DataSource and WizardState. The controller binds results through WorksheetStores, and each
 * key release in the filter box asks it to reapply the filter. Properties, Copy and double-click
 * open a modal detail form whose update callback patches the matching grid row and wizard state in
 * place.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Implements both the view-manager contract for ListOfWorksheetsForm and
    /// IListOfWorksheetsViewModel, so the controller sees this object as its view without touching
    /// the form directly.
    /// </summary>
    public class ListOfWorksheetsViewManager : IViewManager<ListOfWorksheetsForm>, IListOfWorksheetsViewModel
    {
        /// <summary>
        /// Injected through the constructor and used only for initial loading and filtering; the
        /// detail dialog is opened here, not through the controller.
        /// </summary>
        private readonly ListOfWorksheetsController _controller;
        private UltraLabel _lblLookupStatus;
        private UltraTextEditor _txtStatusFilter;
        private UltraGrid _gridWorksheets;
        private UltraButton _buttonNew;
        private UltraButton _buttonDelete;
        private UltraButton _buttonProperties;
        private UltraButton _buttonCopy;
        private UltraButton _buttonClose;
        private UltraLabel _lblNoOfEntries;
        /// <summary>
        /// Stays null until SetContext runs; OnFormShownAsync and OpenWorksheetStoreDetailWithId
        /// both read it, so it must be set before the form is displayed.
        /// </summary>
        private WizardDetailContext _context;
        /// <summary>
        /// Assigned in Initialize and used only by the Close button, so Initialize must run before
        /// that button can work.
        /// </summary>
        private ListOfWorksheetsForm _form;

        public ListOfWorksheetsViewManager(ListOfWorksheetsController controller)
        {
            _controller = controller;
        }

        /// <summary>
        /// Runs when the form is first displayed, handing this object as the view model plus the
        /// context from SetContext to the controller, which then fills the grid through
        /// WorksheetStores.
        /// </summary>
        private async void OnFormShownAsync(object sender, EventArgs e)
        {
            await _controller.InitializeAsync(this, _context);
        }

        /// <summary>
        /// Fires on every key release, including arrow and shift keys, and starts a new
        /// ApplyFilterAsync call each time without waiting for an earlier one to finish.
        /// </summary>
        private async void OnStatusFilterKeyUp(object sender, KeyEventArgs e)
        {
            await _controller.ApplyFilterAsync();
        }

        #region [IWorksheetStoresForm]

        /// <summary>
        /// The getter trims surrounding spaces but the setter writes the value as given; for
        /// example, setting "  open " displays that text but reads back as "open".
        /// </summary>
        string IListOfWorksheetsViewModel.LookupFilter
        {
            get { return _txtStatusFilter.Text.Trim(); }
            set { _txtStatusFilter.Text = value; }
        }
        
        DataSet IListOfWorksheetsViewModel.WorksheetStores
        {
            // Returns null when the grid's data source is not a DataSet, because of the as cast.
            get { return _gridWorksheets.DataSource as DataSet;}
            set
            {
                // Binding replaces the grid rows, so the entry count and column setup below must
                // run after this assignment.
                _gridWorksheets.DataSource = value;

                // Singular only for exactly one row; for example, 0 rows shows "0 entries" and 5
                // rows shows "5 entries".
                if(_gridWorksheets.Rows.Count == 1) _lblNoOfEntries.Text = "1 entry"; 
                else _lblNoOfEntries.Text = _gridWorksheets.Rows.Count.ToString() + " entries";
                _gridWorksheets.Refresh();
                
                // Only the first band's columns are configured, and the loop runs on every
                // assignment. Every column becomes activate-only, so cells can take focus but
                // cannot be edited.
                foreach (UltraGridColumn column in _gridWorksheets.DisplayLayout.Bands[0].Columns) 
                {
                    column.CellActivation = Activation.ActivateOnly;
                    switch (column.Key)
                    {
                        case "ID":
                            // The column is hidden but still holds the key that the Properties,
                            // Copy and double-click handlers and the update callback read.
                            column.Hidden = true;
                            break;
                        case "Status":
                            column.Width = 120;
                            column.Header.Caption = AppResource.LBL_STATUS;
                            // A fresh ValueList is built on each binding, mapping stored status
                            // codes to localized text. Its values are Int16, so cell values must
                            // also be shorts to match, which is why the update callback writes the
                            // status as a short.
                            var list = new ValueList();
                            // value and text pair
                            list.ValueListItems.AddRange(new ValueListItem[]
                            {
                                new ValueListItem(Convert.ToInt16(WorksheetStatus.YetToBeApproved), CentralResource.LBL_YETNOT_APPROVED),
                                new ValueListItem(Convert.ToInt16(WorksheetStatus.InProcess), CentralResource.LBL_IN_PROCESS),
                                new ValueListItem(Convert.ToInt16(WorksheetStatus.Approved), CentralResource.LBL_APPROVED_FOR_PROCESSING),
                                new ValueListItem(Convert.ToInt16(WorksheetStatus.CompletedSuccessfully), CentralResource.LBL_COMPLETED_SUCCESSFULLY),
                                new ValueListItem(Convert.ToInt16(WorksheetStatus.CompletedWithErrors), CentralResource.LBL_COMPLETED_WITH_ERRORS),
                                new ValueListItem(Convert.ToInt16(WorksheetStatus.CompletedWithWarnings), CentralResource.LBL_COMPLETED_WITH_WARNINGS),
                                new ValueListItem(Convert.ToInt16(WorksheetStatus.AckAndFiled), CentralResource.LBL_ACK_AND_FILED)
                            });
                            column.ValueList = list;
                            break;
                        // Columns not named in this switch keep the caption that comes from the
                        // data set.
                        case "SourceStore":
                            column.Header.Caption = CentralResource.LBL_SOURCE_STORE;
                            break;
                        case "DestinationStore":
                            column.Header.Caption = CentralResource.LBL_DESTINATION_STORE;
                            break;
                        case "Ref":
                            column.Header.Caption = AppResource.COL_REF;
                            break;
                        case "Store":
                            column.Header.Caption = AppResource.MNU_STORE;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns this so the call can be chained after construction, before the form is shown.
        /// </summary>
        public ListOfWorksheetsViewManager SetContext(WizardDetailContext context)
        {
            _context = context;
            return this;
        }

        private void OnButtonCloseClick(object sender, EventArgs e)
        {
            _form.Close();
        }

        private void OnButtonPropertiesClick(object sender, EventArgs e)
        {
            // Without a selected row there is no ID to open, so the user is prompted and nothing
            // else happens.
            if (_gridWorksheets.ActiveRow == null)
            {
                MessageBox.Show(CentralResource.LBL_PLEASE_SELECT_ROW);
                return;
            }
            // For a DataSet-bound grid, ListObject is the row's DataRowView. The unboxing cast
            // needs the ID column to hold an int.
            var id = (int)((DataRowView) _gridWorksheets.ActiveRow.ListObject)["ID"];
            OpenWorksheetStoreDetailWithId(id);
        }

        private void OnWorksheetsGridRowDoubleClickRow(object sender, Infragistics.Win.UltraWinGrid.DoubleClickRowEventArgs e)
        {
            // Reads the ID the same way as the Properties button, using the row that the
            // double-click made active.
            var id = (int)((DataRowView)_gridWorksheets.ActiveRow.ListObject)["ID"];
            OpenWorksheetStoreDetailWithId(id);
        }

        /// <summary>
        /// Opens the modal worksheet detail form for one ID. The Properties button and double-click
        /// pass isCopy as false, and the Copy button passes true. The callback below runs with the
        /// updated worksheet model and keeps this grid in step with it.
        /// </summary>
        private void OpenWorksheetStoreDetailWithId(int id, bool isCopy = false)
        {
            var detailContext = new MELDADEX.Central.Manager.ViewModels.PopUpDetailContext
            {
                ID = id,
                IsCopy = isCopy,
                DataSource = _context.DataSource,
                OnWorksheetUpdated = wksh =>
                {
                    // These defaults of zero apply to styles other than transfers and orders; for
                    // those styles, Items and Quantity are not written back below.
                    int qty = 0, itm = 0;
                    short status = 0;
                    var wkshID = 0;
                    // The style value decides which concrete model to cast to. The cast throws if
                    // the style and the object's runtime type disagree.
                    switch ((WorksheetStyle)wksh.Style)
                    {
                        case WorksheetStyle.Transfers:
                            var inv = (WorksheetInvTransferModel) wksh;
                            qty = inv.Quantity;
                            itm = inv.Items;
                            status = Convert.ToInt16(inv.Status);
                            wkshID = inv.ID;
                            break;
                        case WorksheetStyle.Order:
                            var po = (WorksheetPOModel) wksh;
                            qty = po.Quantity;
                            itm = po.Items;
                            status = Convert.ToInt16(po.Status);
                            wkshID = po.ID;
                            break;
                        default:
                            wkshID = wksh.ID;
                            status = Convert.ToInt16(wksh.Status);
                            break;
                    }

                    // A worksheet ID of zero matches no grid row, so the callback returns without
                    // changing anything.
                    if (wkshID == 0) return;

                    var row = default(UltraGridRow);
                    // Linear scan of the top-level rows, stopping at the first row whose ID
                    // matches. Row IDs are converted with Convert.ToInt32, so the column type does
                    // not have to be exactly int.
                    foreach (UltraGridRow r in _gridWorksheets.Rows)
                    {
                        if (Convert.ToInt32(r.Cells["ID"].Value) != wkshID) continue;
                        row = r;
                        break;
                    }
                    // When no visible row matches (for example, one excluded by the current
                    // filter), neither the grid nor the wizard state is updated.
                    if (row != null)
                    {
                        // Exact type comparison, so subclasses of these models skip the count
                        // update. A negative count is ignored, while zero is written.
                        if (wksh.GetType() == typeof(WorksheetInvTransferModel) || wksh.GetType() == typeof(WorksheetPOModel))
                        {
                            if (itm >= 0) row.Cells["Items"].Value = itm;
                            if (qty >= 0) row.Cells["Quantity"].Value = qty;
                        }
                        // Writing a short lets the Status ValueList show the matching localized
                        // label; for example, the Approved code displays the
                        // approved-for-processing text.
                        row.Cells["Status"].Value = Convert.ToInt16(status);

                        // Each entry in WorksheetsAndStores pairs a worksheet with its store
                        // record. Both halves get the new status so the wizard state matches the
                        // grid.
                        var aWksh = _context.WizardState.WorksheetsAndStores.FirstOrDefault(t => t.Item1.ID == wkshID);
                        if (aWksh != null)
                        {
                            aWksh.Item1.Status = Convert.ToInt16(status);
                            aWksh.Item2.Status = Convert.ToInt16(status);
                        }
                    }
                }
            };
            // ShowDialog blocks until the detail form closes; the update callback may run while it
            // is still open.
            var popEdit = new WorksheetDetailForm(detailContext);
            popEdit.ShowDialog();
        }

        #endregion [IWorksheetStoresForm]
        
        /// <summary>
        /// Builds all controls in code, including layout, appearance and event wiring. Every other
        /// member that touches a control depends on this having run first.
        /// </summary>
        public void Initialize(ListOfWorksheetsForm form, IContainer container)
        {
            _form = form;

            _lblLookupStatus = new UltraLabel();
            _txtStatusFilter = new UltraTextEditor();
            _gridWorksheets = new UltraGrid();
            _buttonNew = new UltraButton();
            _buttonDelete = new UltraButton();
            _buttonProperties = new UltraButton();
            _buttonCopy = new UltraButton();
            _buttonClose = new UltraButton();
            _lblNoOfEntries = new UltraLabel();
            ((ISupportInitialize)(_txtStatusFilter)).BeginInit();
            ((ISupportInitialize)(_gridWorksheets)).BeginInit();
            form.SuspendLayout();
            
            _lblLookupStatus.Location = new System.Drawing.Point(13, 13);
            _lblLookupStatus.Name = "lblLookupStatus";
            _lblLookupStatus.Size = new System.Drawing.Size(100, 23);
            _lblLookupStatus.TabIndex = 0;
            _lblLookupStatus.Text = CentralResource.LBL_LOOKUP_STATUS;
            _txtStatusFilter.Location = new System.Drawing.Point(13, 27);
            _txtStatusFilter.Name = "txtStatusFilter";
            _txtStatusFilter.Size = new System.Drawing.Size(860, 21);
            _txtStatusFilter.TabIndex = 1;
            // Wired to KeyUp, so filtering follows each keystroke rather than waiting for Enter or
            // a lost focus.
            _txtStatusFilter.KeyUp += OnStatusFilterKeyUp;
            _txtStatusFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                            | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));

            _lblNoOfEntries.Location = new System.Drawing.Point(815, 13);
            _lblNoOfEntries.Name = "lblNoOfEntries";
            _lblNoOfEntries.Size = new System.Drawing.Size(860, 21);
            _lblNoOfEntries.TabIndex = 1;
            _lblNoOfEntries.Text = "";

            _gridWorksheets.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                            | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
            
            // Appearance objects 1 to 12 style the grid, group-by area, cells, headers and rows
            // using system colours, so the grid follows the current Windows theme.
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            _gridWorksheets.DisplayLayout.Appearance = appearance1;
            _gridWorksheets.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
            _gridWorksheets.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            _gridWorksheets.DisplayLayout.GroupByBox.Appearance = appearance2;
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            _gridWorksheets.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            _gridWorksheets.DisplayLayout.GroupByBox.BorderStyle = UIElementBorderStyle.Solid;
            // The group-by box is hidden even though the band view style below is OutlookGroupBy,
            // so users cannot drag headers there to group.
            _gridWorksheets.DisplayLayout.GroupByBox.Hidden = true;
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            _gridWorksheets.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            _gridWorksheets.DisplayLayout.MaxColScrollRegions = 1;
            _gridWorksheets.DisplayLayout.MaxRowScrollRegions = 1;
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            _gridWorksheets.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            _gridWorksheets.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            _gridWorksheets.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Dotted;
            _gridWorksheets.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Dotted;
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            _gridWorksheets.DisplayLayout.Override.CardAreaAppearance = appearance7;
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = TextTrimming.EllipsisCharacter;
            _gridWorksheets.DisplayLayout.Override.CellAppearance = appearance8;
            // Clicking any cell selects and activates its whole row, which sets the ActiveRow that
            // the Properties and Copy handlers read.
            _gridWorksheets.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
            _gridWorksheets.DisplayLayout.Override.CellPadding = 0;
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = GradientAlignment.Element;
            appearance9.BackGradientStyle = GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            _gridWorksheets.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            appearance10.TextHAlignAsString = "Left";
            _gridWorksheets.DisplayLayout.Override.HeaderAppearance = appearance10;
            // Clicking a header sorts by that column, and the multi-sort setting lets several
            // columns take part in the sort.
            _gridWorksheets.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            _gridWorksheets.DisplayLayout.Override.HeaderStyle = HeaderStyle.WindowsXPCommand;
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            _gridWorksheets.DisplayLayout.Override.RowAppearance = appearance11;
            _gridWorksheets.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            _gridWorksheets.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            _gridWorksheets.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            _gridWorksheets.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            _gridWorksheets.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            // The last visible column stretches to fill the remaining grid width; with ID hidden,
            // that is whichever column ends up last.
            _gridWorksheets.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            _gridWorksheets.Location = new System.Drawing.Point(14, 68);
            _gridWorksheets.Name = "gridWorksheets";
            _gridWorksheets.Size = new System.Drawing.Size(860, 521);
            _gridWorksheets.TabIndex = 2;
            _gridWorksheets.Text = "gridWorksheets";
            _gridWorksheets.DoubleClickRow += OnWorksheetsGridRowDoubleClickRow;
            
            _buttonNew.Location = new System.Drawing.Point(880, 68);
            _buttonNew.Name = "buttonNew";
            _buttonNew.Size = new System.Drawing.Size(124, 23);
            _buttonNew.TabIndex = 3;
            _buttonNew.Text = AppResource.CAP_BATCH_UNKN;
            // The New button starts disabled and has no Click handler here, so it is shown but
            // does nothing.
            _buttonNew.Enabled = false;
            _buttonNew.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));

            _buttonDelete.Location = new System.Drawing.Point(880, 98);
            _buttonDelete.Name = "buttonDelete";
            _buttonDelete.Size = new System.Drawing.Size(124, 23);
            _buttonDelete.TabIndex = 4;
            _buttonDelete.Text = AppResource.MSG_ASK_DELETE;
            // The Delete button is likewise disabled and has no handler.
            _buttonDelete.Enabled = false;
            _buttonDelete.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));

            _buttonProperties.Location = new System.Drawing.Point(880, 128);
            _buttonProperties.Name = "buttonProperties";
            _buttonProperties.Size = new System.Drawing.Size(124, 23);
            _buttonProperties.TabIndex = 5;
            _buttonProperties.Text = AppResource.LBL_PROP;
            _buttonProperties.Click += OnButtonPropertiesClick;
            _buttonProperties.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));

            _buttonCopy.Location = new System.Drawing.Point(880, 158);
            _buttonCopy.Name = "buttonCopy";
            _buttonCopy.Size = new System.Drawing.Size(124, 23);
            _buttonCopy.TabIndex = 6;
            _buttonCopy.Text = AppResource.BTN_COPY;
            // Copy is the only enabled action button besides Properties and Close; its handler
            // opens the detail form in copy mode.
            _buttonCopy.Enabled = true;
            _buttonCopy.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            _buttonCopy.Click += OnButtonCopyClick;            
            
            _buttonClose.Location = new System.Drawing.Point(880, 566);
            _buttonClose.Name = "buttonClose";
            _buttonClose.Size = new System.Drawing.Size(124, 23);
            _buttonClose.TabIndex = 7;
            _buttonClose.Text = AppResource.BTN_CLOSE;
            _buttonClose.Click += OnButtonCloseClick;
            // Anchoring to the bottom and right keeps Close in the lower-right corner when the
            // form is resized, while the other buttons stay at the top right.
            _buttonClose.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));

            form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            form.ClientSize = new System.Drawing.Size(1008, 601);
            form.Controls.Add(_buttonClose);
            form.Controls.Add(_buttonCopy);
            form.Controls.Add(_buttonProperties);
            form.Controls.Add(_buttonDelete);
            form.Controls.Add(_buttonNew);
            form.Controls.Add(_gridWorksheets);
            form.Controls.Add(_txtStatusFilter);
            form.Controls.Add(_lblLookupStatus);
            form.Controls.Add(_lblNoOfEntries);
            // The form name is fixed here regardless of what the designer set; the visible title
            // comes from the localized resource on the next line.
            form.Name = "TempForm";
            form.Text = CentralResource.LBL_NEWLY_CREATED_WORKSHEETS;
            form.Icon = Resources.ScheduleIcon;
            form.StartPosition = FormStartPosition.CenterParent; 
            // Subscribed last, after every control exists, so the controller's initialization
            // cannot run against a half-built form.
            form.Shown += OnFormShownAsync;
            ((ISupportInitialize)(_txtStatusFilter)).EndInit();
            ((ISupportInitialize)(_gridWorksheets)).EndInit();
            // Layout is resumed without an immediate pass, then PerformLayout applies all the
            // anchors and sizes in a single pass.
            form.ResumeLayout(false);
            form.PerformLayout();
        }

        /// <summary>
        /// Uses the same selection guard and ID lookup as Properties but opens the detail form with
        /// isCopy set, so the dialog works on a copy of the selected worksheet.
        /// </summary>
        private void OnButtonCopyClick(object sender, EventArgs e)
        {
            if (_gridWorksheets.ActiveRow == null)
            {
                MessageBox.Show(CentralResource.LBL_PLEASE_SELECT_ROW);
                return;
            }
            var id = (int)((DataRowView)_gridWorksheets.ActiveRow.ListObject)["ID"];
            OpenWorksheetStoreDetailWithId(id,isCopy:true);
        }
    }
}
