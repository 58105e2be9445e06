/*
 * Builds a dialog in code that asks whether to add an existing item or create a new one, using a
 * single-select list of two options plus OK and Cancel buttons. The form is passed into
 * Initialize, which creates and lays out the controls and wires the button handlers. Those
 * handlers then set the form's DialogResult and close it. SetContext only stores the context for
 * later use.
 */
using System.ComponentModel;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinListView;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
	public sealed class SelectItemToCreateViewManager : IViewManager<SelectItemToCreateForm>, ISelectItemToCreateViewModel
	{
		/// <summary>
		/// Holds the context given to SetContext; it stays null until that call is made.
		/// </summary>
		private SelectItemToCreateDetailContext _context;
		private SelectItemToCreateForm _form;

		private UltraListView _lstItemType;
		private UltraButton _btnCancel;
		private UltraButton _btnOk;

		/// <summary>
		/// Returns this so the context can be set in the same expression that builds the manager.
		/// </summary>
		public SelectItemToCreateViewManager SetContext(SelectItemToCreateDetailContext context)
		{
			_context = context;

			return this;
		}

		/// <summary>
		/// Must run before the form is shown, because both click handlers read _form and
		/// _lstItemType, which are only assigned here.
		/// </summary>
		public void Initialize(SelectItemToCreateForm form, IContainer container)
		{
			_form = form;
			_lstItemType = new UltraListView();
			_btnCancel = new UltraButton();
			_btnOk = new UltraButton();
			((ISupportInitialize)(_lstItemType)).BeginInit();
			// Paired with EndInit and ResumeLayout at the end, so the controls are configured and
			// added without repeated layout passes.
			form.SuspendLayout();

			// 
			// lstItemType
			// 
			_lstItemType.ItemSettings.SelectionType = SelectionType.Single;
			_lstItemType.Location = new System.Drawing.Point(8, 8);
			_lstItemType.Name = "lstItemType";
			_lstItemType.Size = new System.Drawing.Size(401, 179);
			_lstItemType.TabIndex = 0;
			_lstItemType.Text = "ultraListView1";
			_lstItemType.View = UltraListViewStyle.List;
			_lstItemType.ViewSettingsList.ImageSize = new System.Drawing.Size(0, 0);
			_lstItemType.ViewSettingsList.MultiColumn = false;
			// 
			// lstItemType options
			// 
			var optSellectItem = new UltraListViewItem("Select an existing item to add") { Value = "SELECT" };
			// Each option carries a Value of "SELECT" or "NEW", so the choice can be told apart
			// without comparing display text.
			var optNewItem = new UltraListViewItem("Create a new item to add") { Value = "NEW" };
			_lstItemType.Items.AddRange(new[] { optSellectItem, optNewItem });
			// Preselects the first option so the dialog opens with a valid choice.
			_lstItemType.SelectedItems.Add(optSellectItem);
			// 
			// btnCancel
			// 
			_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			_btnCancel.Location = new System.Drawing.Point(336, 193);
			_btnCancel.Name = "btnCancel";
			_btnCancel.Size = new System.Drawing.Size(73, 27);
			_btnCancel.TabIndex = 2;
			_btnCancel.Text = AppResource.BTN_CANCEL;
			_btnCancel.Click += OnCancelButtonClick;
			// 
			// btnOk
			// 
			_btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			_btnOk.Location = new System.Drawing.Point(257, 193);
			_btnOk.Name = "btnOk";
			_btnOk.Size = new System.Drawing.Size(73, 27);
			_btnOk.TabIndex = 1;
			_btnOk.Text = AppResource.BTN_OK;
			_btnOk.Click += OnOkButtonClick;
			// 
			// frmItemType
			// 
			form.AcceptButton = _btnOk;
			form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			// Together with AcceptButton, Enter activates OK and Esc activates Cancel.
			form.CancelButton = _btnCancel;
			form.ClientSize = new System.Drawing.Size(417, 225);
			form.Controls.Add(_btnOk);
			form.Controls.Add(_btnCancel);
			form.Controls.Add(_lstItemType);
			form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			form.Icon = Resources.ItemsIcon;
			form.MaximizeBox = false;
			form.MinimizeBox = false;
			form.Name = "frmItemType";
			form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			form.Text = AppResource.FRM_ITEM_TYPE;
			((ISupportInitialize)(_lstItemType)).EndInit();
			form.ResumeLayout(false);
			
			_form = form;
		}

		/// <summary>
		/// Closes with OK only when an item is selected; with Single selection there is at most
		/// one.
		/// </summary>
		private void OnOkButtonClick(object sender, System.EventArgs e)
		{
			if (_lstItemType.SelectedItems.Count == 0)
				return;

			_form.DialogResult = System.Windows.Forms.DialogResult.OK;
			_form.Close();
		}

		/// <summary>
		/// Closes the form with a Cancel result.
		/// </summary>
		private void OnCancelButtonClick(object sender, System.EventArgs e)
		{
			_form.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			_form.Close();
		}
	}
}
