/*
 * Configures the item creation wizard's detail form from stored settings: user-field slots,
 * dropdown lists and the values of an item profile. ManageUserFields resets control visibility and
 * then, for each field, shows a label and one editor chosen by the field's type in one of five
 * numbered slots. The editors for list-type fields are bound to tables that getListData builds
 * from semicolon-separated text. SetItemProfile copies a profile into the combos and mask
 * controls. In matrix mode it also loads three dimensions and builds an owned matrix form, and it
 * ends by asking the controller to fill user fields when the profile has them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.WinUI.Shared.Extensions;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.RMSPOP.DB;
using MELDADEX.RMSPOP.Forms;

#pragma warning disable 4014

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public sealed partial class ItemCreationWizardDetailFormViewManager : IViewManager<ItemCreationWizardDetailForm>,IItemCreationWizardDetailViewModel
    {
        /// <summary>
        /// Async void, so a caller regains control at the first database await and cannot wait for
        /// the remaining slots to be laid out; exceptions after that point surface on the UI
        /// synchronization context, not to the caller.
        /// </summary>
        private async void ManageUserFields(List<borUserField> DBfields = null)
        {
            // Searches nested containers too (the true argument) for controls under the key
            // UserField and hides those whose Name starts with UserField; ToList takes the matches
            // into a list before any visibility is changed.
            foreach (var txt in _form.Controls.Find("UserField", true).Where(txt => txt.Name.StartsWith("UserField")).ToList())
            {
                txt.Visible = false;
            }

            // A null list only performs the hiding step above, which lets callers reset the form
            // without any field definitions.
            if (DBfields == null) return;

            foreach (var field in DBfields)
            {
                // Fields typed None are skipped entirely, so their slot's label and editors keep
                // whatever state the hiding step left.
                if (field.FieldType == enumFieldType.None) continue;

                DataTable listVal;
                // The slot is the last decimal digit of the field number, sign ignored: 12 goes to
                // slot 2 and -3 to slot 3. Numbers ending in 0 or 6 to 9 match no case and are
                // dropped. Two fields with the same digit share a slot, so the later one
                // overwrites the label text and can leave a second editor visible.
                switch (Math.Abs(field.Number) % 10)
                {
                    case 1:
                        lblUserField1.Visible = true;
                        lblUserField1.Text = field.FieldName;
                        // A text field uses the slot's textbox where it sits; every other type
                        // moves its own editor to a common left edge so the editors line up in one
                        // column.
                        switch (field.FieldType)
                        {
                            case enumFieldType.Text:
                                txtUserField1.Visible = true;
                                txtUserField1.MaxLength = field.MaxLength;
                                break;
                            case enumFieldType.Number:
                                numUserField1.Visible = true;
                                // Every slot aligns to the left edge of slot 1's textbox, not its
                                // own, which keeps all five slots' editors in the same column.
                                numUserField1.Left = txtUserField1.Left;
                                break;
                            case enumFieldType.Database:
                                // Format1 is cast to int and passed as the lookup ID; the returned
                                // table becomes the combo's data source before the combo is made
                                // visible.
                                cmbUserField1.DataSource = listVal = await _controller.GetUserFieldAttributesbyID((int)field.Format1);
                                cmbUserField1.Visible = true;
                                cmbUserField1.Left = txtUserField1.Left;
                                break;
                            case enumFieldType.YesNo:
                                chkUserField1.Visible = true;
                                chkUserField1.Left = txtUserField1.Left;
                                break;
                            case enumFieldType.List:
                                // List-type fields get their choices from the field's own
                                // ListValue text instead of a database call.
                                cmbUserField1.DataSource = getListData(field.ListValue);
                                cmbUserField1.Visible = true;
                                cmbUserField1.Left = txtUserField1.Left;
                                break;
                        }
                        break;
                    case 2:
                        lblUserField2.Visible = true;
                        lblUserField2.Text = field.FieldName;
                        switch (field.FieldType)
                        {
                            case enumFieldType.Text:
                                txtUserField2.Visible = true;
                                txtUserField2.MaxLength = field.MaxLength;
                                break;
                            case enumFieldType.Number:
                                numUserField2.Visible = true;
                                numUserField2.Left = txtUserField1.Left;
                                break;
                            case enumFieldType.Database:
                                cmbUserField2.DataSource = listVal = await _controller.GetUserFieldAttributesbyID((int)field.Format1);
                                cmbUserField2.Visible = true;
                                cmbUserField2.Left = txtUserField1.Left;
                                break;
                            case enumFieldType.YesNo:
                                chkUserField2.Visible = true;
                                chkUserField2.Left = txtUserField1.Left;
                                break;
                            case enumFieldType.List:
                                cmbUserField2.DataSource = getListData(field.ListValue);
                                cmbUserField2.Visible = true;
                                cmbUserField2.Left = txtUserField1.Left;
                                break;
                        }
                        break;
                    case 3:
                        lblUserField3.Visible = true;
                        lblUserField3.Text = field.FieldName;
                        switch (field.FieldType)
                        {
                            case enumFieldType.Text:
                                txtUserField3.Visible = true;
                                txtUserField3.MaxLength = field.MaxLength;
                                break;
                            case enumFieldType.Number:
                                numUserField3.Visible = true;
                                numUserField3.Left = txtUserField1.Left;
                                break;
                            case enumFieldType.Database:
                                cmbUserField3.DataSource = listVal = await _controller.GetUserFieldAttributesbyID((int)field.Format1);
                                cmbUserField3.Visible = true;
                                cmbUserField3.Left = txtUserField1.Left;
                                break;
                            case enumFieldType.YesNo:
                                chkUserField3.Visible = true;
                                chkUserField3.Left = txtUserField1.Left;
                                break;
                            case enumFieldType.List:
                                cmbUserField3.DataSource = getListData(field.ListValue);
                                cmbUserField3.Visible = true;
                                cmbUserField3.Left = txtUserField1.Left;
                                break;
                        }
                        break;
                    case 4:
                        lblUserField4.Visible = true;
                        lblUserField4.Text = field.FieldName;
                        switch (field.FieldType)
                        {
                            case enumFieldType.Text:
                                txtUserField4.Visible = true;
                                txtUserField4.MaxLength = field.MaxLength;
                                break;
                            case enumFieldType.Number:
                                numUserField4.Visible = true;
                                numUserField4.Left = txtUserField1.Left;
                                break;
                            case enumFieldType.Database:
                                cmbUserField4.DataSource = listVal = await _controller.GetUserFieldAttributesbyID((int)field.Format1);
                                cmbUserField4.Visible = true;
                                cmbUserField4.Left = txtUserField1.Left;
                                break;
                            case enumFieldType.YesNo:
                                chkUserField4.Visible = true;
                                chkUserField4.Left = txtUserField1.Left;
                                break;
                            case enumFieldType.List:
                                cmbUserField4.DataSource = getListData(field.ListValue);
                                cmbUserField4.Visible = true;
                                cmbUserField4.Left = txtUserField1.Left;
                                break;
                        }
                        break;
                    case 5:
                        lblUserField5.Visible = true;
                        lblUserField5.Text = field.FieldName;
                        switch (field.FieldType)
                        {
                            case enumFieldType.Text:
                                txtUserField5.Visible = true;
                                txtUserField5.MaxLength = field.MaxLength;
                                break;
                            case enumFieldType.Number:
                                numUserField5.Visible = true;
                                numUserField5.Left = txtUserField1.Left;
                                break;
                            case enumFieldType.Database:
                                cmbUserField5.DataSource = listVal = await _controller.GetUserFieldAttributesbyID((int)field.Format1);
                                cmbUserField5.Visible = true;
                                cmbUserField5.Left = txtUserField1.Left;
                                break;
                            case enumFieldType.YesNo:
                                chkUserField5.Visible = true;
                                chkUserField5.Left = txtUserField1.Left;
                                break;
                            case enumFieldType.List:
                                cmbUserField5.DataSource = getListData(field.ListValue);
                                cmbUserField5.Visible = true;
                                cmbUserField5.Left = txtUserField1.Left;
                                break;
                        }
                        break;
                }
            }

        }

        /// <summary>
        /// Builds a two-column table whose Id is the zero-based position and whose Name is the
        /// text. For example, "Red;Green;Blue" yields rows (0, Red), (1, Green) and (2, Blue).
        /// </summary>
        private DataTable getListData(string strVal)
        {
            DataTable dt = new DataTable();
            // Columns added without a type hold strings, so Id is stored as text such as "0",
            // matching the i.ToString() below.
            dt.Columns.Add("Id");
            dt.Columns.Add("Name");

            // Any exception, including one from splitting a null string, is swallowed. The table
            // is returned with its columns and any rows added before the failure, so a null
            // ListValue gives an empty list.
            try
            {
                string[] list = strVal.Split(';');

                for (int i = 0; i < list.Length; i++)
                {
                    DataRow dr = dt.Rows.Add();
                    dr["Id"] = i.ToString();
                    dr["Name"] = list[i].ToString();
                }
            }
            catch (Exception)
            {

            }

            return dt;
        }

        /// <summary>
        /// The only awaits are in the matrix-mode branch, so in that mode the mask and tax settings
        /// at the end are applied only after all three dimension lookups finish.
        /// </summary>
        private async void SetItemProfile(Forms.ItemCreationSetting.borItemProfile borItemProfile)
        {
            // The profile combo is bound to a single entry built from the profile's ID and
            // description; concatenating an empty array adds no further entries.
            cmbItemProfile.DataSource = new[] { new IdAndName(borItemProfile.ID, borItemProfile.Description) }
                .Concat(new IdAndName[0]).ToArray();
            cmbItemProfile.SelectedIndex = 0;
            // The stored create mode is shifted by one to get the combo index: mode 0 selects
            // index 1 and mode 1 selects index 2.
            cmbMode.SelectedIndex = borItemProfile.CreateMode+1;
            // The switch reads the index back from the combo, so the branch taken follows what the
            // combo actually selected.
            switch (cmbMode.SelectedIndex)
            {
                case 1:
                    // Index 1 puts the profile's quantity in the child-quantity box only; no
                    // dimension data is loaded.
                    txtChildQty.Value = borItemProfile.CreateQty;
                    break;
                case 2:
                    txtAutoQty.Value = borItemProfile.CreateQty;
                    // Each call replaces any earlier dimension context with a fresh one whose ID
                    // is 0.
                    this._DimnesionContext = new DimensionsICWContext { ID = 0 };
                    // The dimension count comes from the auto-quantity value just set, converted
                    // to a 16-bit integer. For example, a CreateQty of 2 gives Dimensions = 2.
                    _DimnesionContext.Dimensions = Convert.ToInt16(txtAutoQty.Value);
                    var lstDimension = new List<ICW_DimensionModel>();
                    // Three dimensions are always fetched, one after another, whatever the count
                    // is, so DimensionList always holds three entries.
                    lstDimension.Add(await _controller.GetDimensionByID(borItemProfile.MatrixTitleID1));
                    lstDimension.Add(await _controller.GetDimensionByID(borItemProfile.MatrixTitleID2));
                    lstDimension.Add(await _controller.GetDimensionByID(borItemProfile.MatrixTitleID3));
                    _DimnesionContext.DimensionList = lstDimension;
                    // The details array has one slot per dimension, for example 2 when Dimensions
                    // is 2. Each slot starts null until a detail list is assigned.
                    _DimnesionContext.DimensionsDetailsList = new List<ICW_DimDetailModel>[_DimnesionContext.Dimensions];
                    // Setting Owner ties the matrix form to the wizard form. It is only created
                    // here; nothing in this method shows it.
                    _MatrixForm = new DimensionMatrixICWDetailForm(_DimnesionContext)
                    {
                        Owner = _form
                    };
                    break;
            }

            // The masks are copied unchanged into the pattern controls for lookup code,
            // descriptions, bin location, sub-descriptions and linked items.
            ctlItemLookupCode.SetText = borItemProfile.ItemLookupCodeMask;
            ctlDescription.SetText = borItemProfile.DescriptionMask;
            ctlExtDescription.SetText = borItemProfile.ExtendedDescriptionMask;
            ctlBinLocation.SetText = borItemProfile.BinLocationMask;
            ctlSubDesc1.SetTextcmbText = borItemProfile.SubDescription1Mask;
            ctlSubDesc2.SetTextcmbText = borItemProfile.SubDescription2Mask;
            ctlSubDesc3.SetTextcmbText = borItemProfile.SubDescription3Mask;
            ctlMatrixLookupCode.SetTextcmbText = borItemProfile.LinkedLookupCodeMask;
            ctlMatrixDescription.SetText = borItemProfile.LinkedDescriptionMask;
            cmbTax.SetValue(borItemProfile.ItemTaxID);
            // The stored barcode format is cast to int and then to BarcodeFormat, so the two must
            // share numeric values.
            cmbBarcode.SetValue((BarcodeFormat)(int)borItemProfile.ItemBarcodeFormat);
            // The controller is asked for the profile's user fields only when the profile's
            // UserFields flag is set; this call is not awaited, so the method ends without waiting
            // for it.
            if (borItemProfile.UserFields) _controller.FillUserFields(borItemProfile.ID);
        }
    }
}
