/*
 * Builds and runs a small settings form where the user picks a random-weight EAN13 layout code.
 * Initialize sets up the shared card view manager and this form's controls. It then fills a combo
 * box from a fixed code-to-caption dictionary and trims the ribbon down to save, refresh and
 * close. Last, it loads the stored configuration asynchronously and selects the matching combo
 * item. A combo change writes the chosen key into that configuration model, and the SAVE1 tool
 * sends the model to the controller and closes the form.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinToolTip;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models.ExtendedProperties;
using MELDADEX.RMSPOP.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using UltraGrid = Infragistics.Win.UltraWinGrid.UltraGrid;
using UltraTabbedMdiManager = Infragistics.Win.UltraWinTabbedMdi.UltraTabbedMdiManager;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    using frmRandomWeightEAN13 = MELDADEX.Central.Manager.WinUI.Forms.frmRandomWeightEAN13;

    public class RandomWeightEAN13ViewManager : IViewManager<frmRandomWeightEAN13>
    {
        private frmRandomWeightEAN13 _form;
        private PopUpDetailContext _context;
        private readonly RandomWeightEAN13Controller _controller;
        private readonly BaseCardViewManager _cardViewManager;
        /// <summary>
        /// Maps the stored layout code (key) to the caption shown in the combo; the empty-string
        /// key is the "None" choice.
        /// </summary>
        private Dictionary<string, string> listConfigRandomWeightEAN13;
        /// <summary>
        /// Configuration model loaded by LoadConfig; combo changes edit it in place, and SAVE1
        /// passes this same object to the controller.
        /// </summary>
        private ConfigurationExtModel configurationModelExt;

        #region Components
        private UltraToolTipManager ultraToolTipManager1;
        private UltraLabel lblNoteDescriptionCodeRandomWeightEAN13;
        private UltraLabel lblNoteEAN13;
        private UltraComboEditor cmbConfigRandomWeightEAN13;
        private UltraLabel lblNoteCodeRandomWeightEAN13;
        private UltraLabel lblRandomWeightEAN13;
        private UltraPanel pnlCard;
        #endregion Components

        public RandomWeightEAN13ViewManager(BaseCardViewManager cardViewManager,
                                    RandomWeightEAN13Controller controller)
        {
            _cardViewManager = cardViewManager;
            _controller = controller;
        }

        #region Form Initialization

        /// <summary>
        /// Creates the controls and subscribes the ToolClick and SelectionChanged handlers, so
        /// running it twice on one form would attach each handler twice. Layout is suspended and
        /// BeginInit is called so the settings apply as one batch before EndInit and ResumeLayout.
        /// </summary>
        private void InitializeComponent(IContainer container)
        {
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            #region ULTRA COMPONENTS
            ultraToolTipManager1 = new UltraToolTipManager(container);
            cmbConfigRandomWeightEAN13 = new UltraComboEditor();
            lblRandomWeightEAN13 = new UltraLabel();
            lblNoteCodeRandomWeightEAN13 = new UltraLabel();
            lblNoteEAN13 = new UltraLabel();
            lblNoteDescriptionCodeRandomWeightEAN13 = new UltraLabel();
            pnlCard = new UltraPanel();
            pnlCard.ClientArea.SuspendLayout();
            pnlCard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_cardViewManager.ToolBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cmbConfigRandomWeightEAN13)).BeginInit();
            #endregion ULTRA COMPONENTS
            _form.SuspendLayout();

            #region Toolbar
            this._cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
            appearance5.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance5;
            appearance6.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance6;
            this._cardViewManager.ToolBar.Ribbon.Visible = true;
            this._cardViewManager.ToolBar.ToolbarSettings.ForceSerialization = true;
            this._cardViewManager.ToolBar.ToolClick +=
                new ToolClickEventHandler(OnToolBarToolClick);
            #endregion Toolbar

            #region Form

            this.pnlCard.ClientArea.Controls.Add(this.lblNoteDescriptionCodeRandomWeightEAN13);
            this.pnlCard.ClientArea.Controls.Add(this.lblNoteEAN13);
            this.pnlCard.ClientArea.Controls.Add(this.cmbConfigRandomWeightEAN13);
            this.pnlCard.ClientArea.Controls.Add(this.lblNoteCodeRandomWeightEAN13);
            this.pnlCard.ClientArea.Controls.Add(this.lblRandomWeightEAN13);
            this.pnlCard.Location = new System.Drawing.Point(8, 151);
            this.pnlCard.Size = new System.Drawing.Size(596, 370);
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.ContainingControl = this._form;
            // 
            // cmbConfigRandomWeightEAN13
            // 
            this.cmbConfigRandomWeightEAN13.Location = new System.Drawing.Point(160, 43);
            this.cmbConfigRandomWeightEAN13.Name = "cmbConfigRandomWeightEAN13";
            this.cmbConfigRandomWeightEAN13.Size = new System.Drawing.Size(405, 21);
            this.cmbConfigRandomWeightEAN13.TabIndex = 10;
            this.cmbConfigRandomWeightEAN13.SelectionChanged += new System.EventHandler(this.cmbConfigRandomWeightEAN13_SelectionChanged);
            // 
            // lblRandomWeightEAN13
            // 
            appearance1.TextHAlignAsString = "Left";
            appearance1.TextVAlignAsString = "Middle";
            this.lblRandomWeightEAN13.Appearance = appearance1;
            this.lblRandomWeightEAN13.Location = new System.Drawing.Point(15, 42);
            this.lblRandomWeightEAN13.Name = "lblRandomWeightEAN13";
            this.lblRandomWeightEAN13.Size = new System.Drawing.Size(142, 23);
            this.lblRandomWeightEAN13.TabIndex = 9;
            this.lblRandomWeightEAN13.Text = "Random Weight EAN13:";
            // 
            // lblNoteCodeRandomWeightEAN13
            // 
            appearance3.TextHAlignAsString = "Left";
            appearance3.TextVAlignAsString = "Middle";
            this.lblNoteCodeRandomWeightEAN13.Appearance = appearance3;
            this.lblNoteCodeRandomWeightEAN13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNoteCodeRandomWeightEAN13.Location = new System.Drawing.Point(17, 144);
            this.lblNoteCodeRandomWeightEAN13.Name = "lblNoteCodeRandomWeightEAN13";
            this.lblNoteCodeRandomWeightEAN13.Size = new System.Drawing.Size(179, 105);
            this.lblNoteCodeRandomWeightEAN13.TabIndex = 9;
            this.lblNoteCodeRandomWeightEAN13.Text = "4I-V-5P (IIIIVPPPPP)\r\n5I-V-4P (IIIIIVPPPP)\r\n6I-4P (IIIIIIPPPP)\r\n5I-5P (IIIIIPPPPP)\r" +
    "\n4I-6P (IIIIPPPPPP)\r\n3I-7P (IIIPPPPPPP)\r\n2I-8P (IIPPPPPPPP)";
            // 
            // lblNoteEAN13
            // 
            appearance2.TextHAlignAsString = "Left";
            appearance2.TextVAlignAsString = "Middle";
            this.lblNoteEAN13.Appearance = appearance2;
            this.lblNoteEAN13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNoteEAN13.Location = new System.Drawing.Point(17, 80);
            this.lblNoteEAN13.Name = "lblNoteEAN13";
            this.lblNoteEAN13.Size = new System.Drawing.Size(563, 67);
            this.lblNoteEAN13.TabIndex = 11;
            this.lblNoteEAN13.Text = "Note:\r\n\r\nWhere I is Item Lookup Code (PLU) and P is Price.\r\n";
            // 
            // lblNoteDescriptionCodeRandomWeightEAN13
            // 
            appearance4.TextHAlignAsString = "Left";
            appearance4.TextVAlignAsString = "Middle";
            this.lblNoteDescriptionCodeRandomWeightEAN13.Appearance = appearance4;
            this.lblNoteDescriptionCodeRandomWeightEAN13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNoteDescriptionCodeRandomWeightEAN13.Location = new System.Drawing.Point(202, 144);
            this.lblNoteDescriptionCodeRandomWeightEAN13.Name = "lblNoteDescriptionCodeRandomWeightEAN13";
            this.lblNoteDescriptionCodeRandomWeightEAN13.Size = new System.Drawing.Size(378, 105);
            this.lblNoteDescriptionCodeRandomWeightEAN13.TabIndex = 12;
            this.lblNoteDescriptionCodeRandomWeightEAN13.Text = "lblNoteDescriptionCodeRandomWeightEAN13";
            // 
            // _form
            // 
            this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this._form.ClientSize = new System.Drawing.Size(604, 422);
            this._form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this._form.Controls.Add(this.pnlCard);
            this._form.Icon = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.Invoice;
            this._form.Name = "frmRandomWeightEAN13";
            this._form.ShowInTaskbar = false;
            this._form.Controls.SetChildIndex(this.pnlCard, 0);
            this._form.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            #endregion

            pnlCard.ResumeLayout(false);
            pnlCard.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(_cardViewManager.ToolBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cmbConfigRandomWeightEAN13)).EndInit();
            _form.ResumeLayout(false);
        }

        /// <summary>
        /// The order matters: _form and the card view manager must be ready before
        /// InitializeComponent uses them, and the dictionary must exist before SetDataSource binds
        /// it.
        /// </summary>
        public void Initialize(frmRandomWeightEAN13 form, IContainer container)
        {
            _form = form;

            // Runs first because InitializeComponent and InitForm reach into the card view
            // manager's ToolBar.
            _cardViewManager.Initialize(form, container);

            InitializeComponent(container);

            // Assign text to labels
            AssignLabel();

            InitData();

            SetDataSource();

            InitForm();

            LoadConfig();
        }

        /// <summary>
        /// Replaces the fixed designer texts with resource strings.
        /// </summary>
        private void AssignLabel()
        {
            _form.Text = MELDADEX.APP.Resources.AppResource.TITLE_FORM_RANDOM_WEIGHT_EAN13;
            lblRandomWeightEAN13.Text = MELDADEX.APP.Resources.AppResource.LBL_RANDOM_WEIGHT_EAN13;
            lblNoteEAN13.Text = MELDADEX.APP.Resources.AppResource.LBL_NOTE_EAN13;
            lblNoteCodeRandomWeightEAN13.Text = MELDADEX.APP.Resources.AppResource.LBL_NOTE_CODE_RANDOM_WEIGHT_EAN13;
            lblNoteDescriptionCodeRandomWeightEAN13.Text = MELDADEX.APP.Resources.AppResource.LBL_NOTE_DESCRIPTION_CODE_RANDOM_WEIGHT_EAN13;
        }

        private void InitData() 
        {
            // Keys are the codes that are stored and compared; values are the display captions,
            // e.g. key "5I-5P" is shown as "5I-5P (IIIIIPPPPP)".
            listConfigRandomWeightEAN13 = new Dictionary<string, string>() 
            { 
                { string.Empty, "None" },
                { "4I-V-5P", "4I-V-5P (IIIIVPPPPP)" },
                { "5I-V-4P", "5I-V-4P (IIIIIVPPPP)" },
                { "6I-4P", "6I-4P (IIIIIIPPPP)" },
                { "5I-5P", "5I-5P (IIIIIPPPPP)" },
                { "4I-6P", "4I-6P (IIIIPPPPPP)" },
                { "3I-7P", "3I-7P (IIIPPPPPPP)" },
                { "2I-8P", "2I-8P (IIPPPPPPPP)" }
            };
        }

        private void SetDataSource()
        {
            // A BindingSource over a Dictionary lists KeyValuePair entries, so "Value" shows the
            // caption and "Key" becomes each item's DataValue.
            cmbConfigRandomWeightEAN13.DataSource =
                new BindingSource(listConfigRandomWeightEAN13, null);
            cmbConfigRandomWeightEAN13.DisplayMember = "Value";
            cmbConfigRandomWeightEAN13.ValueMember = "Key";
        }

        private void InitForm()
        {
            // Shows the HOME groups whose reference matches the SAVE or EXIT group and hides all
            // the others.
            for (int i = 0; i < (this._cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups.Count); i++)
            {
                if (this._cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups[i] != this._cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["SAVE"] &&
                    this._cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups[i] != this._cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups["EXIT"])
                {
                    this._cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups[i].Visible = false;
                }
                else
                {
                    this._cardViewManager.ToolBar.Ribbon.Tabs["HOME"].Groups[i].Visible = true;
                }
            }
            // Of the three save tools only SAVE1 is shown, and it is the one OnToolBarToolClick
            // handles.
            this._cardViewManager.ToolBar.Tools["SAVE1"].SharedProps.Visible = true;
            this._cardViewManager.ToolBar.Tools["SAVE2"].SharedProps.Visible = false;
            this._cardViewManager.ToolBar.Tools["SAVE3"].SharedProps.Visible = false;
            this._cardViewManager.ToolBar.Tools["REFRESH"].SharedProps.Visible = true;
            this._cardViewManager.ToolBar.Tools["SAVE1"].SharedProps.Caption = MELDADEX.APP.Resources.AppResource.TOOL_BTN_SAVE1;
            this._cardViewManager.ToolBar.Tools["REFRESH"].SharedProps.Caption = MELDADEX.APP.Resources.AppResource.LBL_REFRESH;
            this._cardViewManager.ToolBar.Tools["CLOSE"].SharedProps.Caption = MELDADEX.APP.Resources.AppResource.CMD_CLOSE;
            cmbConfigRandomWeightEAN13.AutoComplete = true;
        }

        /// <summary>
        /// Being async void, it is not awaited by Initialize, so Initialize returns before the
        /// stored code is selected. The same method is reused for the reload case in
        /// OnToolBarToolClick.
        /// </summary>
        private async void LoadConfig() 
        {
            configurationModelExt = await _controller.GetConfigurationModelExtData();
            SetConfigRandomWeightEAN13Selected(configurationModelExt.CodeRandomWeightEAN13);
        }

        private void SetConfigRandomWeightEAN13Selected(string codeRandomWeightEAN13) 
        {
            // Searches the bound items one by one for the first whose key string equals the stored
            // code; if none matches, the current selection stays as it is. For example, a stored
            // empty string selects "None".
            for (int i = 0; i < cmbConfigRandomWeightEAN13.Items.Count; i++)
            {
                ValueListItem item = cmbConfigRandomWeightEAN13.Items[i];
                if (item.DataValue.ToString().Equals(codeRandomWeightEAN13))
                {
                    cmbConfigRandomWeightEAN13.SelectedItem = item;
                    break;
                }
            }
        }

        #endregion

        /// <summary>
        /// Copies the selected item's key into the loaded model; nothing is written when no item is
        /// selected. Any exception is shown through Dialog.HandleError instead of being thrown.
        /// </summary>
        private void cmbConfigRandomWeightEAN13_SelectionChanged(object sender, EventArgs e)
        {
            try
            {

                if (cmbConfigRandomWeightEAN13.SelectedItem != null)
                {
                    ValueListItem item = (cmbConfigRandomWeightEAN13.SelectedItem as ValueListItem);
                    configurationModelExt.CodeRandomWeightEAN13 = item.DataValue.ToString();
                }
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
        }

        /// <summary>
        /// Stores the context and returns this same instance so the call can be chained.
        /// </summary>
        public RandomWeightEAN13ViewManager SetContext(PopUpDetailContext context)
        {
            _context = context;
            return this;
        }

        /// <summary>
        /// Dispatches on the ribbon tool's key string; keys not listed here do nothing.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "SAVE1":
                    {
                        try
                        {
                            // The form closes only after the save finishes; if the save throws,
                            // the form stays open and the error is shown.
                            await _controller.SaveConfigurationExtRandomWeightXmlData(configurationModelExt);
                            _form.Close();
                        }
                        catch (Exception ex)
                        {
                            Dialog.HandleError(this, ex);
                        }
                        break;
                    }
                case "Refresh":
                    {
                        LoadConfig();
                        break;
                    }
                case "CLOSE":
                    {
                        _form.Close();
                        break;
                    }
            }
        }
    }
}
