/*
 * Binds a worksheet detail form's Infragistics controls to the view-model interfaces that
 * WorksheetDetailController reads and writes, so the controller works with plain values and
 * DataSets rather than with controls. The constructor subscribes to the controller's GMROI
 * completion event. SetContext must supply a DetailContext before the CanApprove setter or
 * _createWorksheet308PerStore is used, because both read _context. Text properties trim when read
 * and write straight to their editors, and EffectiveDate splits one DateTime across a calendar
 * combo and a time editor. The Stores and Charges setters bind the data first and then set
 * captions, edit rules and hidden columns by column key.
 */
using MELDADEX.APP.Common;
using MELDADEX.APP.Core;
using MELDADEX.APP.Core.Shared;
using MELDADEX.APP.DB;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.WinUI.Shared;
using MELDADEX.Entities.ExtendedProperties;
using MELDADEX.Framework;
using MELDADEX.RMS.AR.BO;
using MELDADEX.RMSPOP.Forms;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win.Utilities;
using Application = System.Windows.Forms.Application;
using ValueList = Infragistics.Win.ValueList;
using UltraComboEditor = Infragistics.Win.UltraWinEditors.UltraComboEditor;
using UltraTextEditor = Infragistics.Win.UltraWinEditors.UltraTextEditor;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public sealed partial class WorksheetDetailViewManager : IViewManager<WorksheetDetailForm>,
        IWorksheetDetailViewModel, IWorksheetItemsSalesTax, IEntityPickerViewModel, IWorksheetPODetailViewModel
    {
        private const int Height = 335;
        /// <summary>
        /// Set once in the constructor; it supplies the GMROI service whose completion event and
        /// OrderHistory data feed the GMROI grid.
        /// </summary>
        private readonly WorksheetDetailController _controller;
        /// <summary>
        /// Null until SetContext is called, so any member that reads it before then throws a
        /// NullReferenceException.
        /// </summary>
        private DetailContext _context;
        private IGridController _manipulator;
        private WorksheetDetailForm _form;

        private Models.IdAndName[] _allItemTaxes;
        private Infragistics.Win.ValueList _itemvalueList;
        private ValueList _vlItemTax;
        private ValueList _blockSalesScheduleList;
        private ValueList _discountTypeValueList;
        private ValueList _newDiscountTypeValueList;

        private DataSourceKind _dataSourceKind;
        private DataSourceKind? _dsk;

        /// <summary>
        /// Re-evaluated on each read. It is true only when the context does not put multiple stores
        /// in one worksheet and the data source kind is WorksheetOrderPoint.
        /// </summary>
        private bool _createWorksheet308PerStore => !_context.IsMultipleStoreInOneWorksheet &&
                                                    _dataSourceKind == DataSourceKind.WorksheetOrderPoint;


        #region Forms controls

        #region Top Form

        private Infragistics.Win.UltraWinTabControl.UltraTabControl _tabControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage _ultraTabSharedControlsPage1;
        private Infragistics.Win.Misc.UltraPanel _pnlBottomPanel;
        private Infragistics.Win.Misc.UltraButton _btnOk;
        private Infragistics.Win.Misc.UltraButton _btnCancel;
        private Infragistics.Win.Misc.UltraButton _btnHelp;
        private Infragistics.Win.Misc.UltraButton _btnAcknoledge;
        private Infragistics.Win.Misc.UltraButton _btnApprove;
        #endregion Top Form

        #region Top Panel

        private Infragistics.Win.Misc.UltraLabel _lblNotes;
        private Infragistics.Win.Misc.UltraLabel _lblEffectiveDate;
        private Infragistics.Win.Misc.UltraLabel _lblStatus;
        private Infragistics.Win.Misc.UltraLabel _lblReference;
        private Infragistics.Win.Misc.UltraLabel _lblStyle;
        private Infragistics.Win.Misc.UltraLabel _lblTitle;
        #endregion Top Panel

        #region Tab Control

        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl _ultraTabPageControl1;

        #region Contents Tab

        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl _ultraTabPageControl2;

        #endregion Contents Tab

        #region Charges Tab

        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl _ultraTabPageControl3;

        #endregion Charges Tab

        #region History Tab


        #endregion History Tab

        #region Order Details Tab

        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl _ultraTabPageControl4;

        #endregion Order Details Tab
        #endregion Tab Control

        #region Top Panel Text Boxes

        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtTitle;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtNotes;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtStyle;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtReference;

        #endregion Top Panel Text Boxes

        #region ddStop, StartGrid
        private Infragistics.Win.Misc.UltraButton _btnStores;
        private Infragistics.Win.UltraWinSchedule.UltraCalendarCombo _dteEffectiveDate;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor _dteEffectiveTime;
        private Infragistics.Win.UltraWinGrid.UltraGrid _grdStores;
        private Infragistics.Win.Misc.UltraLabel _lblStores;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _txtStatus;
        
        #endregion

        #region Contents Tab

        private Infragistics.Win.Misc.UltraButton _btnFormula;
        private Infragistics.Win.Misc.UltraButton _btnDeleteRow;
        private Infragistics.Win.Misc.UltraButton _btnAddRow;
        #endregion Contents Tab

        #region Charges Tab

        private Infragistics.Win.Misc.UltraButton _btnDeleteChargeRow;
        private Infragistics.Win.Misc.UltraButton _btnAddChargeRow;
        #endregion Charges Tab

        #region Grids

        private Infragistics.Win.UltraWinGrid.UltraGrid _grdContents;
        private Infragistics.Win.UltraWinGrid.UltraGrid _grdCharges;
        private Infragistics.Win.Misc.UltraLabel _lblContents;
        private Infragistics.Win.UltraWinGrid.UltraGrid _grdHistory;
        private System.Windows.Forms.SplitContainer _spcWkshDetails;

        #endregion
        #region order details

        #endregion

        #region GMROI

        private Infragistics.Win.Misc.UltraPanel _pnlGMROI;
        private Infragistics.Win.UltraWinGrid.UltraGrid _grdGMROI;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor _cmbGMROI;
        private Infragistics.Win.Misc.UltraLabel _lblGMROIDetails;
        private Infragistics.Win.Misc.UltraButton _btnShowHideGMROI;
        #endregion
        #endregion Forms controls

        #region Non Forms controls
        private DataTable dtItemReorder;

        private System.Collections.Hashtable ht = new System.Collections.Hashtable();

        #endregion
        #region Action Menus
        private System.Windows.Forms.ContextMenuStrip menu = new System.Windows.Forms.ContextMenuStrip();
        private string strDatatypeForPest = "";
        private Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2Contents = new Infragistics.Win.UltraWinTabControl.UltraTab();
        private Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4Charges = new Infragistics.Win.UltraWinTabControl.UltraTab();
 
        #endregion

        
        #region PriceFields Business Object
        private boPriceFields _boPriceFields = new boPriceFields();
        private List<PriceField> _PriceInList = new List<PriceField>();
        #endregion

        /// <summary>
        /// The controller's GMROI event keeps a reference to this manager for as long as the
        /// handler stays attached, and nothing shown here detaches it.
        /// </summary>
        public WorksheetDetailViewManager(WorksheetDetailController controller)
        {
            _controller = controller;
            _controller.GMROI.onCompleted += new EventHandler<Services.Data.GMROI.GMROI.workerArgs>(GMROI_onCompleted);
        }

        /// <summary>
        /// Acts only on the OrderHistory view option and ignores every other option. It rebinds the
        /// GMROI grid and then reformats it, so the form controls must already be assigned when the
        /// event fires.
        /// </summary>
        private void GMROI_onCompleted(object sender, Services.Data.GMROI.GMROI.workerArgs e)
        {
            if (e.viewOption == GMROIViewOption.OrderHistory)
            {
                _grdGMROI.DataSource = _controller.GMROI.OrderHistory;
                formatOrderHistory();
            }
        }

        /// <summary>
        /// Returns this so the call can be chained, as in new
        /// WorksheetDetailViewManager(controller).SetContext(context).
        /// </summary>
        public WorksheetDetailViewManager SetContext(DetailContext context)
        {
            this._context = context;
            return this;
        }

        #region IWorksheetDetailViewModel

        /// <summary>
        /// The setter copies the title into the form's window caption as well as the text box; the
        /// getter trims only what the text box holds.
        /// </summary>
        string IWorksheetDetailViewModel.Title
        {
            get { return _txtTitle.Text.Trim(); }
            set
            {
                _txtTitle.Text = value;
                _form.Text = value;
            }
        }
        string IWorksheetDetailViewModel.Style
        {
            get { return _txtStyle.Text.Trim(); }
            set { _txtStyle.Text = value; }
        }
        string IWorksheetDetailViewModel.Reference
        {
            get { return _txtReference.Text.Trim(); }
            set { _txtReference.Text = value; }
        }
        string IWorksheetDetailViewModel.Status
        {
            get { return _txtStatus.Text.Trim(); }
            set { _txtStatus.Text = value; }
        }
        /// <summary>
        /// The getter adds the time editor's time of day to the calendar's date. Because the
        /// addition is on nullable types, an empty value in either editor makes the result null.
        /// For example, a date read as midnight plus a time of 14:30 gives that day at 14:30.
        /// </summary>
        DateTime? IWorksheetDetailViewModel.EffectiveDate
        {
            get
            {
                DateTime? date = ((DateTime?) _dteEffectiveDate.Value)?.Date;
                TimeSpan? time = ((DateTime?) _dteEffectiveTime.Value)?.TimeOfDay;
                return date + time;
            }
            set
            {
                this._dteEffectiveDate.Value = value?.Date;
                // The time editor receives the full DateTime, but the getter reads only its
                // TimeOfDay, so the date part stored there has no effect.
                this._dteEffectiveTime.Value = value;
            }
        }
        string IWorksheetDetailViewModel.Notes
        {
            get { return _txtNotes.Text.Trim(); }
            set { _txtNotes.Text = value; }
        }
        /// <summary>
        /// The getter reports whether the delete-row button is enabled. For a copy, the setter
        /// leaves that button unchanged, so reading this property back can differ from the last
        /// value written.
        /// </summary>
        bool IWorksheetDetailViewModel.CanApprove
        {
            get { return ((Control) _btnDeleteRow).Enabled; }
            set
            {
                // A copy always shows the OK button and leaves the add and delete buttons as they
                // were, whatever value is passed in.
                if (_context.IsCopy)
                {
                    _btnOk.Visible = true;
                }
                else
                {
                    _btnAddRow.Enabled = _btnDeleteRow.Enabled = _btnOk.Visible = value;
                }
                // These lines run for copies and non-copies alike. The header editors become
                // read-only, and grid updates and deletes are blocked, whenever value is false.
                _txtTitle.ReadOnly = _txtNotes.ReadOnly = _dteEffectiveDate.ReadOnly = _dteEffectiveTime.ReadOnly = !value;
                _grdContents.DisplayLayout.Override.AllowUpdate = value
                    ? DefaultableBoolean.True
                    : DefaultableBoolean.False;
                _grdContents.DisplayLayout.Override.AllowDelete = value
                    ? DefaultableBoolean.True
                    : DefaultableBoolean.False;
            }
        }

        bool IWorksheetDetailViewModel.CanApproveWorksheet
        {
            set { _btnApprove.Enabled = value; }
        }
        /// <summary>
        /// The getter casts the grid's data source to a DataView, so it throws unless the setter
        /// bound a view first. It then wraps a copy of the underlying table in a new DataSet, so
        /// edits to the result do not reach the grid, and the view's ID DESC sort does not carry
        /// over to the copy.
        /// </summary>
        DataSet IWorksheetDetailViewModel.Stores
        {
            get
            {
                var ds = new DataSet();
                ds.Tables.Add(((DataView) _grdStores.DataSource).Table.Copy());
                return ds;
            }
            set
            {
                // AcceptChanges resets every row's state to unchanged before binding, so the grid
                // starts with no pending edits.
                value?.AcceptChanges();
                DataView dv = value.Tables[0].DefaultView;
                // With a descending sort the highest ID appears first, for example IDs 3, 7 and 5
                // display as 7, 5, 3.
                dv.Sort = "ID DESC";
                _grdStores.DataSource = dv;
                _grdStores.DataBind();
                _grdStores.Refresh();

                // Only Status, Store and FromTo stay visible, and FromTo has a blank header. ID
                // and every column not named here are hidden.
                foreach (var column in _grdStores.DisplayLayout.Bands[0].Columns)
                {
                    switch (column.Key)
                    {
                        case "Status":
                            column.Header.Caption = AppResource.LBL_STATUS;
                            break;
                        case "Store":
                            column.Header.Caption = CentralResource.MNU_STORE;
                            break;
                        case "FromTo":
                            column.Header.Caption = string.Empty;
                            break;
                        case "ID":
                            column.Hidden = true;
                            break;
                        default:
                            column.Hidden = true;
                            break;
                    }
                }
            }
        }
        #endregion IWorksheetDetailViewModel  

        #region IWorksheetPODetailViewModel
        /// <summary>
        /// The getter casts the data source back to a DataSet, so it relies on the setter having
        /// bound a DataSet rather than some other source.
        /// </summary>
        DataSet IWorksheetPODetailViewModel.Charges
        {
            get
            {
                return (DataSet)_grdCharges.DataSource;
            }

            set
            {
                _grdCharges.DataSource = value;

                // The grid's row count is read right after binding. A DataSet with zero rows
                // disables the delete-charge button, and any rows enable it.
                _btnDeleteChargeRow.Enabled = _grdCharges.Rows.Count > 0;

                // Code and description are grey and read-only, while quantity, price and tax rate
                // can be edited. Price and extended use the "c" currency format, and extended is
                // also grey and read-only. Every other column is hidden.
                foreach (var column in _grdCharges.DisplayLayout.Bands[0].Columns)
                {
                    switch (column.Key)
                    {
                        case "ItemLookupCode":
                            column.Header.Caption = AppResource.COL_CAP_CODE;
                                column.CellAppearance.BackColor = Color.Gainsboro;
                                column.CellActivation = Activation.NoEdit;
                            break;
                        case "ItemDescription":
                            column.Header.Caption = AppResource.DESCRIPTION_CAPTION;
                            column.CellAppearance.BackColor = Color.Gainsboro;
                            column.CellActivation = Activation.NoEdit;
                            break;
                        case "Quantity":
                            column.Header.Caption = AppResource.LBL_QUANTITY;
                            column.CellActivation = Activation.AllowEdit;
                            break;
                        case "Price":
                            column.Header.Caption = AppResource.LBL_PRICE;
                            column.CellActivation = Activation.AllowEdit;
                            column.Format = "c";
                            break;
                        case "Extended":
                            column.Header.Caption = AppResource.LBL_EXTENDED;
                            column.CellActivation = Activation.NoEdit;
                            column.CellAppearance.BackColor = Color.Gainsboro;
                            column.Format = "c";
                            break;
                        // The DropDownList style limits the tax cell to entries in
                        // ItemTaxValueListCharges, so free text cannot be typed into it.
                        case "TaxRate":
                            column.Header.Caption = CentralResource.LBL_PURCHASE_TAX;
                            column.CellActivation = Activation.AllowEdit;
                            column.ValueList = this.ItemTaxValueListCharges;
                            column.Style = ColumnStyle.DropDownList;
                            column.CellActivation = Activation.AllowEdit;
                            break;
                        default:
                            column.Hidden = true;
                            break;
                    }
                }
            }
        }
        #endregion IWorksheetPODetailViewModel
    }
}
