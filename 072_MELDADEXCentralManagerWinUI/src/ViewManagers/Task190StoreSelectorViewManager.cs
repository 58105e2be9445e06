/*
 * Builds a small store-picker dialog whose view manager also acts as its view model. On load, the
 * controller fills StoreList, SelectedStore and ShowDifferentOnly, and the combo box and check box
 * then write the user's changes back into those properties. OK saves the choices to the
 * application settings, asks MainFormViewManager to open the Task190 view and closes the dialog.
 * MainFormViewManager must be assigned before OK is clicked. Cancel only closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using MELDADEX.Central.Manager.UiControllers.Taskes;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using System.Drawing;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Models;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    public sealed class Task190StoreSelectorViewManager : IViewManager<Task190StoreSelectorForm>, ITask190StoreSelectorViewModel
    {
        private Label label1;
        private Label label2;
        private ComboBox cmbStores;
        private CheckBox chkDifferent;
        private Button btnOk;
        private Button btnCancel;
        /// <summary>
        /// Set in Initialize; CloseView does nothing while it is still null.
        /// </summary>
        private Task190StoreSelectorForm currentForm;
        private readonly BaseCardViewManager cardViewManager;
        private readonly Task190StoreSelectorController controller;

        public Task190StoreSelectorViewManager(BaseCardViewManager cardViewManager, Task190StoreSelectorController controller)
        {
            this.cardViewManager = cardViewManager;
            this.controller = controller;
        }

        #region ITask190StoreSelectorViewModel Implementation

        /// <summary>
        /// Assigned from outside; BtnOk_Click dereferences it without a null check.
        /// </summary>
        public MainFormViewManager MainFormViewManager { get; set; }

        public List<StoreModel> StoreList { get; set; }

        public StoreModel SelectedStore { get; set; }

        public bool ShowDifferentOnly { get; set; }

        #endregion

        /// <summary>
        /// Event handlers are attached only after every control is configured and added, so none of
        /// them runs during setup.
        /// </summary>
        public void Initialize(Task190StoreSelectorForm form, IContainer container)
        {
            currentForm = form;
            cardViewManager.Initialize(form, container);

            label1 = new Label();
            label2 = new Label();
            cmbStores = new ComboBox();
            chkDifferent = new CheckBox();
            btnOk = new Button();
            btnCancel = new Button();

            form.SuspendLayout();

            label1.AutoSize = true;
            label1.Location = new Point(12, 41);
            label1.Name = "label1";
            label1.Size = new Size(176, 13);
            label1.TabIndex = 0;
            label1.Text = "Select store to compare items count";

            label2.AutoSize = true;
            label2.Location = new Point(12, 72);
            label2.Name = "label2";
            label2.Size = new Size(35, 13);
            label2.TabIndex = 1;
            label2.Text = "Store:";

            cmbStores.FormattingEnabled = true;
            cmbStores.Location = new Point(53, 69);
            cmbStores.Name = "cmbStores";
            cmbStores.Size = new Size(199, 21);
            cmbStores.TabIndex = 2;
            // The combo box displays each StoreModel's Name property.
            cmbStores.DisplayMember = "Name";

            chkDifferent.AutoSize = true;
            chkDifferent.Location = new Point(16, 121);
            chkDifferent.Name = "chkDifferent";
            chkDifferent.Size = new Size(226, 17);
            chkDifferent.TabIndex = 3;
            chkDifferent.Text = "Show Quantity Difference Only";
            chkDifferent.UseVisualStyleBackColor = true;

            btnOk.Location = new Point(93, 166);
            btnOk.Name = "btnOk";
            btnOk.Size = new Size(75, 23);
            btnOk.TabIndex = 4;
            btnOk.Text = "Ok";
            btnOk.UseVisualStyleBackColor = true;

            btnCancel.Location = new Point(177, 166);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 5;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;

            form.AutoScaleDimensions = new SizeF(6F, 13F);
            form.AutoScaleMode = AutoScaleMode.Font;
            form.ClientSize = new Size(270, 201);

            form.Controls.Add(btnCancel);
            form.Controls.Add(btnOk);
            form.Controls.Add(chkDifferent);
            form.Controls.Add(cmbStores);
            form.Controls.Add(label2);
            form.Controls.Add(label1);
            form.Name = "Task190StoreSelectorForm";
            form.Text = "MELDADEX Central : Select Store";
            form.FormBorderStyle = FormBorderStyle.FixedSingle;
            // Converts the bitmap resource to an icon through its GDI icon handle.
            form.Icon = Icon.FromHandle(Resources.form_2_16.GetHicon());
            form.ResumeLayout(false);
            form.PerformLayout();

            form.Load += Form_Load;
            cmbStores.SelectedValueChanged += CmbStores_SelectedValueChanged;
            chkDifferent.CheckedChanged += ChkDifferent_CheckedChanged;
            btnOk.Click += BtnOk_Click;
            btnCancel.Click += BtnCancel_Click;
        }

        public void CloseView()
        {
            currentForm?.Close();
        }

        private async void Form_Load(object sender, EventArgs e)
        {
            await controller.InitializeAsync(this);

            // SelectedStore is copied before binding, because assigning the DataSource selects the
            // first item and raises SelectedValueChanged. That event overwrites SelectedStore, and
            // the copy restores the controller's choice.
            var preselectedStore = SelectedStore;
            cmbStores.DataSource = StoreList;
            cmbStores.SelectedItem = preselectedStore;
            // Even if CheckedChanged does not fire because the value is unchanged,
            // ShowDifferentOnly already holds this value.
            chkDifferent.Checked = ShowDifferentOnly;
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            CloseView();
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            // The saved settings are what the opened Task190 view works from; the dialog passes
            // nothing else to it.
            Settings.Default.Task190ShowDifferent = ShowDifferentOnly;
            // If no store is selected, 0 is saved as the store ID.
            Settings.Default.Task190Store = SelectedStore?.ID ?? 0;
            // The view is opened by the enum member's name, which is "Task190".
            MainFormViewManager.OpenView(DataSourceKind.Task190.ToString());
            CloseView();
        }

        private void ChkDifferent_CheckedChanged(object sender, EventArgs e)
        {
            ShowDifferentOnly = chkDifferent.Checked;
        }

        private void CmbStores_SelectedValueChanged(object sender, EventArgs e)
        {
            // The `as` cast leaves SelectedStore null when nothing is selected, and OK then saves
            // 0.
            SelectedStore = cmbStores.SelectedItem as StoreModel;
        }
    }
}
