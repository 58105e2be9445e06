/*
 * Builds a shipping-service detail card in code on a form the caller supplies, and exposes its
 * controls as view-model properties for the controller. The controls hold a service name, a charge
 * mode (by weight or by total), a grid of value/charge rows and an interpolate check box.
 * Initialize must run before any property is read or written, because it creates the controls
 * behind them. SetContext must run before the form loads, because the Load handler passes that
 * context to the controller's InitializeAsync. Toolbar clicks send save and record-navigation
 * commands to the controller. The grid handlers unlock rows in order up to the first row with an
 * empty Value, and switch the Value column between integer and currency format to follow the
 * charge mode.
 */
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public class ShippingServiceDetailFormViewManager : IViewManager<ShippingServiceDetailForm>, IShippingServiceDetailViewModel
    {
        /// <summary>
        /// These are the DataValues of the two option items; ChargeByWeight and the option handler
        /// compare against Weight to pick the Value column format, so any other mode value is
        /// treated like Total.
        /// </summary>
        private const int Weight = 1;
        private const int Total = 0;
        private readonly ShippingServicesDetailController _controller;
        private readonly BaseCardViewManager _cardViewManager;
        private ShippingServiceDetailForm _form;
        /// <summary>
        /// Set by SetContext and read on form load and by the save toolbar commands; SAVE2 changes
        /// its ID in place.
        /// </summary>
        private ShippingServiceDetailContext _context;

        private UltraGrid grdServiceCharges;
        private UltraTextEditor txtServiceName;
        private UltraCheckEditor chkServiceSchedule;
        private UltraOptionSet optServiceCharge;

        public ShippingServiceDetailFormViewManager(BaseCardViewManager cardViewManager, ShippingServicesDetailController controller)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;
        }

        public string Name
        {
            get { return this.txtServiceName.Text; }
            set { this.txtServiceName.Text = value; }
        }

        public int ChargeByWeight
        {
            // The option value is the DataValue of the chosen item, 1 or 0; with nothing selected
            // it is null, and Convert.ToInt16(null) gives 0, which reads the same as Total.
            get { return Convert.ToInt16(this.optServiceCharge.Value); }
            set { this.optServiceCharge.Value = value; }
        }

        public bool Interpolate
        {
            get { return this.chkServiceSchedule.Checked; }
            set { this.chkServiceSchedule.Checked = value; }
        }

        public List<ShippingServiceCharge> Charges
        {
            // The cast with "as" yields null whenever the grid is bound to anything other than a
            // List<ShippingServiceCharge>.
            get { return this.grdServiceCharges.DataSource as List<ShippingServiceCharge>; }
            set
            {
                grdServiceCharges.DataSource = value;
                // Rows are recoloured and unlocked after every rebind, so the editable range
                // follows the newly loaded charges.
                UpdateGridColor();
            }
        }

        /// <summary>
        /// Returns the same instance, so a call to SetContext can be chained straight into passing
        /// this view manager on.
        /// </summary>
        public ShippingServiceDetailFormViewManager SetContext(ShippingServiceDetailContext context)
        {
            _context = context;
            return this;
        }

        public void Initialize(ShippingServiceDetailForm form, IContainer container)
        {
            this._form = form;

            // The card view manager is initialized first, so its ToolBar is in place before the
            // ribbon and toolbar settings below are applied.
            this._cardViewManager.Initialize(form, container);

            ValueListItem valueListItem3 = new ValueListItem();
            ValueListItem valueListItem4 = new ValueListItem();
            UltraLabel lblServiceName = new UltraLabel();
            UltraGroupBox grbService = new UltraGroupBox();
            this.chkServiceSchedule = new UltraCheckEditor();
            this.grdServiceCharges = new UltraGrid();
            this.optServiceCharge = new UltraOptionSet();
            UltraLabel lblServiceCharge = new UltraLabel();
            this.txtServiceName = new UltraTextEditor();
            ((System.ComponentModel.ISupportInitialize)(grbService)).BeginInit();
            grbService.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkServiceSchedule)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdServiceCharges)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optServiceCharge)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtServiceName)).BeginInit();
            this._form.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).BeginInit();
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = new Infragistics.Win.Appearance() {Image= "SelneRia_Large 32.ico" };
            this._cardViewManager.ToolBar.Ribbon.Visible = true;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowCustomize = DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockBottom = DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockLeft = DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockRight = DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowFloating = DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowHiding = DefaultableBoolean.False;
            // All toolbar buttons share this single handler, which dispatches on the tool key.
            this._cardViewManager.ToolBar.ToolClick += new ToolClickEventHandler(this.OnToolBarToolClick);
            ((System.ComponentModel.ISupportInitialize)(this._cardViewManager.ToolBar)).EndInit();

            // 
            // lblServiceName
            // 
            lblServiceName.Location = new Point(19, 156);
            lblServiceName.Name = "lblServiceName";
            lblServiceName.Size = new System.Drawing.Size(88, 21);
            lblServiceName.TabIndex = 0;
            lblServiceName.Text = AppResource.TENDER_COLUMN_SERVICENAME + ":";
            // 
            // grbService
            // 
            grbService.Controls.Add(this.chkServiceSchedule);
            grbService.Controls.Add(this.grdServiceCharges);
            grbService.Controls.Add(this.optServiceCharge);
            grbService.Controls.Add(lblServiceCharge);
            grbService.Location = new System.Drawing.Point(19, 184);
            grbService.Name = "grbService";
            grbService.Size = new System.Drawing.Size(339, 347);
            grbService.TabIndex = 2;
            grbService.Text = AppResource.BRG_SHIPPINGCARSERVICE;
            //
            // chkServiceSchedule
            //
            this.chkServiceSchedule.Location = new System.Drawing.Point(14, 308);
            this.chkServiceSchedule.Name = "chkServiceSchedule";
            this.chkServiceSchedule.Size = new System.Drawing.Size(291, 20);
            this.chkServiceSchedule.TabIndex = 1;
            this.chkServiceSchedule.Text = AppResource.CHK_SCHEDULE;
            //
            // grdServiceCharges
            //
            this.grdServiceCharges.Location = new System.Drawing.Point(14, 53);
            this.grdServiceCharges.Name = "grdServiceCharges";
            this.grdServiceCharges.Size = new System.Drawing.Size(314, 243);
            this.grdServiceCharges.TabIndex = 0;
            // These four handlers together check bad input, block edits below the first empty row,
            // and format and colour the Value and Charge columns.
            this.grdServiceCharges.InitializeLayout += new InitializeLayoutEventHandler(this.grdServiceCharges_InitializeLayout);
            this.grdServiceCharges.CellDataError += new CellDataErrorEventHandler(this.grdServiceCharges_CellDataError);
            this.grdServiceCharges.AfterCellUpdate += new CellEventHandler(this.grdServiceCharges_AfterCellUpdate);
            this.grdServiceCharges.BeforeEnterEditMode += new CancelEventHandler(this.grdServiceCharges_BeforeEnterEditMode);
            // 
            // optServiceCharge
            // 
            this.optServiceCharge.BorderStyle = UIElementBorderStyle.Solid;
            valueListItem3.DisplayText = AppResource.LBL_WEIGHT;
            // Weight is stored as 1 and Total as 0, so ChargeByWeight returns one of these two
            // numbers.
            valueListItem3.DataValue = Weight;
            valueListItem4.DisplayText = AppResource.LBL_TOTAL;
            valueListItem4.DataValue = Total;
            this.optServiceCharge.Items.AddRange(new ValueListItem[] {
            valueListItem3,
            valueListItem4});
            this.optServiceCharge.Location = new System.Drawing.Point(88, 24);
            this.optServiceCharge.Name = "optServiceCharge";
            this.optServiceCharge.Size = new System.Drawing.Size(230, 25);
            this.optServiceCharge.TabIndex = 0;
            // A change of mode reformats the Value column straight away; it does not wait for the
            // grid layout to be rebuilt.
            this.optServiceCharge.ValueChanged += new EventHandler(this.OptServiceCharge_ValueChanged);

            //
            // lblServiceCharge
            //
            lblServiceCharge.Location = new Point(15, 24);
            lblServiceCharge.Name = "lblServiceCharge";
            lblServiceCharge.Size = new System.Drawing.Size(70, 23);
            lblServiceCharge.TabIndex = 0;
            lblServiceCharge.Text = AppResource.LBL_SHIPPINGCARSERVICE_CHARG;
            //
            // txtServiceName
            //
            this.txtServiceName.Location = new System.Drawing.Point(109, 156);
            // Caps the service name at 50 characters in the editor.
            this.txtServiceName.MaxLength = 50;
            this.txtServiceName.Name = "txtServiceName";
            this.txtServiceName.Size = new System.Drawing.Size(251, 21);
            this.txtServiceName.TabIndex = 0;
            // 
            // _form
            // 
            this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this._form.AutoScaleMode = AutoScaleMode.Font;
            this._form.ClientSize = new System.Drawing.Size(380, 547);
            this._form.Controls.Add(lblServiceName);
            this._form.Controls.Add(this.txtServiceName);
            this._form.Controls.Add(grbService);
            this._form.FormBorderStyle = FormBorderStyle.FixedSingle;
            this._form.Icon = Resources.ShippingMethod;
            this._form.Name = "frmShippingServicesCard";
            this._form.Text = "";
            // Each SetChildIndex(…, 0) moves its control to the front, so after all three calls
            // lblServiceName is frontmost, then txtServiceName, then the group box.
            this._form.Controls.SetChildIndex(grbService, 0);
            this._form.Controls.SetChildIndex(this.txtServiceName, 0);
            this._form.Controls.SetChildIndex(lblServiceName, 0);
            // The data is loaded only when the form is shown, which is why the context has to be
            // set before that point.
            this._form.Load += new EventHandler(this.OnFormLoadAsync);

            ((System.ComponentModel.ISupportInitialize)(grbService)).EndInit();
            grbService.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkServiceSchedule)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdServiceCharges)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optServiceCharge)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtServiceName)).EndInit();
            this._form.ResumeLayout(false);
        }

        /// <summary>
        /// After the controller has filled the view, the caption is built from the loaded name; an
        /// empty or blank name gives the shipping caption followed by ":New".
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            await this._controller.InitializeAsync(this, this._context);
            this._form.Text = AppResource.SHIPPING__CAPTION + ":" + (string.IsNullOrWhiteSpace(this.txtServiceName.Text) ? "New" : this.txtServiceName.Text);
        }

        /// <summary>
        /// SAVE1 saves and closes the form; SAVE2 saves, clears the context ID and reinitializes;
        /// SAVE3 saves and reinitializes with the same context. Refresh and the four navigation
        /// keys go straight to the controller, and any other key does nothing. Every save sets
        /// DialogResult to OK whatever TrySave returns; that return value is stored separately in
        /// Result.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "SAVE1":
                    this._form.DialogResult = DialogResult.OK;
                    this._form.Result = this._controller.TrySave();
                    this._form.Close();
                    break;

                case "SAVE2":
                    this._form.DialogResult = DialogResult.OK;
                    this._form.Result = this._controller.TrySave();
                    // The ID is cleared to 0 before reinitializing, so the controller receives a
                    // context with no record id after the save.
                    this._context.ID = 0;
                    await this._controller.InitializeAsync(this, this._context);
                    break;

                case "SAVE3":
                    this._form.DialogResult = DialogResult.OK;
                    this._form.Result = this._controller.TrySave();
                    await this._controller.InitializeAsync(this, this._context);
                    break;

                case "Refresh":
                    await this._controller.RefreshDataAsync();
                    break;

                case "PREV":
                    await this._controller.PrevAsync();
                    break;

                case "NEXT":
                    await this._controller.NextAsync();
                    break;

                case "FIRST":
                    await this._controller.FirstAsync();
                    break;

                case "LAST":
                    await this._controller.LastAsync();
                    break;
            }
        }

        #region Event Handlers

        /// <summary>
        /// On input the cell can't take, the old value comes back, the cell stays in edit mode, and
        /// the grid's Error event is not raised.
        /// </summary>
        private void grdServiceCharges_CellDataError(object sender, CellDataErrorEventArgs e)
        {
            e.RestoreOriginalValue = true;
            e.StayInEditMode = true;
            e.RaiseErrorEvent = false;
        }

        /// <summary>
        /// Row 0 can always be edited in its first cell. Any other row can be edited only if the
        /// first cell of the row above has a value, so the user has to fill rows from the top down.
        /// Any exception, for example when there is no active row, is swallowed and the edit then
        /// goes ahead.
        /// </summary>
        private void grdServiceCharges_BeforeEnterEditMode(object sender, CancelEventArgs e)
        {
            try
            {
                if (this.grdServiceCharges.ActiveRow.Index == 0)
                {
                    // For row 0 only the first cell's activation is set; the row-level activation
                    // is left as it is.
                    this.grdServiceCharges.ActiveRow.Cells[0].Activation = Activation.AllowEdit;
                }
                else
                {
                    if (this.grdServiceCharges.Rows[this.grdServiceCharges.ActiveRow.Index - 1].Cells[0].Value == null)
                    {
                        this.grdServiceCharges.ActiveRow.Activation = Activation.NoEdit;
                    }
                    else
                    {
                        this.grdServiceCharges.ActiveRow.Activation = Activation.AllowEdit;
                    }
                }
            }
            catch (Exception)
            { }
        }

        private void grdServiceCharges_AfterCellUpdate(object sender, CellEventArgs e)
        {
            try
            {
                // The column is found by its header caption, which InitializeLayout sets to
                // "Charge".
                if (this.grdServiceCharges.ActiveCell.Column.Header.Caption == "Charge")
                {
                    //Cancel edit if cell value is null
                    if (this.grdServiceCharges.Rows[this.grdServiceCharges.ActiveRow.Index].Cells["Value"].Value == null)
                    {
                        // A charge is not kept on a row whose Value is still empty.
                        e.Cell.CancelUpdate();
                        return;
                    }

                    // After a valid charge, the next row turns white to show it is the next one to
                    // fill. On the last row the index + 1 lookup throws, and the catch below
                    // absorbs it.
                    this.grdServiceCharges.Rows[this.grdServiceCharges.ActiveRow.Index + 1].CellAppearance.BackColor = Color.White;
                }
            }
            catch (Exception)
            {
                // Exception is expected as last row is not available.
            }
        }

        /// <summary>
        /// Gives both the Value and Charge columns a fixed width of 125, with MinWidth and MaxWidth
        /// equal and the width also copied into Tag. Both get a gray background. Charge is always
        /// shown as currency, while Value is shown as an integer ("d") by weight and as currency
        /// ("C") otherwise. UpdateGridColor then runs, because the column appearance has just been
        /// reset to gray.
        /// </summary>
        private void grdServiceCharges_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            foreach (UltraGridColumn column in this.grdServiceCharges.DisplayLayout.Bands[0].Columns)
            {
                switch (column.Key)
                {
                    case "Value":
                        if (ChargeByWeight == Weight)
                        {
                            column.Format = "d";
                        }
                        else
                        {
                            column.Format = "C";
                        }
                        column.Width = 125;
                        column.MinWidth = column.Width;
                        column.MaxWidth = column.Width;
                        column.Tag = column.Width;
                        // Gray is the column default; UpdateGridColor sets white on each row it
                        // unlocks.
                        column.CellAppearance.BackColor = Color.Gainsboro;
                        column.Header.Caption = "Value";
                        break;
                    case "Charge":
                        column.Width = 125;
                        column.MinWidth = column.Width;
                        column.MaxWidth = column.Width;
                        column.Tag = column.Width;
                        column.CellAppearance.BackColor = Color.Gainsboro;
                        column.Format = "C";
                        column.Header.Caption = "Charge";
                        break;
                }
            }

            UpdateGridColor();
        }

        /// <summary>
        /// Walks the rows from the top, making each one white and editable, and stops after the
        /// first charge whose Value is null; that row itself is still unlocked. With values [5, 10,
        /// null, null], rows 0 to 2 are unlocked and row 3 is left alone. Grid row i is assumed to
        /// be Charges[i].
        /// </summary>
        private void UpdateGridColor()
        {
            for (var i = 0; i < Charges.Count; i++)
            {
                this.grdServiceCharges.Rows[i].CellAppearance.BackColor = Color.White;
                this.grdServiceCharges.Rows[i].Activation = Activation.AllowEdit;

                if (Charges[i].Value == null)
                {
                    break;
                }
            }
        }

        private void OptServiceCharge_ValueChanged(object sender, EventArgs e)
        {
            // The column count is 0 until the grid layout has been built, so a mode change before
            // binding does nothing here, and InitializeLayout later applies the format instead.
            if (this.grdServiceCharges.DisplayLayout.Bands[0].Columns.Count > 0)
            {
                // The option value is boxed, so Equals compares it with the int 1; a value that is
                // not an int 1 gets the currency format.
                if (this.optServiceCharge.Value.Equals(Weight))
                {
                    this.grdServiceCharges.DisplayLayout.Bands[0].Columns["Value"].Format = "d";
                }
                else
                {
                    this.grdServiceCharges.DisplayLayout.Bands[0].Columns["Value"].Format = "C";
                }
            }
        }

        #endregion Event Handlers
    }
}
