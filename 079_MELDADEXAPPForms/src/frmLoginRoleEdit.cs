/*
 * Edits which role each active login holds in each application. InitBO passes the application list
 * and the active logins to the business object, then builds one role drop-down per application. In
 * the grid, the top band lists logins as read-only rows and the child band lists applications with
 * an editable role code. lgInitializeRow attaches the drop-down that matches each child row's ID.
 * Open creates the form inside a using block, so it is disposed once the dialog call returns.
 */
using System;
using System.Collections.Generic;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using MELDADEX.APP.BO;
using MELDADEX.APP.Common;
using MELDADEX.APP.Resources;
using Nullable = Infragistics.Win.UltraWinGrid.Nullable;

namespace MELDADEX.APP.Forms
{
	public class frmLoginRoleEdit : frmBaseListEdit
	{
		public const int FORM_ID = 3011;

		public static string FORM_NAME { get { return AppResource.FRM_LOGINROLES; } }
		
		private readonly IModuleContext CTX;
		private readonly boSysLoginRole BO;

		/// <summary>
		/// Per-application role drop-downs. They are created in InitBO, before grid rows initialize
		/// and look them up.
		/// </summary>
		private AppRoleDropDown udmAppRole;
		
		public frmLoginRoleEdit( IModuleContext context, IApplicationManager appmanager, ISysLoginRecord[] logins ) : base( context )
		{
			this.MinimumSize = new System.Drawing.Size( 640, 400 );
			FormID = FORM_ID;
			CTX = context;

			BO = GetObject<boSysLoginRole>( context.Manager.Context );
			InitBO( appmanager, logins );

			ListConfig.LayoutsEnabled = false;
			ListConfig.SettingsType = rrListSettingsType.Multiband;
			ListConfig.DefaultSettings.AutoFit = rrGridAutoFit.None;
			ListConfig.DefaultSettings.SearchBox = false;

			// Cell edits are committed when the user leaves the row, not after each cell.
			ListGrid.UpdateMode = UpdateMode.OnRowChange;
			ListGrid.InitializeRow += new InitializeRowEventHandler( lgInitializeRow );
			
			Text = FORM_NAME;
		}

        private void InitBO(IApplicationManager appmanager, ISysLoginRecord[] logins)
        {
            List<recSysAppRole> apps = new List<recSysAppRole>();

            ModuleAppMainBase[] mods = appmanager.GetApplications();

            if (mods != null)
            {
                foreach (ModuleAppMainBase mod in mods)
                {
                    apps.Add(new recSysAppRole(mod.Number, mod.Title));
                }
            }

            List<recSysLoginRole> loginlist = new List<recSysLoginRole>();
		    // A null logins array gives an empty list. Each record is read through
		    // IDictionaryEntry, and inactive logins are left out.
		    if (logins != null)
		    {
		        foreach (var record in logins)
		        {
		            IDictionaryEntry rec = (IDictionaryEntry)record;
		            if (!rec.Inactive)
		            {
		                loginlist.Add( new recSysLoginRole( rec.ID, rec.Code, rec.Name ));
		            }
		        }
		    }

			BO.Init( apps.ToArray(), loginlist.ToArray() );

			// Built from the same application list passed to BO.Init, so there is one drop-down
			// per application record.
			udmAppRole = new AppRoleDropDown( this, apps.ToArray() );
		}

		protected override void LayoutGrid( UltraGridLayout layout )
		{
			base.LayoutGrid( layout );

			layout.ViewStyle = ViewStyle.MultiBand;
			layout.Override.HeaderClickAction = HeaderClickAction.Select;
			// Set on the whole layout, so neither band offers an add-new row.
			layout.Override.AllowAddNew = AllowAddNew.No;
			layout.Override.AllowColSizing = AllowColSizing.Synchronized;

			layout.Bands[0].Override.CellClickAction = CellClickAction.RowSelect;
			layout.Bands[0].Override.AllowUpdate = DefaultableBoolean.False;

			foreach( UltraGridColumn column in layout.Bands[0].Columns )
			{
				switch( column.Key )
				{
					case "Code":
						column.Header.Caption = AppResource.FRM_SELECT_CODE;
						break;
					case "Name":
						column.Header.Caption = AppResource.FRM_SELECT_NAME;
						break;
					default:
						column.Hidden = true;
						column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
						break;
				}
			}

			foreach( UltraGridColumn column in layout.Bands[1].Columns )
			{
				switch (column.Key)
				{
					case "Name":
						column.Header.Caption = AppResource.COL_APPID;
						// Application name and role name are display-only and greyed; RoleCode is
						// the only editable cell in this band.
						column.CellActivation = Activation.NoEdit;
						column.CellAppearance.BackColor = GridFormat.DISABLED_COLOR;
						break;
                    case "RoleCode":
                        column.Header.Caption = AppResource.COL_ROLEID;
                        column.Nullable = Infragistics.Win.UltraWinGrid.Nullable.EmptyString;
                        break;
					case "RoleName":
					    // The empty header makes the role name read as part of the RoleCode
					    // column.
					    column.Header.Caption = string.Empty;
			            column.CellActivation = Activation.NoEdit;
			            column.CellAppearance.BackColor = GridFormat.DISABLED_COLOR;
			            break;
					default:
						column.Hidden = true;
						column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
						break;
				}
			}
		}

