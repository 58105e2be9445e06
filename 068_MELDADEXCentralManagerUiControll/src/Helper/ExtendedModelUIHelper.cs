/*
 * Adds an extended-properties tab to a Windows Forms form and lets the user edit an
 * ExtendedModelBase object's ExtendedProperties in an Infragistics grid on that tab. Initialize
 * must be called first to supply the object and the form. LoadExtendedPropertiesTab then finds the
 * form's tab control, rebuilds the tab with a new grid and binds the grid to the property list.
 * The grid's layout handler sets captions, hides helper columns and picks each row's editor style,
 * and the cell-update handler copies each edited Value back onto the object's matching property by
 * reflection. FormatExtendedGrid and ResetExtendedGrid let the owning form apply its own grid
 * formatting.
 */
using MELDADEX.APP.Resources;
using MELDADEX.Central.Models.ExtendedProperties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;

namespace MELDADEX.Central.Manager.UiControllers.Helper
{
    public class ExtendedModelUIHelper
    {
        #region Constructors

        public ExtendedModelUIHelper() { }

        #endregion

        #region Public Properties

        public UltraGrid ExtendedPropertiesGrid { get; private set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Stores the object and form that LoadExtendedPropertiesTab works on; a null form makes
        /// that method throw when it reads the form's controls.
        /// </summary>
        public void Initialize(ExtendedModelBase extObj, Form formObj)
        {
            this.extendedObject = extObj;
            this.form = formObj;
        }

        public void LoadExtendedPropertiesTab()
        {
            if (this.extendedObject == null)
            {
                return;
            }

            // Checks only the form's direct children first; GetTabControl, the deeper search, runs
            // only when none of them is a tab control.
            UltraTabControl ultraTab = this.form.Controls.OfType<UltraTabControl>().FirstOrDefault();

            if (ultraTab == null)
            {
                ultraTab = this.GetTabControl();
                if (ultraTab == null)
                {
                    return;
                }
            }

            // Removing any earlier tab with the same key means repeated loads leave exactly one
            // extended-properties tab.
            if (ultraTab.Tabs.Exists(this.extPropTabKey))
            {
                ultraTab.Tabs.Remove(ultraTab.Tabs[this.extPropTabKey]);
            }

            var tab = ultraTab.Tabs.Add(this.extPropTabKey);
            tab.Text = AppResource.LBL_EXTENDEDPROPERTIES;

            // Each load creates a fresh grid with its own handlers; the old grid leaves with the
            // removed tab.
            this.ExtendedPropertiesGrid = new UltraGrid();
            this.ExtendedPropertiesGrid.Name = "grdExtendedProperties";

            this.ExtendedPropertiesGrid.AfterCellUpdate += new CellEventHandler(this.GrdExtendedProperties_AfterCellUpdate);
            // Commits on every cell change or loss of focus, so AfterCellUpdate writes each edit
            // back to the object straight away.
            this.ExtendedPropertiesGrid.UpdateMode = UpdateMode.OnCellChangeOrLostFocus;
            this.ExtendedPropertiesGrid.InitializeLayout += this.Grid_InitializeLayout;
            this.ExtendedPropertiesGrid.Dock = DockStyle.Fill;
            tab.TabPage.Controls.Add(this.ExtendedPropertiesGrid);
            this.ExtendedPropertiesGrid.DataSource = this.extendedObject.ExtendedProperties;
            // FormatExtendedGrid is raised here and again from Grid_InitializeLayout, so
            // subscribers must cope with being called more than once.
            this.PerformFormattingOnExtendedProperties();
        }

        /// <summary>
        /// Does nothing until LoadExtendedPropertiesTab has created the grid, or when no handler is
        /// attached.
        /// </summary>
        public void PerformFormattingOnExtendedProperties()
        {
            if (this.FormatExtendedGrid != null && this.ExtendedPropertiesGrid != null)
            {
                this.FormatExtendedGrid(this.ExtendedPropertiesGrid);
            }
        }

        public void PerformResettingOnExtendedProperties()
        {
            if (this.ResetExtendedGrid != null && this.ExtendedPropertiesGrid != null)
            {
                this.ResetExtendedGrid(this.ExtendedPropertiesGrid);
            }
        }

        /// <summary>
        /// Uses an ordinal, case-sensitive comparison against the fixed tab key; a null key gives
        /// false.
        /// </summary>
        public bool IsExtPropTabKey(string key)
        {
            return this.extPropTabKey.Equals(key);
        }

        #endregion

        #region Events

        public event Action<UltraGrid> FormatExtendedGrid;

        public event Action<UltraGrid> ResetExtendedGrid;

        #endregion

        #region Protected Methods

        /// <summary>
        /// Walks the form's top-level controls in order and returns the first tab control found
        /// depth-first inside any of them, or null.
        /// </summary>
        protected UltraTabControl GetTabControl()
        {
            UltraTabControl ultraTab = null;

            foreach (Control ctl in form.Controls)
            {
                ultraTab = GetControl(ctl) as UltraTabControl;

                if (ultraTab != null)
                {
                    break;
                }
            }

            return ultraTab;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns ctl itself when it is a tab control; otherwise recurses into its children and
        /// returns the first match, or null when the subtree has none.
        /// </summary>
        private System.Windows.Forms.Control GetControl(Control ctl)
        {
            UltraTabControl ultraTab = ctl as UltraTabControl;
            if (ultraTab != null)
            {
                return ultraTab;
            }

            foreach (Control childCtl in ctl.Controls)
            {
                UltraTabControl childUltraTab = GetControl(childCtl) as UltraTabControl;

                if (childUltraTab != null)
                {
                    return childUltraTab;
                }
            }

            return null;
        }

        void GrdExtendedProperties_AfterCellUpdate(object sender, CellEventArgs e)
        {
            // Reacts only to the Value column, matched without regard to case; edits to other
            // columns are ignored.
            if (e.Cell.Column.Key.ToLower() != "value")
            {
                return;
            }

            var data = e.Cell.Row.ListObject as PropData;
            // Looks up the property by name on the object's runtime type; if no such property
            // exists, the edit stays in the grid only.
            PropertyInfo property = extendedObject.GetType().GetProperty(data.PropertyName);
            if (property != null)
            {
                object rawValue = data.Value;
                // An empty value is null, DBNull, or a blank string meant for a non-string
                // property; such values clear the property to null. For example, a decimal
                // property given "  " gets null, while "12.5" is converted with Convert.ChangeType
                // to 12.5.
                bool isEmpty = rawValue == null || rawValue is DBNull
                    || (data.PropertyType != typeof(string) && rawValue is string && string.IsNullOrWhiteSpace((string)rawValue));
                property.SetValue(extendedObject, isEmpty ? null : Convert.ChangeType(rawValue, data.PropertyType));
            }
        }

        private void Grid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            // Only DisplayName, which is read-only, and Value stay visible. The other columns are
            // hidden but still read below to style each row.
            e.Layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            foreach (UltraGridColumn col in e.Layout.Bands[0].Columns)
            {
                switch (col.Key)
                {
                    case "DisplayName":
                        col.CellActivation = Activation.NoEdit;
                        col.Header.Caption = AppResource.LBL_PROPERTYNAME;
                        break;
                    case "Value":
                        col.Header.Caption = AppResource.LBL_PROPERTYVALUE;
                        col.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
                        col.PromptChar = ' ';
                        break;
                    default:
                        col.Hidden = true;
                        break;
                }
            }

            e.Layout.Bands[0].GetRowEnumerator(GridRowType.DataRow)
                .OfType<UltraGridRow>()
                .ToList()
                .ForEach(row =>
                           {
                               // Styles are chosen from the full type name stored in PropertyType;
                               // a Boolean cell that holds null is set to false so that the
                               // checkbox shows a definite state.
                               switch (Convert.ToString(row.Cells["PropertyType"].Value))
                               {
                                   case "System.Boolean":
                                       row.Cells["Value"].Style = ColumnStyle.CheckBox;
                                       if (row.Cells["Value"].Value == null)
                                       {
                                           row.Cells["Value"].Value = false;
                                       }
                                       break;
                                   case "System.Decimal":
                                       row.Cells["Value"].Style = ColumnStyle.Double;
                                       break;
                                   case "System.DateTime":
                                       row.Cells["Value"].Style = ColumnStyle.Date;
                                       break;
                               }

                               // This switch runs after the type switch, so its style wins. For
                               // example, a System.Decimal row whose custom type is Price ends up
                               // as Currency, not Double. Other custom types keep the style set by
                               // the type switch.
                               switch (Convert.ToString(row.Cells["ItemCustomPropertyType"].Value))
                               {
                                   case CustomPropertyPriceType:
                                       row.Cells["Value"].Style = ColumnStyle.Currency;
                                       break;
                                   case CustomPropertyListType:
                                       row.Cells["Value"].Style = ColumnStyle.DropDownList;
                                       row.Cells["Value"].ValueList = GetValueFromItemCustomPropertyValueList(row.Cells["ItemCustomPropertyListValue"].Value);
                                       break;
                               }
                           });

            // Lets the owning form restyle the grid after the default layout has been applied.
            if (FormatExtendedGrid != null)
            {
                FormatExtendedGrid(sender as UltraGrid);
            }
        }

        /// <summary>
        /// Builds the drop-down items by splitting the stored text on '|'. For example,
        /// "Red|Green|Blue" gives three items, a null value gives an empty list, and an empty
        /// string gives one empty item.
        /// </summary>
        private Infragistics.Win.ValueList GetValueFromItemCustomPropertyValueList(object value)
        {
            Infragistics.Win.ValueList valueList = new Infragistics.Win.ValueList();
            if (value != null)
            {
                value.ToString().Split('|').ToList().ForEach(x => valueList.ValueListItems.Add(x));
            }

            return valueList;
        }

        #endregion

        #region Private Properties

        private ExtendedModelBase extendedObject;

        private Form form;

        /// <summary>
        /// Fixed key that identifies the extended-properties tab, so a later load can find and
        /// replace the tab and IsExtPropTabKey can recognise it.
        /// </summary>
        private string extPropTabKey = "F4267545-5E6C-49B2-836F-D2BBB6BBC441";

        /// <summary>
        /// These values are matched against the text in a row's ItemCustomPropertyType cell.
        /// </summary>
        public const string CustomPropertyTextType = "Text";

        public const string CustomPropertyDateType = "Date";

        public const string CustomPropertyListType = "List";

        public const string CustomPropertyPriceType = "Price";

        public const string CustomPropertyNumberType = "Number";

        public const string CustomPropertyBooleanType = "Checkbox(Boolean)";

        #endregion
    }
}
