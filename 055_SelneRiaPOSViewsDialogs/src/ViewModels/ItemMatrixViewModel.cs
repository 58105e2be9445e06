/*
 * Builds the grid behind an item-matrix dialog. The grid holds the component items of one item
 * class, laid out by their dimension values, and each cell shows the stock left after what the
 * current transaction already holds. Layout settings loaded in the constructor choose which
 * dimension goes to the columns, to the rows and, for three-dimensional classes, to the selector
 * list. OnInit passes the class to the one-argument PopulateMatrixItem, which decides whether the
 * class is three-dimensional and fills Selectors. The two-argument overload then fills RowHeaders,
 * ColumnHeaders and a flat MatrixItems list. Choosing a selector rebuilds the grid, and selecting
 * a cell adds one unit of that item to the transaction.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Contracts;
using SelneRia.POS.Core.Shared.Contracts.Arguments;
using SelneRia.POS.Core.Shared.Contracts.Models;
using SelneRia.POS.Views.Dialogs.Models;

namespace SelneRia.POS.Views.Dialogs.ViewModels
{
    /// <summary>
    /// MatrixItems is filled row by row: cell (r, c) sits at index r * ColumnHeaders.Count + c.
    /// Where no component matches, the cell holds an empty MatrixItemModel, so the view can place
    /// every cell from the two header lists alone.
    /// </summary>
    public class ItemMatrixViewModel : RHDialogViewModelBase
    {
        #region Fields

        private RelayCommand _selectItemCommand;
        private RelayCommand selectSelectorCommand;
        private ObservableCollection<string> rowHeaders;
        private ObservableCollection<string> columnHeaders;
        private ObservableCollection<string> selectors;
        private IItem _selectedMatrixItem;
        private IItemClass currentItemClass;
        private ObservableCollection<object> matrixItems;
        /// <summary>
        /// Component items of the current class. They are fetched again on every PopulateMatrixItem
        /// call and searched by Detail1 to Detail3 to fill each cell.
        /// </summary>
        private List<IItem> _allComponentItems;
        /// <summary>
        /// Value lists for dimensions one, two and three, held as Item1, Item2 and Item3. They are
        /// fetched once per item class and cleared by the CurrentItemClass setter, so rebuilding
        /// the grid for another selector reuses them.
        /// </summary>
        private Tuple<ObservableCollection<string>, ObservableCollection<string>, ObservableCollection<string>> _dimensionItems = null;
        private string selectedSelector;

        #region Settings

        /// <summary>
        /// Each layout setting picks a dimension by the number 1, 2 or 3.
        /// </summary>
        private MatrixLayoutSettings matrixLayoutSettings;
        #endregion
        #endregion

        #region Constructor

        public ItemMatrixViewModel()
        {
            // Defaults stay in effect unless the stored matrix layout comes back non-null, in
            // which case they are replaced by settings built from its data.
            matrixLayoutSettings = new MatrixLayoutSettings();
            var data = Transaction.AppData_GetMatrixLayout();
            if(data != null)
            {
                matrixLayoutSettings = new MatrixLayoutSettings(data.Data);
            }
        }

        #endregion Constructor

        #region Properties

        #region Commands

        public ICommand SelectItemCommand
        {
            get
            {
                if (_selectItemCommand == null)
                {
                    _selectItemCommand = new RelayCommand(ExecuteSelectItem, CanExecuteSelectItem);
                }

                return _selectItemCommand;
            }
        }

        public ICommand SelectSelectorCommand
        {
            get
            {
                if (selectSelectorCommand == null)
                {
                    selectSelectorCommand = new RelayCommand(ExecuteSelectSelector, CanExecuteSelectSelector);
                }

                return selectSelectorCommand;
            }
        }

        #endregion

        public IItem SelectedMatrixItem
        {
            get
            {
                return _selectedMatrixItem;
            }
            set
            {
                _selectedMatrixItem = value;
                NotifyPropertyChanged("SelectedMatrixItem");
            }
        }

        public IItemClass CurrentItemClass
        {
            get { return currentItemClass; }
            set
            {
                // Only a real change resets state. The cached dimension lists are dropped so the
                // next populate fetches them for the new class, and Is3Dimension goes back to
                // false until the one-argument PopulateMatrixItem recomputes it. Assigning the
                // same class again keeps both.
                if(currentItemClass != value)
                {
                    currentItemClass = value;
                    _dimensionItems = null;
                    Is3Dimension = false;
                    
                    NotifyPropertyChanged("CurrentItemClass");
                    NotifyPropertyChanged("MatrixItems");
                    NotifyPropertyChanged("CurrentItemClassInfo");
                }
            }
        }

        /// <summary>
        /// For a class with lookup code A and description B this yields "A - B". It is empty when
        /// no class is set.
        /// </summary>
        public string CurrentItemClassInfo
        {
            get
            {
                if(CurrentItemClass != null)
                {
                    return ($"{CurrentItemClass.ItemLookupCode} - {CurrentItemClass.Description}");
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// The collections here and below are created once, then cleared and refilled in place, so
        /// bindings keep the same instance across rebuilds.
        /// </summary>
        public ObservableCollection<object> MatrixItems
        {
            get
            {
                if(matrixItems == null)
                {
                    matrixItems = new ObservableCollection<object>();
                }
                return matrixItems;
            }
        }

        public ObservableCollection<string> Selectors
        {
            get
            {
                if (selectors == null)
                {
                    selectors = new ObservableCollection<string>();
                }
                return selectors;
            }
        }

        public ObservableCollection<string> ColumnHeaders
        {
            get
            {
                if (columnHeaders == null)
                {
                    columnHeaders = new ObservableCollection<string>();
                }
                return columnHeaders;
            }
        }

        public ObservableCollection<string> RowHeaders
        {
            get
            {
                if (rowHeaders == null)
                {
                    rowHeaders = new ObservableCollection<string>();
                }
                return rowHeaders;
            }
        }

        public string SelectedSelector {
            get { return selectedSelector; }
            set
            {
                // A new value both notifies and runs SelectSelectorCommand, which rebuilds the
                // grid for that selector. Assigning the current value again does nothing, so no
                // rebuild happens.
                if (selectedSelector != value)
                {
                    selectedSelector = value;
                    NotifyPropertyChanged("SelectedSelector");
                    if (SelectSelectorCommand.CanExecute(SelectedSelector))
                    {
                        SelectSelectorCommand.Execute(SelectedSelector);
                    }
                }
            }
        }
        
        private bool is3Dimension;
        /// <summary>
        /// True when any third-dimension value is non-blank. The two-argument PopulateMatrixItem
        /// reads it to choose between the 2D and 3D layouts, so the one-argument overload must set
        /// it first.
        /// </summary>
        public bool Is3Dimension
        {
            get
            {
                return is3Dimension;
            }
            set
            {
                if (is3Dimension != value)
                {
                    is3Dimension = value;
                    NotifyPropertyChanged("Is3Dimension");
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Sets the class and loads the dimension lists unless they are cached. It then decides
        /// Is3Dimension and, for a 3D class, fills Selectors from the dimension named by the
        /// selector setting before building the grid for SelectedSelector. For a 2D class Selectors
        /// stays empty, and the selector value passed on is not used by the 2D layout.
        /// </summary>
        public void PopulateMatrixItem(IItemClass itemClass)
        {
            CurrentItemClass = itemClass;
            _allComponentItems = Transaction.Item_GetMatrixItemComponentByItemClassID(CurrentItemClass.ID);

            // Selectors is cleared here but not in the two-argument overload, so choosing a
            // selector rebuilds the grid without disturbing the selector list.
            Selectors.Clear();

            if (currentItemClass != null)
            {
                List<string> columnsHeader = new List<string>();
                if (_dimensionItems == null)
                {
                    _dimensionItems = Transaction.TransactionItem_Get3DimensionListForMatrixItem(currentItemClass.ID);
                }
                // Example: a third list of "" and " " gives false and a 2D grid, while "" and
                // "Red" gives true.
                Is3Dimension = _dimensionItems.Item3.Any(o => !string.IsNullOrWhiteSpace(o));
                if (Is3Dimension)
                {
                    // A selector setting other than 1, 2 or 3 leaves the list empty, so
                    // SelectedSelector becomes null.
                    if (matrixLayoutSettings.ItemMatrixView_Layout3Dimension_Selector == 1)
                    {
                        columnsHeader = _dimensionItems.Item1.ToList();
                    }
                    else if (matrixLayoutSettings.ItemMatrixView_Layout3Dimension_Selector == 2)
                    {
                        columnsHeader = _dimensionItems.Item2.ToList();
                    }
                    else if (matrixLayoutSettings.ItemMatrixView_Layout3Dimension_Selector == 3)
                    {
                        columnsHeader = _dimensionItems.Item3.ToList();
                    }

                    foreach (var dimension in columnsHeader)
                    {
                        Selectors.Add(dimension);
                    }

                    // When this changes the value, the setter already runs the selector command
                    // and builds the grid once. The call below then builds it again with the same
                    // selector.
                    SelectedSelector = Selectors.FirstOrDefault();
                }
                PopulateMatrixItem(currentItemClass, SelectedSelector);
            }
        }

        /// <summary>
        /// Rebuilds the headers and cells for the class, relying on Is3Dimension as last set by the
        /// one-argument overload. In a 3D layout selectorFor3D fixes the remaining dimension; the
        /// 2D layout ignores it.
        /// </summary>
        public void PopulateMatrixItem(IItemClass itemClass, string selectorFor3D)
        {
            CurrentItemClass = itemClass;

            _allComponentItems = Transaction.Item_GetMatrixItemComponentByItemClassID(CurrentItemClass.ID);

            // Clearing first means every call starts from an empty grid.
            MatrixItems.Clear();
            RowHeaders.Clear();
            ColumnHeaders.Clear();
            if (currentItemClass != null)
            {
                List<string> columnsHeader = new List<string>();
                List<string> rowHeader = new List<string>();
                
                if (_dimensionItems == null)
                {
                    _dimensionItems = Transaction.TransactionItem_Get3DimensionListForMatrixItem(currentItemClass.ID);
                }

                var one = _dimensionItems.Item1;
                var two = _dimensionItems.Item2;
                var three = _dimensionItems.Item3;
                
                if (!Is3Dimension)
                {
                    #region 2-Dimension
                    
                    // Column setting 1 puts dimension one across and dimension two down. Setting 2
                    // swaps them and trims the values. Any other value leaves the headers and the
                    // grid empty.
                    if (matrixLayoutSettings.ItemMatrixView_Layout2Dimension_Column == 1)
                    {
                        columnsHeader = one.ToList();
                        rowHeader = two.ToList();

                        foreach (var column in columnsHeader)
                        {
                            ColumnHeaders.Add(column);
                        }
                        foreach (var row in rowHeader)
                        {
                            RowHeaders.Add(row);
                            foreach (var column in columnsHeader)
                            {
                                // The column value is matched to Detail1 and the row value to
                                // Detail2, both exactly and without trimming.
                                var item = GetItemMatrix2DByDimensionCriteria(column, row);
                                if (item != null)
                                {
                                    var matrixItem = new MatrixItemModel(item);
                                    // The stock shown drops by one for each transaction line with
                                    // the same lookup code. Example: 5 available with 2 such lines
                                    // shows 3.
                                    matrixItem.AvailableQuantity -= Transaction.TransactionItemCollection.Count(x => x.ItemLookupCode == matrixItem.ItemLookupCode);
                                    MatrixItems.Add(matrixItem);
                                }
                                else
                                {
                                    // The empty model holds the cell's position so later cells
                                    // stay aligned with their headers.
                                    MatrixItems.Add(new MatrixItemModel());
                                }
                            }
                        }
                    }
                    else if (matrixLayoutSettings.ItemMatrixView_Layout2Dimension_Column == 2)
                    {
                        columnsHeader = two.Select(x => x.Trim()).ToList();
                        rowHeader = one.Select(x => x.Trim()).ToList();
                        foreach (var column in columnsHeader)
                        {
                            ColumnHeaders.Add(column);
                        }
                        foreach (var row in rowHeader)
                        {
                            RowHeaders.Add(row);
                            foreach (var column in columnsHeader)
                            {
                                // The row value is matched against Detail1 because in this layout
                                // rows hold dimension 1. Details are trimmed like the headers.
                                var item = _allComponentItems?.FirstOrDefault(x => x.Detail1?.Trim() == row && x.Detail2?.Trim() == column);
                                if (item != null)
                                {
                                    var matrixItem = new MatrixItemModel(item);
                                    matrixItem.AvailableQuantity -= Transaction.TransactionItemCollection.Count(x => x.ItemLookupCode == matrixItem.ItemLookupCode);
                                    MatrixItems.Add(matrixItem);
                                }
                                else
                                {
                                    MatrixItems.Add(new MatrixItemModel());
                                }
                            }
                        }
                    }
                    #endregion
                }
                else
                {
                    #region 3-Dimension

                    // The column and row settings each name a dimension. The selector setting
                    // names the third, whose value comes from selectorFor3D.
                    if (matrixLayoutSettings.ItemMatrixView_Layout3Dimension_Column == 1)
                    {
                        columnsHeader = one.ToList();
                    }
                    else if(matrixLayoutSettings.ItemMatrixView_Layout3Dimension_Column == 2)
                    {
                        columnsHeader = two.ToList();
                    }
                    else if (matrixLayoutSettings.ItemMatrixView_Layout3Dimension_Column == 3)
                    {
                        columnsHeader = three.ToList();
                    }

                    if (matrixLayoutSettings.ItemMatrixView_Layout3Dimension_Row == 1)
                    {
                        rowHeader = one.ToList();
                    }
                    else if (matrixLayoutSettings.ItemMatrixView_Layout3Dimension_Row == 2)
                    {
                        rowHeader = two.ToList();
                    }
                    else if (matrixLayoutSettings.ItemMatrixView_Layout3Dimension_Row == 3)
                    {
                        rowHeader = three.ToList();
                    }

                    foreach (var column in columnsHeader)
                    {
                        ColumnHeaders.Add(column);
                    }

                    foreach (var row in rowHeader)
                    {
                        RowHeaders.Add(row);
                        foreach (var column in columnsHeader)
                        {
                            IItem item = null;
                            // Each setting minus one gives the slot for its value, so the array
                            // always ends up ordered Detail1, Detail2, Detail3. Example: with row
                            // 2, column 1 and selector 3, the column value goes to slot 0, the row
                            // value to slot 1 and the selector to slot 2.
                            string[] dimension = new string[3];
                            dimension[matrixLayoutSettings.ItemMatrixView_Layout3Dimension_Row - 1] = row;
                            dimension[matrixLayoutSettings.ItemMatrixView_Layout3Dimension_Column - 1] = column;
                            dimension[matrixLayoutSettings.ItemMatrixView_Layout3Dimension_Selector - 1] = selectorFor3D;
                            item = GetItemMatrixByDimensionCriteria(dimension[0], dimension[1], dimension[2]);
                            if (item != null)
                            {
                                var matrixItem = new MatrixItemModel(item);
                                matrixItem.AvailableQuantity -= Transaction.TransactionItemCollection.Count(x => x.ItemLookupCode == matrixItem.ItemLookupCode);
                                MatrixItems.Add(matrixItem);
                            }
                            else
                            {
                                MatrixItems.Add(new MatrixItemModel());
                            }
                        }
                    }
                    #endregion
                }
            }
        }

        #endregion

        #region Private Methods

        #region Initialization Methods

        /// <summary>
        /// Only an InitItemMatrixViewControlArgs argument populates the dialog; any other argument
        /// leaves it empty.
        /// </summary>
        protected override void OnInit(InitRHDialogArgument argument)
        {
            base.OnInit(argument);
            var args = argument as InitItemMatrixViewControlArgs;
            if(args == null)
            {
                return;
            }
            CurrentItemClass = args.MatrixItemClass;
            PopulateMatrixItem(args.MatrixItemClass);
        }

        protected override void OnExecuteCancelCommand(object parameter)
        {
            base.OnExecuteCancelCommand(parameter);
            // Closes with a null result, so the caller receives no item on cancel.
            this.Close(null);
        }

        /// <summary>
        /// Returns the first component whose three details equal the arguments exactly. It returns
        /// null when no components are loaded or none match.
        /// </summary>
        private IItem GetItemMatrixByDimensionCriteria(string dimension1, string dimension2, string dimension3)
        {
            if(_allComponentItems != null && _allComponentItems.Any())
            {
                return _allComponentItems.FirstOrDefault(x => x.Detail1 == dimension1 && x.Detail2 == dimension2 && x.Detail3 == dimension3);
            }
            return null;
        }

        /// <summary>
        /// Same as above for two dimensions: Detail1 must equal the first argument and Detail2 the
        /// second, exactly and untrimmed.
        /// </summary>
        private IItem GetItemMatrix2DByDimensionCriteria(string dimension1, string dimension2)
        {
            if (_allComponentItems != null && _allComponentItems.Any())
            {
                return _allComponentItems.FirstOrDefault(x => x.Detail1 == dimension1 && x.Detail2 == dimension2);
            }
            return null;
        }

        #endregion

        #region Commands

        /// <summary>
        /// Adds one unit of the cell's item to the transaction. Only when the add returns a line
        /// does it lower the cell's shown stock by one, keeping it in step with the reduction
        /// applied when the grid was built.
        /// </summary>
        private void ExecuteSelectItem(object parameter)
        {
            if (parameter == null || !(parameter is MatrixItemModel))
            {
                return;
            }
            var matrixItem = parameter as MatrixItemModel;
            var itemCode = matrixItem.ItemLookupCode;
            var trasnItem = Transaction.TransactionItem_Add(itemCode, 1);
            if (trasnItem != null)
            {
                matrixItem.AvailableQuantity--;
            }
        }

        /// <summary>
        /// Any MatrixItemModel passes, including the empty placeholder cells.
        /// </summary>
        private bool CanExecuteSelectItem(object parameter)
        {
            if (parameter == null || !(parameter is MatrixItemModel))
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// A null parameter is ignored. Otherwise the grid is rebuilt for the current class using
        /// the selector's text, while Selectors keeps its contents.
        /// </summary>
        public void ExecuteSelectSelector(object parameter)
        {
            if (parameter != null)
            {
                PopulateMatrixItem(CurrentItemClass, parameter.ToString());
            }
        }

        /// <summary>
        /// Always executable, so every change of SelectedSelector triggers a rebuild.
        /// </summary>
        private bool CanExecuteSelectSelector(object parameter)
        {
            return true;
        }

        #endregion

        #endregion
    }
}
