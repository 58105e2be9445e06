/*
 * Bindable contract for the main sales screen: display settings, busy and error state, the current
 * ITransaction and cashier, code-entry text, info panels and stats, and a get-only ICommand for
 * each cashier action. A view binds to these members, and NotifyAll, TransactionView_Focus and
 * FocusOnCodeInputEvent let the view model refresh bindings and send focus back. Commands are
 * grouped by a prefix naming what they act on.
 */
namespace SelneRia.POS.Core.Shared.Contracts.ViewModels
{
    #region Using Directives

    using MetaData;

    using Models;

    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using Enumerations;

    using Extensions;

    #endregion

    [InterfaceMetadata("ITransactionViewModel", "ITransactionViewModel", "49579aa4-2a6f-4fdd-99b9-187f4a61b0f3", true, false, "ViewModel")]

    public interface ITransactionViewModel
    {
        #region Public Properties

        /// <summary>
        /// Language, FlowDirection and both formatter strings (this one and
        /// WeighedDecimalPointsFormatter further down) have no setter, so a view can read them but
        /// cannot change them through this contract.
        /// </summary>
        string Language { get; }
        string CurrencyDecimalPointsFormatter { get; }
        System.Windows.FlowDirection FlowDirection { get; }

        string TaxSystemName { get; }

        /// <summary>
        /// Whether the dashboard shows and which ContentControl it holds are set separately;
        /// ILayoutView exposes a Dashboard of the same type.
        /// </summary>
        bool IsKeyboardVisible { get; set; }
        bool IsDashboardVisible { get; set; }
        ContentControl Dashboard { get; set; }

        double BaseFontSize { get; set; }

        bool IsBusy { get; set; }

        string BusyMessage { get; set; }

        ICashier Cashier { get; set; }

        bool IsTouchModeEnabled { get; set; }

        /// <summary>
        /// Only the message has a setter; IsLastCommandError is read-only here, so reporting a
        /// failed command through this contract goes through LastCommandErrorMessage.
        /// </summary>
        bool IsLastCommandError { get; }
        string LastCommandErrorMessage { get; set; }
        bool IsVisibilitySalesGraph { get; set; }
        bool Transaction_HasPriceChanged { get; set; }

        bool Transaction_HasQuantityChanged { get; set; }

        ITransaction Transaction { get; set; }

        string CodeInput { get; set; }

        IGridLayout GridLayout { get; set; }

        /// <summary>
        /// The tab panel reuses ICustomInfoExtendPanelContent, the extend panel's item type, so one
        /// content type serves both.
        /// </summary>
        IEnumerable<ICustomInfoPanelContent> CustomInfoPanelContents { get; set; }
        IEnumerable<ICustomInfoExtendPanelContent> CustomInfoExtendPanelContents { get; set; }
        IEnumerable<ICustomInfoExtendPanelContent> CustomInfoTabPanelContents { get; set; }
        string SelectedInfoPanelTitle { get; }

        UIElement TaskPadContent { get; set; }

        #endregion

        #region Public Commands

        /// <summary>
        /// Every command below is get-only: a view binds to one instance, and ICommand.CanExecute
        /// with CanExecuteChanged decides whether its control is enabled.
        /// </summary>
        ICommand CustomActionCommand { get; }

        ICommand Keyboard_ToggleCommand { get; }
        ICommand WebBrowser_NavigateCommand { get; }

        ICommand Item_AddCommand { get; }
        ICommand Item_DeleteCommand { get; }
        ICommand Item_IncrementQuantityCommand { get; }
        ICommand Item_DecrementQuantityCommand { get; }

        ICommand Item_AddTestItemCommand { get; }
        ICommand Item_ClearAllCommand { get; }

        ICommand Item_LookupCommand { get; }
        ICommand Item_LookupDepByCodeCommand { get; }
        ICommand Item_LookupCatByCodeCommand { get; }
        ICommand Item_InvokeItemActionsDialogCommand { get; }

        ICommand Item_LookupMatrixCommand { get; }
        ICommand Item_LookupDepCatCommand { get; }


        ICommand Charge_AddCommand { get; }
        ICommand Charge_AddNoTemplateCommand { get; }

        /// <summary>
        /// These cover the steps BatchStatus records: opening amounts, closing amounts, close and
        /// blind close; there, a closed batch with both amounts entered is 7 and a blind close is
        /// 8.
        /// </summary>
        ICommand Batch_ViewXReportCommand { get; }
        ICommand Batch_EnterClosingAmountsCommand { get; }
        ICommand Batch_EnterOpeningAmountsCommand { get; }
        ICommand Batch_CloseCommand { get; }
        ICommand Batch_PerformBlindCloseoutCommand { get; }

