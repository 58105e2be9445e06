/*
 * Manages a small dialog for naming a dimension set and acts as its view model, exposing
 * DimSetName to the controller through the text box. SetContext must run before the form loads,
 * and Initialize must run with the form, because both the load handler and the save paths use
 * _context and _form. Initialize sets up the card view manager, builds the controls, and hooks the
 * form's Load event and the card toolbar's ToolClick event. Loading and every save go through the
 * controller, which receives this object as the view along with the context.
 */
#region Using Directives
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using MELDADEX.Central.Models;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.APP.Common;
using System.Collections;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.IoC;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.Central.Manager.UiControllers;
using Infragistics.Win.Misc;
using Infragistics.Shared;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.APP.Resources;
using DimensionType = MELDADEX.Central.Manager.ViewModels.DimensionDetailContext;
#endregion


namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    #region class DimensionSetNameViewManager
    public sealed class DimensionSetNameViewManager : IViewManager<DimensionSetNameForm>, IDimensionSetNameViewModel
    {
        #region members
        /// <summary>
        /// Supplies the shared toolbar whose SAVE and Refresh tools this class hides or handles.
        /// </summary>
        readonly BaseCardViewManager _cardViewManager;
        DimensionSetNameController _controller;
        DimensionSetNameForm _form;
        /// <summary>
        /// The record being edited; it is passed to the controller on load and on every save.
        /// </summary>
        DimensionType _context;
        ArrayList _deletedAttributeKeys;
        private UltraLabel ultraLabel1;
        private UltraTextEditor txtDimSetName;
        private UltraButton btnOk;
        private UltraButton btnCancel;
        #endregion

        #region ctor

        public DimensionSetNameViewManager(BaseCardViewManager cardViewManager, 
            DimensionSetNameController controller)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;
            _deletedAttributeKeys = new ArrayList();
        }	
        #endregion

        #region public methods

        /// <summary>
        /// Returns this so the call can be chained before the form is shown.
        /// </summary>
        internal object SetContext(DimensionType context)
        {
            _context = context;
            return (this);
        }

        #endregion

        #region IViewManager Impl

        public void Initialize(DimensionSetNameForm form, System.ComponentModel.IContainer container)
        {
            _form = form;
            // Must follow the assignment of _form and come before the ToolClick hookup, since
            // ToolBar is read only after the card manager is set up.
            _cardViewManager.Initialize(_form, container);

            // Relies on _form already being set, because the controls are added to it.
            InitializeComponent();
            _form.Load += new System.EventHandler(this.frmDimensionSetName_Load);
            _cardViewManager.ToolBar.ToolClick += OnToolBarToolClick;
        }
        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.txtDimSetName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnOk = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.txtDimSetName)).BeginInit();
            _form.SuspendLayout();
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(13, 52);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(73, 23);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Name:";
            // 
            // txtDimSetName
            // 
            this.txtDimSetName.Location = new System.Drawing.Point(61, 50);
            this.txtDimSetName.Name = "txtDimSetName";
            this.txtDimSetName.Size = new System.Drawing.Size(299, 21);
            this.txtDimSetName.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(204, 77);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(285, 77);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // _form
            // 
            this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this._form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this._form.ClientSize = new System.Drawing.Size(390, 120);
            this._form.Controls.Add(this.btnCancel);
            this._form.Controls.Add(this.btnOk);
            this._form.Controls.Add(this.txtDimSetName);
            this._form.Controls.Add(this.ultraLabel1);
            this._form.MaximizeBox = false;
            this._form.MinimizeBox = false;
            this._form.Name = "DimensionSetNameForm";
            this._form.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this._form.Text = "Dimension Set";
            ((System.ComponentModel.ISupportInitialize)(this.txtDimSetName)).EndInit();
            this._form.ResumeLayout(false);
            this._form.PerformLayout();
        }
        #endregion

        #region Private Methods


        private async void frmDimensionSetName_Load(object sender, EventArgs e)
        {
            // Lets the controller fill the view, including DimSetName, from the context before the
            // toolbar is adjusted.
            await _controller.InitializeAsync(this, _context);

            //hide save other than the one for form getting launched.
            if (!_context.IsNew)
            {
                _cardViewManager.ToolBar.Tools["SAVE2"].SharedProps.Visible = false;
                _cardViewManager.ToolBar.Tools["SAVE3"].SharedProps.Visible = false;
            }
            // Refresh is hidden whether the record is new or existing.
            _cardViewManager.ToolBar.Tools["Refresh"].SharedProps.Visible = false;
        }

        #endregion

        #region IDimensionSetNameViewModel Members
        /// <summary>
        /// Reads and writes the text box directly, so the controller always sees what the user
        /// typed.
        /// </summary>
        string IDimensionSetNameViewModel.DimSetName
        {
            get { return this.txtDimSetName.Text; }
            set { this.txtDimSetName.Text = value; }
        }

        #endregion

        #region Events (ToolBar)
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            // All three keys run the same save as OK (the set under the typed name, with the
            // context's attributes) and differ only in what follows success.
            if (e.Tool.Key == "SAVE1" || e.Tool.Key == "SAVE3" || e.Tool.Key == "SAVE2")
            {
                String errorMsg = await _controller.SaveDimension(txtDimSetName.Text, _context);

                // Here only null counts as success, so an empty error string still shows a box;
                // the OK button treats an empty string as success.
                if (errorMsg != null)
                {
                    MessageBox.Show(errorMsg, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return;
                }

                if (e.Tool.Key == "SAVE1")
                {
                    _form.Close();
                }
                else if (e.Tool.Key == "SAVE3")
                {
                    // Reloads the view from the same context after a successful save.
                    await _controller.InitializeAsync(this, _context);
                }
                else if (e.Tool.Key == "SAVE2")
                {
                    // Sets the context's ID to 0 before reloading the view.
                    _context.ID = 0;
                    await _controller.InitializeAsync(this, _context);
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            _form.Close();
        }

        private async void btnOk_Click(object sender, EventArgs e)
        {
            // An empty name does nothing: no save and no message.
            if (String.IsNullOrEmpty(txtDimSetName.Text)) return;

            var errMsg = await _controller.SaveDimension(txtDimSetName.Text, _context);
             if (!string.IsNullOrEmpty(errMsg))
            {
                  // Uses a literal caption and no icon, unlike the toolbar path.
                  MessageBox.Show(errMsg, "MELDADEX Central Manager", MessageBoxButtons.OK);
             }
                else
              {
                     // When the form is shown with ShowDialog, setting DialogResult closes it and
                     // hands OK back to the caller.
                     _form.DialogResult = DialogResult.OK;
              }
        }
        #endregion
    }
    #endregion
}
