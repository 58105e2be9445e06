/*
 * Builds a configuration window on top of a shared card view manager: a tab control holding one
 * grid of options, and a toolbar cut down to save and close. When the form loads, the controller
 * gets this object as its view model and fills the grid through the options setter, which binds
 * the data, shapes the three columns and attaches the cell handlers. A checkbox edit is committed
 * at once, and the after-update handler stops the rows at byte positions 5 and 6 from both being
 * checked. Saving goes through the controller, and the form closes only when no error message
 * comes back.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.Models.Configuration;
using System.Linq;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Serves both as the view manager that builds the form and as the view model the controller
    /// reads and writes, so the controller reaches the grid only through the options property.
    /// </summary>
    public class CentralConfigurationFormViewManager : IViewManager<CentralConfigurationForm>,
        ICentralConfigurationViewModel
    {
        private readonly CentralConfigurationController _controller;
        /// <summary>
        /// Set in Initialize and used by every other member, so Initialize must run before the form
        /// is shown.
        /// </summary>
        private CentralConfigurationForm _form;
        private readonly BaseCardViewManager _cardViewManager;
        public CentralConfigurationFormViewManager(BaseCardViewManager cardViewManager,CentralConfigurationController controller)
        {
            this._cardViewManager = cardViewManager;
            this._controller = controller;
        }

        #region IViewManager
        /// <summary>
        /// The form is stored first because InitializeComponent1 adds controls to it. The card
        /// manager is initialized before its toolbar is touched.
        /// </summary>
        public void Initialize(CentralConfigurationForm form, IContainer container)
        {
            _form = form;
            _form.Icon = Resources.Configuration_4_16;
            _cardViewManager.Initialize(form, container);

            // OnToolBarToolClick has cases only for SAVE1 and CLOSE, so hiding the other save
            // tools and Refresh leaves the toolbar offering just those two actions.
            _cardViewManager.ToolBar.Tools["SAVE2"].SharedProps.Visible = false;
            _cardViewManager.ToolBar.Tools["SAVE3"].SharedProps.Visible = false;
            _cardViewManager.ToolBar.Tools["Refresh"].SharedProps.Visible = false;

            // Locks the toolbar in place: no customizing, floating or hiding, and no docking to
            // the bottom, left or right.
            _cardViewManager.ToolBar.ToolbarSettings.AllowCustomize = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockBottom = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockLeft = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockRight = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowFloating = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowHiding = DefaultableBoolean.False;

            // Tool clicks are sent on by key in OnToolBarToolClick.
            _cardViewManager.ToolBar.ToolClick += OnToolBarToolClick;

            InitializeComponent1();
        }
        #endregion
        private UltraTabControl tabConfig;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraTabPageControl ultraTabPageControl1;
        private UltraGrid grdOptions;

        /// <summary>
        /// Creates the tab control, its single Options page and the grid, then adds them to the
        /// form. Layout is suspended while properties are set and resumed at the end.
        /// BeginInit/EndInit bracket the tab control and grid so their settings take effect
        /// together.
        /// </summary>
        private void InitializeComponent1()
        {
            var ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            var appearance1 = new Infragistics.Win.Appearance();
            var appearance2 = new Infragistics.Win.Appearance();
            var appearance3 = new Infragistics.Win.Appearance();
            var appearance4 = new Infragistics.Win.Appearance();
            var appearance5 = new Infragistics.Win.Appearance();
            var appearance6 = new Infragistics.Win.Appearance();
            var appearance7 = new Infragistics.Win.Appearance();
            var appearance8 = new Infragistics.Win.Appearance();
            var appearance9 = new Infragistics.Win.Appearance();
            var appearance10 = new Infragistics.Win.Appearance();
            var appearance11 = new Infragistics.Win.Appearance();
            var appearance12 = new Infragistics.Win.Appearance();
            tabConfig = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            grdOptions = new Infragistics.Win.UltraWinGrid.UltraGrid();
            ((System.ComponentModel.ISupportInitialize)(tabConfig)).BeginInit();
            tabConfig.SuspendLayout();
            ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(grdOptions)).BeginInit();
            _form.SuspendLayout();
            // 
            // tabConfig
            // 
            this.tabConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabConfig.Controls.Add(this.ultraTabSharedControlsPage1);
            this.tabConfig.Controls.Add(this.ultraTabPageControl1);
            this.tabConfig.Location = new System.Drawing.Point(94, 43);
            this.tabConfig.Name = "tabConfig";
            this.tabConfig.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.tabConfig.Size = new System.Drawing.Size(531, 329);
            this.tabConfig.TabIndex = 0;
            // OPTIONS is the key of the only tab, and its page hosts the grid.
            ultraTab1.Key = "OPTIONS";
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Options";
            this.tabConfig.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1});
            // 
            // ultraTabSharedControlsPage1
            // 
            ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            ultraTabSharedControlsPage1.Size = new System.Drawing.Size(527, 303);
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.grdOptions);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(527, 303);
            // 
            // grdOptions
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.grdOptions.DisplayLayout.Appearance = appearance1;
            this.grdOptions.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdOptions.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.grdOptions.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdOptions.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.grdOptions.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdOptions.DisplayLayout.GroupByBox.Hidden = true;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdOptions.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.grdOptions.DisplayLayout.MaxColScrollRegions = 1;
            this.grdOptions.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grdOptions.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grdOptions.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.grdOptions.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.grdOptions.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.grdOptions.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.grdOptions.DisplayLayout.Override.CellAppearance = appearance8;
            // A click puts the cell straight into edit mode. For the Value column,
            // GrdOptions_CellChange then leaves edit mode after each change, so the edit is
            // committed.
            this.grdOptions.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.grdOptions.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.grdOptions.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.grdOptions.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.grdOptions.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.grdOptions.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.grdOptions.DisplayLayout.Override.RowAppearance = appearance11;
            this.grdOptions.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdOptions.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.grdOptions.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.grdOptions.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.grdOptions.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.grdOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdOptions.Location = new System.Drawing.Point(0, 0);
            this.grdOptions.Name = "grdOptions";
            this.grdOptions.Size = new System.Drawing.Size(527, 303);
            this.grdOptions.TabIndex = 0;
            this.grdOptions.Text = "ultraGrid1";
            // 
            // Form1
            // 
            this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this._form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            // The client area is 800 by 450. The docked tab control, and the grid docked inside
            // its page, fill it.
            this._form.ClientSize = new System.Drawing.Size(800, 450);
            this._form.Controls.Add(this.tabConfig);
            this._form.Name = "Form1";
            this._form.Text = "Configuration";
            // Data loading waits for the form's Load event, when all controls above exist, so the
            // options setter can find grdOptions.
            this._form.Load += new System.EventHandler(this._form_Load);
            ((System.ComponentModel.ISupportInitialize)(tabConfig)).EndInit();
            tabConfig.ResumeLayout(false);
            ultraTabPageControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(grdOptions)).EndInit();
            _form.ResumeLayout(false);

        }


        /// <summary>
        /// For SAVE1, a null message from the controller means success and the form closes. A
        /// non-null message is shown through Dialog.HandleError and the form stays open so the
        /// values can be corrected. CLOSE closes without saving, and any other key does nothing.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            string errorMessage = null;

            switch (e.Tool.Key)
            {
                case "SAVE1":
                    errorMessage = await _controller.SaveCentralConfigurationOrGetErrorAsync();

                    if (errorMessage == null)
                    {
                        _form.Close();
                    }
                    else
                    {
                        Dialog.HandleError(errorMessage);
                    }
                    break;
                case "CLOSE":
                    _form.Close();
                    break;
            }
        }

        /// <summary>
        /// Hands this object to the controller as its ICentralConfigurationViewModel, so the grid
        /// is read and filled through the options property below.
        /// </summary>
        private async void _form_Load(object sender, EventArgs e)
        {
            await _controller.InitializeAsync(this);
        }

        /// <summary>
        /// An explicit implementation, reachable only through the interface. The getter casts
        /// DataSource back: it returns null before any assignment and throws InvalidCastException
        /// if DataSource holds something other than such a sequence. The setter binds first and
        /// only then configures columns by key, so the bound items need properties named
        /// BytePosition, OptionName and Value.
        /// </summary>
        System.Collections.Generic.IEnumerable<CentralConfigurationOption> ICentralConfigurationViewModel.options
        {
            get
            {
                return (System.Collections.Generic.IEnumerable<CentralConfigurationOption>) grdOptions.DataSource;
            }

            set
            {
                grdOptions.DataSource = value;

                // BytePosition stays in the bound data while hidden, because
                // GrdOptions_AfterCellUpdate reads it to pair rows.
                grdOptions.DisplayLayout.Bands[0].Columns["BytePosition"].Hidden = true;
                grdOptions.DisplayLayout.Bands[0].Columns["OptionName"].Header.Caption = "Option";
                grdOptions.DisplayLayout.Bands[0].Columns["Value"].Header.Caption = "";

                grdOptions.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
                // OptionName is disabled, so only the Value checkbox can be changed by the user.
                grdOptions.DisplayLayout.Bands[0].Columns["OptionName"].CellActivation = Activation.Disabled;
                grdOptions.DisplayLayout.Bands[0].Columns["Value"].CellActivation = Activation.AllowEdit;
                grdOptions.DisplayLayout.Bands[0].Columns["Value"].Style = ColumnStyle.CheckBox;
                // The handlers are attached each time options is assigned.
                grdOptions.CellChange += GrdOptions_CellChange;
                grdOptions.AfterCellUpdate += GrdOptions_AfterCellUpdate;
            }
        }

        /// <summary>
        /// Treats the rows at byte positions 5 and 6 as mutually exclusive once a Value becomes
        /// nonzero. Example: row 6 is checked and the user checks row 5. The value becomes 1,
        /// bytePosition is 5, and the row with BytePosition 6 is found with Value 1. The message
        /// appears and that row is set to 0. That write fires this handler again for row 6 with
        /// value 0, the nonzero test fails, and nothing further changes. Unchecking is never
        /// blocked.
        /// </summary>
        private void GrdOptions_AfterCellUpdate(object sender, CellEventArgs e)
        {
            // The column key is compared in lower case, so the Value column matches.
            if ((e.Cell.Column).Key.ToLower() == "value")
            {
                // Convert.ToInt16 turns a checked box's true into 1 and false into 0.
                if (Convert.ToInt16(e.Cell.Value) != 0)
                {
                    var bytePosition = Convert.ToInt16(e.Cell.Row.Cells["BytePosition"].Value);
                    if (bytePosition == 5)
                    {
                        // Only the first row with BytePosition 6 is considered. If there is none,
                        // nothing is changed.
                        UltraGridRow rcust = (UltraGridRow)grdOptions.Rows.Cast<UltraGridRow>().FirstOrDefault(rw => Convert.ToInt16(rw.Cells["BytePosition"].Value) == 6);
                        if (rcust != null && Convert.ToInt16(rcust.Cells["Value"].Value) != 0)
                        {
                            Dialog.HandleValidation("Style 351 worksheet (Update Inventory-Change Item Prices,Cost(Regular)) will change Central data when Weighted Average option is selected.");
                            rcust.Cells["Value"].Value = 0;
                        }
                    }
                    else if (bytePosition == 6)
                    {
                        UltraGridRow rcust = (UltraGridRow)grdOptions.Rows.Cast<UltraGridRow>().FirstOrDefault(rw => Convert.ToInt16(rw.Cells["BytePosition"].Value) == 5);
                        if (rcust != null && Convert.ToInt16(rcust.Cells["Value"].Value) != 0)
                        {
                            Dialog.HandleValidation("Style 351 worksheet (Update Inventory-Change Item Prices,Cost(Regular)) will change Central data when Weighted Average option is selected.");
                            rcust.Cells["Value"].Value = 0;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Leaving edit mode on each change to a Value cell commits the checkbox immediately.
        /// AfterCellUpdate therefore runs on the click itself, not when focus leaves the cell.
        /// </summary>
        private void GrdOptions_CellChange(object sender, CellEventArgs e)
        {
            if ((e.Cell.Column).Key.ToLower() == "value")
            {
                grdOptions.PerformAction(UltraGridAction.ExitEditMode);
            }
        }

    }
}
