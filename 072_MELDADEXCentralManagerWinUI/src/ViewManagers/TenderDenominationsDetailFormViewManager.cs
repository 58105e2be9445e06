/*
 * Builds a tender-denomination editing form in code: a group box holding a grid of denominations
 * plus Add and Delete buttons, placed on a card form whose toolbar comes from a shared card view
 * manager. The manager also acts as the data model, since it exposes the grid's bound list through
 * ITenderDenominationModel. The expected order is the constructor, then SetContext, then
 * Initialize, then showing the form. On load, the controller is handed this object. The Add,
 * Delete and SAVE1 handlers each pass it back to the controller along with the affected row or
 * list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.Models;
using Resources = MELDADEX.APP.Resources.CentralResource;
using AppResources = MELDADEX.APP.Resources.AppResource;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Implements both the view-manager contract for the form and the denomination model, so the
    /// grid's DataSource is the only storage for the list.
    /// </summary>
    public class TenderDenominationsDetailFormViewManager : IViewManager<TenderDenominationDetailForm>, ITenderDenominationModel
    {
        private TenderTypesDetailController _controller;
        public ITenderDetailsViewModel _view;
        /// <summary>
        /// Receives the edited list when SAVE1 succeeds, which is how the result reaches the
        /// caller's tender details.
        /// </summary>
        private ITenderDetailsViewModel _tenderModel;
        private UltraGroupBox grbTenderDenomination;
        private UltraButton btnDelete;
        private UltraButton btnAdd;
        private Infragistics.Win.UltraWinGrid.UltraGrid grdTenderDenomination;
        private ChildDetailContext _context;
        /// <summary>
        /// Supplies the card form's toolbar; Initialize needs it initialized before any ToolBar
        /// settings are touched.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;
        private TenderDenominationDetailForm _form;
        /// <summary>
        /// Reading returns the grid's DataSource cast to a list. It is null before any assignment
        /// and throws InvalidCastException if something other than this list type was bound.
        /// </summary>
        List<TenderDenominationsModel> ITenderDenominationModel.lsttenderDenomination
        {
            get { return (List<TenderDenominationsModel>) grdTenderDenomination.DataSource; }

            set
            {
                // Every assignment rebinds the grid and then reapplies the layout below, so
                // setting the list again also resets column settings.
                grdTenderDenomination.SetDataBinding(value, "", true);
                grdTenderDenomination.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
                grdTenderDenomination.DisplayLayout.ViewStyle = ViewStyle.SingleBand;

                // Only the Description and Value columns stay visible; every other property of the
                // model becomes a hidden column.
                foreach (var column in grdTenderDenomination.DisplayLayout.Bands[0].Columns)
                {
                    switch (column.Key)
                    {
                        case "Description":

                            // Setting MinWidth and MaxWidth to the same 175 locks the column so
                            // the user cannot resize it.
                            column.Width = 175;
                            column.MinWidth = column.Width;
                            column.MaxWidth = column.Width;
                            column.Header.Caption = AppResources.FLD_ITEM_DESC;
                            // Limits typed descriptions to 50 characters in the grid editor.
                            column.MaxLength = 50;
                            break;

                        case "Value":
                            // The mask accepts up to ten integer digits and two decimals. A typed
                            // 1234.5 is stored as 1234.50 and shown in the current culture's
                            // currency format.
                            column.MaskInput = "nnnnnnnnnn.nn";
                            column.Format = "C";
                            column.Header.Caption = APP.Resources.CentralResource.LBL_TENDERVALUE;
                            break;

                        default:

                            column.Hidden = true;
                            break;
                    }
                }
            }
        }

        public TenderDenominationsDetailFormViewManager(BaseCardViewManager cardViewManager)
        {
            _cardViewManager = cardViewManager;
        }

        /// <summary>
        /// Returns this so it can be chained after the constructor, and must run before the form
        /// loads, since the Load handler and the buttons use _controller.
        /// </summary>
        public TenderDenominationsDetailFormViewManager SetContext(ChildDetailContext context,
            TenderTypesDetailController controller, ITenderDetailsViewModel tenderModel)
        {
            _controller = controller;
            _context = context;
            _tenderModel = tenderModel;
            return this;
        }

        /// <summary>
        /// An async void event handler, so an exception thrown by the controller is raised on the
        /// UI synchronization context rather than returned to a caller.
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            await _controller.InitializeTenderDenominationAsync(this, _context, _tenderModel);
        }

        /// <summary>
        /// Refuses to add a row while the last grid row's Value is not above zero. For example, if
        /// the last row holds 0, or a null that Convert.ToDecimal turns into 0, a message is shown,
        /// that cell is selected and nothing is added. An empty grid always allows the add.
        /// </summary>
        private void addButtonClick(object sender, EventArgs e)
        {
            var curTenderDenormation = new TenderDenominationsModel();

            if (grdTenderDenomination.Rows.Count > 0)
            {
                if (Convert.ToDecimal(grdTenderDenomination.Rows[grdTenderDenomination.Rows.Count - 1].Cells["Value"].Value) > 0)

                {
                    // New rows start with TenderID 0, a placeholder description, Value 0 and an
                    // active status.
                    curTenderDenormation.TenderID = 0;
                    curTenderDenormation.Description = Resources.LBL_NEW_DENOMINATION;
                    curTenderDenormation.Value = 0;
                    curTenderDenormation.Status = true; //Active
                }

                else
                {
                    MessageBox.Show(AppResources.VAL_DENOMINATION_NOT_ZERO);
                    grdTenderDenomination.Rows[grdTenderDenomination.Rows.Count - 1].Cells["Value"].Selected = true;
                    curTenderDenormation = null;
                }
            }
            else
            {
                curTenderDenormation.TenderID = 0;
                curTenderDenormation.Description = Resources.LBL_NEW_DENOMINATION;
                curTenderDenormation.Value = 0;
                curTenderDenormation.Status = true; //Active
            }

            // A null here means the zero-value check rejected the add.
            if (curTenderDenormation != null) _controller.AddTenderDenomination(this, curTenderDenormation);
        }

        /// <summary>
        /// Deletes softly: the object stays in the bound list with Status false and its row is
        /// hidden, so the controller and the later save still see it.
        /// </summary>
        private void deleteButtonClick(object sender, EventArgs e)
        {
            try
            {
                TenderDenominationsModel delCashDen = null;

                if (grdTenderDenomination.ActiveRow != null)
                    delCashDen = grdTenderDenomination.ActiveRow.ListObject as TenderDenominationsModel;

                // With no active row, or one not bound to a TenderDenominationsModel, nothing
                // happens.
                if (delCashDen == null)
                    return;

                delCashDen.Status = false;
                // ActiveRow.Index locates the same row in the grid's Rows collection so that it
                // can be hidden.
                grdTenderDenomination.Rows[grdTenderDenomination.ActiveRow.Index].Hidden = true;

                _controller.DeleteTenderDenomination(this, delCashDen);
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        #region Interface function implementation

        /// <summary>
        /// These toolbar-state members are required by the interface but do nothing for this form.
        /// </summary>
        public void SetGroupVisibility(string groupKey, bool isVisible)
        {
        }

        public void SetIconVisibility(string iconKey, bool isVisible)
        {
        }

        public void SetIconEnable(string iconKey, bool isEnable)
        {
        }

        #endregion Interface function implementation

        /// <summary>
        /// Depends on Initialize having stored the form first.
        /// </summary>
        public void CloseView()
        {
            _form.Close();
        }

        /// <summary>
        /// Creates and lays out every control at runtime in the style of designer code, so controls
        /// must be created before the BeginInit and SuspendLayout calls that precede their setup.
        /// </summary>
        public void Initialize(TenderDenominationDetailForm form, IContainer container)
        {
            _form = form;

            // Runs first because the card view manager creates the ToolBar that the following
            // lines configure.
            _cardViewManager.Initialize(form, container);
            _form.FormBorderStyle = FormBorderStyle.FixedSingle;
            Infragistics.Win.Appearance toolbarManagerMenuAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            grbTenderDenomination = new UltraGroupBox();
            grdTenderDenomination = new UltraGrid();
            btnDelete = new UltraButton();
            btnAdd = new UltraButton();

            ((ISupportInitialize) _cardViewManager.ToolBar).BeginInit();
            ((ISupportInitialize) grbTenderDenomination).BeginInit();
            // Layout is suspended while controls are configured and resumed at the end, paired
            // with the BeginInit and EndInit calls.
            grbTenderDenomination.SuspendLayout();
            ((ISupportInitialize) grdTenderDenomination).BeginInit();
            _form.SuspendLayout();
            //
            // ToolBar.Ribbon
            //
            _cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
            toolbarManagerMenuAppearance.Image = "SelneRia_Large 32.ico";
            _cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance =
                toolbarManagerMenuAppearance;
            appearance2.Image = "SelneRia_Large 32.ico";
            _cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance2;
            _cardViewManager.ToolBar.Ribbon.Visible = true;

            _cardViewManager.ToolBar.ToolbarSettings.AllowCustomize = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockBottom = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockLeft = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockRight = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowFloating = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowHiding = DefaultableBoolean.False;
            // Hides the Refresh, SAVE2 and SAVE3 tools, so SAVE1 is the only save action the click
            // handler responds to.
            _cardViewManager.ToolBar.Tools["Refresh"].SharedProps.Visible = false;
            _cardViewManager.ToolBar.Tools["SAVE2"].SharedProps.Visible = false;
            _cardViewManager.ToolBar.Tools["SAVE3"].SharedProps.Visible = false;

            _cardViewManager.ToolBar.ToolClick += OnToolBarToolClick;
            //
            // grbTenderDenomination
            //
            grbTenderDenomination.Controls.Add(grdTenderDenomination);
            grbTenderDenomination.Controls.Add(btnDelete);
            grbTenderDenomination.Controls.Add(btnAdd);
            // The group box sits below the ribbon area; the grid and the buttons inside it use
            // coordinates relative to the box.
            grbTenderDenomination.Location = new System.Drawing.Point(15, 153);
            grbTenderDenomination.Name = "grbTenderDenomination";
            grbTenderDenomination.Size = new System.Drawing.Size(394, 234);
            grbTenderDenomination.TabIndex = 9;
            grbTenderDenomination.Text = AppResources.TENDER_DEN_FORM_CAPTION;
            //
            // grdTenderDenomination
            //
            grdTenderDenomination.Location = new System.Drawing.Point(13, 23);
            grdTenderDenomination.Name = "grdTenderDenomination";
            grdTenderDenomination.Size = new System.Drawing.Size(289, 196);
            grdTenderDenomination.TabIndex = 0;
            //
            // btnDelete
            //
            btnDelete.Location = new System.Drawing.Point(312, 53);
            btnDelete.Name = "btnDelete";
            btnDelete.Size = new System.Drawing.Size(75, 23);
            btnDelete.TabIndex = 2;
            btnDelete.Text = AppResources.BTN_DEL;
            btnDelete.Click += deleteButtonClick;
            //
            // btnAdd
            //
            btnAdd.Location = new System.Drawing.Point(312, 23);
            btnAdd.Name = "btnAdd";
            btnAdd.Size = new System.Drawing.Size(75, 23);
            btnAdd.TabIndex = 1;
            btnAdd.Text = AppResources.BTN_ADD;
            btnAdd.Click += addButtonClick;
            //
            // form
            //
            _form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            _form.AutoScaleMode = AutoScaleMode.Font;
            _form.ClientSize = new System.Drawing.Size(424, 403);
            _form.Controls.Add(grbTenderDenomination);
            _form.Name = "frmRMSDenominationCard";
            _form.Text = Resources.LBL_TENDER_DENOMINATION;
            _form.Icon = Properties.Resources.Tender_types_2_161;
            // Loading the form triggers the controller's asynchronous initialization through
            // OnFormLoadAsync.
            _form.Load += OnFormLoadAsync;
            // Moves the group box to the front of the form's z-order, above the controls added by
            // the card view manager.
            _form.Controls.SetChildIndex(grbTenderDenomination, 0);

            ((ISupportInitialize) _cardViewManager.ToolBar).EndInit();
            ((ISupportInitialize) grbTenderDenomination).EndInit();
            grbTenderDenomination.ResumeLayout(false);
            ((ISupportInitialize) grdTenderDenomination).EndInit();
            _form.ResumeLayout(false);
        }

        /// <summary>
        /// Reacts only to SAVE1. The controller returns null on success or an error message
        /// otherwise. On failure the form stays open with the edits kept, and on success the list
        /// is copied out and the form closes.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            if (e.Tool.Key == "SAVE1")
            {
                string validationErrorMessage;
                if ((validationErrorMessage = await _controller.TrySaveTenderDenominationOrGetErrorMessageAsync(this)) !=
                    null)
                {
                    MessageBox.Show(validationErrorMessage, Resources.LBL_CENTRAL_OPR_MANAGER,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                    return;
                }

                // Copies the grid's current list, including rows deleted with Status false, into
                // the tender model before closing.
                _tenderModel.tenderDenomination = ((ITenderDenominationModel) this).lsttenderDenomination;
                _form.Close();
            }
        }
    }
}
