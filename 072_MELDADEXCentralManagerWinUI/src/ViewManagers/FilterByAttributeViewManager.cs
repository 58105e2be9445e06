/*
 * Builds the filter-by-attribute dialog in code rather than in a designer file. Three FilterList
 * controls for one, two and three dimensions sit side by side under a label, with Select All, OK
 * and Cancel buttons along the bottom. Initialize must be called with the form before it is shown,
 * and SetContext only returns the same instance without storing the context.
 */
namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public sealed class FilterByAttributeViewManager : MELDADEX.Central.Manager.WinBase.IViewManager<MELDADEX.Central.Manager.WinUI.Forms.FilterByAttributeForm>, MELDADEX.Central.Manager.ViewModels.IFilterByAttributeViewModel
    {
        Infragistics.Win.Misc.UltraLabel _ultraLabel1;
        MELDADEX.Central.Manager.WinUI.UserControls.FilterList _ctlFilterList1;
        MELDADEX.Central.Manager.WinUI.UserControls.FilterList _ctlFilterList2;
        MELDADEX.Central.Manager.WinUI.UserControls.FilterList _ctlFilterList3;
        Infragistics.Win.Misc.UltraButton _btnCancel;
        Infragistics.Win.Misc.UltraButton _btnOk;
        Infragistics.Win.Misc.UltraButton _btnSelectAll;
        /// <summary>
        /// Ignores the context and returns this, so calls can be chained.
        /// </summary>
        public FilterByAttributeViewManager SetContext(MELDADEX.Central.Manager.ViewModels.FilterByAttributeDetailContext context) => (FilterByAttributeViewManager)this;
        public void Initialize(MELDADEX.Central.Manager.WinUI.Forms.FilterByAttributeForm form, System.ComponentModel.IContainer container)
        {
            this._ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this._btnCancel = new Infragistics.Win.Misc.UltraButton();
            this._btnOk = new Infragistics.Win.Misc.UltraButton();
            this._btnSelectAll = new Infragistics.Win.Misc.UltraButton();
            this._ctlFilterList3 = new MELDADEX.Central.Manager.WinUI.UserControls.FilterList();
            this._ctlFilterList2 = new MELDADEX.Central.Manager.WinUI.UserControls.FilterList();
            this._ctlFilterList1 = new MELDADEX.Central.Manager.WinUI.UserControls.FilterList();
            // Layout is suspended while the controls are set up, so the form lays out once at the
            // end.
            form.SuspendLayout();
            this._ultraLabel1.Location = new System.Drawing.Point(6, 12);
            this._ultraLabel1.Name = "ultraLabel1";
            this._ultraLabel1.Size = new System.Drawing.Size(479, 45);
            this._ultraLabel1.TabIndex = 1;
            // Closes a modal dialog with Cancel without needing a click handler.
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(360, 358);
            this._btnCancel.Name = "btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(88, 31);
            this._btnCancel.TabIndex = 5;
            this._btnCancel.Text = MELDADEX.APP.Resources.AppResource.BTN_CANCEL;
            this._btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOk.Location = new System.Drawing.Point(268, 358);
            this._btnOk.Name = "btnOk";
            this._btnOk.Size = new System.Drawing.Size(88, 31);
            this._btnOk.TabIndex = 4;
            this._btnOk.Text = MELDADEX.APP.Resources.AppResource.BTN_OK;
            // The bottom buttons sit at y 358, below the lists, which end at 63 + 287 = 350.
            this._btnSelectAll.Location = new System.Drawing.Point(176, 358);
            this._btnSelectAll.Name = "btnSelectAll";
            this._btnSelectAll.Size = new System.Drawing.Size(88, 31);
            this._btnSelectAll.TabIndex = 3;
            this._btnSelectAll.Text = MELDADEX.APP.Resources.AppResource.LBL_SELECTALL;
            // The lists step left to right from one to three dimensions and take tab stops 0 to 2,
            // ahead of the buttons at 3 to 5.
            this._ctlFilterList3.DimensionCount = MELDADEX.Central.Models.Enums.DimensionCount.ThreeD;
            this._ctlFilterList3.Location = new System.Drawing.Point(305, 63);
            this._ctlFilterList3.Name = "ctlFilterList3";
            this._ctlFilterList3.Size = new System.Drawing.Size(143, 287);
            this._ctlFilterList3.TabIndex = 2;
            this._ctlFilterList2.DimensionCount = MELDADEX.Central.Models.Enums.DimensionCount.TwoD;
            this._ctlFilterList2.Location = new System.Drawing.Point(155, 63);
            this._ctlFilterList2.Name = "ctlFilterList2";
            this._ctlFilterList2.Size = new System.Drawing.Size(143, 287);
            this._ctlFilterList2.TabIndex = 1;
            this._ctlFilterList1.DimensionCount = MELDADEX.Central.Models.Enums.DimensionCount.OneD;
            // At x 6, 155 and 305 with width 143, the three lists have gaps of 6 and 7 px between
            // them.
            this._ctlFilterList1.Location = new System.Drawing.Point(6, 63);
            this._ctlFilterList1.Name = "ctlFilterList1";
            this._ctlFilterList1.Size = new System.Drawing.Size(143, 287);
            this._ctlFilterList1.TabIndex = 0;
            form.AcceptButton = (System.Windows.Forms.IButtonControl)this._btnOk;
            form.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            form.BackColor = System.Drawing.SystemColors.Control;
            // Makes Esc act like the Cancel button.
            form.CancelButton = (System.Windows.Forms.IButtonControl)this._btnCancel;
            form.ClientSize = new System.Drawing.Size(464, 397);
            form.Controls.Add((System.Windows.Forms.Control)this._btnCancel);
            form.Controls.Add((System.Windows.Forms.Control)this._btnOk);
            form.Controls.Add((System.Windows.Forms.Control)this._btnSelectAll);
            form.Controls.Add((System.Windows.Forms.Control)this._ctlFilterList3);
            form.Controls.Add((System.Windows.Forms.Control)this._ctlFilterList2);
            form.Controls.Add((System.Windows.Forms.Control)this._ctlFilterList1);
            form.Controls.Add((System.Windows.Forms.Control)this._ultraLabel1);
            // A fixed border with no maximize or minimize box keeps the absolute layout at its
            // designed size.
            form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.Name = "frmCompFilter";
            form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            form.Text = "Filter by attributes";
            // Passing false resumes layout without forcing an immediate layout pass.
            form.ResumeLayout(false);
        }
    }
}
