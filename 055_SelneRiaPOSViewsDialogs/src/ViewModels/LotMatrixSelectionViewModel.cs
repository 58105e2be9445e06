/*
 * Shows the items that belong to one item class and adds the chosen one to the current
 * transaction. OnInit reads the item class from InitLotMatrixSelectionArgs, and PopulateMatrixItem
 * loads that class's items into the shared Transaction.ItemLookupCollection. OK copies the
 * selection into CurrentLookupItem, closes the dialog, adds the item with quantity 1 and clears
 * the shared collection. Cancel clears the collection, closes the dialog and hides the dashboard.
 * OK is enabled only while an item is selected.
 */
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Core.Shared.Services;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
  public class LotMatrixSelectionViewModel : RHDialogViewModelBase
  {
    private ServiceProvider serviceProvider;

    private bool _isSubstituteSearch;
    private int _itemSubstituteID;
    private DelegateCommand refreshCommand;

    #region Properties
    private IBaseItem _selectedLookupItem;
    public IBaseItem SelectedLookupItem
    {
      get { return _selectedLookupItem; }
      set
      {
        if (_selectedLookupItem != value)
        {
          _selectedLookupItem = value;
          NotifyPropertyChanged("SelectedLookupItem");
        }
      }
    }

    private IBaseItem _currentLookupItem;
    public IBaseItem CurrentLookupItem
    {
      get
      {
        return _currentLookupItem;
      }
      set
      {
        if (_currentLookupItem != value)
        {
          _currentLookupItem = value;
          NotifyPropertyChanged("CurrentLookupItem");
        }
      }
    }

    private string _depCatFilter = string.Empty;
    private IItemClass currentItemClass;
    public IItemClass CurrentItemClass
    {
      get
      {
        return currentItemClass;
      }
      set
      {
        if (currentItemClass != value)
        {
          currentItemClass = value;
          NotifyPropertyChanged("CurrentItemClass");
        }
      }
    }
    #endregion

    public LotMatrixSelectionViewModel()
    {
    }

    #region Methods

    /// <summary>
    /// Replaces the shared Transaction.ItemLookupCollection with the items found by the class's
    /// ItemLookupCode. itemClass is dereferenced, so it must not be null.
    /// </summary>
    public void PopulateMatrixItem(IItemClass itemClass)
    {
      CurrentItemClass = itemClass;
      Transaction.ItemLookupCollection = Transaction.ItemClass_GetItemCollectionByItemClassILC(itemClass.ItemLookupCode);
    }

    /// <summary>
    /// Drops the collection that PopulateMatrixItem loaded before closing with a false result, so
    /// none of it stays in Transaction after the dialog ends.
    /// </summary>
    protected override void OnExecuteCancelCommand(object parameter)
    {
      if (Transaction.ItemLookupCollection != null)
      {
        Transaction.ItemLookupCollection = null;
      }
      Close(false);
      if (TransactionViewModel.IsDashboardVisible)
      {
        TransactionViewModel.IsDashboardVisible = false;
      }
    }
    protected override void OnExecuteOkCommand(object parameter)
    {
      if (SelectedLookupItem != CurrentLookupItem)
      {
        CurrentLookupItem = SelectedLookupItem;
      }
      // The dialog closes before the item is added. SelectedLookupItem is dereferenced next;
      // OnCanExecuteOkCommand keeps OK disabled while it is null.
      Close(true);
      string itemLookupCode = SelectedLookupItem.ItemLookupCode;
      Transaction.TransactionItem_Add(itemLookupCode, 1d);
      if (Transaction.ItemLookupCollection != null)
      {
        Transaction.ItemLookupCollection = null;
      }
    }

    protected override bool OnCanExecuteOkCommand(object parameter)
    {
      return SelectedLookupItem != null;
    }
    #endregion

    protected override void OnInit(InitRHDialogArgument argument)
    {
      base.OnInit(argument);

      // An argument of any other type leaves CurrentItemClass and the shared lookup collection
      // unchanged.
      var args = argument as InitLotMatrixSelectionArgs;
      if (args != null)
      {
        CurrentItemClass = args.ItemClass;
        PopulateMatrixItem(CurrentItemClass);
      }
    }
  }
}
