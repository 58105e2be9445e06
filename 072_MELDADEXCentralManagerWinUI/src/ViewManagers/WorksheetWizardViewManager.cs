/*
 * Builds and runs the multi-page worksheet wizard dialog. It creates every page's controls in
 * code, picks which panels make up the page sequence for the wizard kind held in the context, and
 * exposes the user's choices through several view-model interfaces that the controller reads.
 * SetContext must run before Initialize, because Initialize, GetPages, WorkSheetTitle and the
 * default title all branch on the context's DataSource. When the form is shown, the controller is
 * started with this object; Next and Back hand off to the controller, and setting PageIndex shows
 * one panel and relabels the buttons. FinishWizard closes the dialog, reports what was created,
 * and then either calls the context's closing callback or opens a list or detail form for the
 * result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinSchedule;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.UserControls;
using MELDADEX.Central.Models;
using MELDADEX.APP.Common;
using MELDADEX.APP.DB;
using MELDADEX.APP.Forms;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Services;
using MELDADEX.Central.Manager.Services.Extensions;
using MELDADEX.Central.Manager.Services.StaticHelpers;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Item;
using MELDADEX.Central.Manager.WinUI.Properties;
using Appearance = Infragistics.Win.Appearance;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
	/// <summary>
	/// One object implements the general wizard view model and the inventory-transfer, order-method
	/// and PO-planner view models, so the controller talks to a single instance whatever the wizard
	/// kind. Members that belong to another kind read controls on panels that are not in this
	/// kind's page list.
	/// </summary>
	public class WorksheetWizardViewManager : IViewManager<WorksheetWizardForm>, IWorksheetWizardViewModel
		, IWorksheetWizard_InvTranfer_MoveInventoryViewModel
        , IWorksheetWizard_PO_InvTransfer_OrderMethodViewModel
        , IWorksheetWizardPOPlannerViewModel
        , IWorksheetWizardPOPlannerOrderMethodViewModel
	{
		#region Fields

		/// <summary>
		/// Item-filter conditions that are edited through the ItemFilter dialog and shown in
		/// _ugItemFilterBoxPage3. It is null until Initialize creates an empty collection. While it
		/// is null, FilterFields returns an empty list and SelectedItemFilter returns an empty
		/// string.
		/// </summary>
		private rrFilterConditionsEdit _rrFilterConditionsEdit = null;

		/// <summary>
		/// Lowest page index, reported to the controller. The PageIndex setter clamps to the
		/// literal 0, which has the same value.
		/// </summary>
		private const int MinPageIndex = 0;

		/// <summary>
		/// Numeric code chosen per DataSource in SetContext and returned unchanged by
		/// IWorksheetWizardViewModel.style. It stays at its previous value, 0 on a new instance,
		/// for kinds that SetContext does not list.
		/// </summary>
		private int style;

		/// <summary>
		/// Controller that receives this object as its view model in OnFormShown and decides page
		/// moves for Next and Back.
		/// </summary>
		private readonly WorksheetWizardController _controller;
		/// <summary>
		/// Set by SetContext. Initialize, GetPages, WorkSheetTitle, SelectedStores and FinishWizard
		/// all read it, so it must be set before Initialize runs.
		/// </summary>
		private PopUpDetailContext _context;
		private WorksheetWizardForm _form;

		private UltraButton _buttonBack;
		private UltraButton _buttonNext;
		private UltraButton _buttonCancel;
		private UltraLabel _lowerHorz;
		private UltraPanel _page1;
		private UltraPanel _page2;
		private UltraPanel _page3;
		private UltraPanel _page4;
		private UltraPanel _page5;
		private UltraPanel _panelStoreGroup;
		/// <summary>
		/// Ordered panels for the current wizard kind, taken from GetPages. An index into this
		/// array is the page index, so its length fixes MaxPageIndex; for example, four panels give
		/// a last index of 3.
		/// </summary>
		private UltraPanel[] _pages;
		private UltraLabel _lblApplyToPage1;
		private UltraLabel _lblStoresPage1;
		private UltraLabel _lblApplyToStoreGroups;
		private UltraLabel _lblStoreGroups;
		private UltraTextEditor _txtOneOrMorePage1;
		private UltraTextEditor _txtOneOrMoreSG;
		private UltraButton _buttonRegionsPage1;
		private UltraButton _buttonNonePage1;
		private UltraButton _buttonAllPage1;
		private UltraCheckEditor _createIndividualWorksheetPerStorePage1;
		private UltraListView _listOfStoresBoxPage1;
		private UltraCalendarCombo _dteEffectiveDatePage2;
		private UltraDateTimeEditor _dteEffectiveTimePage2;
		private UltraLabel _lblEffectiveDateTimePage2;
		private UltraLabel _lblWorksheetTitlePage2;
		private UltraTextEditor _txtWorksheetTitlePage2;
		private UltraOptionSet _setFilterOptionsPage3;
		private UltraCheckEditor _setExcludeInactivePage3;
		private UltraListView _listOfFiltersBoxPage3;
		private UltraGrid _ugItemFilterBoxPage3;
		private UltraButton _buttonNonePage3;
		private UltraButton _buttonAllPage3;
		private UltraButton _buttonFilterPage3;
		private UltraPanel _imageFinishSidePage4;
		private UltraLabel _lblFinishTitlePage4;
		private UltraLabel _lblFinishLine1Page4;
		private UltraLabel _lblFinishLine2Page4;
		private UltraButton _buttonNonePage4;
		private UltraButton _buttonAllPage4;
		private UltraLabel _lblDescriptionPage1;
		private UltraLabel _lblTitlePage1;
		private UltraLabel _upperHorzPage1;
		private UltraLabel _lblDescriptionPage2;
		private UltraLabel _lblTitlePage2;
		private UltraLabel _upperHorzPage2;
		private UltraLabel _lblDescriptionPage3;
		private UltraLabel _lblTitlePage3;
		private UltraLabel _upperHorzPage3;
		private UltraLabel _lblDescriptionPage5;
		private UltraLabel _lblTitlePage5;
		private UltraLabel _upperHorzPage5;
		private EntityStoreGroupsUserControl _storeGroupControl;
		private UltraPanel _pnlPOPlanner_page1;
		private UltraLabel ultraLabel4;
		private UltraListView _lstPOPlanner_Page1Stores;
		private UltraGroupBox _grpPOPlannerInvDelivery;
		private UltraComboEditor _cmb_POPlanner_Page1_DeliverToStore;
		private UltraGrid _ugShowFilterItem;
		private UltraOptionSet _optPoPlannerInvDelivery;
		private UltraLabel _poPlannerPage1Title;
		private UltraLabel _poPlannerPage1Desc;
		private UltraLabel _poPlannerPage1HorzLine;
		private UltraButton _btnAllStores;
		private UltraButton _btnNoneStores;
		private UltraPanel _poPlannerPageOrderMethod;
		private UltraGroupBox _grpSupplierSelection;
		private UltraOptionSet optSupplierSelectionMethod;
		private UltraGroupBox grpOrderMethod;
		public UltraLabel ultraLabel12;
		private UltraNumericEditor txtOrderItemsAtFixedQty;
		private UltraDateTimeEditor dtOrderSoldStartDate;
		private UltraLabel lblItemLastSoldDate;
		private UltraDateTimeEditor dtItemRecentlySoldEndDate;
		private UltraLabel lblItemRecentlySoldStartDate;
		private UltraOptionSet optOrderMethod;
		private UltraLabel lblPurchaseOrderInfo;
		private UltraLabel lblSpecifyOrderMethod;
		private UltraLabel lblHZLineOrderMetod;
		private UltraPanel invTransfer_page1;
		private UltraLabel lblMoveInvTo;
		private UltraListView _lstInvTransfer_Page1Stores;
		private UltraComboEditor _cmb_InvTransfer_MoveInvTransferFrom;
		private UltraLabel _invTransferPage1Title;
		private UltraLabel _InvTrPage1Desc;
		private UltraLabel _InvTrPage1HorzLine;
		private UltraLabel lblTrInvFrom;
		private UltraButton btnInvTrPage1_SelectNoneStores;
		private UltraButton btnInvTrPage1_SelectAllStores;
		private UltraPanel _page3SW;
		/// <summary>
		/// Stays -1 until the controller first sets PageIndex, so before that no page counts as
		/// current and the page-1 date check in OnButtonNextClick does not apply.
		/// </summary>
		private int _pageIndex = -1;

		#endregion

		#region Constructors

		public WorksheetWizardViewManager(WorksheetWizardController controller)
		{
			// Only keeps the controller. No control exists until Initialize runs, and the context
			// arrives separately through SetContext.
			_controller = controller;
		}

		#endregion

		#region IWorksheetWizardViewModel implementation

		int IWorksheetWizardViewModel.PageIndex
		{
			get { return _pageIndex; }
			set
			{
				// Clamps the requested index into the range 0 to MaxPageIndex. With four pages, 7
				// becomes 3 and -2 becomes 0, so stepping past either end lands on the first or
				// last page instead of failing on the array. This needs _pages, which Initialize
				// sets.
				_pageIndex = Math.Max(Math.Min(value, MaxPageIndex), 0);
				// Makes only the panel at the current index visible and hides every other panel in
				// _pages. The panels overlap in the same area of the form, so exactly one page
				// shows at a time.
				for (int i = 0; i < _pages.Length; ++i)
				{
					_pages[i].Visible = (_pageIndex == i);
					_pages[i].BringToFront();
				}

				// Back is disabled on the first page, and Next is relabeled Finish on the last
				// one. With the three-page CreateCommentsForEmployee list, Finish appears at index
				// 2; with the five-page PO planner list, it appears at index 4.
				_buttonBack.Enabled = (_pageIndex != 0);
				_buttonNext.Text = (_pageIndex == MaxPageIndex) ? AppResource.CMD_FINISH : AppResource.CMD_NEXT;
			}
		}

		private int MaxPageIndex
		{
			// Last valid page index, one less than the number of panels in _pages. It depends on
			// Initialize having filled _pages.
			get { return _pages.Count() - 1; }
		}

		int IWorksheetWizardViewModel.MinPageIndex
		{
			get { return MinPageIndex; }
		}

		int IWorksheetWizardViewModel.MaxPageIndex
		{
			get { return MaxPageIndex; }
		}

		bool IWorksheetWizardViewModel.CreateWorksheet308PerStore
		{
			// Reads the per-store checkbox. Initialize makes that box visible only for
			// UpdateMinMax, so for other kinds it keeps its unchecked state and this returns
			// false.
			get { return _createIndividualWorksheetPerStorePage1.Checked; }
		}

		WizardFilterType IWorksheetWizardViewModel.Filter
		{
			// Casts the DataValue of the checked option to WizardFilterType. Initialize adds
			// options with DataValues 0 to 4 and checks index 0, so a checked item exists after
			// setup.
			get { return (WizardFilterType)_setFilterOptionsPage3.CheckedItem.DataValue; }
		}

		bool IWorksheetWizardViewModel.ExcludeInactived
		{
			get { return _setExcludeInactivePage3.Checked; }
		}

		DateTime? IWorksheetWizardViewModel.EffectiveDate
		{
			get
			{
				// Combines the date part of the calendar combo with the time of day from the
				// separate time editor. For example, a calendar value of day D at 00:00 and a time
				// editor showing 14:30:00 give day D at 14:30:00. With no date the result is null,
				// and the lifted addition also gives null when the time part is null.
				DateTime? datePart = (DateTime?)_dteEffectiveDatePage2.Value;
				DateTime? effectiveDate = (datePart != null) ? datePart.Value.Date : (DateTime?)null;
				datePart = (DateTime?)_dteEffectiveTimePage2.Value;
				TimeSpan? effectiveTimePart = (datePart != null) ? datePart.Value.TimeOfDay : (TimeSpan?)null;

				return (effectiveDate != null) ? effectiveDate + effectiveTimePart : (DateTime?)null;
			}
		}

		string IWorksheetWizardViewModel.Title
		{
			// Returns the page-2 title text with surrounding spaces removed. MaxLength, set to 50
			// in Initialize, caps it before trimming, so the result is at most 50 characters.
			get { return _txtWorksheetTitlePage2.Text.Trim(); }
		}

		IdAndName[] IWorksheetWizardViewModel.SelectedStores
		{
			get
			{
				// Each wizard kind picks its stores in a different list. Inventory transfer and
				// the PO planner have their own first pages; every other kind uses the page-1
				// list. The SetStores methods write each store's Id as the item key in text form,
				// so Convert.ToInt32 turns the keys back into Ids.
				switch (_context.DataSource)
				{
					case DataSourceKind.InventoryTransfer:
						return _lstInvTransfer_Page1Stores.CheckedItems.Select(si => new IdAndName(Convert.ToInt32(si.Key), si.Text)).ToArray();
					case DataSourceKind.POPlanner:
						return _lstPOPlanner_Page1Stores.CheckedItems.Select(si => new IdAndName(Convert.ToInt32(si.Key), si.Text)).ToArray();
				}
				return _listOfStoresBoxPage1.CheckedItems.Select(si => new IdAndName(Convert.ToInt32(si.Key), si.Text)).ToArray();
			}
		}

		public IEnumerable<string> FilterFields
		{
			get
			{
				// Collects the column name of every item-filter condition in order, one entry per
				// condition with duplicates kept. The list is empty when the conditions collection
				// has no entries or has not been created.
				var list = new List<string>();
				if (_rrFilterConditionsEdit != null)
				{
					foreach (rrFilterConditionEdit item in _rrFilterConditionsEdit)
					{
						list.Add(item.Column.Name);
					}
				}
				return list;
			}
		}

		int[] IWorksheetWizardViewModel.SelectedFilterIds
		{
			// Ids of the checked page-3 items. SetFilterCheckboxes stores each Id as text in the
			// item key, and this converts it back.
			get { return _listOfFiltersBoxPage3.CheckedItems.Select(si => Convert.ToInt32(si.Key)).ToArray(); }
		}

		/// <summary>
		/// The item filter's conditions as the SQL condition the item queries take, joined as the
		/// store group wizard joins its own; empty without conditions.
		/// </summary>
		string IWorksheetWizardViewModel.SelectedItemFilter
		{
			get
			{
				var condition = new System.Text.StringBuilder();
				// Without a conditions collection there is nothing to translate, so the result is
				// an empty string.
				if (_rrFilterConditionsEdit == null)
					return string.Empty;
				foreach (rrFilterConditionEdit filter in _rrFilterConditionsEdit)
				{
					// The first condition gets no joining word because the builder is still empty.
					// Each later condition is joined by AND when its Name contains "AND", and by
					// OR otherwise. For example, c1, then c2 with AND in its name, then c3 without
					// it, read "c1 AND c2 OR c3".
					if (condition.Length > 0)
						condition.AppendFormat(" {0} ", filter.Name.Contains("AND") ? "AND" : "OR");
					// For IsNull and Between, the text built by FormatValue is used alone, padded
					// with spaces, with no column name or operator placed in front. For every
					// other operator, the line is written as column name, operator text and
					// formatted value.
					if (filter.Operator == rrFilterComparisionOperator.IsNull || filter.Operator == rrFilterComparisionOperator.Between)
						condition.AppendFormat(" {0} ", rrCFilterCommon.FormatValue(filter.Operator, filter.Column, filter.Value, filter.Value2, true, null));
					else
						condition.AppendFormat("{0} {1} {2}", filter.Column.Name, rrFilterCommon.Operator(filter.Operator),
							rrCFilterCommon.FormatValue(filter.Operator, filter.Column, filter.Value, filter.Value2, true, null));
				}
				return condition.ToString();
			}
		}


		int[] IWorksheetWizardViewModel.SelectedMatrixCompItemsID
		{
			// Returns the Ids of matrix rows whose Status cell converts to 1. The All and None
			// buttons store true or false in that cell, and Convert.ToInt16 maps true to 1 and
			// false to 0, so exactly the checked rows are returned.
			get { return _ugShowFilterItem.Rows.Where(rw => Convert.ToInt16(rw.Cells["Status"].Value) == 1).Select(r => Convert.ToInt32(r.Cells["Id"].Value)).ToArray(); }
		}

		void IWorksheetWizardViewModel.SetStores(IdAndName[] stores)
		{
			// Replaces the whole page-1 store list. Each item's key is the store Id as text and
			// its display text is the store name; SelectedStores reads both back.
			_listOfStoresBoxPage1.Items.Clear();

			foreach (var item in stores)
				_listOfStoresBoxPage1.Items.Add(item.Id.ToString(), item.Name);

			// Enables All and None first, then disables both if the array added nothing, so an
			// empty store array leaves them unusable.
			_buttonAllPage1.Enabled = _buttonNonePage1.Enabled = true;
			if (_listOfStoresBoxPage1.Items.Count <= 0)
			{
				_buttonAllPage1.Enabled = _buttonNonePage1.Enabled = false;
			}
		}

		private void _ugShowFilterItem_InitializeLayout(object sender, InitializeLayoutEventArgs e)
		{
			// Runs when the matrix grid binds its data. Only the editable Status checkbox and the
			// read-only, grey ItemLookupCode and Description columns remain visible; every other
			// property of the bound items becomes a hidden column.
			_ugShowFilterItem.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
			_ugShowFilterItem.DisplayLayout.ViewStyleBand = ViewStyleBand.Vertical;
			_ugShowFilterItem.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;

			foreach (var column in _ugShowFilterItem.DisplayLayout.Bands[0].Columns)
			{
				switch (column.Key)
				{
					case "Status":
						column.Header.Caption = "";
						column.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
						column.CellActivation = Activation.AllowEdit;
						break;

					case "ItemLookupCode":
						column.Header.Caption = AppResource.LBL_LOOKUP_CODE;
						column.CellAppearance.BackColor = Color.Gainsboro;
						column.CellActivation = Activation.NoEdit;
						break;

					case "Description":
						column.Header.Caption = AppResource.FLD_ITEM_DESC;
						column.CellAppearance.BackColor = Color.Gainsboro;
						column.CellActivation = Activation.NoEdit;
						break;

					default:
						column.Hidden = true;
						break;
				}
			}
		}

		void IWorksheetWizardViewModel.SetMatrixItems(ItemClassModel[] itemClassModel)
		{

			// Binds a new list copied from the array and refreshes the grid, which raises
			// _ugShowFilterItem_InitializeLayout to set up the columns. Each row's Status cell is
			// later read by SelectedMatrixCompItemsID.
			_ugShowFilterItem.DataSource = new List<ItemClassModel>(itemClassModel);
			_ugShowFilterItem.Refresh();

		}

		void IWorksheetWizardViewModel.SetClearItemsList()
		{
			// Empties the page-3 check list but leaves the All and None buttons in whatever
			// enabled state they had.
			_listOfFiltersBoxPage3.Items.Clear();
		}

		void IWorksheetWizardViewModel.SetFilterCheckboxes(IdAndName[] departments)
		{
			// Fills the page-3 check list from the given Id and name pairs, using the Id text as
			// each key so SelectedFilterIds can convert it back.
			_listOfFiltersBoxPage3.Items.Clear();

			foreach (var item in departments)
				_listOfFiltersBoxPage3.Items.Add(item.Id.ToString(), item.Name);


			// As in SetStores, All and None are enabled only when at least one entry was added.
			_buttonAllPage3.Enabled = _buttonNonePage3.Enabled = true;
			if (_listOfFiltersBoxPage3.Items.Count <= 0)
			{
				_buttonAllPage3.Enabled = _buttonNonePage3.Enabled = false;
			}

		}

		void IWorksheetWizardViewModel.FinishWizard(WorksheetWizardState state)
		{
			// The owner is captured before Close, so the follow-on form can still be parented to
			// it after this dialog is gone.
			var owner = _form.Owner;
			_form.Close();

			// Counts worksheet-and-store pairs, not distinct worksheets. Below, count only decides
			// whether a follow-on form opens, while the messages for transfers and worksheets
			// count distinct worksheet Ids.
			int count = state.WorksheetsAndStores.Count();

			// A master-PO state reports its MasterPOCount and the pair count, and passes
			// Environment.NewLine as the third format argument.
			if (state is WorksheetWizardMasterPOState)
			{
				var poState = (WorksheetWizardMasterPOState)state;
				MessageBox.Show(string.Format(CentralResource.MSG_PURCHASEORDER_CREATED, poState.MasterPOCount, count, Environment.NewLine), CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			else if (_context.DataSource == DataSourceKind.InventoryTransfer)
			{
				// Transfer orders, and worksheets in the next branch, are counted as distinct
				// Item1.ID values. For example, three pairs that share one worksheet report 1.
				MessageBox.Show(state.WorksheetsAndStores.Select(o => o.Item1.ID).Distinct().Count() + " " + CentralResource.LBL_TRANSFERORDERS_CREATED, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			else
			{
				MessageBox.Show(state.WorksheetsAndStores.Select(o => o.Item1.ID).Distinct().Count() + " " + CentralResource.LBL_WORKSHEETS_CREATED, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			
			// When the caller supplied a closing callback, that callback takes over and no
			// worksheet form is opened, even when worksheets were created.
			if (_context.OnPopupDialogClosed != null)
			{
				_context.OnPopupDialogClosed();
				return;
			}

			// Nothing was created, so there is no worksheet to open.
			if (count == 0)
				return;

			// Opens the list form when several worksheets may result and the detail form
			// otherwise; ShouldShowListOfWorkSheet makes the choice.
			Type worksheetForm = ShouldShowListOfWorkSheet(_context) ? typeof(ListOfWorksheetsForm) : typeof(WorksheetDetailForm);
			// True only when the per-store box is clear and the wizard is not UpdateMinMax with
			// exactly one page-1 store checked. UpdateMinMax with 1 checked store gives false,
			// UpdateMinMax with 3 gives true, and a checked per-store box gives false in every
			// case.
			var isMultipleStoreInOneWorksheet = _createIndividualWorksheetPerStorePage1.Checked == false &&
			                                    (_context.DataSource != DataSourceKind.UpdateMinMax
			                                     || _listOfStoresBoxPage1.CheckedItems.Count != 1);
			var context = new WizardDetailContext
			{
				WizardState = state,
				DataSource = _context.DataSource,
				IsMultipleStoreInOneWorksheet = isMultipleStoreInOneWorksheet
			};
			
			// The detail form shows a single worksheet, so it receives the first pair's worksheet
			// Id. count is above zero here, so a first pair exists.
			if (ShouldShowListOfWorkSheet(_context) == false)
				context.ID = state.WorksheetsAndStores.FirstOrDefault().Item1.ID;

			// Creates the chosen form through a constructor that takes the context object. The
			// form is owned by the captured owner and shown modally.
			Action showUI = () =>
			                {
				                Form form = (Form)Activator.CreateInstance(worksheetForm, context);
				                form.Owner = owner;
				                form.ShowDialog();
			                };

			// Opening is scheduled through UIHelper.SetTimeout with a delay of 200, after this
			// dialog has closed. If the callback runs off the owner's thread, it is marshalled
			// there with Invoke, because WinForms forms must be created and shown on their owner's
			// UI thread.
			UIHelper.SetTimeout(200, () =>
			                         {
				                         if (owner.InvokeRequired)
				                         {
					                         owner.Invoke(new MethodInvoker(() => showUI()));
					                         return;
				                         }

				                         showUI();
			                         });
		}

		private bool ShouldShowListOfWorkSheet(PopUpDetailContext context)
		{
			// Shows a list when the wizard kind does not combine stores into one worksheet, or
			// when the user asked for one worksheet per store. Both cases can produce several
			// worksheets.
			return context.DataSource.IsMultipleStoreInOneWorksheet() == false || _createIndividualWorksheetPerStorePage1.Checked;
		}

		void IWorksheetWizardViewModel.InitializeStoreGroups(IEnumerable<EntityStoreGroupModel> storeGroups)
		{
			// Binds the groups to the store group control's grid. The empty data member binds to
			// the collection itself.
			_storeGroupControl.StoreGroups.SetDataBinding(storeGroups, "");
		}

		#endregion

		int IWorksheetWizardViewModel.style
		{
			// Returns the code chosen in SetContext; the controller reads it through the
			// view-model interface.
			get { return style; }
		}

		#region Members

		private async void OnFormShown(object sender, EventArgs e)
		{
			// Starts the controller only once the form is on screen. It passes this object, which
			// implements all the wizard view-model interfaces, together with the context; the
			// controller works through those members.
			await _controller.InitializeAsync(this, _context);
		}

		private void OnButtonCancelClick(object sender, EventArgs e)
		{
			// Closes the dialog without calling the controller, so nothing is created.
			_form.Close();
		}

		private async void OnButtonNextClick(object sender, EventArgs e)
		{
			// Index 1 is the effective-date page in every page list from GetPages. A blank date is
			// therefore rejected here, before the controller is asked to move on.
			if (_pageIndex == 1 && string.IsNullOrEmpty(_dteEffectiveDatePage2.Text))
			{
				MessageBox.Show(CentralResource.MESSAGE_EFFECTIVE_DATE_CANNOT_BE_BLANK, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			// Next stays disabled while the controller works, so a second click cannot start
			// another page change before the first one finishes.
			_buttonNext.Enabled = false;
			using (var cursor = new WaitCursor())
			{
				// The controller returns null when the step succeeded and a message text when it
				// did not.
				string errorMessage = await _controller.NextPageOrGetErrorMessageAsync();
				if (errorMessage != null)
				{
					// The wait cursor is disposed before the message box opens, so the user sees a
					// normal pointer while reading the message.
					cursor.Dispose();
					MessageBox.Show(errorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			// Next is re-enabled whether or not the step succeeded.
			_buttonNext.Enabled = true;
		}

		private async void OnButtonBackClick(object sender, EventArgs e)
		{
			// Leaves moving back entirely to the controller, including any page-index change.
			await _controller.PreviousPageAsync();
		}

		private void CheckAllIn(UltraListView list, bool makeChecked)
		{
			// Sets every item in the list view to checked or unchecked. All the All and None
			// buttons on the store and filter lists use this.
			foreach (UltraListViewItem item in list.Items)
				item.CheckState = makeChecked ? CheckState.Checked : CheckState.Unchecked;
		}

		private void CheckMatrixAllIn(UltraGrid grdlist, bool makeChecked)
		{
			// Writes true or false into the Status cell of every row and leaves other cells alone.
			// SelectedMatrixCompItemsID later reads these cells.
			foreach (UltraGridRow row in grdlist.Rows)
			{
				foreach (UltraGridCell cell in row.Cells)
				{
					if (cell.Column.Key == "Status")
						cell.Value = makeChecked;
				}
			}
		}

		public WorksheetWizardViewManager SetContext(PopUpDetailContext context)
		{
			// Stores the context and then chooses the style code for its DataSource. Because
			// Initialize reads this context, this call must come first; it returns this so the
			// calls can be chained.
			_context = context;

			switch (_context.DataSource)
			{
				case DataSourceKind.UpdateMatrix:
					style = 252;
					break;

				case DataSourceKind.UpdatePrices:
					style = 251;
					break;

				case DataSourceKind.ItemPriceChange:
					style = 304;
					break;

				case DataSourceKind.UpdateMinMax:
					style = 308;
					break;

				case DataSourceKind.DownLoadItems:
					style = 261;
					break;

				case DataSourceKind.AdjustItemSalesTax:
					style = 320;
					break;

				case DataSourceKind.POPlanner:
					style = 340;
					break;

				case DataSourceKind.InventoryTransfer:
					style = 330;
					break;
				case DataSourceKind.ChangeItemOrderingInfo:
					style = 303;
					break;
				case DataSourceKind.CreateCommentsForEmployee:
					style = 501;
					break;
				case DataSourceKind.UpdatePrices_COSTREGULAR:
					style = 351;
					break;
				case DataSourceKind.ChangeItemBlockSales:
					style = 321;
					break;
				case DataSourceKind.ChangeItemDiscount:
					style = 322;
					break;
			}
			// Returns this object. Kinds with no case in the switch keep the previous style value.
			return this;
		}

		

		public void Initialize(WorksheetWizardForm form, IContainer container)
		{
            // Builds the controls for every wizard kind and adds them to the form; PageIndex later
            // switches between the panels listed in _pages. Layout is suspended and
            // ISupportInitialize begun on containers and editors first, and resumed or ended at
            // the end, so the many property changes in between are applied together.
            _form = form;

            _buttonBack = new UltraButton();
			_buttonNext = new UltraButton();
			_buttonCancel = new UltraButton();
			_lowerHorz = new UltraLabel();

			_lblTitlePage1 = new UltraLabel();
			_lblDescriptionPage1 = new UltraLabel();
			_upperHorzPage1 = new UltraLabel();
			_lblTitlePage2 = new UltraLabel();
			_lblDescriptionPage2 = new UltraLabel();
			_upperHorzPage2 = new UltraLabel();
			_lblTitlePage3 = new UltraLabel();
			_lblDescriptionPage3 = new UltraLabel();
			_upperHorzPage3 = new UltraLabel();
			_lblDescriptionPage5 = new UltraLabel();
			_lblTitlePage5 = new UltraLabel();
			_upperHorzPage5 = new UltraLabel();

			

			_lblApplyToPage1 = new UltraLabel();
			

			_lblApplyToStoreGroups = new UltraLabel();

			_lblStoreGroups = new UltraLabel();

			_lblStoresPage1 = new UltraLabel();
			_txtOneOrMorePage1 = new UltraTextEditor();
			_txtOneOrMoreSG = new UltraTextEditor();
			_buttonRegionsPage1 = new UltraButton();
			_buttonNonePage1 = new UltraButton();
			_buttonAllPage1 = new UltraButton();
			_createIndividualWorksheetPerStorePage1 = new UltraCheckEditor();
			_listOfStoresBoxPage1 = new UltraListView();
			_lblWorksheetTitlePage2 = new UltraLabel();
			_txtWorksheetTitlePage2 = new UltraTextEditor();
			_lblEffectiveDateTimePage2 = new UltraLabel();
			_dteEffectiveDatePage2 = new UltraCalendarCombo();
			_dteEffectiveTimePage2 = new UltraDateTimeEditor();
			_setFilterOptionsPage3 = new UltraOptionSet();
			_setExcludeInactivePage3 = new UltraCheckEditor();
			_listOfFiltersBoxPage3 = new UltraListView();
			_ugItemFilterBoxPage3 = new UltraGrid();
			_buttonNonePage3 = new UltraButton();
			_buttonAllPage3 = new UltraButton();
			_buttonFilterPage3 = new UltraButton();
			_imageFinishSidePage4 = new UltraPanel();
			_lblFinishTitlePage4 = new UltraLabel();
			_lblFinishLine1Page4 = new UltraLabel();
			_lblFinishLine2Page4 = new UltraLabel();
			_buttonNonePage4 = new UltraButton();
			_buttonAllPage4 = new UltraButton();
            _storeGroupControl = new EntityStoreGroupsUserControl();

			_page1 = new UltraPanel();
			_page2 = new UltraPanel();
			_page3 = new UltraPanel();
			_page3SW = new UltraPanel(); // Create Supplier Wizard
			_page4 = new UltraPanel();
			_page5 = new UltraPanel();
			_panelStoreGroup = new UltraPanel();
			_pnlPOPlanner_page1 = new UltraPanel();
			_poPlannerPageOrderMethod = new UltraPanel();
			invTransfer_page1 = new UltraPanel();
			// GetPages runs only after every panel it can return has been created. Called earlier,
			// the array would hold null references.
			_pages = GetPages();

			// Each SuspendLayout here has a matching ResumeLayout near the end of this method.
			_page1.ClientArea.SuspendLayout();
			_page1.SuspendLayout();

			_page2.ClientArea.SuspendLayout();
			_page2.SuspendLayout();

			_page3.ClientArea.SuspendLayout();
			_page3.SuspendLayout();

			_page3SW.ClientArea.SuspendLayout(); // Create Supplier WIzard
			_page3SW.SuspendLayout(); // Create Supplier Wizard

			_page4.ClientArea.SuspendLayout();
			_page4.SuspendLayout();

			_page5.ClientArea.SuspendLayout();
			_page5.SuspendLayout();

			_panelStoreGroup.ClientArea.SuspendLayout();
			_panelStoreGroup.SuspendLayout();

			((ISupportInitialize)(_txtWorksheetTitlePage2)).BeginInit();
			((ISupportInitialize)(_dteEffectiveDatePage2)).BeginInit();
			((ISupportInitialize)(_dteEffectiveTimePage2)).BeginInit();

			// Items for the PO planner's inventory-delivery option set, filled in further down.
			ValueListItem Page1Item0 = new ValueListItem();
			ValueListItem Page1Item1 = new ValueListItem();
			ValueListItem Page1Item2 = new ValueListItem();

			// PO Planner 
			_poPlannerPage1Title = new UltraLabel();
			_poPlannerPage1Desc = new UltraLabel();
			_poPlannerPage1HorzLine = new UltraLabel();
			ultraLabel4 = new UltraLabel();
			_lstPOPlanner_Page1Stores = new UltraListView();

			_ugShowFilterItem = new UltraGrid();

			_grpPOPlannerInvDelivery = new UltraGroupBox();
			_cmb_POPlanner_Page1_DeliverToStore = new UltraComboEditor();
			_optPoPlannerInvDelivery = new UltraOptionSet();

			_btnAllStores = new UltraButton();
			_btnNoneStores = new UltraButton();
			_pnlPOPlanner_page1.ClientArea.SuspendLayout();
			_pnlPOPlanner_page1.SuspendLayout();

			((ISupportInitialize)(_lstPOPlanner_Page1Stores)).BeginInit();
			((ISupportInitialize)(_grpPOPlannerInvDelivery)).BeginInit();
			_grpPOPlannerInvDelivery.SuspendLayout();
			((ISupportInitialize)(_cmb_POPlanner_Page1_DeliverToStore)).BeginInit();
			((ISupportInitialize)(_optPoPlannerInvDelivery)).BeginInit();

			_grpSupplierSelection = new UltraGroupBox(); // Supplier Stock Order
			optSupplierSelectionMethod = new UltraOptionSet(); // Supplier Stock Order

			// Items for the PO planner's supplier-selection option set.
			ValueListItem Page2Item0 = new ValueListItem();
			ValueListItem Page2Item1 = new ValueListItem();

			grpOrderMethod = new UltraGroupBox();
			ultraLabel12 = new UltraLabel();
			txtOrderItemsAtFixedQty = new UltraNumericEditor();
			dtOrderSoldStartDate = new UltraDateTimeEditor();
			lblItemLastSoldDate = new UltraLabel();
			dtItemRecentlySoldEndDate = new UltraDateTimeEditor();
			lblItemRecentlySoldStartDate = new UltraLabel();
			optOrderMethod = new UltraOptionSet();
			lblPurchaseOrderInfo = new UltraLabel();
			lblSpecifyOrderMethod = new UltraLabel();
			lblHZLineOrderMetod = new UltraLabel();
			

			ValueListItem oolValueListItem = new ValueListItem();
			ValueListItem olhValueListItem = new ValueListItem();
			ValueListItem orsValueListItem = new ValueListItem();
			// These appearance keys are how optOrderMethod_CreationFilter recognizes each
			// order-method item when it repositions them.
			oolValueListItem.Appearance.Key = "vliOrderItemsBasedOnReorderInfo";
			olhValueListItem.Appearance.Key = "vliOrderItemsAtFixedQty";
			orsValueListItem.Appearance.Key = "vliOrderRecentlySoldItems";

			_invTransferPage1Title = new UltraLabel();
			_InvTrPage1Desc = new UltraLabel();
			_InvTrPage1HorzLine = new UltraLabel();
			lblMoveInvTo = new UltraLabel();
			_lstInvTransfer_Page1Stores = new UltraListView();
			_cmb_InvTransfer_MoveInvTransferFrom = new UltraComboEditor();

			lblTrInvFrom = new UltraLabel();
			btnInvTrPage1_SelectAllStores = new UltraButton();
			btnInvTrPage1_SelectNoneStores = new UltraButton();


			invTransfer_page1.ClientArea.SuspendLayout();
			invTransfer_page1.SuspendLayout();

			((ISupportInitialize)(_lstInvTransfer_Page1Stores)).BeginInit();
			((ISupportInitialize)(_cmb_InvTransfer_MoveInvTransferFrom)).BeginInit();

			_poPlannerPageOrderMethod.ClientArea.SuspendLayout();
			_poPlannerPageOrderMethod.SuspendLayout();

			((ISupportInitialize)(_grpSupplierSelection)).BeginInit();
			_grpSupplierSelection.SuspendLayout();
			((ISupportInitialize)(optSupplierSelectionMethod)).BeginInit();

			((ISupportInitialize)(grpOrderMethod)).BeginInit();
			grpOrderMethod.SuspendLayout();

			((ISupportInitialize)(txtOrderItemsAtFixedQty)).BeginInit();
			((ISupportInitialize)(dtOrderSoldStartDate)).BeginInit();
			((ISupportInitialize)(dtItemRecentlySoldEndDate)).BeginInit();
			((ISupportInitialize)(optOrderMethod)).BeginInit();

			// Suspends the form's own layout while controls are added; it is resumed as the last
			// step of this method.
			form.SuspendLayout();

            // 
            // backButton
            // 
            _buttonBack.Location = new System.Drawing.Point(324, 346);
            _buttonBack.Name = "backButton";
            _buttonBack.Size = new System.Drawing.Size(75, 23);
            _buttonBack.TabIndex = 0;
            _buttonBack.Text = AppResource.CMD_BACK;
            _buttonBack.Click += new EventHandler(OnButtonBackClick);

            // 
            // ultraButton1
            // 
            _buttonNext.Location = new System.Drawing.Point(405, 346);
            _buttonNext.Name = "ultraButton1";
            _buttonNext.Size = new System.Drawing.Size(75, 23);
            _buttonNext.TabIndex = 1;
            _buttonNext.Text = AppResource.CMD_NEXT;
            _buttonNext.Click += new EventHandler(OnButtonNextClick);

            // 
            // ultraButton2
            // 
            _buttonCancel.Location = new System.Drawing.Point(497, 346);
            _buttonCancel.Name = "ultraButton2";
            _buttonCancel.Size = new System.Drawing.Size(75, 23);
            _buttonCancel.TabIndex = 2;
            _buttonCancel.Text = AppResource.BTN_CANCEL;
            _buttonCancel.Click += new EventHandler(OnButtonCancelClick);

            // 
            // ultraLabel1
            // 
            _lowerHorz.BorderStyleOuter = UIElementBorderStyle.Inset;
            _lowerHorz.Location = new System.Drawing.Point(12, 330);
            _lowerHorz.Name = "ultraLabel1";
            _lowerHorz.Size = new System.Drawing.Size(570, 2);
            _lowerHorz.TabIndex = 3;
            _lowerHorz.Text = "";

			// _storeGroupControl
			_storeGroupControl.Location = new System.Drawing.Point(90, 85);
			_storeGroupControl.Name = "_storeGroupControl";
			_storeGroupControl.Size = new System.Drawing.Size(400, 260);
			_storeGroupControl.TabIndex = 0;

			// Shared left edge for the page-1 and page-3 controls; the All and None buttons sit at
			// fixed offsets from it.
			int leftMargin = 140;

            // 
            // _page1					// Select stores
            // 
            _page1.ClientArea.Controls.Add(_lblApplyToPage1);
            _page1.ClientArea.Controls.Add(_lblStoresPage1);
            _page1.ClientArea.Controls.Add(_txtOneOrMorePage1);
            _page1.ClientArea.Controls.Add(_buttonRegionsPage1);
            _page1.ClientArea.Controls.Add(_buttonNonePage1);
            _page1.ClientArea.Controls.Add(_buttonAllPage1);
            _page1.ClientArea.Controls.Add(_createIndividualWorksheetPerStorePage1);
            _page1.ClientArea.Controls.Add(_listOfStoresBoxPage1);
            // _lblWorksheetTitlePage2 is added here and again to _page2 below. A control has only
            // one parent, so the later Add moves it onto _page2.
            _page1.ClientArea.Controls.Add(_lblWorksheetTitlePage2);
            _page1.ClientArea.Controls.Add(_upperHorzPage1);
            _page1.ClientArea.Controls.Add(_lblDescriptionPage1);
            _page1.ClientArea.Controls.Add(_lblTitlePage1);
            _page1.Location = new System.Drawing.Point(12, 4);
            _page1.Name = "ultraPanel1";
            _page1.Size = new System.Drawing.Size(570, 320);
            _page1.TabIndex = 4;
            _page1.Margin = new Padding(0);
            _page1.Padding = new Padding(0);
            
            _lblTitlePage1.Font = new Font("Microsoft Sans Serif", 8.25F,
                                    FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            _lblTitlePage1.Location = new System.Drawing.Point(9, 7);
            _lblTitlePage1.Name = "lblTitlePage2";
            _lblTitlePage1.Size = new System.Drawing.Size(200, 23);
            _lblTitlePage1.TabIndex = 0;
            _lblTitlePage1.Text = CentralResource.LBL_SELECT_STORES;
            
            _lblDescriptionPage1.Location = new System.Drawing.Point(36, 27);
            _lblDescriptionPage1.Name = "_lblDescriptionPage2";
            _lblDescriptionPage1.Size = new System.Drawing.Size(400, 23);
            _lblDescriptionPage1.TabIndex = 1;
            _lblDescriptionPage1.Text = CentralResource.LBL_SPECIFY_WORKSHEET_TOSTORE;
            _upperHorzPage1.BorderStyleOuter = UIElementBorderStyle.Inset;
            _upperHorzPage1.Location = new System.Drawing.Point(0, 51);
            _upperHorzPage1.Name = "upperHorzPage2";
            _upperHorzPage1.Size = new System.Drawing.Size(570, 2);
            _upperHorzPage1.TabIndex = 2;
            _upperHorzPage1.Text = "";

            _lblApplyToPage1.Location = new System.Drawing.Point(leftMargin, 70);
			_lblApplyToPage1.Size = new System.Drawing.Size(270, 23);
			_lblApplyToPage1.Text = CentralResource.LBL_WOEKSHEET_APPLYTO;

			_txtOneOrMorePage1.Location = new System.Drawing.Point(leftMargin, 95);
			_txtOneOrMorePage1.Size = new System.Drawing.Size(270, 23);
			// Read-only grey text box that only shows fixed resource text.
			_txtOneOrMorePage1.Text = CentralResource.LBL_ONEMORE_STORE; 
			_txtOneOrMorePage1.ReadOnly = true; 
			_txtOneOrMorePage1.BackColor = System.Drawing.Color.LightGray;

			_lblStoresPage1.Location = new System.Drawing.Point(leftMargin, 130);
			_lblStoresPage1.Size = new System.Drawing.Size(270, 23);
			_lblStoresPage1.Text = CentralResource.LBL_STORE_RECEIVE_WORKSHEET; 

			_listOfStoresBoxPage1.Location = new System.Drawing.Point(leftMargin, 155);
			_listOfStoresBoxPage1.Size = new System.Drawing.Size(270, 100); 
			_listOfStoresBoxPage1.View = UltraListViewStyle.SingleColumn; 
            _listOfStoresBoxPage1.ViewSettingsList.ImageSize = System.Drawing.Size.Empty; 
			_listOfStoresBoxPage1.ViewSettingsList.CheckBoxStyle = CheckBoxStyle.CheckBox;

            _buttonRegionsPage1.Location = new System.Drawing.Point(leftMargin, 260);
            _buttonRegionsPage1.Size = new System.Drawing.Size(70, 23);
			_buttonRegionsPage1.Text = CentralResource.LBL_REGIONS;
            // The Regions button is created disabled and gets no click handler in this method.
            _buttonRegionsPage1.Enabled = false;

			_buttonNonePage1.Location = new System.Drawing.Point(leftMargin + 120, 260);
			_buttonNonePage1.Size = new System.Drawing.Size(70, 23);
			_buttonNonePage1.Text = AppResource.CTL_CMD_NONE;
			// None clears and All checks every store in the page-1 list.
			_buttonNonePage1.Click += (sn, ev) =>
			                          {
				                          CheckAllIn(_listOfStoresBoxPage1, false);
			                          };

			_buttonAllPage1.Location = new System.Drawing.Point(leftMargin + 200, 260);
			_buttonAllPage1.Size = new System.Drawing.Size(70, 23);
			_buttonAllPage1.Text = AppResource.FRM_CREATE_CMD_ALL;
			_buttonAllPage1.Click += (sn, ev) =>
			                         {
				                         CheckAllIn(_listOfStoresBoxPage1, true);
			                         };

            
            _createIndividualWorksheetPerStorePage1.Location = new System.Drawing.Point(leftMargin, 290);
            _createIndividualWorksheetPerStorePage1.Size = new System.Drawing.Size(300, 23);
            _createIndividualWorksheetPerStorePage1.Text = "Create individual worksheet per Store";
            _createIndividualWorksheetPerStorePage1.Name = "createIndividualWorksheetPerStorePage1";
            // The per-store option applies only to UpdateMinMax. For other kinds it stays hidden
            // and unchecked, which CreateWorksheet308PerStore, FinishWizard and
            // ShouldShowListOfWorkSheet read as false.
            _createIndividualWorksheetPerStorePage1.Visible = _context.DataSource == DataSourceKind.UpdateMinMax;

            // 
            // _page2 Effective date
            // 
            _page2.ClientArea.Controls.Add(_dteEffectiveDatePage2);
            _page2.ClientArea.Controls.Add(_dteEffectiveTimePage2);
            _page2.ClientArea.Controls.Add(_lblEffectiveDateTimePage2);
            _page2.ClientArea.Controls.Add(_txtWorksheetTitlePage2);
            _page2.ClientArea.Controls.Add(_lblWorksheetTitlePage2);
            _page2.ClientArea.Controls.Add(_upperHorzPage2);
            _page2.ClientArea.Controls.Add(_lblDescriptionPage2);
            _page2.ClientArea.Controls.Add(_lblTitlePage2);
            _page2.Location = new System.Drawing.Point(12, 4);
            _page2.Name = "page2";
            _page2.Size = new System.Drawing.Size(570, 320);
            _page2.TabIndex = 4;
            _page2.Visible = false;
            _page2.Margin = new Padding(0);
            _page2.Padding = new Padding(0);

            _lblTitlePage2.Font = new Font("Microsoft Sans Serif", 8.25F,
                                    FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            _lblTitlePage2.Location = new System.Drawing.Point(9, 7);
            _lblTitlePage2.Name = "lblTitlePage2";
            _lblTitlePage2.Size = new System.Drawing.Size(200, 23);
            _lblTitlePage2.TabIndex = 0;
            _lblTitlePage2.Text = CentralResource.LBL_ENTER_TITLE_EFFECTIVEDATE;
            _lblDescriptionPage2.Location = new System.Drawing.Point(36, 27);
            _lblDescriptionPage2.Name = "_lblDescriptionPage2";
            _lblDescriptionPage2.Size = new System.Drawing.Size(400, 23);
            _lblDescriptionPage2.TabIndex = 1;
            _lblDescriptionPage2.Text = CentralResource.LBL_SPECIFYTITLE_EFFECTIVEWORKSHEET;
            _upperHorzPage2.BorderStyleOuter = UIElementBorderStyle.Inset;
            _upperHorzPage2.Location = new System.Drawing.Point(0, 51);
            _upperHorzPage2.Name = "upperHorzPage2";
            _upperHorzPage2.Size = new System.Drawing.Size(570, 2);
            _upperHorzPage2.TabIndex = 2;
            _upperHorzPage2.Text = "";



            _lblWorksheetTitlePage2.Location = new System.Drawing.Point(36, 87);
			_lblWorksheetTitlePage2.Name = "ultraLabel5";
			_lblWorksheetTitlePage2.Size = new System.Drawing.Size(100, 23);
			_lblWorksheetTitlePage2.TabIndex = 3; 
			_lblWorksheetTitlePage2.Text = CentralResource.LBL_WORKSHEET_TITLE;

            _txtWorksheetTitlePage2.Location = new System.Drawing.Point(36, 108);
            _txtWorksheetTitlePage2.Name = "ultraTextEditor1";
            _txtWorksheetTitlePage2.Size = new System.Drawing.Size(200, 21);
            _txtWorksheetTitlePage2.TabIndex = 4; 
            // Titles are capped at 50 characters.
            _txtWorksheetTitlePage2.MaxLength = 50;
			// Sets the default title for each wizard kind; the user can edit it, and Title returns
			// it trimmed. Kinds not listed start with an empty title.
			switch (_context.DataSource)
			{
				case DataSourceKind.UpdatePrices:
					_txtWorksheetTitlePage2.Text = CentralResource.LBL_UPDATEINVENTORY_ITEMPRICES;
					break;
				case DataSourceKind.UpdatePrices_COSTREGULAR:
					_txtWorksheetTitlePage2.Text = CentralResource.LBL_UPDATEINVENTORY_ITEMPRICESCOST_REGULAR;
                    break;
				case DataSourceKind.UpdateMatrix:
					_txtWorksheetTitlePage2.Text = CentralResource.LBL_UPDATEINVENTORY_MATRIXITEMS;
					break;
				case DataSourceKind.ItemPriceChange:
					_txtWorksheetTitlePage2.Text = CentralResource.LBL_CHANGEITEMSPRICES_REGULAR;
					break;
				case DataSourceKind.UpdateMinMax:
					_txtWorksheetTitlePage2.Text = CentralResource.LBL_CHANGE_ITEMRESTOCKING_INFO;
					break;
                case DataSourceKind.DownLoadItems:
                    _txtWorksheetTitlePage2.Text = CentralResource.LBL_DOWNLOAD_ITEMS;
                    break;
                case DataSourceKind.AdjustItemSalesTax:
                    
                    _txtWorksheetTitlePage2.Text = CentralResource.LBL_ADJUST_ITEMSALESTAX;
                    break;
				case DataSourceKind.ChangeItemOrderingInfo:

					_txtWorksheetTitlePage2.Text = CentralResource.LBL_WORKSHEET_CHANGESITEM_ORDERINGINFO;
                    break;

				case DataSourceKind.InventoryTransfer:
					_txtWorksheetTitlePage2.Text = CentralResource.LBL_INVENTORYTRANSFER;
					break;

				case DataSourceKind.POPlanner:
					_txtWorksheetTitlePage2.Text = CentralResource.LBL_POPLANNER;
					break;
				case DataSourceKind.CreateCommentsForEmployee:
					_txtWorksheetTitlePage2.Text = CentralResource.LBL_REQUEST_FULLITEMCOUNT;
					break;
				case DataSourceKind.ChangeItemBlockSales:
					_txtWorksheetTitlePage2.Text = CentralResource.LBL_CHANGE_ITEM_BLOCK_SALES;
					break;
                case DataSourceKind.ChangeItemDiscount:
                    _txtWorksheetTitlePage2.Text = CentralResource.LBL_CHANGE_ITEM_DISCOUNTS;
                    break;
                default:
					_txtWorksheetTitlePage2.Text = "";
					break;
			}



            _lblEffectiveDateTimePage2.Location = new System.Drawing.Point(36, 152);
            _lblEffectiveDateTimePage2.Name = "ultraLabel6";
            _lblEffectiveDateTimePage2.Size = new System.Drawing.Size(115, 23);
            _lblEffectiveDateTimePage2.TabIndex = 5; 
            _lblEffectiveDateTimePage2.Text = CentralResource.LBL_EFFECTIVEDATETIME;

            _dteEffectiveDatePage2.Location = new System.Drawing.Point(36, 172);
            _dteEffectiveDatePage2.Name = "ultraDateEditor1";
            _dteEffectiveDatePage2.Size = new System.Drawing.Size(200, 21);
            _dteEffectiveDatePage2.TabIndex = 6; 
            // Both editors start at the current moment. EffectiveDate later keeps only the date
            // from this one and only the time of day from the time editor.
            _dteEffectiveDatePage2.Value = DateTime.Now;

            _dteEffectiveTimePage2.Location = new System.Drawing.Point(36, 199);
            // Time-only entry: an hh:mm:ss mask, spin buttons, no dropdown, and no empty value
            // allowed.
            _dteEffectiveTimePage2.MaskInput = "hh:mm:ss"; 
            _dteEffectiveTimePage2.DropDownButtonDisplayStyle = ButtonDisplayStyle.Never; 
            _dteEffectiveTimePage2.SpinButtonDisplayStyle = ButtonDisplayStyle.Always; 
            _dteEffectiveTimePage2.Name = "ultraTimeEditor1";
            _dteEffectiveTimePage2.Size = new System.Drawing.Size(200, 21);
            _dteEffectiveTimePage2.TabIndex = 7; 
            _dteEffectiveTimePage2.Nullable = false;
            _dteEffectiveTimePage2.Value = DateTime.Now;

            // 
            // _page3					// Worksheet Type
            // 
            _page3.ClientArea.Controls.Add(_setFilterOptionsPage3);
            _page3.ClientArea.Controls.Add(_setExcludeInactivePage3);
            _page3.ClientArea.Controls.Add(_listOfFiltersBoxPage3);
            _page3.ClientArea.Controls.Add(_ugItemFilterBoxPage3);
            _page3.ClientArea.Controls.Add(_buttonNonePage3);
            _page3.ClientArea.Controls.Add(_buttonAllPage3); 
            _page3.ClientArea.Controls.Add(_buttonFilterPage3);
            _page3.ClientArea.Controls.Add(_upperHorzPage3);
            _page3.ClientArea.Controls.Add(_lblDescriptionPage3);
            _page3.ClientArea.Controls.Add(_lblTitlePage3);
            _page3.Location = new System.Drawing.Point(12, 4);
            _page3.Name = "page3";
            _page3.Size = new System.Drawing.Size(570, 320);
            _page3.TabIndex = 4;
            _page3.Visible = false;
            _page3.Margin = new Padding(0);
            _page3.Padding = new Padding(0);

            _lblTitlePage3.Font = new Font("Microsoft Sans Serif", 8.25F,
                                    FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            _lblTitlePage3.Location = new System.Drawing.Point(9, 7);
            _lblTitlePage3.Name = "lblTitlePage3";
            _lblTitlePage3.Size = new System.Drawing.Size(200, 23);
            _lblTitlePage3.TabIndex = 0;
            _lblTitlePage3.Text = CentralResource.LBL_SELECTEDITEM;
            _lblDescriptionPage3.Location = new System.Drawing.Point(36, 27);
            _lblDescriptionPage3.Name = "_lblDescriptionPage3";
            _lblDescriptionPage3.Size = new System.Drawing.Size(400, 23);
            _lblDescriptionPage3.TabIndex = 1;
            _lblDescriptionPage3.Text = CentralResource.LBL_ADDITEMS_WORKSHEET;
            _upperHorzPage3.BorderStyleOuter = UIElementBorderStyle.Inset;
            _upperHorzPage3.Location = new System.Drawing.Point(0, 51);
            _upperHorzPage3.Name = "upperHorzPage3";
            _upperHorzPage3.Size = new System.Drawing.Size(570, 2);
            _upperHorzPage3.TabIndex = 2;
            _upperHorzPage3.Text = "";

            _setFilterOptionsPage3.Location = new System.Drawing.Point(leftMargin, 65);
            _setFilterOptionsPage3.Size = new System.Drawing.Size(200, 110);
            _setFilterOptionsPage3.Items.Clear();
            // DataValues 0 to 4 are what the Filter property casts to WizardFilterType. Index 4 is
            // the item filter, which OnFilterOptionsValueChanged handles without calling the
            // controller.
            _setFilterOptionsPage3.Items.Add(0, CentralResource.LBL_DEPARTMENTWISE_ITEMS);
            _setFilterOptionsPage3.Items.Add(1, CentralResource.LBL_CATEGORYWISE_ITEMS);
            _setFilterOptionsPage3.Items.Add(2, CentralResource.LBL_SUPPLIERWISE_ITEMS);
            _setFilterOptionsPage3.Items.Add(3, CentralResource.LBL_ADD_ITEMSMANUALLY);
            _setFilterOptionsPage3.Items.Add(4, CentralResource.LBL_ITEMFILTER);
            _setFilterOptionsPage3.BorderStyle = UIElementBorderStyle.None;
            _setFilterOptionsPage3.ItemSpacingVertical = 8;
            // The first option is checked before the handler is attached, so this initial choice
            // raises no change event.
            _setFilterOptionsPage3.CheckedIndex = 0;
            _setFilterOptionsPage3.ValueChanged += new EventHandler(OnFilterOptionsValueChanged);

            _listOfFiltersBoxPage3.Location = new System.Drawing.Point(leftMargin, 185);
            _listOfFiltersBoxPage3.Size = new System.Drawing.Size(270, 100);
            _listOfFiltersBoxPage3.View = UltraListViewStyle.SingleColumn;
            _listOfFiltersBoxPage3.ViewSettingsList.ImageSize = System.Drawing.Size.Empty;
            _listOfFiltersBoxPage3.ViewSettingsList.CheckBoxStyle = CheckBoxStyle.CheckBox;


            Appearance appearance1 = new Appearance();
            Appearance appearance2 = new Appearance();
            Appearance appearance3 = new Appearance();
            Appearance appearance4 = new Appearance();
            // Look of the item-filter grid: no column headers, no row selectors, silver row
            // borders, and a light template row.
            this._ugItemFilterBoxPage3.DisplayLayout.Override.GroupByRowAppearance = appearance1;
            appearance2.TextHAlignAsString = "Left";
            this._ugItemFilterBoxPage3.DisplayLayout.Bands[0].ColHeadersVisible = false;
            appearance3.BorderColor = System.Drawing.Color.Silver;
            this._ugItemFilterBoxPage3.DisplayLayout.Override.RowAppearance = appearance3;
            this._ugItemFilterBoxPage3.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLight;
            this._ugItemFilterBoxPage3.DisplayLayout.Override.TemplateAddRowAppearance = appearance4;
            this._ugItemFilterBoxPage3.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            this._ugItemFilterBoxPage3.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this._ugItemFilterBoxPage3.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;

            // The item-filter grid sits in the same spot as the check list and starts hidden;
            // OnFilterOptionsValueChanged switches which of the two is visible.
            _ugItemFilterBoxPage3.Location = new System.Drawing.Point(leftMargin, 185);
            _ugItemFilterBoxPage3.Size = new System.Drawing.Size(300, 100);
            _ugItemFilterBoxPage3.TabIndex = 0;
            _ugItemFilterBoxPage3.Visible = false;
            // A new, empty conditions collection is bound so the grid has a data source before any
            // filter is edited. _buttonFilterPage3_Click replaces it when the dialog returns OK.
            _rrFilterConditionsEdit = new rrFilterConditionsEdit();
            _ugItemFilterBoxPage3.DataSource = _rrFilterConditionsEdit;
            _ugItemFilterBoxPage3.InitializeLayout += new InitializeLayoutEventHandler(_ugItemFilterBoxPage3_InitializeLayout);

            _setExcludeInactivePage3.Location = new System.Drawing.Point(leftMargin, 290);
            _setExcludeInactivePage3.Size = new System.Drawing.Size(120, 23);
            _setExcludeInactivePage3.Text = CentralResource.WKSH_EXCLUDE_INACTIVED_ITEMS; 
            _setExcludeInactivePage3.Name = "_setExcludeInactivePage3";

            _buttonNonePage3.Location = new System.Drawing.Point(leftMargin + 120, 290);
            _buttonNonePage3.Size = new System.Drawing.Size(70, 23);
            _buttonNonePage3.Text = AppResource.LBL_NONE1;
            _buttonNonePage3.Name = "_buttonNonePage3";
            // None and All act on the page-3 check list of departments, categories or suppliers.
            _buttonNonePage3.Click += (sn, ev) =>
            {
                CheckAllIn(_listOfFiltersBoxPage3, false);
            };

           _buttonAllPage3.Location = new System.Drawing.Point(leftMargin + 200, 290);
            _buttonAllPage3.Size = new System.Drawing.Size(70, 23);
            _buttonAllPage3.Text = AppResource.CMD_ALL;
            _buttonAllPage3.Name = "_buttonAllPage3";
            _buttonAllPage3.Click += (sn, ev) =>
            {
                CheckAllIn(_listOfFiltersBoxPage3, true);
            };

            // The Filter button shares the All button's position. After a filter-option change
            // only one of them is visible.
            _buttonFilterPage3.Location = new System.Drawing.Point(leftMargin + 200, 290);
            _buttonFilterPage3.Size = new System.Drawing.Size(70, 23);
            _buttonFilterPage3.Text = AppResource.LBL_FILTER;
            _buttonFilterPage3.Name = "_buttonFilterPage3";
            _buttonFilterPage3.Click += _buttonFilterPage3_Click;

            // 
            // _page4					// Finish
            // 
            _page4.ClientArea.Controls.Add(_imageFinishSidePage4);
            _page4.ClientArea.Controls.Add(_lblFinishTitlePage4);
            _page4.ClientArea.Controls.Add(_lblFinishLine1Page4);
            _page4.ClientArea.Controls.Add(_lblFinishLine2Page4);

            _page4.Location = new System.Drawing.Point(12, 4);
            _page4.Name = "page4";
            _page4.Size = new System.Drawing.Size(570, 320);
            _page4.TabIndex = 4;
            _page4.Visible = false;
            _page4.Margin = new Padding(0);
            _page4.Padding = new Padding(0);

            _imageFinishSidePage4.Location = new System.Drawing.Point(0, 0);
            _imageFinishSidePage4.Size = new System.Drawing.Size(164, 314);
            // The finish page shows a side image and three fixed texts; it has no inputs.
            _imageFinishSidePage4.Appearance = new Appearance { ImageBackground = Resources.WizardImage1 };

            _lblFinishTitlePage4.Location = new System.Drawing.Point(173, 10);
            _lblFinishTitlePage4.Size = new System.Drawing.Size(300, 40);
            _lblFinishTitlePage4.Appearance = new Appearance { FontData = { Bold = DefaultableBoolean.True, SizeInPoints = 12.0f } };
            _lblFinishTitlePage4.Text = CentralResource.LBL_COMPLETE_WORKSHEETWIZARD; 

            _lblFinishLine1Page4.Location = new System.Drawing.Point(173, 50);
            _lblFinishLine1Page4.Size = new System.Drawing.Size(300, 40);
            _lblFinishLine1Page4.Text = CentralResource.LBL_YOUHAVE_FINISHED;

            _lblFinishLine2Page4.Location = new System.Drawing.Point(173, 90);
            _lblFinishLine2Page4.Size = new System.Drawing.Size(300, 80);
            _lblFinishLine2Page4.Text = CentralResource.LBL_CLICKFINISH_CREATEWORKSHEET;



            // 
            // page5			// Matrix
            // 
            _page5.ClientArea.Controls.Add(_ugShowFilterItem);
            _page5.ClientArea.Controls.Add(_lblDescriptionPage5);
            _page5.ClientArea.Controls.Add(_lblTitlePage5); 
            _page5.ClientArea.Controls.Add(_upperHorzPage5);
            // _buttonNonePage4 and _buttonAllPage4 sit on the matrix page and act on the matrix
            // grid's Status column, not on a list view.
            _page5.ClientArea.Controls.Add(_buttonNonePage4);
            _page5.ClientArea.Controls.Add(_buttonAllPage4);
            _page5.Location = new System.Drawing.Point(12, 4);
            _page5.Name = "page5";
            _page5.Size = new System.Drawing.Size(570, 320);
            _page5.TabIndex = 0;
            _page5.Visible = false;
            _page5.Margin = new Padding(0);
            _page5.Padding = new Padding(0);

            Appearance appearance5 = new Appearance();
            Appearance appearance6 = new Appearance();
            Appearance appearance7 = new Appearance();
            Appearance appearance8 = new Appearance();

            this._ugShowFilterItem.DisplayLayout.Override.GroupByRowAppearance = appearance5;
            appearance6.TextHAlignAsString = "Left";
            this._ugShowFilterItem.DisplayLayout.Override.HeaderAppearance = appearance6;
            this._ugShowFilterItem.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            this._ugShowFilterItem.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            appearance7.BorderColor = System.Drawing.Color.Silver;
            this._ugShowFilterItem.DisplayLayout.Override.RowAppearance = appearance7;
            this._ugShowFilterItem.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            appearance8.BackColor = System.Drawing.SystemColors.ControlLight;
            this._ugShowFilterItem.DisplayLayout.Override.TemplateAddRowAppearance = appearance8;
            this._ugShowFilterItem.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            this._ugShowFilterItem.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this._ugShowFilterItem.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
			_ugShowFilterItem.Location = new System.Drawing.Point(40, 90);
			_ugShowFilterItem.Size = new System.Drawing.Size(400, 170);
			_ugShowFilterItem.TabIndex = 0;
			// Column setup runs when SetMatrixItems binds data, because the columns do not exist
			// before that.
			this._ugShowFilterItem.InitializeLayout += _ugShowFilterItem_InitializeLayout;


            // 
            // lblTitlePage5
            // 
            _lblTitlePage5.Font = new Font("Microsoft Sans Serif", 8.25F,
                                    FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            _lblTitlePage5.Location = new System.Drawing.Point(9, 7);
            _lblTitlePage5.Name = "lblTitlePage5";
            _lblTitlePage5.Size = new System.Drawing.Size(200, 23);
            _lblTitlePage5.TabIndex = 0;
            _lblTitlePage5.Text = CentralResource.LBL_SELECT_MATRIXITEMS;

            // 
            // _lblDescriptionPage5
            // 
            _lblDescriptionPage5.Location = new System.Drawing.Point(36, 27);
            _lblDescriptionPage5.Name = "_lblDescriptionPage5";
            _lblDescriptionPage5.Size = new System.Drawing.Size(400, 23);
            _lblDescriptionPage5.TabIndex = 1;
            _lblDescriptionPage5.Text = CentralResource.LBL_ADDMATRIXITEMS_WORKSHEET;

            _buttonNonePage4.Location = new System.Drawing.Point(leftMargin + 150, 270);
            _buttonNonePage4.Size = new System.Drawing.Size(70, 23);
            _buttonNonePage4.Text = AppResource.LBL_NONE1;
            _buttonNonePage4.Click += (sn, ev) =>
            {
                CheckMatrixAllIn(this._ugShowFilterItem, false);
            };

            _buttonAllPage4.Location = new System.Drawing.Point(leftMargin + 230, 270);
            _buttonAllPage4.Size = new System.Drawing.Size(70, 23);
            _buttonAllPage4.Text = AppResource.CMD_ALL;
            _buttonAllPage4.Click += (sn, ev) =>
            {
                CheckMatrixAllIn(this._ugShowFilterItem, true);
            };

            //_upperHorzPage5
            _upperHorzPage5.BorderStyleOuter = UIElementBorderStyle.Inset;
            _upperHorzPage5.Location = new System.Drawing.Point(0, 51);
            _upperHorzPage5.Name = "upperHorzPage5";
            _upperHorzPage5.Size = new System.Drawing.Size(570, 2);
            _upperHorzPage5.TabIndex = 2;
            _upperHorzPage5.Text = "";



			// 
			// _pnlPOPlanner_page1    // POPlanner
			// 
			_pnlPOPlanner_page1.ClientArea.Controls.Add(_poPlannerPage1Title);
			_pnlPOPlanner_page1.ClientArea.Controls.Add(_poPlannerPage1Desc);
			_pnlPOPlanner_page1.ClientArea.Controls.Add(_poPlannerPage1HorzLine);
			_pnlPOPlanner_page1.ClientArea.Controls.Add(ultraLabel4);
			_pnlPOPlanner_page1.ClientArea.Controls.Add(_lstPOPlanner_Page1Stores);
			_pnlPOPlanner_page1.ClientArea.Controls.Add(_grpPOPlannerInvDelivery);
			_pnlPOPlanner_page1.ClientArea.Controls.Add(_btnAllStores);
			_pnlPOPlanner_page1.ClientArea.Controls.Add(_btnNoneStores);

			_pnlPOPlanner_page1.Location = new System.Drawing.Point(12, 4);
			_pnlPOPlanner_page1.Name = "pnlPOPlanner_page1";
			_pnlPOPlanner_page1.Size = new System.Drawing.Size(570, 320);
			_pnlPOPlanner_page1.TabIndex = 1;

			_poPlannerPage1Title.AutoSize = true;
			_poPlannerPage1Title.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			_poPlannerPage1Title.Location = new System.Drawing.Point(9, 7);
			_poPlannerPage1Title.Name = "_poPlannerPage1Title";
			_poPlannerPage1Title.Size = new System.Drawing.Size(167, 14);
			_poPlannerPage1Title.TabIndex = 0;
			_poPlannerPage1Title.Text = CentralResource.LBL_SELECTSTORES_WORKSHEET;

			_poPlannerPage1Desc.Location = new System.Drawing.Point(36, 28);
			_poPlannerPage1Desc.Name = "_poPlannerPage1Desc";
			_poPlannerPage1Desc.Size = new System.Drawing.Size(400, 23);
			_poPlannerPage1Desc.TabIndex = 1;
			_poPlannerPage1Desc.AutoSize = true;
			_poPlannerPage1Desc.Text = CentralResource.LBL_SELECTSTORE_DETERMINE_INVENTORYNEED;
            _poPlannerPage1HorzLine.BorderStyleOuter = UIElementBorderStyle.Inset;
            _poPlannerPage1HorzLine.Location = new System.Drawing.Point(0, 51);
            _poPlannerPage1HorzLine.Name = "_poPlannerPage1HorzLine";
            _poPlannerPage1HorzLine.Size = new System.Drawing.Size(570, 2);
            _poPlannerPage1HorzLine.TabIndex = 2;

			
			ultraLabel4.AutoSize = true;
			ultraLabel4.Location = new System.Drawing.Point(44, 219);
			ultraLabel4.Name = "ultraLabel4";
			ultraLabel4.Size = new System.Drawing.Size(162, 14);
			ultraLabel4.TabIndex = 3;
			ultraLabel4.Text = CentralResource.LBL_DETERMINS_INVENTORYNEEDS;

			_lstPOPlanner_Page1Stores.Location = new System.Drawing.Point(44, 237);
			_lstPOPlanner_Page1Stores.Name = "ultraListView1";
			_lstPOPlanner_Page1Stores.Size = new System.Drawing.Size(320, 81);
			_lstPOPlanner_Page1Stores.TabIndex = 2;
			_lstPOPlanner_Page1Stores.Text = "ultraListView1";
			_lstPOPlanner_Page1Stores.View = UltraListViewStyle.SingleColumn;
			_lstPOPlanner_Page1Stores.ViewSettingsList.CheckBoxStyle = CheckBoxStyle.CheckBox;
            _lstPOPlanner_Page1Stores.ViewSettingsList.ImageSize = System.Drawing.Size.Empty;

			_btnAllStores.Size = new System.Drawing.Size(75, 23);
			// Placed 10 pixels to the right of the store list: 44 + 320 + 10 = 374. The None
			// button below reuses that left edge.
			_btnAllStores.Location = new System.Drawing.Point(_lstPOPlanner_Page1Stores.Left + _lstPOPlanner_Page1Stores.Width + 10, 237);
			_btnAllStores.Text = AppResource.CMD_ALL;

			_btnAllStores.Click += (s, e) => { CheckAllIn(_lstPOPlanner_Page1Stores, true); };

			_btnNoneStores.Size = new System.Drawing.Size(75, 23);
			_btnNoneStores.Location = new System.Drawing.Point(_btnAllStores.Left, 260);
			_btnNoneStores.Text = AppResource.LBL_NONE1;

			_btnNoneStores.Click += (s, e) => { CheckAllIn(_lstPOPlanner_Page1Stores, false); };

			// _grpPOPlannerInvDelivery
			_grpPOPlannerInvDelivery.Controls.Add(_cmb_POPlanner_Page1_DeliverToStore);
			_grpPOPlannerInvDelivery.Controls.Add(_optPoPlannerInvDelivery);
			_grpPOPlannerInvDelivery.Location = new System.Drawing.Point(44, 69);
			_grpPOPlannerInvDelivery.Name = "grpInvDelivery";
			_grpPOPlannerInvDelivery.Size = new System.Drawing.Size(326, 144);
			_grpPOPlannerInvDelivery.TabIndex = 1;
			_grpPOPlannerInvDelivery.Text = CentralResource.LBL_INVENTORY_DELIVERY;


			// _cmb_POPlanner_Page1_DeliverToStore
			_cmb_POPlanner_Page1_DeliverToStore.Location = new System.Drawing.Point(38, 97);
			_cmb_POPlanner_Page1_DeliverToStore.Name = "ultraComboEditor1";
			_cmb_POPlanner_Page1_DeliverToStore.Size = new System.Drawing.Size(214, 21);
			_cmb_POPlanner_Page1_DeliverToStore.TabIndex = 2;
			_cmb_POPlanner_Page1_DeliverToStore.DropDownStyle = DropDownStyle.DropDownList;

			// _optPoPlannerInvDelivery
			_optPoPlannerInvDelivery.BorderStyle = UIElementBorderStyle.None;
			_optPoPlannerInvDelivery.CheckedIndex = 0;
			// Each delivery option keeps its InventoryDeliveryType as a short, which
			// DeliveryTypeMethhod converts back to the enum.
			Page1Item0.DataValue = (short)InventoryDeliveryType.DisbursementAtProcessing;
			Page1Item0.DisplayText = CentralResource.LBL_CREATE_INDIVISUAL_PO;
			Page1Item2.CheckState = CheckState.Checked;
			Page1Item1.DataValue = (short)InventoryDeliveryType.DisbursementAtMasterPO;
			Page1Item1.DisplayText = CentralResource.LBL_CREATE_MASTER_PO;
			Page1Item2.DataValue = (short)InventoryDeliveryType.DisbursementAtOtherStore;
			Page1Item2.DisplayText = CentralResource.LBL_DELIVERTOSTORE_FORDISBURSEMENT;
			_optPoPlannerInvDelivery.Items.AddRange(new[] { Page1Item0, Page1Item1, Page1Item2 });
			_optPoPlannerInvDelivery.ItemSpacingVertical = 10;
			_optPoPlannerInvDelivery.Location = new System.Drawing.Point(22, 24);
			_optPoPlannerInvDelivery.Name = "optInventoryDelivery";
			_optPoPlannerInvDelivery.Size = new System.Drawing.Size(298, 80);
			_optPoPlannerInvDelivery.TabIndex = 1;

			// The deliver-to store combo is enabled only while the other-store delivery option is
			// chosen; picking either PO option disables it.
			_optPoPlannerInvDelivery.ValueChanged += (s, e) => 
			{ 
				_cmb_POPlanner_Page1_DeliverToStore.Enabled = Convert.ToInt16(_optPoPlannerInvDelivery.Value) == (short)InventoryDeliveryType.DisbursementAtOtherStore;
			};

			// _poPlannerPageOrderMethod
			_poPlannerPageOrderMethod.ClientArea.Controls.Add(_grpSupplierSelection);
			// Order-method page shared by the PO planner and inventory transfer. The labels, sizes
			// and texts below switch on the DataSource.
			_poPlannerPageOrderMethod.ClientArea.Controls.Add(grpOrderMethod);
			_poPlannerPageOrderMethod.ClientArea.Controls.Add(lblPurchaseOrderInfo);
			_poPlannerPageOrderMethod.ClientArea.Controls.Add(lblSpecifyOrderMethod);
			_poPlannerPageOrderMethod.ClientArea.Controls.Add(lblHZLineOrderMetod);
			_poPlannerPageOrderMethod.Location = new System.Drawing.Point(8, 5);
			_poPlannerPageOrderMethod.Name = "pnlOrderMethod";
			_poPlannerPageOrderMethod.Size = new System.Drawing.Size(570, 320);
			_poPlannerPageOrderMethod.TabIndex = 3;

			// _grpSupplierSelection
			_grpSupplierSelection.Controls.Add(optSupplierSelectionMethod); // Supplier Stock Order
			_grpSupplierSelection.Location = new System.Drawing.Point(272, 57);
			_grpSupplierSelection.Name = "grpSupplierSelection";
			_grpSupplierSelection.Size = new System.Drawing.Size(238, 232);
			_grpSupplierSelection.TabIndex = 11;
			_grpSupplierSelection.Text = CentralResource.LBL_SUPPLIER_SELECTION;
			// Supplier selection is shown only for the PO planner. OnFilterOptionsValueChanged can
			// hide it again when items are chosen by supplier.
			_grpSupplierSelection.Visible = _context.DataSource == DataSourceKind.POPlanner;

			// _optSupplierSelectionMethod
			optSupplierSelectionMethod.BorderStyle = UIElementBorderStyle.None;
			optSupplierSelectionMethod.CheckedIndex = 0;
			// Each supplier option keeps its SupplierItemSelectionMode as a short for the
			// SupplierItemSelectionMode property.
			Page2Item0.DataValue = (short)SupplierItemSelectionMode.PrimarySupplier;
			Page2Item0.DisplayText = CentralResource.LBL_ORDER_PRIMARYSUPPLIER;
			Page2Item1.CheckState = CheckState.Checked;
			Page2Item1.DataValue = (short)SupplierItemSelectionMode.LowestCostSupplier;
			Page2Item1.DisplayText = CentralResource.LBL_ORDER_LOWESTCOST_SUPPLIER;
			optSupplierSelectionMethod.Items.AddRange(new[] { Page2Item0, Page2Item1 });
			optSupplierSelectionMethod.ItemSpacingVertical = 25;
			optSupplierSelectionMethod.Location = new System.Drawing.Point(15, 23);
			optSupplierSelectionMethod.Name = "optSupplierSelectionMethod";
			optSupplierSelectionMethod.Size = new System.Drawing.Size(207, 81);
			optSupplierSelectionMethod.TabIndex = 0;
			optSupplierSelectionMethod.Text = CentralResource.LBL_ORDER_LOWESTCOST_SUPPLIER;

			// grpOrderMethod
			grpOrderMethod.Controls.Add(ultraLabel12);
			grpOrderMethod.Controls.Add(txtOrderItemsAtFixedQty);
			grpOrderMethod.Controls.Add(dtOrderSoldStartDate);
			grpOrderMethod.Controls.Add(lblItemLastSoldDate);
			grpOrderMethod.Controls.Add(dtItemRecentlySoldEndDate);
			grpOrderMethod.Controls.Add(lblItemRecentlySoldStartDate);
			grpOrderMethod.Controls.Add(optOrderMethod);
			grpOrderMethod.Location = new System.Drawing.Point(6, 56);
			grpOrderMethod.Name = "grpOrderMethod";
			// Without the supplier group beside it, the order group widens from 253 to 450 and
			// loses its caption.
			grpOrderMethod.Size = new System.Drawing.Size(_context.DataSource == DataSourceKind.POPlanner ? 253 : 450, 233);
			grpOrderMethod.TabIndex = 10;
			grpOrderMethod.Text = _context.DataSource == DataSourceKind.POPlanner ? CentralResource.LBL_ORDER_METHOD : "";

			// ultraLabel12
			ultraLabel12.AutoSize = true;
			ultraLabel12.Location = new System.Drawing.Point(33, 81);
			ultraLabel12.Name = "ultraLabel12";
			ultraLabel12.Size = new System.Drawing.Size(50, 14);
			ultraLabel12.TabIndex = 1;
			ultraLabel12.Text = AppResource.LBL_QUANTITY;

			// txtOrderItemsAtFixedQty
			txtOrderItemsAtFixedQty.Location = new System.Drawing.Point(89, 77);
			txtOrderItemsAtFixedQty.Name = "txtOrderItemsAtFixedQty";
			txtOrderItemsAtFixedQty.Size = new System.Drawing.Size(100, 21);
			txtOrderItemsAtFixedQty.TabIndex = 2;
			// A fixed quantity of 1 is the starting value, and OrderAtFixedQuantity returns it as
			// an int.
			txtOrderItemsAtFixedQty.Value = 1;

			// dtOrderSoldStartDate
			dtOrderSoldStartDate.Location = new System.Drawing.Point(89, 119);
			dtOrderSoldStartDate.Name = "dtOrderSoldStartDate";
			dtOrderSoldStartDate.Size = new System.Drawing.Size(144, 21);
			dtOrderSoldStartDate.TabIndex = 3;

			// lblItemLastSoldDate
			lblItemLastSoldDate.AutoSize = true;
			lblItemLastSoldDate.Location = new System.Drawing.Point(33, 153);
			lblItemLastSoldDate.Name = "ultraLabel10";
			lblItemLastSoldDate.Size = new System.Drawing.Size(53, 14);
			lblItemLastSoldDate.TabIndex = 6;
			lblItemLastSoldDate.Text = AppResource.LBL_END_DATE + ":";

			// dtItemRecentlySoldEndDate
			dtItemRecentlySoldEndDate.Location = new System.Drawing.Point(89, 146);
			dtItemRecentlySoldEndDate.Name = "dtOrderSoldEndDate";
			dtItemRecentlySoldEndDate.Size = new System.Drawing.Size(144, 21);
			dtItemRecentlySoldEndDate.TabIndex = 4;

			// lblItemRecentlySoldStartDate
			lblItemRecentlySoldStartDate.AutoSize = true;
			lblItemRecentlySoldStartDate.Location = new System.Drawing.Point(33, 126);
			lblItemRecentlySoldStartDate.Name = "ultraLabel11";
			lblItemRecentlySoldStartDate.Size = new System.Drawing.Size(56, 14);
			lblItemRecentlySoldStartDate.TabIndex = 5;
			lblItemRecentlySoldStartDate.Text = AppResource.LBL_START_DATE + ":";


			// optOrderMethod
			optOrderMethod.BorderStyle = UIElementBorderStyle.None;
			// Each order method keeps its OrderMethod value as a short. The item text speaks of
			// ordering for the PO planner and of transferring for inventory transfer.
			oolValueListItem.DataValue = (short)OrderMethod.OrderItemsBasedOnReorderInfo;
			oolValueListItem.DisplayText = (_context.DataSource == DataSourceKind.POPlanner) ? CentralResource.LBL_ORDERITEMS_ON_REORDERINFO : CentralResource.LBL_TRANSFERITEMS_REORDERINFO;
			olhValueListItem.DataValue = (short)OrderMethod.OrderItemsAtFixedQty;
			olhValueListItem.DisplayText = (_context.DataSource == DataSourceKind.POPlanner) ? CentralResource.LBL_ORDERALLITEMS_FIXEDQUANTITY : CentralResource.LBL_TRANSFERITEMS_FIXEDQUANTITY;
			orsValueListItem.DataValue = (short)OrderMethod.OrderRecentlySoldItems;
			orsValueListItem.DisplayText = (_context.DataSource == DataSourceKind.POPlanner) ? CentralResource.LBL_ORDERITEMS_RECENTLYSOLD : CentralResource.LBL_TRANSFERITEMS_RECENTLYSOLD;
			optOrderMethod.Items.AddRange(new ValueListItem[] { oolValueListItem, olhValueListItem, orsValueListItem });
			// Index 1, the fixed-quantity method, starts checked.
			optOrderMethod.CheckedIndex = 1;
			optOrderMethod.ItemSpacingVertical = 25;
			optOrderMethod.Location = new System.Drawing.Point(15, 23);
			optOrderMethod.Name = "optOrderMethod";
			optOrderMethod.Size = new System.Drawing.Size(320, 194);
			optOrderMethod.TabIndex = 0;
			optOrderMethod.Text = CentralResource.LBL_ORDERALLITEMS_FIXEDQUANTITY;
			// onOrderMethodValueChanged enables only the editors that belong to the chosen method,
			// and the creation filter sets each item's vertical position.
			optOrderMethod.ValueChanged += new System.EventHandler(onOrderMethodValueChanged);
            optOrderMethod.CreationFilter = new optOrderMethod_CreationFilter();

            lblPurchaseOrderInfo.AutoSize = true;
			lblPurchaseOrderInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lblPurchaseOrderInfo.Location = new System.Drawing.Point(3, 3);
			lblPurchaseOrderInfo.Name = "ultraLabel4";
			lblPurchaseOrderInfo.Size = new System.Drawing.Size(146, 14);
			lblPurchaseOrderInfo.TabIndex = 7;
			lblPurchaseOrderInfo.Text = _context.DataSource == DataSourceKind.POPlanner ? CentralResource.LBL_PURCHASE_ORDERINFO : CentralResource.LBL_INVENTORY_TOTRANSFER;

			// lblSpecifyOrderMethod
			lblSpecifyOrderMethod.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			lblSpecifyOrderMethod.Location = new System.Drawing.Point(30, 24);
			lblSpecifyOrderMethod.Name = "ultraLabel8";
			lblSpecifyOrderMethod.Size = new System.Drawing.Size(400, 23);
			lblSpecifyOrderMethod.TabIndex = 8;
			lblSpecifyOrderMethod.Text = _context.DataSource == DataSourceKind.POPlanner ? CentralResource.LBL_ORDERMETHOD_SUPPLIER : CentralResource.LBL_DETERMINE_ITEMQUANTITY_TRANSFER;

			// lblHZLineOrderMetod
			lblHZLineOrderMetod.BorderStyleOuter = UIElementBorderStyle.Inset;
			lblHZLineOrderMetod.Location = new System.Drawing.Point(-6, 47);
			lblHZLineOrderMetod.Name = "ultraLabel9";
			lblHZLineOrderMetod.Size = new System.Drawing.Size(570, 2);
			lblHZLineOrderMetod.TabIndex = 9;

			// Inventory Transfer from store to store
			invTransfer_page1.ClientArea.Controls.Add(btnInvTrPage1_SelectNoneStores);
			// First page of inventory transfer: a source-store combo above a check list of
			// destination stores.
			invTransfer_page1.ClientArea.Controls.Add(btnInvTrPage1_SelectAllStores);
			invTransfer_page1.ClientArea.Controls.Add(lblTrInvFrom);
			invTransfer_page1.ClientArea.Controls.Add(_cmb_InvTransfer_MoveInvTransferFrom);
			invTransfer_page1.ClientArea.Controls.Add(_invTransferPage1Title);
			invTransfer_page1.ClientArea.Controls.Add(_InvTrPage1Desc);
			invTransfer_page1.ClientArea.Controls.Add(_InvTrPage1HorzLine);
			invTransfer_page1.ClientArea.Controls.Add(lblMoveInvTo);
			invTransfer_page1.ClientArea.Controls.Add(_lstInvTransfer_Page1Stores);

			invTransfer_page1.Location = new System.Drawing.Point(12, 4);
			invTransfer_page1.Name = "invTransfer_page1";
			invTransfer_page1.Size = new System.Drawing.Size(570, 320);
			invTransfer_page1.TabIndex = 1;

			_invTransferPage1Title.AutoSize = true;
			_invTransferPage1Title.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			_invTransferPage1Title.Location = new System.Drawing.Point(9, 7);
			_invTransferPage1Title.Name = "_invTransferPage1Title";
			_invTransferPage1Title.Size = new System.Drawing.Size(72, 14);
			_invTransferPage1Title.TabIndex = 0;
			_invTransferPage1Title.Text = CentralResource.LBL_SELECT_STORES;

			_InvTrPage1Desc.Location = new System.Drawing.Point(36, 28);
			_InvTrPage1Desc.Name = "_InvTrPage1Desc";
			_InvTrPage1Desc.Size = new System.Drawing.Size(456, 23);
			_InvTrPage1Desc.TabIndex = 1;
			_InvTrPage1Desc.Text = CentralResource.LBL_SELECTSTORES_SHIPINV_RECEIVINV;

			
			_InvTrPage1HorzLine.BorderStyleOuter = UIElementBorderStyle.Inset;
			_InvTrPage1HorzLine.Location = new System.Drawing.Point(0, 51);
			_InvTrPage1HorzLine.Name = "_InvTrPage1HorzLine";
			_InvTrPage1HorzLine.Size = new System.Drawing.Size(570, 2);
			_InvTrPage1HorzLine.TabIndex = 2;


			lblMoveInvTo.AutoSize = true;
			lblMoveInvTo.Location = new System.Drawing.Point(44, 125);
			lblMoveInvTo.Name = "lblMoveInvTo";
			lblMoveInvTo.Size = new System.Drawing.Size(93, 14);
			lblMoveInvTo.TabIndex = 3;
			lblMoveInvTo.Text = CentralResource.LBL_MOVEINVENTORY_TO + ":";

			_lstInvTransfer_Page1Stores.Location = new System.Drawing.Point(44, 145);
			_lstInvTransfer_Page1Stores.Name = "_lstInvTransfer_Page1Stores";
			_lstInvTransfer_Page1Stores.Size = new System.Drawing.Size(320, 118);
			_lstInvTransfer_Page1Stores.TabIndex = 2;
			_lstInvTransfer_Page1Stores.Text = "ultraListView1";
			_lstInvTransfer_Page1Stores.View = UltraListViewStyle.SingleColumn;
			_lstInvTransfer_Page1Stores.ViewSettingsList.CheckBoxStyle = CheckBoxStyle.CheckBox;
			_lstInvTransfer_Page1Stores.ViewSettingsList.ImageSize = System.Drawing.Size.Empty;

			_cmb_InvTransfer_MoveInvTransferFrom.Location = new System.Drawing.Point(44, 85);
			_cmb_InvTransfer_MoveInvTransferFrom.Name = "_cmb_InvTransfer_MoveInvTransferFrom";
			_cmb_InvTransfer_MoveInvTransferFrom.Size = new System.Drawing.Size(310, 21);
			_cmb_InvTransfer_MoveInvTransferFrom.TabIndex = 2;
			_cmb_InvTransfer_MoveInvTransferFrom.DropDownStyle = DropDownStyle.DropDownList;

			lblTrInvFrom.AutoSize = true;
			lblTrInvFrom.Location = new System.Drawing.Point(44, 65);
			lblTrInvFrom.Name = "lblTrInvFrom";
			lblTrInvFrom.Size = new System.Drawing.Size(110, 14);
			lblTrInvFrom.TabIndex = 4;
			lblTrInvFrom.Text = CentralResource.LBL_MOVEINVENTORY_FROM;

			btnInvTrPage1_SelectAllStores.Location = new System.Drawing.Point(208, 269);
			btnInvTrPage1_SelectAllStores.Name = "btnInvTrPage1_SelectAllStores";
			btnInvTrPage1_SelectAllStores.Size = new System.Drawing.Size(75, 23);
			btnInvTrPage1_SelectAllStores.TabIndex = 5;
			btnInvTrPage1_SelectAllStores.Text = AppResource.CMD_ALL;

			// All and None act on the destination store list only; the source combo is unaffected.
			btnInvTrPage1_SelectAllStores.Click += (s, e) => { CheckAllIn(_lstInvTransfer_Page1Stores, true); };

			btnInvTrPage1_SelectNoneStores.Location = new System.Drawing.Point(289, 269);
			btnInvTrPage1_SelectNoneStores.Name = "btnInvTrPage1_SelectNoneStores";
			btnInvTrPage1_SelectNoneStores.Size = new System.Drawing.Size(75, 23);
			btnInvTrPage1_SelectNoneStores.TabIndex = 5;
			btnInvTrPage1_SelectNoneStores.Text = AppResource.LBL_NONE1;

			btnInvTrPage1_SelectNoneStores.Click += (s, e) => { CheckAllIn(_lstInvTransfer_Page1Stores, false); };

			// Store Group
			_lblApplyToStoreGroups.Location = new System.Drawing.Point(90, 20);
			_lblApplyToStoreGroups.Text = CentralResource.LBL_WOEKSHEET_APPLYTO;
			_lblApplyToStoreGroups.AutoSize = true;

			_txtOneOrMoreSG.Location = new System.Drawing.Point(90, 40);
			_txtOneOrMoreSG.Size = new System.Drawing.Size(270, 23);
			_txtOneOrMoreSG.Text = CentralResource.LBL_ONE_OR_MORE_STORE_GROUPS;
			_txtOneOrMoreSG.ReadOnly = true;
			_txtOneOrMoreSG.BackColor = System.Drawing.Color.LightGray;

			_lblStoreGroups.Location = new System.Drawing.Point(90, 65);
			_lblStoreGroups.AutoSize = true;
			_lblStoreGroups.Text = CentralResource.LBL_STORE_GROUPS_RECEIVE_WORKSHEET;

			//_panelStoreGroup

			_panelStoreGroup.ClientArea.Controls.Add(_lblApplyToStoreGroups);
			_panelStoreGroup.ClientArea.Controls.Add(_lblStoreGroups);
			_panelStoreGroup.ClientArea.Controls.Add(_txtOneOrMoreSG);
			_panelStoreGroup.ClientArea.Controls.Add(_storeGroupControl);

			_panelStoreGroup.Location = new System.Drawing.Point(12, 4);
			_panelStoreGroup.Name = "pnlStoreGroupSelection";
			_panelStoreGroup.Size = new System.Drawing.Size(570, 320);
			_panelStoreGroup.TabIndex = 4;
			_panelStoreGroup.Margin = new Padding(0);
			_panelStoreGroup.Padding = new Padding(0);

			_form.AutoScaleDimensions = new SizeF(6F, 13F);
			_form.AutoScaleMode = AutoScaleMode.Font;
			_form.BackColor = System.Drawing.SystemColors.ControlLight;
			_form.ClientSize = new System.Drawing.Size(584, 381);
            // Every panel is added to the form here, but only those in _pages are switched by
            // PageIndex.
            _form.Controls.Add(_page1);
            _form.Controls.Add(_page2);
            _form.Controls.Add(_page3);
			_form.Controls.Add(_page3SW);
            _form.Controls.Add(_page4);
            _form.Controls.Add(_page5);

            _form.Controls.Add(_lowerHorz);
            _form.Controls.Add(_buttonCancel);
            _form.Controls.Add(_buttonNext);
            _form.Controls.Add(_buttonBack);
            _form.Controls.Add(_pnlPOPlanner_page1);
            _form.Controls.Add(_poPlannerPageOrderMethod);

			_form.Controls.Add(invTransfer_page1);
            _form.Controls.Add(_panelStoreGroup);
            _form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			// This icon is set first and then replaced for every listed kind, because the Text
			// assignment below calls the WorkSheetTitle getter, which sets the icon.
			_form.Icon = Resources.ScheduleIcon;
            _form.MaximizeBox = false;
            _form.MinimizeBox = false;
            _form.Name = "TempForm";
            _form.Text = WorkSheetTitle;
			// The controller is started only in OnFormShown, after the form becomes visible.
			_form.Shown += OnFormShown;
			_form.StartPosition = FormStartPosition.CenterScreen;
			_form.ShowInTaskbar = false;

			// Resumes each suspended container in the reverse of the setup order, performing
			// layout on client areas so the added controls are placed.
			_page1.ClientArea.ResumeLayout(false);
			_page1.ClientArea.PerformLayout();
			_page1.ResumeLayout(false);

			_page2.ClientArea.ResumeLayout(false);
			_page2.ClientArea.PerformLayout();
			_page2.ResumeLayout(false);

			_page3.ClientArea.ResumeLayout(false);
			_page3.ClientArea.PerformLayout();
			_page3.ResumeLayout(false);

			_page3SW.ClientArea.ResumeLayout(false); // Create Supplier Wizard
			_page3SW.ClientArea.PerformLayout(); // Create Supplier Wizard
			_page3SW.ResumeLayout(false); // Create Supplier Wizard

			_page4.ClientArea.ResumeLayout(false);
			_page4.ClientArea.PerformLayout();
			_page4.ResumeLayout(false);

			_page5.ClientArea.ResumeLayout(false);
			_page5.ClientArea.PerformLayout();
			_page5.ResumeLayout(false);
			_panelStoreGroup.ClientArea.ResumeLayout(false);
			_panelStoreGroup.ResumeLayout();

			((ISupportInitialize)(_txtWorksheetTitlePage2)).EndInit();
			((ISupportInitialize)(_dteEffectiveDatePage2)).EndInit();
			((ISupportInitialize)(_dteEffectiveTimePage2)).EndInit();


			_pnlPOPlanner_page1.ClientArea.ResumeLayout(false);
			_pnlPOPlanner_page1.ClientArea.PerformLayout();
			_pnlPOPlanner_page1.ResumeLayout(false);

			((ISupportInitialize)(_lstPOPlanner_Page1Stores)).EndInit();

			((ISupportInitialize)(_grpPOPlannerInvDelivery)).EndInit();
			_grpPOPlannerInvDelivery.ResumeLayout(false);
			_grpPOPlannerInvDelivery.PerformLayout();
			((ISupportInitialize)(_cmb_POPlanner_Page1_DeliverToStore)).EndInit();
			((ISupportInitialize)(_optPoPlannerInvDelivery)).EndInit();

			_poPlannerPageOrderMethod.ClientArea.ResumeLayout(false);
			_poPlannerPageOrderMethod.ClientArea.PerformLayout();
			_poPlannerPageOrderMethod.ResumeLayout(false);

			((ISupportInitialize)(_grpSupplierSelection)).EndInit();
			_grpSupplierSelection.ResumeLayout(false); // Supplier Stock Order
			((ISupportInitialize)(optSupplierSelectionMethod)).EndInit();

			((ISupportInitialize)(grpOrderMethod)).EndInit();
			grpOrderMethod.ResumeLayout(false);
			grpOrderMethod.PerformLayout();
			((ISupportInitialize)(txtOrderItemsAtFixedQty)).EndInit();
			((ISupportInitialize)(dtOrderSoldStartDate)).EndInit();
			((ISupportInitialize)(dtItemRecentlySoldEndDate)).EndInit();
			((ISupportInitialize)(optOrderMethod)).EndInit();

			((ISupportInitialize)(_lstInvTransfer_Page1Stores)).EndInit();
			((ISupportInitialize)(_cmb_InvTransfer_MoveInvTransferFrom)).EndInit();
			// Resumes the form's layout last, after all child containers and editors have finished
			// initialization.
			form.ResumeLayout(false);
		}

		private void _ugItemFilterBoxPage3_InitializeLayout(object sender, InitializeLayoutEventArgs e)
		{
			// Runs when conditions are bound to the item-filter grid. Only the Group, Name and
			// Filter columns show, all read-only; any other column is hidden.
			e.Layout.Appearance.BackColor = Color.White;
            e.Layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            e.Layout.GroupByBox.Hidden = true;
            e.Layout.Override.RowSelectors = DefaultableBoolean.False;
            e.Layout.MaxRowScrollRegions = 1;

			foreach (var item in e.Layout.Bands[0].Columns)
			{
				switch (item.Key)
				{
					case "Group":
                        item.Header.Caption = AppResource.COL_GROUP_ID;
                        item.CellActivation = Activation.NoEdit;
						break;

					case "Name":
						item.Header.Caption = AppResource.FRM_SELECT_NAME;
                        item.CellAppearance.BackColor = Color.Gainsboro;
                        item.CellActivation = Activation.NoEdit;
						break;

					case "Filter":
                        item.Header.Caption = AppResource.LBL_FILTER;
                        item.CellAppearance.BackColor = Color.Gainsboro;
                        item.CellActivation = Activation.NoEdit;
                        break;

					default:
						item.Hidden = true;
						break;
				}
			}

		}

		private void _buttonFilterPage3_Click(object sender, EventArgs e)
        {
            using (var filters = new ItemFilter(_context))
            {
                _listOfFiltersBoxPage3.Items.Clear();
                // Normalizes the current conditions before the dialog sees them.
                PrepareFilterConditions();
                // The dialog edits the collection handed over through its _filters field.
                filters._filters = _rrFilterConditionsEdit;

                // Only OK takes the dialog's collection back and rebinds the grid. On Cancel, the
                // normalized current collection remains in place.
                if (filters.ShowDialog() == DialogResult.OK)
                {
                    _listOfFiltersBoxPage3.Items.Clear();
                    _rrFilterConditionsEdit = filters._filters;
                    _ugItemFilterBoxPage3.DataSource = _rrFilterConditionsEdit;
                }
            }
        }

        private void PrepareFilterConditions()
        {
            // Skips a null or empty collection. Otherwise, for each condition on a non-string
            // column whose operator is not Between, it sets Value2 to 0, then copies the adjusted
            // conditions back into the edit collection. String columns and Between conditions keep
            // their second value.
            if (_rrFilterConditionsEdit != null && _rrFilterConditionsEdit.Count > 0)
            {
                rrFilterConditions rrFilterConditions = _rrFilterConditionsEdit.GetFilters();

                foreach (rrFilterCondition item in rrFilterConditions)
                {
                    if (item.Column.Type != rrTableColumnType.String)
                    {
                        if (item.Operator != rrFilterComparisionOperator.Between)
                            item.Value2 = 0;
                    }
                }

                _rrFilterConditionsEdit.Copy(rrFilterConditions);
            }
        }

		private void SupplierWizard_InitPage3SW()
		{
			// Turns the shared page-3 controls into a supplier-selection page on _page3SW; adding
			// them here moves them off _page3. The title and description get supplier texts, and
			// the option set is rebuilt with two options whose DataValues are 2 and 6. It also
			// attaches another ValueChanged handler and more All and None click handlers to the
			// same controls.
			int leftMargin = 140;

			// 
			// _page3SW					// Worksheet Type
			// 
			_page3SW.ClientArea.Controls.Add(_setFilterOptionsPage3);
			_page3SW.ClientArea.Controls.Add(_listOfFiltersBoxPage3);
			_page3SW.ClientArea.Controls.Add(_buttonNonePage3);
			_page3SW.ClientArea.Controls.Add(_buttonAllPage3);
			_page3SW.ClientArea.Controls.Add(_buttonFilterPage3);
			_page3SW.ClientArea.Controls.Add(_upperHorzPage3);
			_page3SW.ClientArea.Controls.Add(_lblDescriptionPage3);
			_page3SW.ClientArea.Controls.Add(_lblTitlePage3);
			_page3SW.Location = new System.Drawing.Point(12, 4);
			_page3SW.Name = "page3SW";
			_page3SW.Size = new System.Drawing.Size(570, 320);
			_page3SW.TabIndex = 4;
			_page3SW.Visible = false;
			_page3SW.Margin = new Padding(0);
			_page3SW.Padding = new Padding(0);

			_lblTitlePage3.Font = new Font("Microsoft Sans Serif", 8.25F,
									FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			_lblTitlePage3.Location = new System.Drawing.Point(9, 7);
			_lblTitlePage3.Name = "lblTitlePage3";
			_lblTitlePage3.Size = new System.Drawing.Size(200, 23);
			_lblTitlePage3.TabIndex = 0;
			_lblTitlePage3.Text = CentralResource.LBL_SELECT_SUPPLIER;
			_lblDescriptionPage3.Location = new System.Drawing.Point(36, 27);
			_lblDescriptionPage3.Name = "_lblDescriptionPage3";
			_lblDescriptionPage3.Size = new System.Drawing.Size(400, 23);
			_lblDescriptionPage3.TabIndex = 1;
			_lblDescriptionPage3.Text = CentralResource.LBL_SPECIFY_SUPPLIERSWORKSHEET;
			_upperHorzPage3.BorderStyleOuter = UIElementBorderStyle.Inset;
			_upperHorzPage3.Location = new System.Drawing.Point(0, 51);
			_upperHorzPage3.Name = "upperHorzPage3";
			_upperHorzPage3.Size = new System.Drawing.Size(570, 2);
			_upperHorzPage3.TabIndex = 2;
			_upperHorzPage3.Text = "";

			_setFilterOptionsPage3.Location = new System.Drawing.Point(leftMargin, 65);
			_setFilterOptionsPage3.Size = new System.Drawing.Size(200, 110);
			_setFilterOptionsPage3.Items.Clear();
			_setFilterOptionsPage3.Items.Add(2, CentralResource.LBL_USETHESE_SUPPLIERS);
			_setFilterOptionsPage3.Items.Add(6, CentralResource.LBL_SUPPLIER_FILTER);
			_setFilterOptionsPage3.BorderStyle = UIElementBorderStyle.None;
			_setFilterOptionsPage3.ItemSpacingVertical = 8;
			_setFilterOptionsPage3.CheckedIndex = 0;
			_setFilterOptionsPage3.ValueChanged += new EventHandler(OnFilterOptionsValueChanged);

			_listOfFiltersBoxPage3.Location = new System.Drawing.Point(leftMargin, 185);
			_listOfFiltersBoxPage3.Size = new System.Drawing.Size(270, 100);
			_listOfFiltersBoxPage3.View = UltraListViewStyle.SingleColumn;
			_listOfFiltersBoxPage3.ViewSettingsList.ImageSize = System.Drawing.Size.Empty;
			_listOfFiltersBoxPage3.ViewSettingsList.CheckBoxStyle = CheckBoxStyle.CheckBox;

			_buttonNonePage3.Location = new System.Drawing.Point(leftMargin + 120, 290);
			_buttonNonePage3.Size = new System.Drawing.Size(70, 23);
			_buttonNonePage3.Text = AppResource.LBL_NONE1;
			_buttonNonePage3.Click += (sn, ev) => {
				CheckAllIn(_listOfFiltersBoxPage3, false);
			};

			_buttonAllPage3.Location = new System.Drawing.Point(leftMargin + 200, 290);
			_buttonAllPage3.Size = new System.Drawing.Size(70, 23);
			_buttonAllPage3.Text = AppResource.CMD_ALL;
			_buttonAllPage3.Click += (sn, ev) => {
				CheckAllIn(_listOfFiltersBoxPage3, true);
			};

			_buttonFilterPage3.Location = new System.Drawing.Point(leftMargin + 200, 290);
			_buttonFilterPage3.Size = new System.Drawing.Size(70, 23);
			_buttonFilterPage3.Text = AppResource.LBL_FILTER;
		}

		private void onOrderMethodValueChanged(object sender, EventArgs e)
		{
			// Fixed quantity enables only the quantity editor, and recently sold enables only the
			// two date pickers. The reorder-info method disables all three.
			OrderMethod orm = (OrderMethod)Convert.ToInt16(optOrderMethod.Value);
			dtItemRecentlySoldEndDate.Enabled = dtOrderSoldStartDate.Enabled = (orm == OrderMethod.OrderRecentlySoldItems);
			txtOrderItemsAtFixedQty.Enabled = (orm == OrderMethod.OrderItemsAtFixedQty);
		}

		private async void OnFilterOptionsValueChanged(object sender, EventArgs e)
		{
			// For the PO planner, option index 2 hides the supplier selection group and sets its
			// value to 0; any other index shows the group and sets its value to 1.
			if(_context.DataSource == DataSourceKind.POPlanner)
			{
				_grpSupplierSelection.Visible = !(_setFilterOptionsPage3.CheckedIndex == 2);
				if(_setFilterOptionsPage3.CheckedIndex == 2)
				{
					optSupplierSelectionMethod.Value = 0;
				}else{
					optSupplierSelectionMethod.Value = 1;
				}
			}

			// Item filter
			if (_setFilterOptionsPage3.CheckedIndex == 4)
			{
				// Item filter: the check list is emptied and hidden, the conditions grid and
				// Filter button take its place, and All and None are hidden. The controller is not
				// called for this option.
				_listOfFiltersBoxPage3.Items.Clear();
				_listOfFiltersBoxPage3.Visible = false;
				_ugItemFilterBoxPage3.Visible = true;
				_buttonFilterPage3.Visible = true;

				_buttonAllPage3.Visible = _buttonNonePage3.Visible = false;
			}
			else
			{
				// Any list-based option brings back the check list with its All and None buttons
				// and then asks the controller to react to the new option.
				_buttonFilterPage3.Visible = false;

				_listOfFiltersBoxPage3.Visible = true;
				_ugItemFilterBoxPage3.Visible = false;
				_listOfFiltersBoxPage3.ViewSettingsList.CheckBoxStyle = CheckBoxStyle.CheckBox;
				_buttonAllPage3.Visible = _buttonNonePage3.Visible = true;
				await _controller.OnFilterOptionsValueChangedAsync();
			}
		}

		private UltraPanel[] GetPages()
		{
			// Every list starts with a store page, has the effective-date page at index 1, and
			// ends with the finish page. The PO planner and inventory transfer put the shared
			// order-method page at index 3, and UpdateMatrix puts the matrix page there.
			// CreateCommentsForEmployee has no item page, which gives three pages. Kinds not
			// listed get null.
			switch (_context.DataSource)
			{
				case DataSourceKind.UpdatePrices:
				case DataSourceKind.ItemPriceChange:
				case DataSourceKind.UpdateMinMax:
                case DataSourceKind.DownLoadItems:
                case DataSourceKind.ChangeItemOrderingInfo:
                case DataSourceKind.AdjustItemSalesTax:
				case DataSourceKind.UpdatePrices_COSTREGULAR:
					return new[] { _page1, _page2, _page3, _page4 };
				case DataSourceKind.POPlanner:
					return new[] { _pnlPOPlanner_page1, _page2, _page3, _poPlannerPageOrderMethod, _page4 };
				case DataSourceKind.InventoryTransfer:
					return new[] { invTransfer_page1, _page2, _page3, _poPlannerPageOrderMethod, _page4 };
				case DataSourceKind.UpdateMatrix:
					return new[] { _page1, _page2, _page3, _page5, _page4 };
				case DataSourceKind.CreateCommentsForEmployee:
					return new[] { _page1, _page2, _page4 };
				case DataSourceKind.ChangeItemBlockSales:
					return new[] { _page1, _page2, _page3, _page4 };
                case DataSourceKind.ChangeItemDiscount:
                    return new[] { _page1, _page2, _page3, _page4 };
                default:
					return null;
			}
		}

		#endregion

		private string WorkSheetTitle
		{
			// Window caption for the wizard kind. As a side effect it sets the form's icon for
			// each listed kind; unlisted kinds get the DataSource name and keep the icon set
			// before.
			get
			{
				switch (_context.DataSource)
				{
					case DataSourceKind.UpdatePrices:
						_form.Icon = Resources.change_items_Prices_2_16a1;
						return CentralResource.LBL_WORKSHEETWIZARD_ITEMPRICE;
					case DataSourceKind.UpdatePrices_COSTREGULAR:
						_form.Icon = Resources.change_items_Prices_2_16a1;
						return CentralResource.LBL_WORKSHEETWIZARD_ITEMPRICECOST_REGULAR;
                    case DataSourceKind.ItemPriceChange:
						_form.Icon = Resources.change_items_Prices_2_16a1;
						return CentralResource.LBL_CHANGEITEMSPRICES_REGULAR;
					case DataSourceKind.UpdateMinMax:
						_form.Icon = Resources.change_items_Prices_2_16a1;
						return CentralResource.LBL_CHANGE_ITEMRESTOCKING_INFO;
					case DataSourceKind.UpdateMatrix:
						_form.Icon = Resources.update_matrix_item_price_2_161a;
						return CentralResource.LBL_UPDATEINVENTORY_MATRIXITEMS;
					case DataSourceKind.DownLoadItems:
                        _form.Icon = Resources.change_items_Prices_2_16a1;
						return CentralResource.LBL_DOWNLOAD_ITEMS;
                    case DataSourceKind.AdjustItemSalesTax:
                       _form.Icon = Resources.adjust_item_sales_tax1_161;                        
						return CentralResource.LBL_WORKSHEETWIZARD_ADJUSTITEMSALESTAX;
					case DataSourceKind.POPlanner:
						_form.Icon = Resources.PO_Planner5_161;
						return CentralResource.LBL_POPLANNER;
					case DataSourceKind.ChangeItemOrderingInfo:
						_form.Icon = Resources.Change_item_ordering4_16;
						return CentralResource.LBL_WSWIZARD_CHANGEITEM_ORDERINGINFO;

					case DataSourceKind.CreateCommentsForEmployee:
						_form.Icon = Resources.Requestfull_inventtorycount2__161;
						return CentralResource.LBL_REQUEST_FULLITEMCOUNT;

					case DataSourceKind.InventoryTransfer:
						_form.Icon = Resources.inventory_transfer_2_161;
						return CentralResource.LBL_INVENTORYTRANSFER;
					case DataSourceKind.ChangeItemBlockSales:
						_form.Icon = Resources.Requestfull_inventtorycount2__161;
						return CentralResource.LBL_CHANGE_ITEM_BLOCK_SALES;
                    case DataSourceKind.ChangeItemDiscount:
                        _form.Icon = Resources.Requestfull_inventtorycount2__161;
                        return CentralResource.LBL_CHANGE_ITEM_DISCOUNTS;
				}
				return _context.DataSource.ToString();
			}
		}

		#region IWorksheetWizardPOPlannerViewModel Members

		InventoryDeliveryType IWorksheetWizardPOPlannerViewModel.DeliveryTypeMethhod
		{
			// Reads the delivery option's short DataValue back as an InventoryDeliveryType.
			get { return (InventoryDeliveryType)Convert.ToInt16(_optPoPlannerInvDelivery.Value); }
			set { _optPoPlannerInvDelivery.Value = value; }
		}

		int IWorksheetWizardPOPlannerViewModel.DeliverToStoreForLaterDisbursement
		{
			// Value of the chosen deliver-to item, which the PO planner's SetStores fills with
			// store Ids.
			get { return Convert.ToInt32(_cmb_POPlanner_Page1_DeliverToStore.Value); }
			set { _cmb_POPlanner_Page1_DeliverToStore.Value = value; }
		}
		#endregion

		#region IWorksheetWizardOrderMethodCommonViewModel Members

		OrderMethod IWorksheetWizard_PO_InvTransfer_OrderMethodViewModel.OrderMethod
		{
			// A null option value reads as (OrderMethod)(-1) instead of reaching the conversion;
			// otherwise the short DataValue is cast to OrderMethod.
			get { return (optOrderMethod.Value ==null)? (OrderMethod)(-1) : (OrderMethod)Convert.ToInt16(optOrderMethod.Value); }
			set { optOrderMethod.Value = value; }
		}

		int IWorksheetWizard_PO_InvTransfer_OrderMethodViewModel.OrderAtFixedQuantity
		{
			// Casts the numeric editor's value, which starts at 1 from Initialize.
			get { return (int)txtOrderItemsAtFixedQty.Value; }
			set { txtOrderItemsAtFixedQty.Value = value; }
		}

		DateTime IWorksheetWizard_PO_InvTransfer_OrderMethodViewModel.ItemsLastSoldStartDate
		{
			// Start of the recently-sold window; the picker is enabled only while that order
			// method is chosen.
			get { return (DateTime)dtOrderSoldStartDate.Value; }
			set { dtOrderSoldStartDate.Value = value; }
		}
		DateTime IWorksheetWizard_PO_InvTransfer_OrderMethodViewModel.ItemsLastSoldEndDate
		{
			// End of the recently-sold window, enabled together with the start date.
			get { return (DateTime)dtItemRecentlySoldEndDate.Value; }
			set { dtItemRecentlySoldEndDate.Value = value; }
		}
		#endregion
		#region IWorksheetWizardPOPlannerViewModel Members

		SupplierItemSelectionMode IWorksheetWizardPOPlannerOrderMethodViewModel.SupplierItemSelectionMode
		{
			// Reads the supplier option's value as a SupplierItemSelectionMode.
			get { return (SupplierItemSelectionMode)Convert.ToInt16(optSupplierSelectionMethod.Value); }
			set { optSupplierSelectionMethod.Value = value; }
		}

		#endregion

		#region IWorksheetWizard_InvTranfer_MoveInventoryViewModel Members

		int IWorksheetWizard_InvTranfer_MoveInventoryViewModel.MoveInventoryFrom
		{
			// Id of the source store chosen in the combo, which the inventory-transfer SetStores
			// fills with store Ids.
			get { return Convert.ToInt32(_cmb_InvTransfer_MoveInvTransferFrom.Value); }
			set { _cmb_InvTransfer_MoveInvTransferFrom.Value = value; }
		}

		#endregion

		#region Members

		void IWorksheetWizardPOPlannerViewModel.SetStores(IdAndName[] stores)
		{
			// Fills the planner's store check list and the deliver-to combo from the same array,
			// keyed by store Id. A new value list replaces the combo's old entries each time.
			_lstPOPlanner_Page1Stores.Items.Clear();
			_cmb_POPlanner_Page1_DeliverToStore.ValueList = new ValueList();
			
			foreach (var item in stores)
			{
				_lstPOPlanner_Page1Stores.Items.Add(item.Id.ToString(), item.Name);
				_cmb_POPlanner_Page1_DeliverToStore.ValueList.ValueListItems.Add(new ValueListItem(item.Id, item.Name));
			}

			// Selects the first store in the combo, so DeliverToStoreForLaterDisbursement has a
			// value before the user chooses one.
			_cmb_POPlanner_Page1_DeliverToStore.SelectedIndex = 0;
		}

		void IWorksheetWizard_InvTranfer_MoveInventoryViewModel.SetStores(IdAndName[] stores)
		{
			// Same pattern for inventory transfer: the destination check list and the source combo
			// receive the same stores.
			_lstInvTransfer_Page1Stores.Items.Clear();
			_cmb_InvTransfer_MoveInvTransferFrom.ValueList = new ValueList();
			
			foreach (var item in stores)
			{
				_lstInvTransfer_Page1Stores.Items.Add(item.Id.ToString(), item.Name);
				_cmb_InvTransfer_MoveInvTransferFrom.ValueList.ValueListItems.Add(new ValueListItem(item.Id, item.Name));
			}

			// The first store becomes the default source for MoveInventoryFrom.
			_cmb_InvTransfer_MoveInvTransferFrom.SelectedIndex = 0;
		}

		#endregion

		#region Custom embeddable UI 

		/// <summary>
		/// Repositions the order-method option items after the option set creates them, finding
		/// each item by the Appearance.Key set in Initialize.
		/// </summary>
		private class optOrderMethod_CreationFilter : IUIElementCreationFilter
		{
			public void AfterCreateChildElements(UIElement parent)
			{
				// Acts only on the option set's own element, whose children are the individual
				// option items.
				if (parent is OptionSetEmbeddableUIElement)
				{
					foreach (UIElement elem in parent.ChildElements)
					{
						switch ((elem.GetContext(typeof(ValueListItem)) as ValueListItem).Appearance.Key.ToString())
						{
							// Fixed quantity moves to Y 26 with height 35, and recently sold moves
							// to Y 65. The reorder-info item keeps its default position.
							case "vliOrderItemsAtFixedQty":
								System.Drawing.Rectangle rect = elem.Rect;
								rect.Y = 26;
								rect.Height = 35;
								elem.Rect = rect;
								break;

							case "vliOrderRecentlySoldItems":
								System.Drawing.Rectangle rect1 = elem.Rect;
								rect1.Y = 65;
								elem.Rect = rect1;
								break;

							case "vliOrderItemsBasedOnReorderInfo":
								break;
						}
					}
				}
			}

			#region IUIElementCreationFilter Members

			/// <summary>
			/// Returning false lets the option set create its child elements normally; the
			/// repositioning happens afterwards in AfterCreateChildElements.
			/// </summary>
			public bool BeforeCreateChildElements(UIElement parent)
			{
				return false;
			}

			#endregion
		}

		#endregion
	}
}