        ICommand Customer_LookupCommand { get; }
        ICommand Customer_AddCommand { get; }
        ICommand Customer_ClearCommand { get; }
        ICommand Customer_NewCommand { get; }
        ICommand Customer_EditCommand { get; }

        ICommand Tender_BeginCommand { get; }

        /// <summary>
        /// Discounts come in four scopes by prefix; DiscountMethodEnum numbers Transaction 0,
        /// AllItems 1 and CurrentItem 2, and maps Item and DiscountItem onto 2.
        /// </summary>
        ICommand DiscountTransaction_SetNoDiscountCommand { get; }
        ICommand DiscountTransaction_SetFromRetailPriceCommand { get; }
        ICommand DiscountTransaction_SetFromMinimumPriceCommand { get; }
        ICommand DiscountTransaction_SetMarkupFromCostCommand { get; }
        ICommand DiscountTransaction_SetProfitMarginCommand { get; }
        ICommand DiscountTransaction_SetPriceLevelDefaultCommand { get; }
        ICommand DiscountTransaction_SetPriceLevelACommand { get; }
        ICommand DiscountTransaction_SetPriceLevelBCommand { get; }
        ICommand DiscountTransaction_SetPriceLevelCCommand { get; }

        ICommand DiscountItem_SetDiscountCommand { get; }
        ICommand DiscountItem_SetPercentFromCurrentPriceCommand { get; }
        ICommand DiscountItem_SetPercentFromRetailPriceCommand { get; }
        ICommand DiscountItem_SetMarkupFromCostCommand { get; }
        ICommand DiscountItem_SetProfitMarginCommand { get; }
        ICommand DiscountItem_SetDollarAmountFromCurrentPriceCommand { get; }

        ICommand DiscountCurrentItem_SetPercentFromCurrentPriceCommand { get; }
        ICommand DiscountCurrentItem_SetPercentFromRetailPriceCommand { get; }
        ICommand DiscountCurrentItem_SetMarkupFromCostCommand { get; }
        ICommand DiscountCurrentItem_SetProfitMarginCommand { get; }
        ICommand DiscountCurrentItem_SetAmountFromCurrentPriceCommand { get; }
        ICommand DiscountCurrentItem_SetPriceLevelACommand { get; }
        ICommand DiscountCurrentItem_SetPriceLevelBCommand { get; }
        ICommand DiscountCurrentItem_SetPriceLevelCCommand { get; }
        ICommand DiscountCurrentItem_SetPriceLevelDefaultCommand { get; }

        /// <summary>
        /// Every suffix but SetDiscount matches a DiscountAllItemsMethod member:
        /// PercentFromCurrentPrice 1, AmountFromCurrentPrice 2, SetSubtotalAmount 3, PriceLevelA to
        /// C 4 to 6, PriceLevelDefault 7.
        /// </summary>
        ICommand DiscountAllItems_SetDiscountCommand { get; }
        ICommand DiscountAllItems_SetPercentFromCurrentPriceCommand { get; }
        ICommand DiscountAllItems_SetAmountFromCurrentPriceCommand { get; }
        ICommand DiscountAllItems_SetSubtotalAmountCommand { get; }
        ICommand DiscountAllItems_SetPriceLevelACommand { get; }
        ICommand DiscountAllItems_SetPriceLevelBCommand { get; }
        ICommand DiscountAllItems_SetPriceLevelCCommand { get; }
        ICommand DiscountAllItems_SetPriceLevelDefaultCommand { get; }

        ICommand Tender_FixedAmountCommand { get; }

        ICommand ReceiptMessage_SetCustomMessageCommand { get; }

        /// <summary>
        /// A toggle's result depends on the current mode; Transaction_SetReturnModeCommand and
        /// Transaction_SetSalesModeCommand further down give a fixed result.
        /// </summary>
        ICommand Transaction_ToggleReturnModeCommand { get; }

        ICommand Security_ChangeUserCommand { get; }

        /// <summary>
        /// Quote, WorkOrder and Layaway are OrderType values 3, 2 and 5.
        /// </summary>
        ICommand Transaction_ChangeToQuoteCommand { get; }

        ICommand Transaction_ChangeToWorkOrderCommand { get; }

        ICommand Transaction_ChangeToLayawayCommand { get; }

        ICommand Transaction_CancelTransactionCommand { get; }

        /// <summary>
        /// The four recall commands match OrderType Quote 3, WorkOrder 2, BackOrder 4 and Layaway
        /// 5.
        /// </summary>
        ICommand Quote_RecallCommand { get; }

        ICommand WorkOrder_RecallCommand { get; }

        ICommand BackOrder_RecallCommand { get; }

