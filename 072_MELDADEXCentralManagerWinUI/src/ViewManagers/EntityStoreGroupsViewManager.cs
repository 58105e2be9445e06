/*
 * Adds a store-group grid to an existing detail form and connects it to an
 * EntityStoreGroupsController. The call order is the constructor, then SetContext with the host
 * form, then InitialiseStoreGroupsAsync. InitialiseStoreGroupsAsync places the grid either in a
 * new tab of the form's tab control or in a hidden panel shown by a toggle button. It then runs
 * loadModels, which uses reflection on the detail controller to read its DetailContext and find
 * its store-group-aware model fields. Each such model gets GetAllSelectedStores as its store
 * source, so it always reads the grid's current selection.
 */
namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
  public sealed class EntityStoreGroupsViewManager : MELDADEX.Central.Manager.ViewModels.IEntityStoreGroupsViewModel
  {
    /// <summary>
    /// Typed as object so that a BaseDetailController&lt;T&gt; of any T can be kept; loadModels
    /// reads it only through reflection.
    /// </summary>
    private object _detailController;
    /// <summary>
    /// Name of the primary model passed to the controller; loadModels fills it in when the caller
    /// gives no table name.
    /// </summary>
    private string _primaryModelName;
    /// <summary>
    /// Context passed to the controller; loadModels overwrites it with the detail controller's
    /// "bgp" field value.
    /// </summary>
    private MELDADEX.Central.Manager.ViewModels.DetailContext _sourceContext;
    private MELDADEX.Central.Manager.UiControllers.EntityStoreGroupsController _controller;
    private System.Windows.Forms.Form _form;
    private MELDADEX.Central.Manager.WinUI.UserControls.EntityStoreGroupsUserControl _ctlEntityStoreGroups;

    public EntityStoreGroupsViewManager(MELDADEX.Central.Manager.UiControllers.EntityStoreGroupsController controller) => this._controller = controller;

    /// <summary>
    /// Must run before InitialiseStoreGroupsAsync, which reads _form's controls, name and width.
    /// </summary>
    public EntityStoreGroupsViewManager SetContext(System.Windows.Forms.Form parentForm)
    {
      this._form = parentForm;
      return this;
    }

        /// <summary>
        /// Null until InitialiseStoreGroupsAsync has created the user control.
        /// </summary>
        public System.Windows.Forms.Control StoreGroupControl => (System.Windows.Forms.Control) this._ctlEntityStoreGroups;

    System.Collections.Generic.IEnumerable<MELDADEX.Central.Models.EntityStoreGroupModel> MELDADEX.Central.Manager.ViewModels.IEntityStoreGroupsViewModel.StoreGroups
    {
      get
      {
        // Commits the row being edited, so the returned data source includes edits not yet ended.
        this._ctlEntityStoreGroups.StoreGroups.PerformAction(Infragistics.Win.UltraWinGrid.UltraGridAction.CommitRow);
        return (System.Collections.Generic.IEnumerable<MELDADEX.Central.Models.EntityStoreGroupModel>) this._ctlEntityStoreGroups.StoreGroups.DataSource;
      }
      set
      {
        // Skips the assignment once the host form is disposed, for example when the value arrives
        // after the window has closed.
        if (this._form.IsDisposed)
          return;
        this._ctlEntityStoreGroups.StoreGroups.DataSource = value;
      }
    }

    public async System.Threading.Tasks.Task InitialiseStoreGroupsAsync<T>(
      MELDADEX.Central.Manager.UiControllers.BaseDetailController<T> detailController,
      int recId,
      string tableName = null,
      string pkFieldName = "ID",
      MELDADEX.Central.Manager.ViewModels.DetailContext detailContext = null)
      where T : MELDADEX.Central.Manager.ViewModels.DetailContext
    {
      // A supplied context is kept, but the loadModels call below replaces it with the detail
      // controller's own context.
      if ((object) detailContext != null)
        this._sourceContext = detailContext;
      this._detailController = detailController;
      if (this._detailController == null)
        return;
      this._primaryModelName = tableName;
      this.loadModels();
      // Picks the first top-level control on the form that has child controls, which is expected
      // to be or to hold the tab control.
      System.Windows.Forms.Control control1 = System.Linq.Enumerable.FirstOrDefault<System.Windows.Forms.Control>(System.Linq.Enumerable.Where<System.Windows.Forms.Control>(System.Linq.Enumerable.Cast<System.Windows.Forms.Control>((System.Collections.IEnumerable) this._form.Controls), (System.Func<System.Windows.Forms.Control, bool>) (ctl => ctl.Controls != null && ctl.Controls.Count > 0)));
      Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl = control1 as Infragistics.Win.UltraWinTabControl.UltraTabControl;
      // Searches one level deeper when that container is not itself a tab control.
      if (ultraTabControl == null && control1 != null)
        ultraTabControl = System.Linq.Enumerable.FirstOrDefault<Infragistics.Win.UltraWinTabControl.UltraTabControl>(System.Linq.Enumerable.OfType<Infragistics.Win.UltraWinTabControl.UltraTabControl>((System.Collections.IEnumerable) control1.Controls));
      MELDADEX.Central.Manager.WinUI.UserControls.EntityStoreGroupsUserControl storeGroupsUserControl = new MELDADEX.Central.Manager.WinUI.UserControls.EntityStoreGroupsUserControl();
      storeGroupsUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this._ctlEntityStoreGroups = storeGroupsUserControl;
      if (ultraTabControl != null)
      {
        ultraTabControl.SuspendLayout();
        Infragistics.Win.UltraWinTabControl.UltraTab ultraTab = ultraTabControl.Tabs.Add("EntityStoreGroup", MELDADEX.APP.Resources.CentralResource.LBL_STORE_GROUP);
        Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl = ultraTab.TabPage;
        // Creates a page when the new tab has none. The page is sized to the tab control and
        // placed off-screen before the tab control takes it.
        if (ultraTabPageControl == null)
        {
          ultraTabControl.BeginInit();
          ultraTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
          ultraTabPageControl.SuspendLayout();
          ultraTabPageControl.Size = new System.Drawing.Size(ultraTabControl.Width, ultraTabControl.Height);
          ultraTabPageControl.Location = new System.Drawing.Point(-10000, -10000);
          ultraTabControl.Controls.Add((System.Windows.Forms.Control) ultraTabPageControl);
          ultraTab.TabPage = ultraTabPageControl;
          ultraTabPageControl.ResumeLayout();
          ultraTabControl.EndInit();
        }
        ultraTab.TabPage.Controls.Add((System.Windows.Forms.Control) this._ctlEntityStoreGroups);
        // Re-runs loadModels on every tab switch, so models created after start-up also get the
        // store callback.
        ultraTabControl.ActiveTabChanged += new Infragistics.Win.UltraWinTabControl.ActiveTabChangedEventHandler(this.TabControl_ActiveTabChanged);
        ultraTabControl.ResumeLayout();
      }
      else
      {
        Infragistics.Win.Misc.UltraButton btnStoreGroups = new Infragistics.Win.Misc.UltraButton()
        {
          Text = MELDADEX.APP.Resources.CentralResource.LBL_STORE_GROUP,
          Name = this._form.Name + "_btnStoreGroups",
          Size = new System.Drawing.Size(100, 20)
        };
        // Sits 140 px from the right edge and 35 px down, and the anchor keeps it in that corner
        // when the form is resized.
        btnStoreGroups.Location = new System.Drawing.Point(this._form.Width - 140, 35);
        btnStoreGroups.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        Infragistics.Win.Misc.UltraPanel pnlStoreGroups = new Infragistics.Win.Misc.UltraPanel()
        {
          Name = this._form.Name + "_pnlStoreGroups"
        };
        pnlStoreGroups.Dock = System.Windows.Forms.DockStyle.Fill;
        pnlStoreGroups.ClientArea.Controls.Add((System.Windows.Forms.Control) this._ctlEntityStoreGroups);
        this._form.Controls.AddRange(new System.Windows.Forms.Control[2]
        {
          (System.Windows.Forms.Control) btnStoreGroups,
          (System.Windows.Forms.Control) pnlStoreGroups
        });
        pnlStoreGroups.Visible = false;
        // The button's Tag holds the toggle state: null means the panel is hidden, any other value
        // means it is shown.
        btnStoreGroups.Click += (System.EventHandler) ((sender, args) =>
        {
          if (btnStoreGroups.Tag != null)
          {
            pnlStoreGroups.Visible = false;
            btnStoreGroups.Tag = null;
          }
          else
          {
            btnStoreGroups.Tag = 1;
            pnlStoreGroups.Visible = true;
            // Brings the panel forward first and the button second, so the button stays above the
            // full-size panel and can hide it again.
            this._form.Controls[this._form.Name + "_pnlStoreGroups"].BringToFront();
            this._form.Controls[this._form.Name + "_btnStoreGroups"].BringToFront();
          }
        });
      }
      // Runs only after the grid exists, because the controller may set StoreGroups, and that
      // setter writes to the grid.
      await this._controller.InitializeAsync((MELDADEX.Central.Manager.ViewModels.IEntityStoreGroupsViewModel) this, this._primaryModelName, this._sourceContext, pkFieldName);
    }

    private void TabControl_ActiveTabChanged(
      object sender,
      Infragistics.Win.UltraWinTabControl.ActiveTabChangedEventArgs e)
    {
      this.loadModels();
    }

    /// <summary>
    /// Throws if InitialiseStoreGroupsAsync has not created the grid, and does nothing if no
    /// context is known.
    /// </summary>
    public async System.Threading.Tasks.Task RefreshStoreGroupsAsync(string pkFieldName = "ID")
    {
      if (this._ctlEntityStoreGroups == null)
        throw new System.Exception(MELDADEX.APP.Resources.CentralResource.LBL_STOREGP_NOTINITIALISED);
      if (this._sourceContext == null)
        return;
      await this._controller.InitializeAsync((MELDADEX.Central.Manager.ViewModels.IEntityStoreGroupsViewModel) this, this._primaryModelName, this._sourceContext, pkFieldName);
      // Reloads after the controller has re-initialised, so the model callbacks and context follow
      // the refreshed data.
      this.loadModels();
    }

    /// <summary>
    /// Leaves _primaryModelName as it is when it is already set. Otherwise the primary model's type
    /// name is used, and failing that the controller's type name with its last 16 characters
    /// removed, e.g. "ItemDetailController" (20 chars) gives "Item".
    /// </summary>
    private void loadModels()
    {
      // GetFields on the concrete type does not return private fields declared on its base
      // classes. So the context (BaseDetailController's bgp) is read from the direct base type,
      // which must be the class that declares it.
      System.Collections.Generic.IEnumerable<System.Reflection.FieldInfo> entityStoreGroupFields = System.Linq.Enumerable.Where<System.Reflection.FieldInfo>(this._detailController.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetField), fld => fld.FieldType.GetInterface("MELDADEX.Central.Models.Interface.IEntityStoreGroupAssociatedStores") != null);
      // Throws a NullReferenceException on the next line if the base type declares no "bgp" field.
      System.Reflection.FieldInfo contextField = this._detailController.GetType().BaseType.GetField("bgp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
      this._sourceContext = (MELDADEX.Central.Manager.ViewModels.DetailContext)contextField.GetValue(this._detailController);

      // Every model that implements the interface gets GetAllSelectedStores as its Stores
      // delegate, and only a primary entity can supply the model name.
      foreach (System.Reflection.FieldInfo fieldInfo in entityStoreGroupFields)
      {
        // Get the model instance from a field
        var entityStoreGroup = fieldInfo.GetValue(this._detailController) as MELDADEX.Central.Models.Interface.IEntityStoreGroupAssociatedStores;
        if (entityStoreGroup != null)
        {
          // Set the container and method to retrieve stores
          entityStoreGroup.Stores = this.GetAllSelectedStores;

          // Use the _primaryModelName only if it has not been set
          if (string.IsNullOrEmpty(this._primaryModelName))
            this._primaryModelName = entityStoreGroup.IsPrimaryEntity ? GetTypeName(fieldInfo.FieldType) : null;
        }
      }

      // Ensure _primaryModelName is not null
      if (string.IsNullOrEmpty(this._primaryModelName))
        this._primaryModelName = this._detailController.GetType().Name.Substring(0, this._detailController.GetType().Name.Length - "detailController".Length);
    }


    /// <summary>
    /// Drops a trailing "Model", e.g. "ItemModel" becomes "Item", and a name without that suffix is
    /// returned unchanged.
    /// </summary>
    private static string GetTypeName(System.Type T)
    {
      string typeName = T.Name;
      if (typeName.EndsWith("Model"))
        typeName = typeName.Substring(0, typeName.Length - "Model".Length);
      return typeName;
    }

    /// <summary>
    /// Flattens the store IDs of every group whose Status is not NotUsed, keeping duplicates. With
    /// groups A {1,2}, B {2,3} and NotUsed C {4}, it returns [1,2,2,3]. Reading through the
    /// interface commits any grid row still being edited.
    /// </summary>
    private System.Collections.Generic.IEnumerable<int> GetAllSelectedStores()
    {
      System.Collections.Generic.List<int> source = new System.Collections.Generic.List<int>();
      MELDADEX.Central.Manager.ViewModels.IEntityStoreGroupsViewModel storeGroupsViewModel1 = (MELDADEX.Central.Manager.ViewModels.IEntityStoreGroupsViewModel) this;
      source.AddRange((System.Collections.Generic.IEnumerable<int>) System.Linq.Enumerable.ToArray<int>(System.Linq.Enumerable.Select<MELDADEX.Central.Models.EntityStoreModel, int>(System.Linq.Enumerable.SelectMany<MELDADEX.Central.Models.EntityStoreGroupModel, MELDADEX.Central.Models.EntityStoreModel>(System.Linq.Enumerable.Where<MELDADEX.Central.Models.EntityStoreGroupModel>(storeGroupsViewModel1.StoreGroups, (System.Func<MELDADEX.Central.Models.EntityStoreGroupModel, bool>) (sg => sg.Status != MELDADEX.Central.Models.Enums.RecordStatus.NotUsed)), (System.Func<MELDADEX.Central.Models.EntityStoreGroupModel, System.Collections.Generic.IEnumerable<MELDADEX.Central.Models.EntityStoreModel>>) (sgsl => sgsl.Stores)), (System.Func<MELDADEX.Central.Models.EntityStoreModel, int>) (s => s.ID))));
      return (System.Collections.Generic.IEnumerable<int>) source;
    }
  }
}
