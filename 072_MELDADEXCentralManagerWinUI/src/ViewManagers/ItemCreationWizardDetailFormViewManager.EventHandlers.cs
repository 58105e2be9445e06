using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.UiControllers.Helper;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Forms.ItemCreationSetting;
using MELDADEX.Central.Manager.WinUI.UserControls;
using MELDADEX.Central.Models;
using MELDADEX.Central.Models.Enums;
using MELDADEX.Central.Models.Item;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// The wizard's event handlers, which Initialize (.Initialize.cs) wires: load, toolbar, create mode, child
    /// quantity, matrix button, mask buttons, profile, supplier, department, picture and the cost
    /// and price fields, whose formulas run when a changed field loses focus.
    /// </summary>
    public sealed partial class ItemCreationWizardDetailFormViewManager
    {
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            await _controller.InitializeAsync(this, _context);
            // A new entry starts in the standard mode (AutoMode): its items are made from the
            // masks, as many as the quantity says; the blank mode is the one of a single item
            // already in the batch.
            if (_context.ID >= 0)
                cmbMode.SelectedIndex = 1;
        }

        /// <summary>
        /// The three saves check the entry first. An existing batch row is updated; a new entry goes
        /// to the preview, which writes the items into the batch. Save and close closes the wizard,
        /// save and new starts a blank entry, save stays on the entry.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "SAVE1":
                case "SAVE2":
                case "SAVE3":
                    if (!await SaveAsync())
                        return;
                    if (e.Tool.Key == "SAVE1")
                    {
                        _form.DialogResult = DialogResult.OK;
                        _form.Close();
                        return;
                    }
                    if (e.Tool.Key == "SAVE2")
                        _context.ID = 0;
                    await _controller.InitializeAsync(this, _context);
                    return;

                case "CLOSE":
                    _form.Close();
                    return;
            }
        }

        private async Task<bool> SaveAsync()
        {
            var errorMessage = await _controller.TryGetErrorMessageAsync(_DimnesionContext);
            if (errorMessage != null)
            {
                MessageBox.Show(errorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            if (_context.ID < 0)
                return await _controller.Update();

            _ItemModel = _controller.GetCurrentItemModel();
            _ItemModel2 = _controller.GetChildItemModel();
            _ICWICModel = _controller.GetMatrixItemModel();
            string[] lookupCodes;
            using (var preview = new frmItemPreview(_context, _ItemModel, _ItemModel2, _ICWICModel, _DimnesionContext, _openFormType) { Owner = _form })
            {
                if (preview.ShowDialog() != DialogResult.OK)
                    return false;
                lookupCodes = preview.strItemLookupCodes.Where(code => code != null).ToArray();
            }
            // Opened for a lot matrix or assembly, the new items are committed at once and handed
            // back as its components.
            if (_openFormType == OpenFormType.OpenFormFromLotMatrix)
            {
                _ICWBase = new ItemsCreationWizardControllerBase(_ItemModel, ServiceFactory.Default.Resolve<IDataProvider>(),
                    ServiceFactory.Default.Resolve<IItemCreationWizardQueries>(), ServiceFactory.Default.Resolve<IItemsManager>(),
                    ServiceFactory.Default.Resolve<IItemCreationWizardCommands>(), ServiceFactory.Default.Resolve<ISyncGuidGenerator>());
                await _ICWBase.CommitBatch(lookupCodes);
                var items = new List<ItemModel>();
                foreach (var code in lookupCodes)
                    items.AddRange(await _itemQueries.GetItemAsCompForLMAndAssemblyItemByItemLookupCodeAsync(code));
                _form.itemModel = items.ToArray();
            }
            return true;
        }

        /// <summary>
        /// Mode 1 makes a quantity of items, each with an optional linked child (child quantity,
        /// child code and description); mode 2 builds a matrix (dimension count, matrix button,
        /// matrix code and description).
        /// </summary>
        private void OnModeSelectionChanged(object sender, EventArgs e)
        {
            _controller.ChangeFormMode();
            var mode = cmbMode.SelectedIndex;
            lblSubMode.Visible = txtAutoQty.Visible = mode == 1 || mode == 2;
            lblSubChild.Visible = txtChildQty.Visible = mode == 1;
            btnMatrix.Visible = mode == 2;
            ctlMatrixLookupCode.Visible = ctlMatrixDescription.Visible = mode == 1 || mode == 2;
            SetChildItemDesign();
        }

        /// <summary>
        /// The child's own costs and prices (the _1 fields) show while a child quantity is set in
        /// mode 1.
        /// </summary>
        private void SetChildItemDesign()
        {
            var showChild = cmbMode.SelectedIndex == 1 && Convert.ToDouble(txtChildQty.Value) > 0;
            foreach (var editor in new Control[] { txtSuppCost_1, txtCost_1, txtReplaceMe_1, txtPrice_1, txtPriceA_1, txtPriceB_1, txtPriceC_1 })
                editor.Visible = showChild;
        }

        private void SetChildItem(object sender, EventArgs e)
        {
            SetChildItemDesign();
            _controller.CalcFields("C", 0);
        }

        private void btnMatrix_Click(object sender, EventArgs e)
        {
            var dimensions = Convert.ToInt16(txtAutoQty.Value);
            if (_DimnesionContext == null || _DimnesionContext.Dimensions != dimensions)
            {
                _DimnesionContext = new DimensionsICWContext
                {
                    ID = 0,
                    Dimensions = dimensions,
                    DimensionList = new List<ICW_DimensionModel>(),
                    DimensionsDetailsList = new List<ICW_DimDetailModel>[dimensions]
                };
                _MatrixForm = new DimensionMatrixICWDetailForm(_DimnesionContext) { Owner = _form };
            }
            _MatrixForm.ShowDialog();
        }

        /// <summary>
        /// Every mask button and the child code's list open the mask editor on their own mask.
        /// </summary>
        private void CtlItemLookupCode_btnMaskClickEvent(object sender, EventArgs e) => EditMask((MaskButton1)((Control)sender).Parent);

        private void CtlMatrixLookupCode_txtMaskcmbClickEvent(object sender, EventArgs e) => EditMask(ctlMatrixLookupCode);

        private void CtlMatrixLookupCode_KeyPress(object sender, KeyPressEventArgs e) => ctlMatrixLookupCode.TxtMaskcmb_KeyPress(sender, e);

        private void EditMask(MaskButton1 maskButton)
        {
            var isCombo = maskButton == ctlSubDesc1 || maskButton == ctlSubDesc2 || maskButton == ctlSubDesc3 || maskButton == ctlMatrixLookupCode;
            var matrix = cmbMode.SelectedIndex == 2;
            var context = new MaskDetailContex
            {
                mask = isCombo ? maskButton.GetTextcmbText : maskButton.GetText,
                code = maskButton.Code,
                Type = (byte)maskButton.type,
                Matrix = (byte)(matrix ? 2 : 0),
                dimcount = (byte)(matrix ? Convert.ToByte(txtAutoQty.Value) : 0)
            };
            using (var maskEditor = new frmMaskEditor(context) { Owner = _form })
            {
                if (maskEditor.ShowDialog() != DialogResult.OK)
                    return;
                if (isCombo)
                    maskButton.SetTextcmbText = maskEditor.Mask;
                else
                    maskButton.SetText = maskEditor.Mask;
            }
        }

        /// <summary>
        /// The profiles are offered in a menu under the combo; the one picked fills the wizard.
        /// </summary>
        private void CmbItemProfile_BeforeDropDown(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            var menu = new ContextMenuStrip();
            foreach (DataRow row in new ItemProfile().DataSource().Tables[0].Rows)
            {
                var id = Convert.ToInt32(row["ID"]);
                menu.Items.Add(Convert.ToString(row["Description"]), null, (s, a) =>
                {
                    _itemProfile = new ItemProfile();
                    _itemProfile.Load(id);
                    SetItemProfile(_itemProfile.current);
                });
            }
            menu.Show(cmbItemProfile, new System.Drawing.Point(0, cmbItemProfile.Height));
        }

        private async void TxtSupplier_ValueChanged(object sender, EventArgs e)
        {
            await _controller.TxtSupplier_ValueChanged(((ItemTabICWDetailViewModel)this).SupplierID);
        }

        private async void OnDepartmentsSelectionChanged(object sender, EventArgs e)
        {
            await _controller.OnDepartmentsSelectionChangedAsync();
        }

        private async void OnPictureEditorButtonClick(object sender, EditorButtonEventArgs e)
        {
            switch (e.Button.Key)
            {
                case "lookup":
                    var fileDialog = new OpenFileDialog
                    {
                        Title = AppResource.LBL_SELECT_PIC,
                        Filter = "Pictures(*.BMP;*.JPG;*.GIF;*.PNG;)|*.BMP;*.JPG;*.GIF;*.PNG;",
                        InitialDirectory = ImageHelper.GetDefaultImagePath()
                    };
                    if (fileDialog.ShowDialog() != DialogResult.OK)
                        break;
                    await _controller.CopyFileAndGetNewFilePathAsync(fileDialog.FileName);
                    break;
                case "delete":
                    await _controller.TryRemoveItemPictureAsync();
                    break;
            }
        }

        /// <summary>
        /// A cost or price typed in marks the formulas due; they run once the field is left, from
        /// that field on (SC supplier cost, C cost, RC replacement cost, P, PA, PB, PC the prices;
        /// 1 for the child's _1 fields).
        /// </summary>
        private void TxtSuppCost_ValueChanged(object sender, EventArgs e) => FCalcNeed = true;

        private void CalcFields(string fieldCode, int child)
        {
            if (!FCalcNeed)
                return;
            FCalcNeed = false;
            _controller.CalcFields(fieldCode, child);
        }

        private void TxtSuppCost_LostFocus(object sender, EventArgs e) => CalcFields("SC", 0);
        private void TxtSuppCost_1_LostFocus(object sender, EventArgs e) => CalcFields("SC", 1);
        private void TxtCost_LostFocus(object sender, EventArgs e) => CalcFields("C", 0);
        private void TxtCost_1_LostFocus(object sender, EventArgs e) => CalcFields("C", 1);
        private void TxtReplaceMe_LostFocus(object sender, EventArgs e) => CalcFields("RC", 0);
        private void TxtReplaceMe_1_LostFocus(object sender, EventArgs e) => CalcFields("RC", 1);
        private void TxtPrice_LostFocus(object sender, EventArgs e) => CalcFields("P", 0);
        private void TxtPrice_1_LostFocus(object sender, EventArgs e) => CalcFields("P", 1);
        private void TxtPriceA_LostFocus(object sender, EventArgs e) => CalcFields("PA", 0);
        private void TxtPriceA_1_LostFocus(object sender, EventArgs e) => CalcFields("PA", 1);
        private void TxtPriceB_LostFocus(object sender, EventArgs e) => CalcFields("PB", 0);
        private void TxtPriceB_1_LostFocus(object sender, EventArgs e) => CalcFields("PB", 1);
        private void TxtPriceC_LostFocus(object sender, EventArgs e) => CalcFields("PC", 0);
        private void TxtPriceC_1_LostFocus(object sender, EventArgs e) => CalcFields("PC", 1);
    }
}
