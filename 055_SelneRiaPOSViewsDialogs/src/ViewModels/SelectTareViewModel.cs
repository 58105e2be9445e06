/*
 * Lets the cashier choose a tare for a weighed transaction item and shows the gross, tare and net
 * weights. OnInit takes the item from InitSelectTareControlArgs and formats its gross weight. If
 * the item has a preset tare, OnInit also loads its tare configurations. A tare comes either from
 * a preset configuration (a fixed weight or a percentage of the quantity) or from an open-tare
 * value entered in a separate dialog. SetTareConfigInformation and DisplayTare write the computed
 * tare to the item and refresh the display strings. OK validates the tare, closes the dialog and
 * passes the unit-less net weight string to Transaction.TransactionItem_SetTareWeight.
 */
using SelneRia.POS.Core;
using SelneRia.POS.Core.BaseDialogs;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Services;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
  public class SelectTareViewModel : RHDialogViewModelBase
  {
    #region Declarations

    /// <summary>
    /// Starts false and is set to true once a configuration is selected or an open tare is entered.
    /// No code in this class sets it back to false, so OK stays enabled from then on.
    /// </summary>
    private bool canExecuteOk;
    private RelayCommand _okCommand;
    private RelayCommand cancelCommand;
    private RelayCommand selectTareCommand;
    private RelayCommand openTareCommand;
    private ITransactionItem _selectedItem;
    private string _grossWeight;
    private string _tare;
    private string _netWeight;
    private System.Collections.ObjectModel.ObservableCollection<SelneRia.POS.Core.Shared.Contracts.Models.WaM_TareConfig> _tareConfigCollection;
    private WaM_TareConfig selectedTareConfig;
    /// <summary>
    /// Holds the open-tare value from the entry dialog. When it is positive, OK uses it in place of
    /// the configured tare; choosing a preset configuration resets it to 0.
    /// </summary>
    private double _openTare;
    private string _itemWeight;
    private string tareUnitMeasure;
    #endregion

    #region CunstructorMethod
    public SelectTareViewModel()
    {

    }
    #endregion

    #region Command

    #region Command : RelayCommand Cancel
    /// <summary>
    /// Get Cancel Command handler that cancel the configuration
    /// </summary>
    public ICommand CancelCommand
    {
      get
      {
        if (cancelCommand == null)
          cancelCommand = new RelayCommand(OnCancel, CanExecuteCancel);
        return cancelCommand;
      }
    }

    private bool CanExecuteCancel(object obj)
    {
      return true;
    }

    /// <summary>
    /// Resets the item's computed tare to 0 before closing, unlike OnExecuteCancelCommand, which
    /// only closes. SelectedItem must not be null here.
    /// </summary>
    public void OnCancel(object parameter)
    {
      SelectedItem.TareWeightCalculated = 0;
      Close(false);
      if (TransactionViewModel.IsDashboardVisible)
      {
        TransactionViewModel.IsDashboardVisible = false;
      }
    }
    #endregion

    #region Command : RelayCommand To Select Tare

    public ICommand SelectTareCommand
    {
      get
      {
        if (selectTareCommand == null)
        {
          selectTareCommand = new RelayCommand(ExecuteSelectTareCommand);
        }
        return selectTareCommand;
      }
    }

    #endregion

    #region Command : RelayCommand To Open Tare
    public ICommand OpenTareCommand
    {
      get
      {
        if (openTareCommand == null)
        {
          openTareCommand = new RelayCommand(ExecuteOpenTareCommand);
        }
        return openTareCommand;
      }
    }
    #endregion
    #endregion

    #region Properties
    public ITransactionItem SelectedItem
    {
      get { return _selectedItem; }
      set
      {
        if (_selectedItem != value)
        {
          _selectedItem = value;
          NotifyPropertyChanged("SelectedItem");
        }
      }
    }

    public string GrossWeight
    {
      get
      {
        return _grossWeight;
      }
      set
      {
        if (_grossWeight != value)
        {
          _grossWeight = value;
          NotifyPropertyChanged("GrossWeight");
        }
      }
    }

    public string Tare
    {
      get
      {
        return _tare;
      }
      set
      {
        if (_tare != value)
        {
          _tare = value;
          NotifyPropertyChanged("Tare");
        }
      }
    }

    public string NetWeight
    {
      get
      {
        return _netWeight;
      }
      set
      {
        if (_netWeight != value)
        {
          _netWeight = value;
          NotifyPropertyChanged("NetWeight");
        }
      }
    }

    public ObservableCollection<WaM_TareConfig> TareConfigCollection
    {
      get
      {
        return _tareConfigCollection;
      }
      set
      {
        if (_tareConfigCollection != value)
        {
          _tareConfigCollection = value;
          NotifyPropertyChanged("TareConfigCollection");
        }
      }
    }

    /// <summary>
    /// Selecting a configuration is what enables OK, through canExecuteOk.
    /// </summary>
    public WaM_TareConfig SelectedTareConfig
    {
      get { return selectedTareConfig; }
      set
      {
        if (selectedTareConfig != value)
        {
          selectedTareConfig = value;
          NotifyPropertyChanged("SelectedTareConfig");
          canExecuteOk = true;
        }
      }
    }

    public double OpenTare
    {
      get
      {
        return _openTare;
      }
      set
      {
        if (_openTare != value)
        {
          _openTare = value;
          NotifyPropertyChanged("OpenTare");
        }

      }
    }

    public string ItemWeight
    {
      get
      {
        return _itemWeight;
      }
      set
      {
        if (_itemWeight != value)
        {
          _itemWeight = value;
          NotifyPropertyChanged("ItemWeight");
        }
      }
    }
    /// <summary>
    /// The getter always reads the unit from SelectedItem (empty when no item is set), so a value
    /// passed to the setter is never what the getter returns.
    /// </summary>
    public string TareUnitMeasure
    {
      get
      {
        if (SelectedItem == null)
        {
          return string.Empty;
        }
        return SelectedItem.UnitOfMeasure;
      }
      set
      {
        if (tareUnitMeasure != value)
        {
          tareUnitMeasure = value;
          NotifyPropertyChanged("TareUnitMeasure");
        }
      }
    }
    #endregion

    #region Method
    /// <summary>
    /// An open tare takes priority: a positive OpenTare overwrites the tare that
    /// SetTareConfigInformation computed from a preset.
    /// </summary>
    protected override void OnExecuteOkCommand(object parameter)
    {
      if (OpenTare > 0)
      {
        SelectedItem.TareWeightCalculated = OpenTare;
      }

      // The limit checks run only when a preset configuration is selected. A failed check shows a
      // warning and returns, which keeps the dialog open. A MaxScaleCapacity of 0 turns off the
      // capacity check.
      if (selectedTareConfig != null)
      {
        if (Configuration.Register.MaxScaleCapacity != 0 && SelectedItem.TareWeightCalculated > Configuration.Register.MaxScaleCapacity)
        {
          SelvaRel.Show(SharedConstants.WAM_ACTION_OPENTAREWEIGHTLESSTHANMAXIMUMSCALECAPACITY, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning, false);
          return;
        }

        if (SelectedItem.TareWeightCalculated > SelectedItem.Quantity)
        {
          SelvaRel.Show(SharedConstants.WAM_ACTION_OPENTAREWEIGHTLESSTHANGROSSWEIGHT, SharedConstants.GLOBAL_RMHPOS_TITLE, MessageBoxButton.OK, MessageBoxImage.Warning, false);
          return;
        }
      }

      Close(true);
      if (TransactionViewModel.IsDashboardVisible)
      {
        TransactionViewModel.IsDashboardVisible = false;
      }

      // ItemWeight is the unit-less net weight written by DisplayTare, so OK depends on
      // DisplayTare having run. The string includes N-format group separators, which double.Parse
      // accepts by default.
      Transaction.TransactionItem_SetTareWeight(SelectedItem, double.Parse(ItemWeight));

    }

    protected override bool OnCanExecuteOkCommand(object parameter)
    {
      return canExecuteOk;
    }

    /// <summary>
    /// The base cancel path closes without resetting TareWeightCalculated, unlike OnCancel.
    /// </summary>
    protected override void OnExecuteCancelCommand(object parameter)
    {
      Close(false);
      if (TransactionViewModel.IsDashboardVisible)
      {
        TransactionViewModel.IsDashboardVisible = false;
      }
    }

    protected override void OnInit(InitRHDialogArgument argument)
    {
      base.OnInit(argument);

      var args = argument as InitSelectTareControlArgs;
      if (args == null)
      {
        return;
      }

      SelectedItem = args.TransactionItem;

      if (SelectedItem != null)
      {
        // The format string uses the item's DecimalPoint as the precision. For example, Quantity
        // 1.5 with DecimalPoint 3 and unit kg gives "1.500 kg".
        GrossWeight = string.Format("{0:N" + SelectedItem.Item.DecimalPoint.ToString() + "}", SelectedItem.Quantity) + " " + SelectedItem.UnitOfMeasure;
        // Configurations are loaded only when the item has a preset tare. Otherwise
        // TareConfigCollection stays null, and Tare and NetWeight stay unset.
        var tareConfig = Transaction.Tare_GetPresetTareByBaseID(SelectedItem.ID);
        if (tareConfig != null)
        {
          ObservableCollection<WaM_TareConfig> tareConfigCollection = Transaction.TareConfig_GetTareConfigCollection(SelectedItem.ID);
          if ((tareConfigCollection != null) && (tareConfigCollection.Any()))
          {
            foreach (WaM_TareConfig tareConfigItem in tareConfigCollection)
            {
              // Each configuration is linked back to the item it applies to.
              tareConfigItem.Item = SelectedItem;
            }

            TareConfigCollection = tareConfigCollection;
            // On a fresh dialog no configuration is selected yet, so this sets
            // TareWeightCalculated to 0 and shows a tare of 0 with the net weight equal to the
            // gross weight.
            SetTareConfigInformation(SelectedItem);
          }
        }
      }
    }

    /// <summary>
    /// The parameter is cast directly, so it must be a WaM_TareConfig or null. A configuration with
    /// a weight or a positive percent is applied as a preset. Null, or an entry with neither value,
    /// falls through to the open-tare dialog, which opens only if the preset tare allows open tare.
    /// </summary>
    private void ExecuteSelectTareCommand(object parameter)
    {
      var tareConfig = (WaM_TareConfig)parameter;
      // Percent is nullable, so when it has no value the comparison is false.
      if (tareConfig != null && (tareConfig.Weight != null || tareConfig.Percent > 0))
      {
        SelectedTareConfig = tareConfig;
        OpenTare = 0;
        SetTareConfigInformation(SelectedItem);
      }
      else
      {
        var preTareConfig = Transaction.Tare_GetPresetTareByBaseID(SelectedItem.ID);
        if (preTareConfig != null && preTareConfig.AllowOpenTare)
        {
          // Unlike ExecuteOpenTareCommand, any non-null result is accepted here, including 0.
          var tareResult = Transaction.OnItemEvent_InvokeEnterOpenTareDialog(SelectedItem);
          if (tareResult != null)
          {
            OpenTare = tareResult.Value;
            canExecuteOk = true;
            DisplayTare(SelectedItem, OpenTare);
          }
        }
      }
    }

    /// <summary>
    /// Opens the open-tare entry dialog directly. Only a positive result replaces OpenTare and
    /// enables OK; null or 0 changes nothing.
    /// </summary>
    private void ExecuteOpenTareCommand(object parameter)
    {
      var tareResult = Transaction.OnItemEvent_InvokeEnterOpenTareDialog(SelectedItem);
      if (tareResult != null && tareResult > 0)
      {
        OpenTare = tareResult.Value;
        canExecuteOk = true;
        DisplayTare(SelectedItem, OpenTare);
      }
    }

    /// <summary>
    /// A positive Weight is used as is; otherwise Percent/100 is multiplied by the quantity. For
    /// example, Percent 5 with Quantity 2.0 gives 0.1, while Weight 0.2 gives 0.2. With neither
    /// value the tare is 0.
    /// </summary>
    private void SetTareConfigInformation(ITransactionItem transactionItem)
    {
      double tareWeight = 0;
      if (SelectedTareConfig != null)
      {
        double tareValue = SelectedTareConfig.Weight.HasValue && SelectedTareConfig.Weight.Value > 0 ?
          SelectedTareConfig.Weight.Value :
          (SelectedTareConfig.Percent.HasValue ? SelectedTareConfig.Percent.Value / 100 : 0) * transactionItem.Quantity;

        tareWeight = tareValue;
      }

      SelectedItem.TareWeightCalculated = tareWeight;
      DisplayTare(transactionItem, tareWeight);
    }

    /// <summary>
    /// All three strings use the item's DecimalPoint. For example, Quantity 2.0, tare 0.1,
    /// DecimalPoint 2 and unit kg give Tare "0.10 kg", NetWeight "1.90 kg" and ItemWeight "1.90".
    /// ItemWeight carries no unit because OK parses it as a number.
    /// </summary>
    private void DisplayTare(ITransactionItem transactionItem, double tare)
    {
      Tare = string.Format("{0:N" + transactionItem.Item.DecimalPoint.ToString() + "}", tare) + " " + transactionItem.UnitOfMeasure;

      NetWeight = string.Format("{0:N" + transactionItem.Item.DecimalPoint.ToString() + "}", (transactionItem.Quantity - tare)) +
        " " + transactionItem.UnitOfMeasure;

      ItemWeight = string.Format("{0:N" + transactionItem.Item.DecimalPoint.ToString() + "}", (transactionItem.Quantity - tare));
    }
    #endregion
  }
}