		private void lgInitializeRow(object sender, InitializeRowEventArgs e)
		{
            try
            {
                // The value list is assigned only on first initialization, not when a row is
                // refreshed.
                if (e.ReInitialize) return;

                borSysLoginRole obj = e.Row.ListObject as borSysLoginRole;
                if (obj == null) return;
		        
                // obj.ID picks the application's drop-down. An ID with no drop-down gets null,
                // which leaves the cell without a value list.
                e.Row.Cells["RoleCode"].ValueList = this.udmAppRole[obj.ID];
            }
            catch (Exception er)
            {
                Dialog.HandleError(null, er);
            }
		}

        protected override rrListLayout GetGridLayout( int index )
		{
			rrListLayout r = new rrListLayout();

			rrGridBand band = r.AddBand();
			band.AddColumn( "Code", 100, true, true, false );
			band.AddColumn( "Name", 200, true, true, false );

			band = r.AddBand();
			band.AddColumn( "Name", 200, true, true, false );
			band.AddColumn( "RoleCode", 100, true, true, false );
            band.AddColumn("RoleName", 200, true, true, false);

			return r;
		}

		public static void Open( IModuleContext context, ISysLoginRecord[] logins )
		{
			if( context == null ) throw new ArgumentNullException( "context" );
			
			IApplicationManager mgr = context.Manager.QueryInterface<IApplicationManager>();
			if( mgr == null ) return;
			
			using( frmLoginRoleEdit form = new frmLoginRoleEdit( context, mgr, logins ) )
			{
				form.Init( ListFormAction.List );
				if( form.Open() )
				{
					MDIManager.OpenDialog( context.Manager.Controller, form );
				}
			}
		}

		/// <summary>
		/// Maps an application ID to an UltraDropDown listing that application's roles by code.
		/// </summary>
		private class AppRoleDropDown
		{
		    private frmLoginRoleEdit _host;
            private Dictionary<int, UltraDropDown> _ht;

            public AppRoleDropDown( frmLoginRoleEdit host, recSysAppRole[] apps )
			{
                _host = host;
                _ht = new Dictionary<int, UltraDropDown>();

			    if (apps != null)
			    {
			        foreach (recSysAppRole role in apps)
			        {
			            _ht[role.ID] = Create(role.ID);
			        }
			    }
			}

		    /// <summary>
		    /// Returns null for an unknown ID instead of throwing.
		    /// </summary>
		    public UltraDropDown this[int ID]
		    {
		        get
		        {
		            UltraDropDown value;
                    _ht.TryGetValue(ID, out value);
		            return value;
		        }
		    }

		    /// <summary>
		    /// Code serves as both the stored value and the displayed text. The data source is
		    /// BO.Roles.Select for this application ID, and the control is added to pnlList1 so
		    /// that it belongs to the form's control tree.
		    /// </summary>
		    private UltraDropDown Create( int ID )
            {
                UltraDropDown dd = new UltraDropDown();
                GridFormat.InitDropDown(dd);
                dd.ValueMember = lorBase.Field.Code;
                dd.DisplayMember = lorBase.Field.Code;
                dd.InitializeLayout += new InitializeLayoutEventHandler(InitializeLayout);

                dd.DataSource = _host.BO.Roles.Select(ID, false);

                _host.pnlList1.Controls.Add(dd);
                return dd;
            }

			/// <summary>
			/// Reuses frmAppRoleEdit.LayoutLookup so the drop-down shows only Code and Name, in
			/// that order.
			/// </summary>
			private void InitializeLayout( object sender, InitializeLayoutEventArgs e )
			{
                frmAppRoleEdit.LayoutLookup( e.Layout, _host.BO.Context );
			}
		}
	}
}
