/*
 * Builds a shipping carrier detail card in code on an Infragistics WinForms form and connects it
 * to a controller that loads, saves and navigates records. The class is the view model as well as
 * the view manager: the controller receives this instance and reads or writes the carrier fields
 * through properties backed directly by the text editors. Initialize must run first, because it
 * creates those editors, the services grid and the event hooks. SetContext must be called before
 * the form's Load event, which passes the context to the controller and then binds the grid to
 * ShippingServices. Toolbar clicks and the service buttons then edit that same collection and flag
 * changes on the card's shared change tracking.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Forms;
using MELDADEX.APP.Forms.Helper;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.Central.Models;
using Appearance = Infragistics.Win.Appearance;
using ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// Serves as both the form's view manager and the object the controller fills, so loading and
    /// saving go through the properties below rather than through a separate model.
    /// </summary>
    public class ShippingCarrierDetailFormViewManager : IViewManager<ShippingCarrierDetailForm>,
        IShippingCarrierDetailViewModel
    {
        /// <summary>The controller</summary>
        private readonly ShippingCarriersDetailController _controller;

        /// <summary>The card view manager</summary>
        private readonly BaseCardViewManager _cardViewManager;

        /// <summary>The form</summary>
        private ShippingCarrierDetailForm _form;

        /// <summary>The context</summary>
        private DetailContext _context;

        #region --Controls--
        /// <summary>The Name text box</summary>
        private UltraTextEditor txtName;
        /// <summary>The URL text box</summary>
        private UltraTextEditor txtUrl;
        /// <summary>The shipping URL text box</summary>
        private UltraTextEditor txtShippingUrl;
        /// <summary>The tracking URL text box</summary>
        private UltraTextEditor txtTrackingUrl;
        /// <summary>The shipping carriers services</summary>
        private UltraGrid grdShippingCarServices;
        #endregion
        #region --Constructors--

        /// <summary>Initializes a new instance of the <see cref="ShippingCarrierDetailFormViewManager"/> class.</summary>
        /// <param name="cardViewManager">The card view manager.</param>
        /// <param name="controller">The controller.</param>
        public ShippingCarrierDetailFormViewManager(BaseCardViewManager cardViewManager,
            ShippingCarriersDetailController controller)
        {
            // The card view manager provides the toolbar and the changeTracking object used by the
            // save handlers and by the add, delete and properties buttons.
            _cardViewManager = cardViewManager;
            _controller = controller;
        }
        #endregion

        #region --Properties--

        /// <summary>Gets or sets the name.</summary>
        /// <value>The name.</value>
        public string Name
        {
            // Reads and writes go straight to the editor, so using this property before Initialize
            // has created txtName throws a NullReferenceException; the editor limits typed input
            // to 255 characters.
            get => txtName.Text;
            set => txtName.Text = value;
        }

        /// <summary>Gets or sets the URL.</summary>
        /// <value>The URL.</value>
        public string URL
        {
            // Backed by the top editor in the group box, which Initialize limits to 100
            // characters, as it does the other two URL editors.
            get => txtUrl.Text;
            set => txtUrl.Text = value;
        }

        /// <summary>Gets or sets the tracking URL.</summary>
        /// <value>The tracking URL.</value>
        public string TrackingURL
        {
            // Backed by the lowest editor in the URL group box; like the other URL properties it
            // needs Initialize to have run first.
            get => txtTrackingUrl.Text;
            set => txtTrackingUrl.Text = value;
        }

        /// <summary>Gets or sets the shipping URL.</summary>
        /// <value>The shipping URL.</value>
        public string ShippingURL
        {
            // Backed by the middle editor of the URL group box, which sits between the main URL
            // and the tracking URL editors.
            get => txtShippingUrl.Text;
            set => txtShippingUrl.Text = value;
        }

        /// <summary>Gets or sets the carrier ID.</summary>
        /// <value>The carrier ID.</value>
        public int CarrierID { get; set; }

        /// <summary>Gets or sets the shipping services.</summary>
        /// <value>The shipping services.</value>
        public ObservableCollection<ShippingServiceModel> ShippingServices { get; set; }




        /// <summary>Sets the context.</summary>
        /// <param name="context">The context.</param>
        public ShippingCarrierDetailFormViewManager SetContext(DetailContext context)
        {

            // OnFormLoadAsync and the save handlers use the stored context, so it has to be set
            // before the form loads. Returning this lets the call be chained after construction.
            _context = context;
            return this;
        }
        #endregion

        #region --Initialization--

        /// <summary>Initializes the specified form.</summary>
        /// <param name="form">The form.</param>
        /// <param name="container">The container.</param>
        public void Initialize(ShippingCarrierDetailForm form, System.ComponentModel.IContainer container)
        {
            // Kept because the handlers need the form later, to close it after a save and to own
            // the service dialogs.
            _form = form;
            // Runs the shared card setup on the same form and container before the
            // carrier-specific controls are built and the toolbar is adjusted.
            _cardViewManager.Initialize(form, container);


             #region --Controls--

            // Most controls are kept in locals; only the editors and the grid go into fields,
            // because the properties and handlers use them after this method returns.
            var grbShippingCar = new UltraGroupBox();

            Appearance appearance1 = new Appearance();
            UltraTabControl tabShippingCarrier = new UltraTabControl();
            UltraTabSharedControlsPage ultraTabSharedControlsPage1 = new UltraTabSharedControlsPage();
            UltraTabPageControl ultraTabPageControl1 = new UltraTabPageControl();
            UltraLabel lblShippingCar_TrackingUrl = new UltraLabel();
            txtTrackingUrl = new UltraTextEditor();
            txtShippingUrl = new UltraTextEditor();
            txtUrl = new UltraTextEditor();
            UltraLabel lblShippingCar_ShippingUrl = new UltraLabel();
            UltraLabel lblShippingCar_MainUrl = new UltraLabel();
            txtName = new UltraTextEditor();
            UltraLabel lblShippingCar_Name = new UltraLabel();
            UltraTabPageControl ultraTabPageControl2 = new UltraTabPageControl();
            var btnProperties = new UltraButton();
            var btnDelete = new UltraButton();
            var btnAdd = new UltraButton();
            grdShippingCarServices = new UltraGrid();
            UltraLabel lblShippingCar_Services = new UltraLabel();
            UltraTab ultraTab1 = new UltraTab();
            UltraTab ultraTab2 = new UltraTab();
            var panel1 = new Panel();
            var panel2 = new Panel();
            // Layout is suspended and BeginInit is called on each control so the property changes
            // below are applied together. The matching EndInit and ResumeLayout calls at the end
            // of the method run in roughly the same order.
            ultraTabPageControl1.SuspendLayout();
            ((ISupportInitialize)grbShippingCar).BeginInit();
            grbShippingCar.SuspendLayout();
            ((ISupportInitialize)txtTrackingUrl).BeginInit();
            ((ISupportInitialize)txtShippingUrl).BeginInit();
            ((ISupportInitialize)txtUrl).BeginInit();
            ((ISupportInitialize)txtName).BeginInit();
            ultraTabPageControl2.SuspendLayout();
            ((ISupportInitialize)grdShippingCarServices).BeginInit();
            ((ISupportInitialize)tabShippingCarrier).BeginInit();
            tabShippingCarrier.SuspendLayout();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            _form.SuspendLayout();
            #region --ToolBar--

            // The toolbar changes are bracketed by their own BeginInit and EndInit, and they
            // finish before the rest of the form is laid out.
            _cardViewManager.ToolBar.BeginInit();
            var headerAppearance = new Appearance();
            // The header image is given as a file name string and not as a loaded resource.
            headerAppearance.Image = @"SelneRia_Large 32.ico";
            _cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = headerAppearance;
            _cardViewManager.ToolBar.Ribbon.Visible = true;
            // Customizing, docking at the bottom, left or right, floating and hiding are all
            // turned off, so users cannot rearrange the toolbar.
            _cardViewManager.ToolBar.ToolbarSettings.AllowCustomize = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockBottom = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockLeft = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowDockRight = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowFloating = DefaultableBoolean.False;
            _cardViewManager.ToolBar.ToolbarSettings.AllowHiding = DefaultableBoolean.False;
            // Every toolbar tool click comes to one handler, which switches on the tool key.
            _cardViewManager.ToolBar.ToolClick += OnToolBarToolClick;
            _cardViewManager.ToolBar.EndInit();
            #endregion
            // 
            // ultraTabPageControl1
            // 
            ultraTabPageControl1.Controls.Add(panel1);
            // This page starts at the same far off-screen position as the shared controls page;
            // the tab control hosts it and shows it when its tab is selected.
            ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            ultraTabPageControl1.Name = "ultraTabPageControl1";
            ultraTabPageControl1.Size = new System.Drawing.Size(365, 305);
            // 
            // grbShippingCar
            // 
            grbShippingCar.Controls.Add(txtTrackingUrl);
            // The group box holds only the three URL editors and their labels. The name editor and
            // its label are added directly to panel1, above the group box.
            grbShippingCar.Controls.Add(txtShippingUrl);
            grbShippingCar.Controls.Add(txtUrl);
            grbShippingCar.Controls.Add(lblShippingCar_TrackingUrl);
            grbShippingCar.Controls.Add(lblShippingCar_ShippingUrl);
            grbShippingCar.Controls.Add(lblShippingCar_MainUrl);
            grbShippingCar.Location = new System.Drawing.Point(12, 45);
            grbShippingCar.Name = "grbShippingCar";
            grbShippingCar.Size = new System.Drawing.Size(342, 194);
            grbShippingCar.TabIndex = 1;

            // Hooked before the grid is bound in OnFormLoadAsync, so the handler sees the columns
            // on the first binding and can hide all but Name.
            grdShippingCarServices.InitializeLayout += grdShippingCarServices_InitializeLayout;
            // 
            // txtTrackingUrl
            // 
            txtTrackingUrl.Location = new System.Drawing.Point(16, 150);
            // URL fields accept at most 100 typed characters; the name field allows 255.
            txtTrackingUrl.MaxLength = 100;
            txtTrackingUrl.Name = "txtTrackingUrl";
            txtTrackingUrl.Size = new System.Drawing.Size(288, 21);
            // Tab order inside the group box runs from top to bottom: main URL label 2, its editor
            // 3, shipping label 4, editor 5, tracking label 6, editor 7.
            txtTrackingUrl.TabIndex = 7;
            // 
            // txtShippingUrl
            // 
            txtShippingUrl.Location = new System.Drawing.Point(16, 87);
            txtShippingUrl.MaxLength = 100;
            txtShippingUrl.Name = "txtShippingUrl";
            txtShippingUrl.Size = new System.Drawing.Size(288, 21);
            txtShippingUrl.TabIndex = 5;
            // 
            // txtUrl
            // 
            txtUrl.Location = new System.Drawing.Point(16, 34);
            txtUrl.MaxLength = 100;
            txtUrl.Name = "txtUrl";
            txtUrl.Size = new System.Drawing.Size(288, 21);
            txtUrl.TabIndex = 3;
            // 
            // lblShippingCar_TrackingUrl
            // 
            lblShippingCar_TrackingUrl.Location = new System.Drawing.Point(16, 130);
            lblShippingCar_TrackingUrl.Name = "lblShippingCar_TrackingUrl";
            lblShippingCar_TrackingUrl.Size = new System.Drawing.Size(288, 23);
            lblShippingCar_TrackingUrl.TabIndex = 6;
            // Label text comes from the resource strings, with a colon appended here.
            lblShippingCar_TrackingUrl.Text = AppResource.LBL_SHIPPINGCAR_TRACKINGURL + ":";
            // 
            // lblShippingCar_ShippingUrl
            // 
            lblShippingCar_ShippingUrl.Location = new System.Drawing.Point(16, 68);
            lblShippingCar_ShippingUrl.Name = "lblShippingCar_ShippingUrl";
            lblShippingCar_ShippingUrl.Size = new System.Drawing.Size(288, 22);
            lblShippingCar_ShippingUrl.TabIndex = 4;
            lblShippingCar_ShippingUrl.Text = AppResource.LBL_SHIPPINGCAR_SHIPPINGURL + ":";
            // 
            // lblShippingCar_MainUrl
            // 
            lblShippingCar_MainUrl.Location = new System.Drawing.Point(16, 14);
            lblShippingCar_MainUrl.Name = "lblShippingCar_MainUrl";
            lblShippingCar_MainUrl.Size = new System.Drawing.Size(288, 23);
            lblShippingCar_MainUrl.TabIndex = 2;
            lblShippingCar_MainUrl.Text = AppResource.LBL_SHIPPINGCAR_MAINURL;
            // 
            // txtName
            // 
            txtName.Location = new System.Drawing.Point(69, 14);
            txtName.MaxLength = 255;
            txtName.Name = "txtName";
            txtName.Size = new System.Drawing.Size(247, 21);
            txtName.TabIndex = 1;
            // 
            // lblShippingCar_Name
            // 
            lblShippingCar_Name.Location = new System.Drawing.Point(20, 12);
            // The designer name differs from the variable name; it is only used to identify the
            // control at runtime.
            lblShippingCar_Name.Name = "lblShippingCarName";
            lblShippingCar_Name.Size = new System.Drawing.Size(43, 23);
            lblShippingCar_Name.TabIndex = 0;
            lblShippingCar_Name.Text = AppResource.FRM_SELECT_NAME + ":";
            // 
            // ultraTabPageControl2
            // 
            ultraTabPageControl2.Controls.Add(panel2);
            // The second page holds panel2, which carries the services grid and its buttons.
            ultraTabPageControl2.Location = new System.Drawing.Point(1, 23);
            ultraTabPageControl2.Name = "ultraTabPageControl2";
            ultraTabPageControl2.Size = new System.Drawing.Size(365, 305);
            // 
            // btnProperties
            // 
            btnProperties.Location = new System.Drawing.Point(284, 268);
            btnProperties.Name = "btnProperties";
            btnProperties.Size = new System.Drawing.Size(66, 23);
            btnProperties.TabIndex = 3;
            btnProperties.Text = AppResource.LBL_PROP;
            // The properties button and a grid row double-click both open the same editor through
            // ShowShippingService.
            btnProperties.Click += btnProperties_Click;
            // 
            // btnDelete
            // 
            btnDelete.Location = new System.Drawing.Point(221, 268);
            btnDelete.Name = "btnDelete";
            btnDelete.Size = new System.Drawing.Size(61, 23);
            btnDelete.TabIndex = 2;
            btnDelete.Text = AppResource.ATN_Delete;
            // Delete works only on the grid's active row and updates the in-memory list.
            btnDelete.Click += btnDelete_Click;
            // 
            // btnAdd
            // 
            btnAdd.Location = new System.Drawing.Point(156, 268);
            btnAdd.Name = "btnAdd";
            btnAdd.Size = new System.Drawing.Size(64, 23);
            btnAdd.TabIndex = 1;
            btnAdd.Text = AppResource.BTN_ADD;
            // Add opens an empty service dialog on the shared ShippingServices collection.
            btnAdd.Click += btnAdd_Click;
            // 
            // grdShippingCarServices
            // 
            grdShippingCarServices.Location = new System.Drawing.Point(12, 34);
            grdShippingCarServices.Name = "grdShippingCarServices";
            grdShippingCarServices.Size = new System.Drawing.Size(328, 228);
            grdShippingCarServices.TabIndex = 0;
            // A double-click opens the row under the pointer through the same path as the
            // properties button.
            grdShippingCarServices.DoubleClickRow += grdShippingCarServices_DoubleClickRow;

            // 
            // lblShippingCar_Services
            // 
            lblShippingCar_Services.Location = new System.Drawing.Point(12, 10);
            lblShippingCar_Services.Name = "lblShippingCarService";
            lblShippingCar_Services.Size = new System.Drawing.Size(324, 18);
            lblShippingCar_Services.TabIndex = 0;
            // 
            // tabShippingCarrier
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Control;
            // The tab control background uses the system control color through a shared Appearance
            // object.
            tabShippingCarrier.Appearance = appearance1;
            tabShippingCarrier.Controls.Add(ultraTabSharedControlsPage1);
            tabShippingCarrier.Controls.Add(ultraTabPageControl1);
            tabShippingCarrier.Controls.Add(ultraTabPageControl2);
            tabShippingCarrier.Dock = DockStyle.Fill;
            tabShippingCarrier.Location = new System.Drawing.Point(8, 151);
            tabShippingCarrier.Name = "tabShippingCarrier";
            tabShippingCarrier.SharedControlsPage = ultraTabSharedControlsPage1;
            tabShippingCarrier.Size = new System.Drawing.Size(369, 331);
            tabShippingCarrier.TabIndex = 9;
            // The first tab shows panel1 with the name and URL fields, and the second tab shows
            // panel2 with the services grid and buttons.
            ultraTab1.TabPage = ultraTabPageControl1;
            ultraTab1.Text = AppResource.LBL_GENERAL;
            ultraTab2.TabPage = ultraTabPageControl2;
            ultraTab2.Text = AppResource.LBL_SHIPPINGCAR_SERVICE;
            // Tabs are added in this order, so General appears before Services.
            tabShippingCarrier.Tabs.AddRange(new[] { ultraTab1, ultraTab2 });
            // 
            // ultraTabSharedControlsPage1
            // 
            ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            ultraTabSharedControlsPage1.Size = new System.Drawing.Size(365, 305);
            // 
            // panel1
            // 
            panel1.Controls.Add(grbShippingCar);
            // The name editor and its label share panel1 with the URL group box, and the panel
            // fills the first tab page.
            panel1.Controls.Add(txtName);
            panel1.Controls.Add(lblShippingCar_Name);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(365, 305);
            panel1.TabIndex = 2;
            // 
            // panel2
            // 
            panel2.Controls.Add(lblShippingCar_Services);
            panel2.Controls.Add(btnProperties);
            panel2.Controls.Add(grdShippingCarServices);
            panel2.Controls.Add(btnDelete);
            panel2.Controls.Add(btnAdd);
            panel2.Dock = DockStyle.Fill;
            panel2.Location = new System.Drawing.Point(0, 0);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(365, 305);
            panel2.TabIndex = 4;
            //
            // form
            //
            _form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            _form.AutoScaleMode = AutoScaleMode.Font;
            _form.ClientSize = new System.Drawing.Size(385, 490);
            _form.Controls.Add(tabShippingCarrier);
            // The fixed single border keeps the window at the 385x490 client size set above.
            _form.FormBorderStyle = FormBorderStyle.FixedSingle;
            _form.Icon = Resources.ShippingMethod;
            _form.Name = "frmShippingCarrierCard";
            _form.Text = AppResource.SHIPPING_CARRIER_NEW;
            // Index 0 puts the tab control at the front of the z-order. WinForms docks controls in
            // reverse z-order, so this Fill-docked control is laid out last and takes the space
            // left by any other docked controls, such as those from the card setup.
            _form.Controls.SetChildIndex(tabShippingCarrier, 0);
            // Loading data is left to the Load event, so it runs after this setup and after
            // SetContext has supplied the context.
            _form.Load += OnFormLoadAsync;
            // Layout resumes and EndInit runs in the same rough order as the suspend calls, with
            // PerformLayout on the containers whose children were placed.
            ultraTabPageControl1.ResumeLayout(false);
            ((ISupportInitialize)grbShippingCar).EndInit();
            grbShippingCar.ResumeLayout(false);
            grbShippingCar.PerformLayout();
            ((ISupportInitialize)txtTrackingUrl).EndInit();
            ((ISupportInitialize)txtShippingUrl).EndInit();
            ((ISupportInitialize)txtUrl).EndInit();
            ((ISupportInitialize)txtName).EndInit();
            ultraTabPageControl2.ResumeLayout(false);
            ((ISupportInitialize)grdShippingCarServices).EndInit();
            ((ISupportInitialize)tabShippingCarrier).EndInit();
            tabShippingCarrier.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel2.ResumeLayout(false);
            _form.ResumeLayout(false);
            #endregion
        }
        #endregion

        #region --Events--

        /// <summary>Called when [form load].</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            // The controller fills this view, including the text properties and ShippingServices,
            // using the context set by SetContext.
            await _controller.InitializeAsync(this, _context);
            // Store groups for the card are loaded with the same context ID, after the controller
            // has initialized.
            await _cardViewManager.InitialiseStoreGroupsAsync(_controller, _context.ID, "ShippingCarrier", "ID", null);
            // Binding waits until the controller has set ShippingServices. An empty data member
            // binds the collection itself, which raises InitializeLayout and hides every column
            // except Name.
            grdShippingCarServices.SetDataBinding(ShippingServices, "");
        }

        /// <summary>Handles the tool event.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">
        /// The <paramref name="e" /> instance containing the event data.
        /// </param>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            string errors;
            // Keys that match no case are ignored.
            switch (e.Tool.Key)
            {
                // Save and close. A save that returns errors refreshes the save buttons, shows the
                // message and returns, so the form stays open with the user's edits.
                case "SAVE1":
                    if ((errors = await _controller.TrySaveOrGetErrorMessageAsync()) != null)
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, null);
                        MessageBox.Show(errors, CentralResource.LBL_CENTRAL_OPR_MANAGER,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    _form.Close();
                    break;
                // Save and start a new record. On error it behaves like SAVE1, except for the
                // arguments passed to RefreshSaveButtons.
                case "SAVE2":
                    if ((errors = await _controller.TrySaveOrGetErrorMessageAsync()) != null)
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, true);
                        MessageBox.Show(errors, CentralResource.LBL_CENTRAL_OPR_MANAGER,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    // Change tracking is reset before the view is reloaded, so values loaded from
                    // the controller are not treated as edits.
                    _cardViewManager.changeTracking.ResetCache();
                    // Zeroing the context ID before reinitializing is what separates this case
                    // from SAVE3, which reloads with the same ID.
                    _context.ID = 0;
                    await _controller.InitializeAsync(this, _context);
                    break;
                // Save and reload the same record, keeping the context ID.
                case "SAVE3":
                    if ((errors = await _controller.TrySaveOrGetErrorMessageAsync()) != null)
                    {
                        _cardViewManager.changeTracking.RefreshSaveButtons(null, null);
                        MessageBox.Show(errors, CentralResource.LBL_CENTRAL_OPR_MANAGER,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    _cardViewManager.changeTracking.ResetCache();
                    await _controller.InitializeAsync(this, _context);

                    break;
                // Refresh and the four record navigation keys are passed straight to the
                // controller with no change tracking handling here.
                case "Refresh":
                    await _controller.RefreshDataAsync();
                    break;
                case "PREV":
                    await _controller.PrevAsync();
                    break;
                case "NEXT":
                    await _controller.NextAsync();
                    break;
                case "FIRST":
                    await _controller.FirstAsync();
                    break;
                case "LAST":
                    await _controller.LastAsync();
                    break;
            }
        }

        /// <summary>Handles the Click event of the btnAdd control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // A new service has ID 0 and CurrentRowIndex -1, so it is tied to no existing row.
            // Passing ShippingServices lets the dialog work on the same collection the grid shows.
            var frm = new ShippingServiceDetailForm(new ShippingServiceDetailContext
            {
                Models = ShippingServices,
                ID = 0,
                CurrentRowIndex = -1
            })
            {
                Owner = _form,
            };
            // Changes are flagged only when the dialog returns OK. The grid is rebound either way
            // so it shows the collection's current contents.
            if (frm.ShowDialog() == DialogResult.OK)
                _cardViewManager.changeTracking.HasChanges = true;
            grdShippingCarServices.DataBind();
        }

        /// <summary>Handles the Click event of the btnProperties control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void btnProperties_Click(object sender, EventArgs e)
        {
            ShowShippingService();
        }

        /// <summary>Handles the DoubleClickRow event of the grdShippingCarServices control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DoubleClickRowEventArgs" /> instance containing the event data.</param>
        private void grdShippingCarServices_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            ShowShippingService();
        }

        /// <summary>Handles the Click event of the btnDelete control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            // With no active row, the null-conditional gives null; a row whose object is not a
            // ShippingServiceModel also gives null. In both cases the handler returns without
            // changes.
            var model = grdShippingCarServices.ActiveRow?.ListObject as ShippingServiceModel;
            if (model == null)
            {
                return;
            }
            // The service is removed only from the in-memory collection. The card is then marked
            // as changed so a save can persist the removal.
            ShippingServices.Remove(model);
            _cardViewManager.changeTracking.HasChanges = true;
            // Rebinding refreshes the grid after the removal.
            grdShippingCarServices.DataBind();
        }

        /// <summary>Handles the InitializeLayout event of the grdShippingCarServices control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="InitializeLayoutEventArgs" /> instance containing the event data.</param>
        private void grdShippingCarServices_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            // Single band shows only the top-level rows, with no child bands.
            e.Layout.ViewStyle = ViewStyle.SingleBand;
            // Every column in the first band is hidden except the one keyed "Name".
            foreach (UltraGridColumn column in grdShippingCarServices.DisplayLayout.Bands[0].Columns)
            {
                if (column.Key == "Name")
                {
                    // Setting MinWidth and MaxWidth to the same 290 pixels keeps the column from
                    // being resized. Tag keeps a copy of that width.
                    column.Width = 290;
                    column.MinWidth = column.Width;
                    column.MaxWidth = column.Width;
                    column.Tag = column.Width;
                    column.Header.Caption = AppResource.TENDER_COLUMN_SERVICENAME;
                    continue;
                }
                // Any column other than Name ends here hidden.
                column.Hidden = true;
            }
        }
        #endregion


        #region --Privates Methods--

        /// <summary>Shows the shipping service.</summary>
        private void ShowShippingService()
        {
            // Nothing happens when no row is active, for example on an empty grid.
            if (grdShippingCarServices.ActiveRow == null)
            {
                return;
            }
            // A row whose list object is not a ShippingServiceModel is ignored.
            var model = grdShippingCarServices.ActiveRow.ListObject as ShippingServiceModel;
            if (model == null)
            {
                return;
            }
            // The row's position comes from the collection. For the third service, for example,
            // IndexOf returns 2, while ID carries the model's own ID.
            var frm = new ShippingServiceDetailForm(new ShippingServiceDetailContext
            {
                Model = model,
                Models = ShippingServices,
                ID = model.ID,
                CurrentRowIndex = ShippingServices.IndexOf(model)
            })
            {
                Owner = _form
            };
            // As with Add, only an OK result marks changes, and the grid is rebound in every case.
            if (frm.ShowDialog() == DialogResult.OK)
                _cardViewManager.changeTracking.HasChanges = true;
            grdShippingCarServices.DataBind();
        }
        #endregion
    }
}