        ICommand Layaway_RecallCommand { get; }

        ICommand Transaction_RecallForReturnCommand { get; }

        ICommand Transaction_RecallForVoidCommand { get; }

        ICommand Item_AddOrLookupCommand { get; }

        /// <summary>
        /// The deposit control, IOverrideDepositControl, takes its deposit in Init as a decimal.
        /// </summary>
        ICommand Layaway_PaymentCommand { get; }
        ICommand Order_OverrideDepositPercentageCommand { get; }
        ICommand Order_OverrideDepositAmountCommand { get; }

        ICommand SalesRep_SetForTransactionCommand { get; }
        ICommand SalesRep_SetForCurrentItemCommand { get; }
        ICommand SalesRep_ClearFromTransactionCommand { get; }
        ICommand SalesRep_ClearFromCurrentItemCommand { get; }

        ICommand ItemTax_SetForTransactionCommand { get; }
        ICommand ItemTax_SetForCurrentItemCommand { get; }
        ICommand ItemTax_SetNoItemTaxForTransactionCommand { get; }
        ICommand ItemTax_ToggleForTransactionCommand { get; }
        ICommand ItemTax_SetDestinationTaxCommand { get; }
        ICommand ItemTax_ToggleForItemCommand { get; }
        ICommand ItemTax_SelectSalesTaxesCommand { get; }

        ICommand Transaction_AddCommentCommand { get; }

        ICommand Transaction_NoSaleCommand { get; }

        ICommand Drawer_CashDropCommand { get; }
        ICommand Drawer_CashPayOutCommand { get; }

        ICommand Transaction_SetReturnModeCommand { get; }

        ICommand Transaction_SetSalesModeCommand { get; }
        /// <summary>
        /// These differ only in target: item, current item, transaction or all items.
        /// IReasonCodeViewModel is the contract whose SelectedReasonCode and DialogResult hold a
        /// choice.
        /// </summary>
        ICommand ReasonCode_SetReasonCodeForItemCommand { get; }
        ICommand ReasonCode_SetReasonCodeForCurrentItemCommand { get; }
        ICommand ReasonCode_SetReasonCodeForTransactionCommand { get; }
        ICommand ReasonCode_SetReasonCodeForAllItemsCommand { get; }
        ICommand Customer_SelectShippingAddressCommand { get; }
        ICommand Customer_ClearShippingAddressCommand { get; }
        ICommand Transaction_NetDisplayCommand { get; }
        ICommand Transaction_InvokeTenderDialogCommand { get; }
        ICommand Customer_DisplayHistoryCommand { get; }
        ICommand Item_DuplicateCommand { get; }
        ICommand Item_AddCommentCommand { get; }
        ICommand WAM_ShowWAMInformationCommand { get; }
        ICommand ToggleInfoPanelCommand { get; }
        bool ShowInfoPanel { get; set; }

        ICommand ChainCommand { get; }

        ICommand Transaction_SetChannelTypeCommand { get; }

        #endregion

        #region Control Methods

        void TransactionView_Focus();
        #endregion

        #region Notifications

        void NotifyAll();
        #endregion

        #region Event Handlers

        /// <summary>
        /// A plain EventHandler with no payload; ITransactionView exposes its Code field as an
        /// IInputElement, which a handler can focus.
        /// </summary>
        event System.EventHandler FocusOnCodeInputEvent;
        #endregion

        #region Stats Properties

        /// <summary>
        /// An ObservableCollection, so adding or removing IStat items raises CollectionChanged for
        /// a bound list.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<IStat> Stats_ItemList { get; set; }
        /// <summary>
        /// Dictionaries keyed by StatsPeriod and StatsGroupBy hold at most one string per enum
        /// value; Stats_SelectedPeriod and Stats_SelectedGroupBy hold the current key of each.
        /// </summary>
        Dictionary<StatsPeriod, string> Stats_PeriodCollection { get; }
        Dictionary<StatsGroupBy, string> Stats_GroupByCollection { get; }
        StatsGroupBy Stats_SelectedGroupBy { get; set; }
        StatsPeriod Stats_SelectedPeriod { get; set; }
        System.DateTime Stats_SelectedDate { get; set; }
        bool IsDetailRowEnabled { get; }
        #endregion

        ICommand Voucher_InvokeBalanceCheckDialogCommand { get; }
        bool IsWebBrowserEnabled { get; set; }
        string WeighedDecimalPointsFormatter { get; }
        ICommand Transaction_ExactTenderAmountCommand { get; }
        bool IsCodeInputEnable { get; set; }
        string UrlString { get; set; }
        void ResetBusy();
        bool CheckPermissionByUserPrivilegesForRecallTransaction();
    }
}
