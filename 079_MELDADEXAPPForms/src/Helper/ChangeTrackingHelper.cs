/*
 * Tracks whether the user has edited a form's input controls, trees and grids, and enables or
 * disables the SAVE1, SAVE2 and SAVE3 toolbar tools to match. Initialize walks the control tree
 * recursively and attaches handlers to each control it recognises. Those handlers store a baseline
 * value in a shared dictionary before editing starts, then compare later values against it to set
 * a per-key changed flag. HasChanges combines an explicit flag with those per-key flags, and
 * RefreshSaveButtons turns that, or the new-record flag, into the tools' enabled state. Initialize
 * must run before any other member, because it creates the dictionary and stores the toolbar.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinToolbars;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;

namespace MELDADEX.APP.Forms.Helper
{
    public class ChangeTrackingHelper
    {
        #region "Variables"

        /// <summary>
        /// When true, the save tools stay enabled even if nothing has changed; refreshing or saving
        /// with SAVE1/SAVE3 clears it, and SAVE2 sets it.
        /// </summary>
        private bool _isNew;
        /// <summary>
        /// Set when a tracked control or cell is entered, clicked or typed into. Cleared on Leave,
        /// after a cell or tree update and on save, so KeyDown and MouseDown take a snapshot only
        /// at the start of an interaction.
        /// </summary>
        private bool _isEditing;
        /// <summary>
        /// Maps a key to (baseline value, changed flag). The key is a control Name, a tree node
        /// FullPath, "ColumnKey.ListIndex" for a grid cell, or a data source's ToString. Handlers
        /// add a key only when it is absent, so the first value seen stays the baseline until
        /// ResetCache.
        /// </summary>
        private Dictionary<string, Tuple<dynamic, bool>> _propertyValueHolder;
        private UltraToolbarsManager _toolBar;
        private Form _frm;
        /// <summary>
        /// Explicit override: while true, HasChanges reports true regardless of the dictionary's
        /// flags.
        /// </summary>
        private bool _hasChanges;

        #endregion

        #region "Properties"

        /// <summary>
        /// Reading this before Initialize fails when the override is false, because the dictionary
        /// does not exist yet; RefreshSaveButtons reads it on every call.
        /// </summary>
        public bool HasChanges
        {
            get
            {
                if (_hasChanges) return true;
                return _propertyValueHolder.Values.Any(t => t.Item2);
            }
            set
            {
                _hasChanges = value;
                RefreshSaveButtons();
            }
        }

        /// <summary>
        /// Set by a card while it saves: the values the save writes back into its controls are not
        /// changes of the user's.
        /// </summary>
        public bool IsSaving { get; set; }

        #endregion

        #region "Public methods"

        /// <summary>
        /// Creates a fresh dictionary, hooks the toolbar clicks, registers every control under the
        /// form, and finally sets the save tools' enabled state to isNew.
        /// </summary>
        public void Initialize(UltraToolbarsManager ToolBar, Form frm, bool isNew)
        {
            _frm = frm;
            _toolBar = ToolBar;
            _propertyValueHolder = new Dictionary<string, Tuple<dynamic, bool>>();

            // Saving and refreshing end any edit and clear the override, then force the tools off;
            // the per-key flags and baselines stay in the dictionary until ResetCache.
            ToolBar.ToolClick += (s, e) =>
            {
                switch (e.Tool.Key)
                {
                    case "REFRESH":
                    case "SAVE3":
                    case "SAVE1":
                        _isNew = false;
                        // Clearing the active control takes focus off the control being edited
                        // before the editing flag is reset.
                        _frm.ActiveControl = null;
                        _isEditing = false;
                        _hasChanges = false;
                        RefreshSaveButtons(false);
                        break;
                    // SAVE2 leaves the record marked new, so the tools are off now, but the next
                    // RefreshSaveButtons without an explicit value enables them again.
                    case "SAVE2":
                        _isNew = true;
                        _isEditing = false;
                        _hasChanges = false;
                        RefreshSaveButtons(false);
                        break;
                }
            };

            foreach (Control ctl in frm.Controls)
            {
                LoadControls(ctl);
            }

            // Assigned after registration; the handlers attached above only read it when they
            // fire.
            _isNew = isNew;
            ToolBar.Tools["SAVE1"].SharedProps.Enabled = _isNew;
            ToolBar.Tools["SAVE2"].SharedProps.Enabled = _isNew;
            ToolBar.Tools["SAVE3"].SharedProps.Enabled = _isNew;
        }

        /// <summary>
        /// Registers a control subtree added after Initialize; a control passed here a second time
        /// gets a second set of handlers.
        /// </summary>
        public void RefreshControls(Control ctl)
        {
            LoadControls(ctl);
        }

        #endregion

        #region "Private methods"

        /// <summary>
        /// Depth-first: each control is registered before its children, and containers of
        /// unrecognised types are only walked through.
        /// </summary>
        private void LoadControls(Control ctlParent)
        {
            //Start adding events handlers to the controls in this form
            RegisterUpdatableControls(ctlParent);

            //Check childs
            if (ctlParent.Controls != null && ctlParent.Controls.Count > 0)
            {
                foreach (Control ctl in ctlParent.Controls)
                {
                    LoadControls(ctl);
                }
            }
        }

        private void RegisterUpdatableControls(Control ctl)
        {
            // Matching is by the exact runtime type name, so a subclass with a different name is
            // walked but not tracked.
            switch (ctl.GetType().Name)
            {
                case "UltraTextEditor":
                case "UltraComboEditor":
                case "UltraCombo":
                case "UltraCurrencyEditor":
                case "UltraMaskedEdit":
                case "UltraDateTimeEditor":
                case "UltraNumericEditor":
                case "UltraCheckEditor":
                case "UltraOptionSet":
                case "RadioButton":
                case "TextBox":
                case "CheckBox":
                    // The first key press or click outside an edit stores the control's current
                    // value as its baseline, unless one already exists.
                    ctl.KeyDown += (s, e) =>
                    {
                        if (!_isEditing)
                        {
                            if (!_propertyValueHolder.ContainsKey(ctl.Name))
                                _propertyValueHolder[ctl.Name] = new Tuple<dynamic, bool>(GetValueFromControl(ctl), false);

                            _isEditing = true;
                        }
                    };

                    ctl.MouseDown += (s, e) =>
                    {
                        if (!_isEditing)
                        {
                            if (!_propertyValueHolder.ContainsKey(ctl.Name))
                                _propertyValueHolder[ctl.Name] = new Tuple<dynamic, bool>(GetValueFromControl(ctl), false);

                            _isEditing = true;
                        }
                    };

                    // Enter takes the snapshot whatever the editing state, so tabbing into a
                    // control also records its baseline.
                    ctl.Enter += (s, e) =>
                    {
                        if (!_propertyValueHolder.ContainsKey(ctl.Name))
                            _propertyValueHolder[ctl.Name] = new Tuple<dynamic, bool>(GetValueFromControl(ctl), false);

                        _isEditing = true;
                    };

                    ctl.Leave += (s, e) =>
                    {
                        _isEditing = false;
                    };

                    var eventName = string.Empty;

                    // TextBox reports TextChanged, the checkbox-like controls report
                    // CheckedChanged, and the Infragistics editors and option set report
                    // ValueChanged.
                    switch (ctl.GetType().Name)
                    {
                        case "TextBox":
                            eventName = "TextChanged";
                            break;
                        case "RadioButton":
                        case "UltraCheckEditor":
                        case "CheckBox":
                            eventName = "CheckedChanged";
                            break;
                        default:
                            eventName = "ValueChanged";
                            break;
                    }

                    // The handler is bound by reflection so that one private method can serve
                    // events with different delegate types. Its (object, EventArgs) signature can
                    // be bound to events whose argument type derives from EventArgs.
                    var ev = ctl.GetType().GetEvent(eventName);
                    var mi = GetType().GetMethod("ValueChangedEventHandler", BindingFlags.IgnoreCase |
                        BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(object), typeof(EventArgs) }, null);

                    // A type without the named event gets only the snapshot handlers, so its edits
                    // never set a changed flag.
                    if (ev != null)
                    {
                        var evType = ev.EventHandlerType;
                        ev.AddEventHandler(ctl, Delegate.CreateDelegate(evType, this, mi));
                    }

                    break;
                case "UltraTree":
                    {
                        // Tree nodes are keyed by FullPath and compared by CheckedState; a
                        // snapshot is taken on click, activation, node update or before a check.
                        var tree = (UltraTree)ctl;

                        tree.MouseDown += (s, e) =>
                        {
                            if (tree.ActiveNode != null)
                            {
                                if (!_propertyValueHolder.ContainsKey(tree.ActiveNode.FullPath))
                                    _propertyValueHolder[tree.ActiveNode.FullPath] = new Tuple<dynamic, bool>(tree.ActiveNode.CheckedState, false);

                                _isEditing = true;
                            }
                        };

                        tree.BeforeActivate += (s, e) =>
                        {
                            if (!_propertyValueHolder.ContainsKey(e.TreeNode.FullPath))
                                _propertyValueHolder[e.TreeNode.FullPath] = new Tuple<dynamic, bool>(e.TreeNode.CheckedState, false);

                            _isEditing = true;


                        };

                        tree.BeforeNodeUpdate += (s, e) =>
                        {
                            if (!_propertyValueHolder.ContainsKey(e.TreeNode.FullPath))
                                _propertyValueHolder[e.TreeNode.FullPath] = new Tuple<dynamic, bool>(e.TreeNode.CheckedState, false);

                            _isEditing = true;
                        };

                        tree.BeforeCheck += (s, e) =>
                        {
                            if (!_propertyValueHolder.ContainsKey(e.TreeNode.FullPath))
                                _propertyValueHolder[e.TreeNode.FullPath] = new Tuple<dynamic, bool>(e.TreeNode.CheckedState, false);

                            _isEditing = true;
                        };

                        // Only nodes that already have a snapshot are compared. For example, a
                        // node recorded as Unchecked and then checked is flagged changed, and
                        // unchecking it again clears the flag.
                        tree.AfterCheck += (s, e) =>
                        {
                            if (_propertyValueHolder.ContainsKey(e.TreeNode.FullPath))
                            {
                                _propertyValueHolder[e.TreeNode.FullPath] = new Tuple<dynamic, bool>(
                                _propertyValueHolder[e.TreeNode.FullPath].Item1, _propertyValueHolder[e.TreeNode.FullPath].Item1 != e.TreeNode.CheckedState);

                                _isEditing = false;
                                RefreshSaveButtons();
                            }
                        };
                    }
                    break;
                case "UltraGrid":
                    {
                        var grd = ctl as UltraGrid;

                        // Compares a cell's current value, converted by GetCellValue, against its
                        // baseline. It relies on cacheCurrentCell having stored a baseline for the
                        // cell first.
                        Action<UltraGridCell, bool> onUpdateCell = (c, isEditingInCell) =>
                        {
                            dynamic newValue = GetCellValue(c, isEditingInCell);

                            _isEditing = false;

                            // For example, column "Price" in the row at list index 3 gives the key
                            // "Price.3".
                            var key = $"{c.Column.Key}.{c.Row.ListIndex}";

                            // A cell counts as changed when it differs from a non-null baseline or
                            // now holds a value where the baseline was null. Decimal 5 and a typed
                            // "5.0" parse to equal values, so that edit is not flagged.
                            if (_propertyValueHolder[key].Item1?.Equals(newValue) == false ||
                                    (_propertyValueHolder[key].Item1 == null && newValue != null))
                            {
                                _propertyValueHolder[key] = new Tuple<dynamic, bool>(_propertyValueHolder[key].Item1, true);
                            }
                            else
                            {
                                _propertyValueHolder[key] = new Tuple<dynamic, bool>(_propertyValueHolder[key].Item1, false);
                            }

                            RefreshSaveButtons();
                        };

                        // After a committed update the cell's Value is compared; CellChange below
                        // compares the text while typing.
                        grd.AfterCellUpdate += (s, e) => onUpdateCell(e.Cell, false);

                        // Stores the cell's Value the first time the cell is seen; a null cell is
                        // ignored.
                        Action<UltraGridCell> cacheCurrentCell = c =>
                        {
                            if (c == null) return;

                            var key = $"{c.Column.Key}.{c.Row.ListIndex}";

                            if (!_propertyValueHolder.ContainsKey(key))
                                _propertyValueHolder[key] = new Tuple<dynamic, bool>(c.Value, false);

                            _isEditing = true;
                        };

                        grd.KeyDown += (s, e) =>
                        {
                            if (!_isEditing)
                            {
                                if (grd.ActiveCell == null) return;

                                cacheCurrentCell(grd.ActiveCell);
                            }
                        };

                        // Before another cell becomes active, every selected cell and the incoming
                        // cell get baselines, so edits applied to several cells can be compared.
                        grd.BeforeCellActivate += (s, e) =>
                        {
                            _isEditing = false;

                            foreach (var cell in grd.Selected.Cells)
                            {
                                cacheCurrentCell(cell);
                            }

                            cacheCurrentCell(e.Cell);
                        };

                        grd.BeforeCellUpdate += (s, e) => cacheCurrentCell(e.Cell);

                        grd.MouseDown += (s, e) =>
                        {
                            if (grd.ActiveCell == null) return;

                            cacheCurrentCell(grd.ActiveCell);
                        };

                        grd.CellChange += (s, e) => onUpdateCell(e.Cell, true);

                        // Runs when the grid's layout is initialised. A pending cell edit is
                        // compared first, then the data source is watched for whole-collection or
                        // row changes.
                        grd.InitializeLayout += (s, e) =>
                        {
                            if (_isEditing)
                            {
                                //flush current edit
                                if (grd.ActiveCell != null)
                                {
                                    onUpdateCell(grd.ActiveCell, false);
                                }
                            }

                            // A source with a CollectionChanged event is watched through it;
                            // otherwise a DataTable, or the first table of a DataSet, is watched
                            // through RowChanged.
                            var collectionEvent = grd.DataSource.GetType().GetEvent("CollectionChanged");
                            if (collectionEvent != null)
                            {
                                var collectionEvType = collectionEvent.EventHandlerType;
                                var collectionMi = GetType().GetMethod("DataSource_CollectionChanged", BindingFlags.Instance | BindingFlags.NonPublic);
                                collectionEvent.AddEventHandler(grd.DataSource, Delegate.CreateDelegate(collectionEvType, this, collectionMi));
                            }
                            else
                            {
                                var gridDataSource = GetGridDataSource(grd);
                                if (gridDataSource is DataTable)
                                {
                                    var tableEvent = gridDataSource.GetType().GetEvent("RowChanged");
                                    var tableEvType = tableEvent.EventHandlerType;
                                    var tableMi = GetType().GetMethod("Table_RowChanged", BindingFlags.Instance | BindingFlags.NonPublic);

                                    tableEvent.AddEventHandler(gridDataSource, Delegate.CreateDelegate(tableEvType, this, tableMi));
                                }
                            }
                        };
                    }
                    break;
            }
        }

        /// <summary>
        /// Converts a cell's content to the column's type so that it compares by value with the
        /// stored baseline. Any exception, such as a value list with no selected item, falls back
        /// to the cell's Value.
        /// </summary>
        private dynamic GetCellValue(UltraGridCell c, bool isEditingCell)
        {
            dynamic newValue = c.Value; //defaulting

            try
            {
                if (c.Column.DataType.IsPrimitive || c.Column.DataType == typeof(decimal))
                {
                    // For value types this gives a boxed zero or false, which also serves as the
                    // out argument's initial value for TryParse.
                    dynamic defaultVal = Activator.CreateInstance(c.Column.DataType);

                    // clean up to handle empty string
                    if (isEditingCell)
                    {
                        if (c.Style == ColumnStyle.Currency || c.Column.DataType == typeof(decimal))
                        {
                            // Whitespace is stripped so that, for example, the text "1 234.50"
                            // parses as 1234.50.
                            newValue = Regex.Replace(c.Text, @"\s*", string.Empty);
                        }
                        else
                        {
                            newValue = c.Text;
                        }
                    }

                    // A value-list column parses the selected item's data value rather than the
                    // displayed text.
                    var parameters = new object[] {
                        c.Column.ValueList != null
                            ? Convert.ToString((c.ValueListResolved as ValueList).SelectedItem.DataValue)
                            : Convert.ToString(newValue),
                        defaultVal
                    };

                    if (defaultVal != null)
                    {
                        // Calls the column type's static TryParse(string, out T) by reflection; on
                        // success the parsed value comes back in the second parameter slot. If
                        // parsing fails, the text stays as it is, so typing "4x" into an int
                        // column compares a string with an int and counts as changed.
                        if (Convert.ToBoolean(c.Column.DataType.GetMethod("TryParse", new Type[] { typeof(string), defaultVal.GetType().MakeByRefType() })
                            .Invoke(c.Band.Layout.Grid, parameters)))
                        {
                            newValue = parameters[1];
                        }
                    }
                    else
                    {
                        newValue = isEditingCell ? c.Text : c.Value;
                    }
                }
                else if (c.Style == ColumnStyle.CheckBox || c.Style == ColumnStyle.TriStateCheckBox)
                {
                    bool result;
                    if (bool.TryParse(c.Text, out result))
                        newValue = result;
                    else
                        newValue = isEditingCell ? c.Text : c.Value;
                }
                else
                {
                    newValue = isEditingCell ? c.Text : c.Value;
                }
            }
            catch { newValue = c.Value; }

            return newValue;
        }

        /// <summary>
        /// Any row change in a watched DataTable flags the whole table under its ToString key,
        /// which stays flagged until ResetCache.
        /// </summary>
        private void Table_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            if (!_propertyValueHolder.ContainsKey(sender.ToString()))
                _propertyValueHolder[sender.ToString()] = new Tuple<dynamic, bool>(null, true);

            RefreshSaveButtons();
        }

        /// <summary>
        /// Any collection change flags the whole source under its ToString key; the baseline is
        /// null because no per-item comparison is made.
        /// </summary>
        private void DataSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!_propertyValueHolder.ContainsKey(sender.ToString()))
                _propertyValueHolder[sender.ToString()] = new Tuple<dynamic, bool>(null, true);

            RefreshSaveButtons();
        }

        /// <summary>
        /// Returns the first table of a DataSet, a DataTable itself or any other source unchanged;
        /// a DataSet with no tables yields null.
        /// </summary>
        private dynamic GetGridDataSource(UltraGrid grd)
        {
            if (grd.DataSource is DataSet)
            {
                DataSet ds = (DataSet)grd.DataSource;
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
            }
            else if (grd.DataSource is DataTable)
            {
                return (DataTable)grd.DataSource;
            }
            else
            {
                return grd.DataSource;
            }

            return null;
        }

        /// <summary>
        /// Passing resetNew = true marks the record as no longer new, and a non-null explicitValue
        /// overrides the computed state. For example, (null, true) leaves the tools enabled only if
        /// HasChanges is true.
        /// </summary>
        public void RefreshSaveButtons(bool? explicitValue = null, bool? resetNew = null)
        {
            if (resetNew != null)
                _isNew = !resetNew.Value;

            bool value = _isNew || HasChanges;
            if (explicitValue != null)
                value = explicitValue.Value;

            _toolBar.Tools["SAVE1"].SharedProps.Enabled = value;
            _toolBar.Tools["SAVE2"].SharedProps.Enabled = value;
            _toolBar.Tools["SAVE3"].SharedProps.Enabled = value;
        }

        /// <summary>
        /// Drops every baseline and flag so that the next interaction records current values as the
        /// new baselines; the HasChanges override is left as it is.
        /// </summary>
        public void ResetCache()
        {
            _propertyValueHolder.Clear();
            RefreshSaveButtons();
        }

        /// <summary>
        /// Text, combo and date editors are captured by their Text, so their baselines are strings.
        /// Option sets, currency editors and numeric editors are captured by their Value property,
        /// checkable controls by Checked, and every other type, including CheckBox and
        /// UltraMaskedEdit, by null.
        /// </summary>
        private dynamic GetValueFromControl(Control ctrl)
        {
            if (ctrl is UltraTextEditor ||
                ctrl is UltraComboEditor ||
                ctrl is UltraCombo ||
                ctrl is UltraDateTimeEditor ||
                ctrl is TextBox)
                return ctrl.Text;

            if (ctrl is UltraOptionSet || ctrl is UltraCurrencyEditor || ctrl is UltraNumericEditor)
                return ctrl.GetType().InvokeMember("Value", BindingFlags.GetProperty, null, ctrl, null);

            if (ctrl is UltraCheckEditor)
                return ((UltraCheckEditor)ctrl).Checked;

            if (ctrl is RadioButton)
                return ((RadioButton)ctrl).Checked;

            return null;
        }

        /// <summary>
        /// Compares a tracked control's current value with its baseline and updates its changed
        /// flag, then refreshes the tools directly.
        /// </summary>
        private void ValueChangedEventHandler(object sender, EventArgs args)
        {
            if (IsSaving)
                return;
            var control = (Control)sender;

            //Status changes after we leave the edit mode. However if you assign new value (instead of clicking on radio) in editing mode it shoudl update.
            if (_isEditing && control is RadioButton && !control.Focused && !_propertyValueHolder.ContainsKey(control.Name))
            {
                _propertyValueHolder[control.Name] = new Tuple<dynamic, bool>(true, true);
                return;
            }

            // A change to a control with no baseline is ignored, so only values changed after a
            // user interaction are counted.
            if (!_propertyValueHolder.ContainsKey(control.Name))
                return;

            object controlValue = GetValueFromControl(control);
            //Flush value for an UltraNumericEditor
            if (control is UltraNumericEditor && ((UltraNumericEditor)control).Nullable)
            {
                // A nullable numeric editor's value is converted to the CLR type of its
                // NumericType before comparison.
                if (controlValue != null && controlValue != DBNull.Value)
                    controlValue = Convert.ChangeType(controlValue, GetTypeFromUltraNumericType(((UltraNumericEditor)control).NumericType));
            }
            else
            {
                // Other values are converted to the baseline's type; for example, a baseline of
                // int 5 and a current value of decimal 5 both become int 5 and compare equal.
                if (controlValue != null && controlValue != DBNull.Value && _propertyValueHolder[control.Name].Item1 != null)
                    controlValue = Convert.ChangeType(controlValue, _propertyValueHolder[control.Name].Item1.GetType());
            }

            //Set value
            if (_propertyValueHolder[control.Name].Item1 != null)
            {
                if (!_propertyValueHolder[control.Name].Item1.Equals(controlValue))
                    _propertyValueHolder[control.Name] = new Tuple<dynamic, bool>(_propertyValueHolder[control.Name].Item1, true);
                else
                    _propertyValueHolder[control.Name] = new Tuple<dynamic, bool>(_propertyValueHolder[control.Name].Item1, false);
            }
            else
            {
                // With a null baseline, any value other than DBNull is flagged as changed.
                if (controlValue != System.DBNull.Value)
                    _propertyValueHolder[control.Name] = new Tuple<dynamic, bool>(null, true);
                else
                    _propertyValueHolder[control.Name] = new Tuple<dynamic, bool>(null, false);
            }

            // Same rule as RefreshSaveButtons without arguments: enabled while there are changes
            // or the record is new.
            var value = HasChanges || _isNew;

            _toolBar.Tools["SAVE1"].SharedProps.Enabled = value;
            _toolBar.Tools["SAVE2"].SharedProps.Enabled = value;
            _toolBar.Tools["SAVE3"].SharedProps.Enabled = value;
        }

        /// <summary>
        /// Double and Decimal map to their CLR types; every other numeric type is treated as int.
        /// </summary>
        private Type GetTypeFromUltraNumericType(NumericType numericType)
        {
            switch (numericType)
            {
                case NumericType.Double:
                    return typeof(double);
                case NumericType.Decimal:
                    return typeof(decimal);
            }

            return typeof(int);
        }

        #endregion
    }
}
