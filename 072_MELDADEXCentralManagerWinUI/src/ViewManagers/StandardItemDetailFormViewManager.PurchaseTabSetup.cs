/*
 * Builds the Purchase tab of the standard item detail form in code and adds two hidden supplier
 * groups to the form's ribbon. A split container with a fixed splitter holds the tax, reorder,
 * do-not-order and unit-of-measure fields on the left. On the right, a second split container
 * stacks a suppliers grid above a supplier item cost grid. Each control is created, put into
 * initialisation and layout suspension, configured, and then released by matching EndInit and
 * ResumeLayout calls before the finished panel goes onto the tab page. Afterwards the purchase
 * unit combos are wired to show or hide their quantity editors, and add, delete and
 * primary-supplier buttons are registered with the toolbar manager.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using MELDADEX.APP.Core;

using MELDADEX.APP.Resources;

using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.UiControllers;

using MELDADEX.Central.Manager.IoC;

using MELDADEX.Central.Manager.WinBase;

using MELDADEX.Central.Manager.WinUI.Forms;

using Infragistics.Win.UltraWinToolbars;


using MELDADEX.SR.Rules;

using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Framework.Logger;

using Infragistics.Win;




namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public sealed partial class StandardItemDetailFormViewManager : IViewManager<StandardItemDetailForm>,
        IStandardItemDetailViewModel
    {
        /// <summary>
        /// Uses _form, _tabItem, _ultraTabPageControlPurchase and _cardViewManager directly, so
        /// they must be set before the call. It also indexes the ribbon by key, so a HOME tab with
        /// a DATAOPT group must already exist. Each call creates a fresh set of controls and
        /// inserts the ribbon groups and tools again.
        /// </summary>
        private void InitialisePurchaseTab()
        {
            // Controls are stored in fields so they stay reachable after the method returns. The
            // appearances and the state button below are locals, because the controls they are
            // attached to are what keep them.
            this.spcItemPurchase = new System.Windows.Forms.SplitContainer();
            this.lblItemTax = new System.Windows.Forms.Label();
            this.cmbItemPurchaseTax = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            // State button keyed "RMS" for the right side of the tax combo. Its key is what
            // identifies it inside the combo's ButtonsRight collection.
            Infragistics.Win.UltraWinEditors.StateEditorButton stateEditorButton77 = new Infragistics.Win.UltraWinEditors.StateEditorButton("RMS");
            // Ten appearance objects, five per grid. Numbers 172 to 176 style the suppliers grid
            // and 177 to 181 style the cost grid, so the two grids never share an appearance
            // instance and restyling one leaves the other unchanged.
            Infragistics.Win.Appearance appearance172 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance173 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance174 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance175 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance176 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance177 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance178 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance179 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance180 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance181 = new Infragistics.Win.Appearance();
            this.lblUnitOfMeasure = new System.Windows.Forms.Label();
            this.txtItemTax = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblPurchaseUOM = new System.Windows.Forms.Label();
            this.cmbPurchaseUOM = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.txtPurchUOM3 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblPurchUOM1 = new System.Windows.Forms.Label();
            this.txtPurchUOM2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblPurchUOM2 = new System.Windows.Forms.Label();
            this.txtPurchUOM1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblPurchUOM3 = new System.Windows.Forms.Label();
            this.txtPurchaseUOM = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.numPurchUOM1 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.txtUnitOfMeasure = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.numPurchUOM2 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.cmbUnitOfMeasure = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.numPurchUOM3 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.chkDoNotOrder = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.cmbPurchUOM1 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.cmbChildReorder = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.cmbPurchUOM2 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lblIPChildReorder = new System.Windows.Forms.Label();
            this.cmbPurchUOM3 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.spcSupp = new System.Windows.Forms.SplitContainer();
            this.grpSupp = new Infragistics.Win.Misc.UltraGroupBox();
            this.ugSupl = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.grpSuppCost = new Infragistics.Win.Misc.UltraGroupBox();
            this.ugCost = new Infragistics.Win.UltraWinGrid.UltraGrid();
            ((System.ComponentModel.ISupportInitialize)(this.spcItemPurchase)).BeginInit();
            // Layout is suspended from the outer split container down to the group boxes, so the
            // many Location and Size assignments below don't each trigger a relayout. BeginInit
            // tells each component that a batch of properties is coming, and the component applies
            // them together at the matching EndInit.
            this.spcItemPurchase.Panel1.SuspendLayout();
            this.spcItemPurchase.Panel2.SuspendLayout();
            this.spcItemPurchase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbItemPurchaseTax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtItemTax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPurchaseUOM)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPurchUOM3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPurchUOM2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPurchUOM1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPurchaseUOM)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPurchUOM1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUnitOfMeasure)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPurchUOM2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbUnitOfMeasure)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPurchUOM3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDoNotOrder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPurchUOM1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbChildReorder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPurchUOM2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPurchUOM3)).BeginInit();

            ((System.ComponentModel.ISupportInitialize)(this.spcSupp)).BeginInit();
            // The supplier split container and its group boxes get the same treatment. Every
            // SuspendLayout here has a ResumeLayout further down; without it the container would
            // not lay out its children.
            this.spcSupp.Panel1.SuspendLayout();
            this.spcSupp.Panel2.SuspendLayout();
            this.spcSupp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpSupp)).BeginInit();
            this.grpSupp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ugSupl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSuppCost)).BeginInit();
            this.grpSuppCost.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ugCost)).BeginInit();
            // The host form is suspended as well, since the tab page is attached beneath it near
            // the end. Its ResumeLayout(false) is the last layout call in the method.
            this._form.SuspendLayout();
            // 
            // spcItemPurchase
            // 

            this.spcItemPurchase.BackColor = System.Drawing.SystemColors.Control;
            // Fill docking makes the container take the whole tab page, so the Location and Size
            // below are only starting values until the page lays out.
            this.spcItemPurchase.Dock = System.Windows.Forms.DockStyle.Fill;
            // A fixed splitter stops the user from dragging the boundary, which keeps the field
            // column at the width its controls were placed for.
            this.spcItemPurchase.IsSplitterFixed = true;
            this.spcItemPurchase.Location = new System.Drawing.Point(0, 0);
            this.spcItemPurchase.Name = "spcItemPurchase";
            // All field controls go into the left panel. The order they are added in sets z-order,
            // while keyboard order follows their TabIndex values instead.
            this.spcItemPurchase.Panel1.Controls.Add(this.lblItemTax);
            this.spcItemPurchase.Panel1.Controls.Add(this.cmbItemPurchaseTax);
            this.spcItemPurchase.Panel1.Controls.Add(this.lblUnitOfMeasure);
            this.spcItemPurchase.Panel1.Controls.Add(this.txtItemTax);
            this.spcItemPurchase.Panel1.Controls.Add(this.lblPurchaseUOM);
            this.spcItemPurchase.Panel1.Controls.Add(this.cmbPurchaseUOM);
            this.spcItemPurchase.Panel1.Controls.Add(this.txtPurchUOM3);
            this.spcItemPurchase.Panel1.Controls.Add(this.lblPurchUOM1);
            this.spcItemPurchase.Panel1.Controls.Add(this.txtPurchUOM2);
            this.spcItemPurchase.Panel1.Controls.Add(this.lblPurchUOM2);
            this.spcItemPurchase.Panel1.Controls.Add(this.txtPurchUOM1);
            this.spcItemPurchase.Panel1.Controls.Add(this.lblPurchUOM3);
            this.spcItemPurchase.Panel1.Controls.Add(this.txtPurchaseUOM);
            this.spcItemPurchase.Panel1.Controls.Add(this.numPurchUOM1);
            this.spcItemPurchase.Panel1.Controls.Add(this.txtUnitOfMeasure);
            this.spcItemPurchase.Panel1.Controls.Add(this.numPurchUOM2);
            this.spcItemPurchase.Panel1.Controls.Add(this.cmbUnitOfMeasure);
            this.spcItemPurchase.Panel1.Controls.Add(this.numPurchUOM3);
            this.spcItemPurchase.Panel1.Controls.Add(this.chkDoNotOrder);
            this.spcItemPurchase.Panel1.Controls.Add(this.cmbPurchUOM1);
            this.spcItemPurchase.Panel1.Controls.Add(this.cmbChildReorder);
            this.spcItemPurchase.Panel1.Controls.Add(this.cmbPurchUOM2);
            this.spcItemPurchase.Panel1.Controls.Add(this.lblIPChildReorder);
            this.spcItemPurchase.Panel1.Controls.Add(this.cmbPurchUOM3);
            // The right panel holds only the nested supplier split container.
            this.spcItemPurchase.Panel2.Controls.Add(this.spcSupp);
            this.spcItemPurchase.Size = new System.Drawing.Size(880, 450);
            // Panel1 gets 394 pixels, enough for the rightmost column starting at x 368. With the
            // default 4-pixel splitter, Panel2 gets 880 − 394 − 4 = 482, which is the width given
            // to spcSupp and both group boxes.
            this.spcItemPurchase.SplitterDistance = 394;
            this.spcItemPurchase.TabIndex = 72;
            // 
            // lblItemTax
            // 
            this.lblItemTax.Location = new System.Drawing.Point(11, 11);
            this.lblItemTax.Name = "lblItemTax";
            this.lblItemTax.Size = new System.Drawing.Size(100, 16);
            this.lblItemTax.TabIndex = 70;
            // Label text comes from a resource class rather than a literal, as every caption in
            // this method does.
            this.lblItemTax.Text = AppResource.COL_TAX_CODE;
            // 
            // cmbItemPurchaseTax
            // 
            this.cmbItemPurchaseTax.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            stateEditorButton77.Key = "RMS";
            this.cmbItemPurchaseTax.ButtonsRight.Add(stateEditorButton77);
            // Items show their Name, and the combo's Value yields their Id, so any list bound to
            // it must expose both properties.
            this.cmbItemPurchaseTax.DisplayMember = "Name";
            this.cmbItemPurchaseTax.DropDownListAlignment = Infragistics.Win.DropDownListAlignment.Left;
            // A width of -1 lets the dropdown size itself to its items instead of the editor's
            // 81-pixel width.
            this.cmbItemPurchaseTax.DropDownListWidth = -1;
            this.cmbItemPurchaseTax.Location = new System.Drawing.Point(224, 9);
            this.cmbItemPurchaseTax.MaxLength = 10;
            this.cmbItemPurchaseTax.Name = "cmbItemPurchaseTax";
            // Nullable false keeps the editor from accepting an empty entry as a null value.
            this.cmbItemPurchaseTax.Nullable = false;
            this.cmbItemPurchaseTax.Size = new System.Drawing.Size(81, 21);
            this.cmbItemPurchaseTax.SortStyle = Infragistics.Win.ValueListSortStyle.Ascending;
            // TabIndex values from 47 to 66 run top to bottom through the field column. The
            // read-only boxes with TabStop false are passed over.
            this.cmbItemPurchaseTax.TabIndex = 48;
            this.cmbItemPurchaseTax.ValueMember = "Id";

            // lblUnitOfMeasure
            // 
            this.lblUnitOfMeasure.Location = new System.Drawing.Point(11, 107);
            this.lblUnitOfMeasure.Name = "lblUnitOfMeasure";
            this.lblUnitOfMeasure.Size = new System.Drawing.Size(100, 16);
            this.lblUnitOfMeasure.TabIndex = 49;
            this.lblUnitOfMeasure.Text = AppResource.ITEM_PURCH_UOM;
            // 
            // txtItemTax
            // 
            this.txtItemTax.Location = new System.Drawing.Point(119, 9);
            // Read-only box to the left of the tax combo. The user can't type into it, so its text
            // changes only from code.
            this.txtItemTax.MaxLength = 30;
            this.txtItemTax.Name = "txtItemTax";
            this.txtItemTax.ReadOnly = true;
            this.txtItemTax.Size = new System.Drawing.Size(99, 21);
            this.txtItemTax.TabIndex = 47;
            // 
            // lblPurchaseUOM
            // 
            this.lblPurchaseUOM.Location = new System.Drawing.Point(11, 211);
            this.lblPurchaseUOM.Name = "lblPurchaseUOM";
            this.lblPurchaseUOM.Size = new System.Drawing.Size(100, 16);
            this.lblPurchaseUOM.TabIndex = 60;
            this.lblPurchaseUOM.Text = AppResource.ITEMCARD_LBL_PURCHASEUOM;
            // 
            // cmbPurchaseUOM
            // 
            this.cmbPurchaseUOM.DisplayMember = "Code";
            this.cmbPurchaseUOM.DropDownListAlignment = Infragistics.Win.DropDownListAlignment.Left;
            this.cmbPurchaseUOM.DropDownListWidth = -1;
            this.cmbPurchaseUOM.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cmbPurchaseUOM.Location = new System.Drawing.Point(119, 209);
            this.cmbPurchaseUOM.Name = "cmbPurchaseUOM";
            this.cmbPurchaseUOM.Size = new System.Drawing.Size(99, 21);
            this.cmbPurchaseUOM.SortStyle = Infragistics.Win.ValueListSortStyle.Ascending;
            this.cmbPurchaseUOM.TabIndex = 65;
            this.cmbPurchaseUOM.ValueMember = "Id";
            // 
            // txtPurchUOM3
            // 
            this.txtPurchUOM3.Location = new System.Drawing.Point(224, 181);
            // The read-only boxes in the x 224 column sit beside the unit combo on the same row.
            // TabStop false makes Tab skip them.
            this.txtPurchUOM3.MaxLength = 50;
            this.txtPurchUOM3.Name = "txtPurchUOM3";
            this.txtPurchUOM3.ReadOnly = true;
            this.txtPurchUOM3.Size = new System.Drawing.Size(129, 21);
            this.txtPurchUOM3.TabIndex = 62;
            this.txtPurchUOM3.TabStop = false;
            // 
            // lblPurchUOM1
            // 
            this.lblPurchUOM1.Location = new System.Drawing.Point(11, 135);
            this.lblPurchUOM1.Name = "lblPurchUOM1";
            this.lblPurchUOM1.Size = new System.Drawing.Size(100, 16);
            this.lblPurchUOM1.TabIndex = 63;
            this.lblPurchUOM1.Text = AppResource.ITEMCARD_LBL_UNMQTY1;
            // 
            // txtPurchUOM2
            // 
            this.txtPurchUOM2.Location = new System.Drawing.Point(224, 157);
            this.txtPurchUOM2.MaxLength = 50;
            this.txtPurchUOM2.Name = "txtPurchUOM2";
            this.txtPurchUOM2.ReadOnly = true;
            this.txtPurchUOM2.Size = new System.Drawing.Size(129, 21);
            this.txtPurchUOM2.TabIndex = 58;
            this.txtPurchUOM2.TabStop = false;
            // 
            // lblPurchUOM2
            // 
            this.lblPurchUOM2.Location = new System.Drawing.Point(11, 159);
            this.lblPurchUOM2.Name = "lblPurchUOM2";
            this.lblPurchUOM2.Size = new System.Drawing.Size(100, 16);
            this.lblPurchUOM2.TabIndex = 67;
            this.lblPurchUOM2.Text = AppResource.ITEMCARD_LBL_UNMQTY2;
            // 
            // txtPurchUOM1
            // 
            this.txtPurchUOM1.Location = new System.Drawing.Point(224, 133);
            this.txtPurchUOM1.MaxLength = 50;
            this.txtPurchUOM1.Name = "txtPurchUOM1";
            this.txtPurchUOM1.ReadOnly = true;
            this.txtPurchUOM1.Size = new System.Drawing.Size(129, 21);
            this.txtPurchUOM1.TabIndex = 55;
            this.txtPurchUOM1.TabStop = false;
            // 
            // lblPurchUOM3
            // 
            this.lblPurchUOM3.Location = new System.Drawing.Point(11, 183);
            this.lblPurchUOM3.Name = "lblPurchUOM3";
            this.lblPurchUOM3.Size = new System.Drawing.Size(100, 16);
            this.lblPurchUOM3.TabIndex = 68;
            this.lblPurchUOM3.Text = AppResource.ITEMCARD_LBL_UNMQTY3;
            // 
            // txtPurchaseUOM
            // 
            this.txtPurchaseUOM.Location = new System.Drawing.Point(224, 209);
            this.txtPurchaseUOM.MaxLength = 50;
            this.txtPurchaseUOM.Name = "txtPurchaseUOM";
            this.txtPurchaseUOM.ReadOnly = true;
            this.txtPurchaseUOM.Size = new System.Drawing.Size(129, 21);
            this.txtPurchaseUOM.TabIndex = 66;
            this.txtPurchaseUOM.TabStop = false;
            // 
            // numPurchUOM1
            // 
            this.numPurchUOM1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // With "#" in both the positive and zero sections, a quantity of 0 shows as an empty
            // field instead of "0". MinValue 0 keeps negative quantities out.
            this.numPurchUOM1.FormatString = "#;;#";
            // Anchored left and right with a starting width of 0, so this editor's width grows by
            // exactly as much as the left panel widens.
            this.numPurchUOM1.Location = new System.Drawing.Point(368, 135);
            this.numPurchUOM1.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            this.numPurchUOM1.MinValue = 0;
            this.numPurchUOM1.Name = "numPurchUOM1";
            this.numPurchUOM1.Size = new System.Drawing.Size(0, 21);
            // Because txtPurchUOM1 is not a tab stop, Tab moves from cmbPurchUOM1 (54) straight to
            // this editor (56) and then to cmbPurchUOM2 (57).
            this.numPurchUOM1.TabIndex = 56;
            // NextControl makes Tab leave the editor instead of stepping through the sections of
            // its mask.
            this.numPurchUOM1.TabNavigation = Infragistics.Win.UltraWinMaskedEdit.MaskedEditTabNavigation.NextControl;
            // 
            // txtUnitOfMeasure
            // 
            this.txtUnitOfMeasure.Location = new System.Drawing.Point(224, 105);
            this.txtUnitOfMeasure.MaxLength = 50;
            this.txtUnitOfMeasure.Name = "txtUnitOfMeasure";
            this.txtUnitOfMeasure.ReadOnly = true;
            this.txtUnitOfMeasure.Size = new System.Drawing.Size(129, 21);
            this.txtUnitOfMeasure.TabIndex = 53;
            this.txtUnitOfMeasure.TabStop = false;
            // 
            // numPurchUOM2
            // 
            this.numPurchUOM2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // Same format, lower bound and anchoring as the first quantity editor, one row lower.
            this.numPurchUOM2.FormatString = "#;;#";
            this.numPurchUOM2.Location = new System.Drawing.Point(368, 159);
            this.numPurchUOM2.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            this.numPurchUOM2.MinValue = 0;
            this.numPurchUOM2.Name = "numPurchUOM2";
            this.numPurchUOM2.Size = new System.Drawing.Size(0, 21);
            this.numPurchUOM2.TabIndex = 59;
            this.numPurchUOM2.TabNavigation = Infragistics.Win.UltraWinMaskedEdit.MaskedEditTabNavigation.NextControl;
            // 
            // cmbUnitOfMeasure
            // 
            this.cmbUnitOfMeasure.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            // The unit combos show Code rather than Name but still yield Id as their value, like
            // the tax combo.
            this.cmbUnitOfMeasure.DisplayMember = "Code";
            this.cmbUnitOfMeasure.DropDownListAlignment = Infragistics.Win.DropDownListAlignment.Left;
            this.cmbUnitOfMeasure.DropDownListWidth = -1;
            this.cmbUnitOfMeasure.Location = new System.Drawing.Point(119, 105);
            this.cmbUnitOfMeasure.MaxLength = 10;
            this.cmbUnitOfMeasure.Name = "cmbUnitOfMeasure";
            this.cmbUnitOfMeasure.Nullable = false;
            this.cmbUnitOfMeasure.Size = new System.Drawing.Size(99, 21);
            this.cmbUnitOfMeasure.SortStyle = Infragistics.Win.ValueListSortStyle.Ascending;
            this.cmbUnitOfMeasure.TabIndex = 52;
            this.cmbUnitOfMeasure.ValueMember = "Id";
            // 
            // numPurchUOM3
            // 
            this.numPurchUOM3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // Third quantity editor, with the same rules as the other two.
            this.numPurchUOM3.FormatString = "#;;#";
            this.numPurchUOM3.Location = new System.Drawing.Point(368, 183);
            this.numPurchUOM3.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            this.numPurchUOM3.MinValue = 0;
            this.numPurchUOM3.Name = "numPurchUOM3";
            this.numPurchUOM3.Size = new System.Drawing.Size(0, 21);
            this.numPurchUOM3.TabIndex = 64;
            this.numPurchUOM3.TabNavigation = Infragistics.Win.UltraWinMaskedEdit.MaskedEditTabNavigation.NextControl;
            // 
            // chkDoNotOrder
            // 
            this.chkDoNotOrder.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkDoNotOrder.Location = new System.Drawing.Point(11, 73);
            this.chkDoNotOrder.Name = "chkDoNotOrder";
            this.chkDoNotOrder.Size = new System.Drawing.Size(120, 20);
            this.chkDoNotOrder.TabIndex = 51;
            this.chkDoNotOrder.Text = AppResource.ITEMCARD_LBL_DONOTORDER;
            // 
            // cmbPurchUOM1
            // 
            this.cmbPurchUOM1.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            this.cmbPurchUOM1.DisplayMember = "Code";
            this.cmbPurchUOM1.DropDownListAlignment = Infragistics.Win.DropDownListAlignment.Left;
            this.cmbPurchUOM1.DropDownListWidth = -1;
            this.cmbPurchUOM1.Location = new System.Drawing.Point(119, 133);
            this.cmbPurchUOM1.MaxLength = 10;
            this.cmbPurchUOM1.Name = "cmbPurchUOM1";
            this.cmbPurchUOM1.Nullable = false;
            this.cmbPurchUOM1.Size = new System.Drawing.Size(99, 21);
            this.cmbPurchUOM1.SortStyle = Infragistics.Win.ValueListSortStyle.Ascending;
            this.cmbPurchUOM1.TabIndex = 54;
            this.cmbPurchUOM1.ValueMember = "Id";
            // 
            // cmbChildReorder
            // 
            this.cmbChildReorder.DropDownListAlignment = Infragistics.Win.DropDownListAlignment.Left;
            this.cmbChildReorder.DropDownListWidth = -1;
            this.cmbChildReorder.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cmbChildReorder.Location = new System.Drawing.Point(119, 41);
            this.cmbChildReorder.Name = "cmbChildReorder";
            this.cmbChildReorder.Size = new System.Drawing.Size(99, 21);
            this.cmbChildReorder.TabIndex = 50;
            // 
            // cmbPurchUOM2
            // 
            this.cmbPurchUOM2.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            this.cmbPurchUOM2.DisplayMember = "Code";
            this.cmbPurchUOM2.DropDownListAlignment = Infragistics.Win.DropDownListAlignment.Left;
            this.cmbPurchUOM2.DropDownListWidth = -1;
            this.cmbPurchUOM2.Location = new System.Drawing.Point(119, 157);
            this.cmbPurchUOM2.MaxLength = 10;
            this.cmbPurchUOM2.Name = "cmbPurchUOM2";
            this.cmbPurchUOM2.Nullable = false;
            this.cmbPurchUOM2.Size = new System.Drawing.Size(99, 21);
            this.cmbPurchUOM2.SortStyle = Infragistics.Win.ValueListSortStyle.Ascending;
            this.cmbPurchUOM2.TabIndex = 57;
            this.cmbPurchUOM2.ValueMember = "Id";
            // 
            // lblIPChildReorder
            // 
            this.lblIPChildReorder.Location = new System.Drawing.Point(11, 43);
            this.lblIPChildReorder.Name = "lblIPChildReorder";
            this.lblIPChildReorder.Size = new System.Drawing.Size(100, 16);
            this.lblIPChildReorder.TabIndex = 69;
            this.lblIPChildReorder.Text = AppResource.LBL_CHILE_REORDER;
            // 
            // cmbPurchUOM3
            // 
            this.cmbPurchUOM3.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            this.cmbPurchUOM3.DisplayMember = "Code";
            this.cmbPurchUOM3.DropDownListAlignment = Infragistics.Win.DropDownListAlignment.Left;
            this.cmbPurchUOM3.DropDownListWidth = -1;
            this.cmbPurchUOM3.Location = new System.Drawing.Point(119, 181);
            this.cmbPurchUOM3.MaxLength = 10;
            this.cmbPurchUOM3.Name = "cmbPurchUOM3";
            this.cmbPurchUOM3.Nullable = false;
            this.cmbPurchUOM3.Size = new System.Drawing.Size(99, 21);
            this.cmbPurchUOM3.SortStyle = Infragistics.Win.ValueListSortStyle.Ascending;
            this.cmbPurchUOM3.TabIndex = 61;
            this.cmbPurchUOM3.ValueMember = "Id";
            // 
            // spcSupp
            // 
            this.spcSupp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spcSupp.Location = new System.Drawing.Point(0, 0);
            this.spcSupp.Name = "spcSupp";
            // Horizontal orientation places Panel1 above Panel2 rather than beside it. The
            // splitter here is not fixed, so the user can resize the two grids.
            this.spcSupp.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // spcSupp.Panel1
            // 
            this.spcSupp.Panel1.Controls.Add(this.grpSupp);
            // 
            // spcSupp.Panel2
            // 
            this.spcSupp.Panel2.Controls.Add(this.grpSuppCost);
            this.spcSupp.Size = new System.Drawing.Size(482, 450);
            // Here SplitterDistance is a height. The suppliers group gets 209 pixels, leaving 450
            // − 209 − 4 = 237 for the cost group, which matches the heights in their Size values.
            this.spcSupp.SplitterDistance = 209;
            this.spcSupp.TabIndex = 0;
            // 
            // grpSupp
            // 
            this.grpSupp.Controls.Add(this.ugSupl);
            this.grpSupp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpSupp.Location = new System.Drawing.Point(0, 0);
            this.grpSupp.Name = "grpSupp";
            this.grpSupp.Size = new System.Drawing.Size(482, 209);
            this.grpSupp.TabIndex = 68;
            this.grpSupp.Text = AppResource.MERCH_SUPPLIERS;
            // 
            // ugSupl
            // 
            this.ugSupl.Cursor = System.Windows.Forms.Cursors.Default;
            // White grid background, transparent card area, left-aligned headers, light-gray row
            // borders with vertically centred text, and a light steel blue selection with black
            // text. The cost grid repeats the same values with its own appearance objects.
            appearance172.BackColor = System.Drawing.Color.White;
            this.ugSupl.DisplayLayout.Appearance = appearance172;
            this.ugSupl.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            appearance173.BackColor = System.Drawing.Color.Transparent;
            this.ugSupl.DisplayLayout.Override.CardAreaAppearance = appearance173;
            this.ugSupl.DisplayLayout.Override.CellPadding = 3;
            appearance174.TextHAlignAsString = "Left";
            this.ugSupl.DisplayLayout.Override.HeaderAppearance = appearance174;
            appearance175.BorderColor = System.Drawing.Color.LightGray;
            appearance175.TextVAlignAsString = "Middle";
            this.ugSupl.DisplayLayout.Override.RowAppearance = appearance175;
            appearance176.BackColor = System.Drawing.Color.LightSteelBlue;
            appearance176.BorderColor = System.Drawing.Color.Black;
            appearance176.ForeColor = System.Drawing.Color.Black;
            this.ugSupl.DisplayLayout.Override.SelectedRowAppearance = appearance176;
            // No connector lines are drawn between rows.
            this.ugSupl.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
            this.ugSupl.Dock = System.Windows.Forms.DockStyle.Fill;
            // The 476 × 190 starting size is the 482 × 209 group box less 3 pixels on each side
            // and a 16-pixel caption band at the top, consistent with Location (3, 16). Fill
            // docking applies the real size at layout.
            this.ugSupl.Location = new System.Drawing.Point(3, 16);
            this.ugSupl.Name = "ugSupl";
            this.ugSupl.Size = new System.Drawing.Size(476, 190);
            this.ugSupl.TabIndex = 67;
            // 
            // grpSuppCost
            // 
            this.grpSuppCost.Controls.Add(this.ugCost);
            this.grpSuppCost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpSuppCost.Location = new System.Drawing.Point(0, 0);
            this.grpSuppCost.Name = "grpSuppCost";
            this.grpSuppCost.Size = new System.Drawing.Size(482, 237);
            this.grpSuppCost.TabIndex = 0;
            this.grpSuppCost.Text = CentralResource.LBL_SUPPLIER_ITEMCOST;
            // 
            // ugCost
            // 
            this.ugCost.Cursor = System.Windows.Forms.Cursors.Default;
            appearance177.BackColor = System.Drawing.Color.White;
            this.ugCost.DisplayLayout.Appearance = appearance177;
            // The cost grid hides its group-by area and blanks the prompt. The suppliers grid
            // leaves its group-by box at the default.
            this.ugCost.DisplayLayout.GroupByBox.Hidden = true;
            this.ugCost.DisplayLayout.GroupByBox.Prompt = " ";
            this.ugCost.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            appearance178.BackColor = System.Drawing.Color.Transparent;
            this.ugCost.DisplayLayout.Override.CardAreaAppearance = appearance178;
            this.ugCost.DisplayLayout.Override.CellPadding = 3;
            appearance179.TextHAlignAsString = "Left";
            this.ugCost.DisplayLayout.Override.HeaderAppearance = appearance179;
            appearance180.BorderColor = System.Drawing.Color.LightGray;
            appearance180.TextVAlignAsString = "Middle";
            this.ugCost.DisplayLayout.Override.RowAppearance = appearance180;
            appearance181.BackColor = System.Drawing.Color.LightSteelBlue;
            appearance181.BorderColor = System.Drawing.Color.Black;
            appearance181.ForeColor = System.Drawing.Color.Black;
            this.ugCost.DisplayLayout.Override.SelectedRowAppearance = appearance181;
            this.ugCost.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
            this.ugCost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ugCost.Location = new System.Drawing.Point(3, 16);
            this.ugCost.Name = "ugCost";
            // As with the suppliers grid, 218 = 237 − 16 − 3 for the caption band and bottom
            // border.
            this.ugCost.Size = new System.Drawing.Size(476, 218);
            this.ugCost.TabIndex = 2;
            // UgCost_BeforeCellUpdate runs before an edited cost cell's new value is committed, at
            // a point where the event arguments allow the edit to be cancelled. It is attached
            // once, when the grid is created.
            this.ugCost.BeforeCellUpdate += new Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventHandler(UgCost_BeforeCellUpdate);

            // ResumeLayout(false) re-enables layout without running it. Panel1 alone gets an
            // immediate PerformLayout, which applies its children's anchors now rather than at the
            // next layout pass.
            this.spcItemPurchase.Panel1.ResumeLayout(false);
            this.spcItemPurchase.Panel1.PerformLayout();
            this.spcItemPurchase.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spcItemPurchase)).EndInit();
            this.spcItemPurchase.ResumeLayout(false);

            ((System.ComponentModel.ISupportInitialize)(this.cmbItemPurchaseTax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtItemTax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPurchaseUOM)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPurchUOM3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPurchUOM2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPurchUOM1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPurchaseUOM)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPurchUOM1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUnitOfMeasure)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPurchUOM2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbUnitOfMeasure)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPurchUOM3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDoNotOrder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPurchUOM1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbChildReorder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPurchUOM2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPurchUOM3)).EndInit();

            // Together with the calls above, every BeginInit from the start of the method is
            // matched by an EndInit, so no component is left in its initialising state.
            this.spcSupp.Panel1.ResumeLayout(false);
            this.spcSupp.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spcSupp)).EndInit();
            this.spcSupp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpSupp)).EndInit();
            this.grpSupp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ugSupl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSuppCost)).EndInit();
            this.grpSuppCost.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ugCost)).EndInit();

            // 
            // ultraTabPageControlPurchase
            // 
            this._ultraTabPageControlPurchase.SuspendLayout();
            this._ultraTabPageControlPurchase.Controls.Add(this.spcItemPurchase);
            // The page starts at (-10000, -10000), far outside the visible area, so it stays out
            // of sight until its tab control positions it.
            this._ultraTabPageControlPurchase.Location = new System.Drawing.Point(-10000, -10000);
            this._ultraTabPageControlPurchase.Name = "ultraTabPageControlPurchase";
            // The split container fills this 1210 × 399 page, so its own 880 × 450 size is
            // replaced once layout runs.
            this._ultraTabPageControlPurchase.Size = new System.Drawing.Size(1210, 399);
            // The controls built above appear on the form only after this Add attaches the page to
            // _tabItem.
            this._tabItem.Controls.Add(this._ultraTabPageControlPurchase);
            this._ultraTabPageControlPurchase.ResumeLayout();
            // Matches the SuspendLayout on the form at the start. Passing false defers the actual
            // layout to the next pass.
            this._form.ResumeLayout(false);

            // Each quantity editor is shown only when the text of its unit combo's current value
            // is non-empty. This reads Value right after creation, so the result depends on
            // whatever the combo holds at this moment.
            this.numPurchUOM1.Visible = !string.IsNullOrEmpty(this.cmbPurchUOM1.Value.ToString());
            this.numPurchUOM2.Visible = !string.IsNullOrEmpty(this.cmbPurchUOM2.Value.ToString());
            this.numPurchUOM3.Visible = !string.IsNullOrEmpty(this.cmbPurchUOM3.Value.ToString());

            // Validating fires when focus leaves the combo and reruns the same check, so selecting
            // or clearing a unit shows or hides its quantity editor. The handler never sets
            // Cancel, so leaving the combo is never blocked.
            this.cmbPurchUOM1.Validating += new System.ComponentModel.CancelEventHandler((e, s) =>
            {
                this.numPurchUOM1.Visible = !String.IsNullOrEmpty(this.cmbPurchUOM1.Value.ToString());
            });

            // Same rule for the second unit and its quantity editor.
            this.cmbPurchUOM2.Validating += new System.ComponentModel.CancelEventHandler((e, s) =>
            {
                this.numPurchUOM2.Visible = !String.IsNullOrEmpty(this.cmbPurchUOM2.Value.ToString());
            });

            // Same rule for the third unit and its quantity editor.
            this.cmbPurchUOM3.Validating += new System.ComponentModel.CancelEventHandler((e, s) =>
            {
                this.numPurchUOM3.Visible = !String.IsNullOrEmpty(this.cmbPurchUOM3.Value.ToString());
            });


            // The toolbar manager belongs to _cardViewManager, so the groups and tools added here
            // go onto that manager's ribbon rather than into this tab page.
            UltraToolbarsManager formToolbarManager = _cardViewManager.ToolBar;
            RibbonGroup rg_SUPPGR = new RibbonGroup("SUPP");
            // Inserting at index 1 makes the supplier group the second group of the HOME tab. The
            // cost group is later inserted at index 2, directly after it.
            formToolbarManager.Ribbon.Tabs["HOME"].Groups.Insert(1, rg_SUPPGR);

            rg_SUPPGR.Caption = AppResource.GRP_CAPTION_MANAGE_SUPP;
            // Hidden when created. Nothing in this method makes it visible.
            rg_SUPPGR.Visible = false;

            // Each tool is created as a root tool first. A ribbon group can reference a tool by
            // key only once that tool is in formToolbarManager.Tools, which is why AddRange runs
            // before AddTool and AddToolRange.
            ToolBase tbAddSupp = new ButtonTool("AddSupp");
            tbAddSupp.SharedProps.AppearancesLarge.Appearance.Image = Central.Manager.WinUI.Properties.Resources.Add_new_record_1_48;
            tbAddSupp.SharedProps.AppearancesSmall.Appearance.Image = Central.Manager.WinUI.Properties.Resources.Add_new_record_1_24;
            tbAddSupp.SharedProps.Caption = AppResource.BTN_ADD;

            ToolBase tbDelSupp = new ButtonTool("DelSupp");
            tbDelSupp.SharedProps.AppearancesLarge.Appearance.Image = Central.Manager.WinUI.Properties.Resources.delete__record_6_48;
            tbDelSupp.SharedProps.AppearancesSmall.Appearance.Image = Central.Manager.WinUI.Properties.Resources.delete__record_6_24;
            tbDelSupp.SharedProps.Caption = AppResource.ATN_Delete;
            // Delete starts disabled, like the cost delete below, while Add starts enabled.
            tbDelSupp.SharedProps.Enabled = false;

            ButtonTool btnPSSupp = new ButtonTool("PRIMARY_SUPP");
            btnPSSupp.SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;
            btnPSSupp.SharedProps.AppearancesLarge.Appearance.Image = MELDADEX.Central.Manager.WinUI.Properties.Resources.primary_4_48;
            // The primary-supplier button uses the 48-pixel image for both its large and small
            // appearances. The add and delete buttons use 24-pixel images for their small
            // appearance.
            btnPSSupp.SharedProps.AppearancesSmall.Appearance.Image = MELDADEX.Central.Manager.WinUI.Properties.Resources.primary_4_48;
            // Visible is a shared property, so this hides every instance of PRIMARY_SUPP,
            // including the ones placed in DATAOPT and in the supplier group.
            btnPSSupp.SharedProps.Visible = false;
            btnPSSupp.SharedProps.Caption = AppResource.ITEMPRICE_LBL_PRIMARY;

            formToolbarManager.Tools.AddRange(new ToolBase[] { tbAddSupp, tbDelSupp, btnPSSupp });

            // PRIMARY_SUPP gets an instance in the existing DATAOPT group. IsFirstInGroup and the
            // large ribbon size are instance properties, so they apply to this placement only.
            formToolbarManager.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Tools.AddTool("PRIMARY_SUPP");
            formToolbarManager.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Tools["PRIMARY_SUPP"].InstanceProps.IsFirstInGroup = true;
            formToolbarManager.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Tools["PRIMARY_SUPP"].InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;

            // The group's preferred size makes all three supplier tools large within it.
            rg_SUPPGR.PreferredToolSize = RibbonToolSize.Large;
            // These keys match the root tools registered just above. A key not yet in the Tools
            // collection could not be placed in the group.
            rg_SUPPGR.Tools.AddToolRange(new string[] { "AddSupp", "DelSupp", "PRIMARY_SUPP" });

            RibbonGroup rg_SUPPCOST = new RibbonGroup("SUPP_COST");
            // The second group holds the cost grid's add and delete tools. At index 2 it follows
            // SUPP.
            formToolbarManager.Ribbon.Tabs["HOME"].Groups.Insert(2, rg_SUPPCOST);
            rg_SUPPCOST.Visible = false;

            // New ButtonTool objects with their own keys, even though their images and captions
            // match the supplier buttons. Because each key has separate shared properties, the
            // cost buttons can be enabled and handled independently of the supplier buttons.
            ToolBase tbAddCost = new ButtonTool("AddCost");
            tbAddCost.SharedProps.AppearancesLarge.Appearance.Image = MELDADEX.Central.Manager.WinUI.Properties.Resources.Add_new_record_1_48;
            tbAddCost.SharedProps.AppearancesSmall.Appearance.Image = MELDADEX.Central.Manager.WinUI.Properties.Resources.Add_new_record_1_24;
            tbAddCost.SharedProps.Caption = AppResource.BTN_ADD;

            ToolBase tbDelCost = new ButtonTool("DeleteCost");
            tbDelCost.SharedProps.AppearancesLarge.Appearance.Image = MELDADEX.Central.Manager.WinUI.Properties.Resources.delete__record_6_48;
            tbDelCost.SharedProps.AppearancesSmall.Appearance.Image = MELDADEX.Central.Manager.WinUI.Properties.Resources.delete__record_6_24;
            tbDelCost.SharedProps.Caption = AppResource.ATN_Delete;
            tbDelCost.SharedProps.Enabled = false;

            formToolbarManager.Tools.AddRange(new ToolBase[] { tbAddCost, tbDelCost });

            // Added to the group after registration with the manager, in the same order the
            // supplier tools follow.
            rg_SUPPCOST.Tools.AddToolRange(new string[] { "AddCost", "DeleteCost" });
            rg_SUPPCOST.PreferredToolSize = RibbonToolSize.Large;
            rg_SUPPCOST.Caption = AppResource.LBL_MANAGE_SUPP_COST;
            // Starts hidden, like the supplier group.
            rg_SUPPCOST.Visible = false;
        }
    }
}
