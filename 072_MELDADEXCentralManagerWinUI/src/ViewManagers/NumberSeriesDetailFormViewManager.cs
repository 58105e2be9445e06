/*
 * Builds a number-series card editor on a WinForms form at runtime and serves as its view model,
 * so the controller reads and writes Code, Name, Inactive, Prefix, digit count and last-used value
 * directly from the editor controls. Initialize must run first, because it creates those controls
 * and hooks the form's Load and toolbar events. SetContext must run before the form loads, since
 * the load handler passes the stored context to the controller's InitializeAsync and then builds
 * the caption from it. Toolbar clicks are dispatched by tool key to save, refresh and
 * record-navigation calls on the controller, and the save outcome decides how change tracking on
 * the shared card view manager is reset or refreshed.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Forms.Helper;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using System;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
	public sealed class NumberSeriesDetailFormViewManager : IViewManager<NumberSeriesDetailForm>, INumberSeriesDetailViewModel
	{
		/// <summary>
		/// Supplies the toolbar and change tracking used by this form; its own Initialize runs
		/// inside this class's Initialize before the toolbar is configured.
		/// </summary>
		readonly BaseCardViewManager _cardViewManager;
		private readonly NumberSeriesDetailController _controller;
		private NumberSeriesDetailForm _form;
		/// <summary>
		/// Set only through SetContext and dereferenced in OnFormLoadAsync and in the SAVE2 branch,
		/// so it has to be assigned before the form's Load event fires.
		/// </summary>
		private DetailContext _context;

		private UltraPanel pnlCard;
		private BindingSource recSource;
		private UltraLabel lblCode;
		private UltraTextEditor txtName;
		private UltraTextEditor txtCode;
		private UltraCheckEditor chkInactive;
		private UltraLabel lblLastUsed;
		private UltraLabel lblNoOfDigit;
		private UltraLabel lblPrefix;
		private UltraLabel lblName;
		private UltraNumericEditor txtLastUsed;
		private UltraNumericEditor txtNoOfDigit;
		private UltraTextEditor txtPrefix;

		public NumberSeriesDetailFormViewManager(BaseCardViewManager cardViewManager, NumberSeriesDetailController controller)
		{
			_cardViewManager = cardViewManager;
			_controller = controller;
		}

		#region INumberSeriesDetailViewModel Implementation
		/// <summary>
		/// These interface properties have no backing fields and go straight to the editor
		/// controls, so they only work after Initialize has created them.
		/// </summary>
		string INumberSeriesDetailViewModel.Code
		{
			get
			{
				// Convert.ToString returns an empty string for a null Value, so an empty editor
				// reads as "" rather than null.
				return Convert.ToString(txtCode.Value);
			}
			set
			{
				txtCode.Value = value;
			}
		}

		string INumberSeriesDetailViewModel.Name
		{
			get
			{
				return Convert.ToString(txtName.Value);
			}
			set
			{
				txtName.Value = value;
			}
		}

		bool INumberSeriesDetailViewModel.Inactive
		{
			get
			{
				return chkInactive.Checked;
			}
			set
			{
				chkInactive.Checked = value;
			}
		}

		string INumberSeriesDetailViewModel.Prefix
		{
			get
			{
				return Convert.ToString(txtPrefix.Value);
			}
			set
			{
				txtPrefix.Value = value;
			}
		}

		int INumberSeriesDetailViewModel.NoofDigit
		{
			get
			{
				// Convert.ToInt16 turns a null Value into 0; the editor's MaxValue of 255 keeps
				// any entered number within Int16 range.
				return Convert.ToInt16(txtNoOfDigit.Value);
			}
			set
			{
				txtNoOfDigit.Value = value;
			}
		}

		int INumberSeriesDetailViewModel.LastUsed
		{
			get
			{
				// An empty editor yields 0 here, because Convert.ToInt32 maps null to 0.
				return Convert.ToInt32(txtLastUsed.Value);
			}
			set
			{
				txtLastUsed.Value = value;
			}
		}
		#endregion

		/// <summary>
		/// The controller fills the controls first, so the caption reads the loaded values; for
		/// example, name " Main " and code "NS01" on an existing record give the LBL_NUMBERSERIES
		/// text followed by ": Main - NS01".
		/// </summary>
		private async void OnFormLoadAsync(object sender, EventArgs e)
		{
			await _controller.InitializeAsync(this, _context);

			_form.Text = AppResource.LBL_NUMBERSERIES;
			if (!_context.IsNew)
			{
				_form.Text += ": " + txtName.Text.Trim() + " - " + txtCode.Text.Trim();
			}
			else
			{
				_form.Text += ": " + AppResource.LBL_NEW;
			}
		}

		/// <summary>
		/// All three save keys save first and treat a non-null message as failure, but they differ
		/// on success: SAVE1 closes the form, SAVE2 re-initialises with the context ID cleared to
		/// 0, and SAVE3 re-initialises with the context unchanged.
		/// </summary>
		private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
		{
			switch (e.Tool.Key)
			{
				case "SAVE1":
					{
						var errorMessage = await _controller.TrySaveOrGetErrorMessageAsync();
						if (errorMessage != null)
						{
							// On failure the save buttons are refreshed before the error box
							// appears, and the early return leaves the form open with the user's
							// entries intact.
							_cardViewManager.changeTracking.RefreshSaveButtons();
							MessageBox.Show(errorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}
						_form.Close();
						break;
					}
				case "SAVE2":
					{
						var errorMessage = await _controller.TrySaveOrGetErrorMessageAsync();
						if (errorMessage != null)
						{
							// SAVE2 uses the two-argument RefreshSaveButtons call with (null,
							// true), unlike SAVE1 and SAVE3.
							_cardViewManager.changeTracking.RefreshSaveButtons(null, true);
							MessageBox.Show(errorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}
						// Change tracking is reset before re-initialising, so the values the
						// controller reloads are not counted as user edits.
						_cardViewManager.changeTracking.ResetCache();
						// The same context object is reused, so setting ID to 0 here changes the
						// ID that later loads and saves see.
						_context.ID = 0;                        
                        await _controller.InitializeAsync(this, _context);
						break;
					}
				case "SAVE3":
					{
						var errorMessage = await _controller.TrySaveOrGetErrorMessageAsync();
						if (errorMessage != null)
						{
							_cardViewManager.changeTracking.RefreshSaveButtons();
							MessageBox.Show(errorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}
						_cardViewManager.changeTracking.ResetCache();
						// The context is unchanged, so the controller re-initialises with the same
						// record ID it just saved.
						await _controller.InitializeAsync(this, _context);
						break;
					}
				case "Refresh":
					{
						await _controller.RefreshDataAsync();
						break;
					}
				case "PREV":
					{
						await _controller.PrevAsync();
						break;
					}
				case "NEXT":
					{
						await _controller.NextAsync();
						break;
					}
				case "FIRST":
					{
						await _controller.FirstAsync();
						break;
					}
				case "LAST":
					{
						await _controller.LastAsync();
						break;
					}
			}
		}

		/// <summary>
		/// Returns the same instance so creation and context assignment can be chained in one
		/// expression.
		/// </summary>
		public NumberSeriesDetailFormViewManager SetContext(DetailContext context)
		{
			_context = context;
			return this;
		}

		/// <summary>
		/// Follows the designer pattern: it creates the controls, opens BeginInit/SuspendLayout,
		/// sets properties and adds children, then closes with EndInit/ResumeLayout so layout runs
		/// once at the end.
		/// </summary>
		public void Initialize(NumberSeriesDetailForm form, IContainer container)
		{
			_form = form;
			// Must come before the ToolBar calls below, which read the toolbar through the card
			// view manager.
			_cardViewManager.Initialize(form, container);

			//--- UltraToolbarsManager
			Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();

			lblCode = new UltraLabel();
			lblName = new UltraLabel();
			lblPrefix = new UltraLabel();
			lblNoOfDigit = new UltraLabel();
			lblLastUsed = new UltraLabel();
			chkInactive = new UltraCheckEditor();
			txtCode = new UltraTextEditor();
			txtName = new UltraTextEditor();
			txtPrefix = new UltraTextEditor();
			txtNoOfDigit = new UltraNumericEditor();
			txtLastUsed = new UltraNumericEditor();
			pnlCard = new UltraPanel();
			recSource = new BindingSource();
			pnlCard.ClientArea.SuspendLayout();
			pnlCard.SuspendLayout();
			((ISupportInitialize)_cardViewManager.ToolBar).BeginInit();
			((ISupportInitialize)recSource).BeginInit();
			((ISupportInitialize)chkInactive).BeginInit();
			((ISupportInitialize)txtCode).BeginInit();
			((ISupportInitialize)txtName).BeginInit();
			((ISupportInitialize)txtPrefix).BeginInit();
			((ISupportInitialize)txtNoOfDigit).BeginInit();
			((ISupportInitialize)txtLastUsed).BeginInit();

			_form.SuspendLayout();

			_cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
			appearance.Image = "SelneRia_Large 32.ico";
			_cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance;
			appearance2.Image = "SelneRia_Large 32.ico";
			_cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance2;
			_cardViewManager.ToolBar.Ribbon.Visible = true;
			_cardViewManager.ToolBar.ToolbarSettings.ForceSerialization = true;
			// Each call to Initialize adds another ToolClick subscription, and the Load
			// subscription is added the same way further down.
			_cardViewManager.ToolBar.ToolClick += OnToolBarToolClick;
			#region Add Controls
			pnlCard.ClientArea.Controls.Add(this.txtLastUsed);
			pnlCard.ClientArea.Controls.Add(this.txtNoOfDigit);
			pnlCard.ClientArea.Controls.Add(this.txtPrefix);
			pnlCard.ClientArea.Controls.Add(this.txtName);
			pnlCard.ClientArea.Controls.Add(this.txtCode);
			pnlCard.ClientArea.Controls.Add(this.chkInactive);
			pnlCard.ClientArea.Controls.Add(this.lblLastUsed);
			pnlCard.ClientArea.Controls.Add(this.lblNoOfDigit);
			pnlCard.ClientArea.Controls.Add(this.lblPrefix);
			pnlCard.ClientArea.Controls.Add(this.lblName);
			pnlCard.ClientArea.Controls.Add(this.lblCode);
			#endregion

			// Dock Fill overrides this Size once layout runs; the size only applies before docking
			// takes effect.
			pnlCard.Size = new System.Drawing.Size(460, 193);
			pnlCard.Dock = DockStyle.Fill;
			pnlCard.Location = new System.Drawing.Point(0, 0);
			lblCode.Location = new System.Drawing.Point(10, 12);
			lblCode.Name = "lblCode";
			lblCode.Size = new System.Drawing.Size(100, 23);
			lblCode.TabIndex = 0;
			lblCode.Text = AppResource.FRM_SELECT_CODE + ":";
			lblName.Location = new System.Drawing.Point(10, 42);
			lblName.Name = "lblName";
			lblName.Size = new System.Drawing.Size(100, 23);
			lblName.TabIndex = 1;
			lblName.Text = AppResource.FRM_SELECT_NAME + ":";
			lblPrefix.Location = new System.Drawing.Point(10, 101);
			lblPrefix.Name = "lblPrefix";
			lblPrefix.Size = new System.Drawing.Size(100, 23);
			lblPrefix.TabIndex = 3;
			lblPrefix.Text = AppResource.LBL_PREFIX + ":";
			lblNoOfDigit.Location = new System.Drawing.Point(10, 131);
			lblNoOfDigit.Name = "lblNoOfDigit";
			lblNoOfDigit.Size = new System.Drawing.Size(100, 23);
			lblNoOfDigit.TabIndex = 4;
			lblNoOfDigit.Text = AppResource.LBL_NOOFDIGIT + ":";
			lblLastUsed.Location = new System.Drawing.Point(10, 161);
			lblLastUsed.Name = "lblLastUsed";
			lblLastUsed.Size = new System.Drawing.Size(100, 23);
			lblLastUsed.TabIndex = 5;
			lblLastUsed.Text = AppResource.LBL_LASTUSED + ":";
			chkInactive.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			chkInactive.Location = new System.Drawing.Point(10, 72);
			chkInactive.Name = "chkInactive";
			chkInactive.Size = new System.Drawing.Size(129, 20);
			chkInactive.TabIndex = 2;
			chkInactive.Text = AppResource.LBL_INACTIVE + ":";
			txtCode.Location = new System.Drawing.Point(127, 12);
			// MaxLength limits what can be typed: 20 characters for code, 50 for name and 5 for
			// prefix.
			txtCode.MaxLength = 20;
			txtCode.Name = "txtCode";
			txtCode.Size = new System.Drawing.Size(100, 21);
			txtCode.TabIndex = 0;
			txtName.Location = new System.Drawing.Point(127, 42);
			txtName.MaxLength = 50;
			txtName.Name = "txtName";
			txtName.Size = new System.Drawing.Size(250, 21);
			txtName.TabIndex = 1;
			txtPrefix.Location = new System.Drawing.Point(127, 101);
			txtPrefix.MaxLength = 5;
			txtPrefix.Name = "txtPrefix";
			txtPrefix.Size = new System.Drawing.Size(100, 21);
			txtPrefix.TabIndex = 3;
			txtNoOfDigit.Location = new System.Drawing.Point(127, 131);
			// Caps the digit count at 255, which keeps Convert.ToInt16 in the NoofDigit getter in
			// range.
			txtNoOfDigit.MaxValue = 255;
			txtNoOfDigit.Name = "txtNoOfDigit";
			txtNoOfDigit.PromptChar = ' ';
			txtNoOfDigit.Size = new System.Drawing.Size(100, 21);
			txtNoOfDigit.TabIndex = 4;
			txtLastUsed.Location = new System.Drawing.Point(127, 161);
			txtLastUsed.Name = "txtLastUsed";
			txtLastUsed.PromptChar = ' ';
			txtLastUsed.Size = new System.Drawing.Size(100, 21);
			txtLastUsed.TabIndex = 5;
			//--- Form
			_form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			_form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			_form.ClientSize = new System.Drawing.Size(476, 352);
			_form.FormBorderStyle = FormBorderStyle.FixedDialog;
			_form.Controls.Add(this.pnlCard);
			_form.Icon = Resources.NumberSeriesICO;
			_form.Name = "frmNumberSeriesCard";
			_form.Text = AppResource.LBL_NUMBERSERIES;
			// Index 0 puts the panel at the front of the z-order, and WinForms docks front-most
			// controls last, so the Fill panel takes the space left after the toolbar areas.
			_form.Controls.SetChildIndex(this.pnlCard, 0);
			_form.StartPosition = FormStartPosition.CenterScreen;
			// Load is the only trigger for the controller's first InitializeAsync, so the fields
			// stay empty until the form is shown.
			_form.Load += OnFormLoadAsync;
			pnlCard.ResumeLayout(false);
			pnlCard.PerformLayout();
			((ISupportInitialize)recSource).EndInit();
			((ISupportInitialize)chkInactive).EndInit();
			((ISupportInitialize)txtCode).EndInit();
			((ISupportInitialize)txtName).EndInit();
			((ISupportInitialize)txtPrefix).EndInit();
			((ISupportInitialize)txtNoOfDigit).EndInit();
			((ISupportInitialize)txtLastUsed).EndInit();
			((ISupportInitialize)_cardViewManager.ToolBar).EndInit();

			// Passing false defers the form's layout pass until it is next shown or resized.
			_form.ResumeLayout(false);
		}
	}
}
