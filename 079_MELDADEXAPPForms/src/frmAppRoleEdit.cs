/*
 * Shows a two-band grid of applications and their roles, seeded from the modules the application
 * manager reports. The constructor gets the role business object, fills it with one record per
 * application (number and title), configures the list, and hooks row events. LayoutGrid shows only
 * the application name in the top band and adds a privileges button column to the role band.
 * InitEditButton sets that button's state whenever a role row is initialized or committed. The
 * static Open temporarily swaps the global checkbox glyph around the dialog's lifetime, and
 * LayoutLookup is a shared helper that also styles role drop-downs elsewhere.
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
	public class frmAppRoleEdit : frmBaseListEdit
	{
		public const int FORM_ID = 3010;

		public static string FORM_NAME { get { return AppResource.FRM_APPROLES; } }

		/// <summary>
		/// Key of the unbound button column; it is declared in GetGridLayout and added to band 1 in
		/// LayoutGrid.
		/// </summary>
		private const string COL_EDITP = "EDITP";
		private const string COL_EDITR = "EDITR";

		private readonly IModuleContext CTX;
		private readonly boSysAppRole BO;

		/// <summary>
		/// Modules returned by the application manager, kept so GetAppAccessRules can find a module
		/// by its Number.
		/// </summary>
		private ModuleAppMainBase[] _apps;

		/// <summary>
		/// Single-entry cache: _rules holds the rules built for the application number stored in
		/// _ruleid, which stays null until the first build.
		/// </summary>
		private rrAccessRule[] _rules;
			
		private int? _ruleid;

		public frmAppRoleEdit( IModuleContext context, IApplicationManager appmanager ) : base( context )
		{
			this.MinimumSize = new System.Drawing.Size( 640, 400 );
			FormID = FORM_ID;
			CTX = context;
			
			// BO must be assigned before InitBO runs, because InitBO finishes by calling BO.Init.
			BO = GetObject<boSysAppRole>( context.Manager.Context );
			InitBO( appmanager );
			
			ListConfig.LayoutsEnabled = false;
			ListConfig.SettingsType = rrListSettingsType.Multiband;
			ListConfig.DefaultSettings.AutoFit = rrGridAutoFit.None;
			ListConfig.DefaultSettings.SearchBox = false;

			ListGrid.InitializeRow += new InitializeRowEventHandler( lgInitializeRow );
			ListGrid.ClickCellButton += new CellEventHandler( lgClickCellButton );

			Text = FORM_NAME;
		}

        /// <summary>
        /// A null result from GetApplications still leads to BO.Init, called with an empty array.
        /// </summary>
        private void InitBO(IApplicationManager appmanager)
        {
			_apps = appmanager.GetApplications();

			List<recSysAppRole> list = new List<recSysAppRole>();

			if( _apps != null )
			{
				foreach( ModuleAppMainBase mod in _apps )
				{
					list.Add( new recSysAppRole( mod.Number, mod.Title ) );
				}
			}

			BO.Init( list.ToArray() );
		}

        protected override void LayoutGrid(UltraGridLayout layout)
        {
            base.LayoutGrid(layout);

            layout.ViewStyle = ViewStyle.MultiBand;
            layout.Override.HeaderClickAction = HeaderClickAction.Select;
            layout.Override.AllowColSizing = AllowColSizing.Synchronized;

            // The application band is read-only: clicking selects the whole row, and no new rows
            // can be added there.
            layout.Bands[0].Override.CellClickAction = CellClickAction.RowSelect;
            layout.Bands[0].Override.AllowUpdate = DefaultableBoolean.False;
            layout.Bands[0].Override.AllowAddNew = AllowAddNew.No;

            layout.Bands[0].ColHeadersVisible = false;
			
            foreach( UltraGridColumn column in layout.Bands[0].Columns )
			{
				switch( column.Key )
				{
					case "Name":
						column.Header.Caption = AppResource.COL_APPID;
						break;
					default:
						column.Hidden = true;
						column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
						break;
				}
			}

			// The column is added before the loop so that the switch below sets its caption and
			// button style instead of hiding it.
			layout.Bands[1].Columns.Add( COL_EDITP );
	
			foreach( UltraGridColumn column in layout.Bands[1].Columns )
			{
				switch( column.Key )
				{
					case "Code":
						column.Header.Caption = AppResource.FRM_SELECT_CODE;
						column.Nullable = Nullable.EmptyString;
						break;
					case "Name":
						column.Header.Caption = AppResource.FRM_SELECT_NAME;
						column.Nullable = Nullable.EmptyString;
						break;
					case "Inactive":
						column.Header.Caption = AppResource.CARD_COLUMN_INACTIVE;
						break;
					case COL_EDITP:
						column.Header.Caption = AppResource.COL_PREVILEGES;
						column.ButtonDisplayStyle = ButtonDisplayStyle.Always;
						column.AllowGroupBy = DefaultableBoolean.False;
						column.AllowRowFiltering = DefaultableBoolean.False;
						column.AllowRowSummaries = AllowRowSummaries.False;
						column.CellAppearance.TextHAlign = HAlign.Center;
						break;
					default:
						column.Hidden = true;
						column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
						break;
				}
			}
		}

		private void lgClickCellButton( object sender, CellEventArgs e )
		{
		}

		private void lgInitializeRow( object sender, InitializeRowEventArgs e )
		{
            // Only role rows (band 1) carry the button column, so application rows are skipped.
            if (e.Row.Band.Index != 1) return;

            try
            {
                InitEditButton(e.Row);
            }
            catch (Exception er)
            {
                // Errors are shown to the user rather than thrown out of the grid event.
                Dialog.HandleError(null, er);
            }
		}

		protected override void AfterRowUpdate( RowEventArgs e )
		{
			base.AfterRowUpdate( e );
			
			// Runs again after a commit so the button matches the row's current IsAddRow state.
			if( e.Row.Band.Index == 1 )
			{
				InitEditButton( e.Row );
			}
		}

		private void InitEditButton( UltraGridRow row )
		{
			UltraGridCell cell = row.Cells[COL_EDITP];

			// The add-new template row gets no visible button; every other role row gets a
			// button-styled cell.
			if( row.IsAddRow )
			{
				cell.Hidden = true;
				cell.Style = ColumnStyle.Default;
			}
			else
			{
				cell.Hidden = false;
				cell.Style = ColumnStyle.Button;
			}
		}

		/// <summary>
		/// Returns the cached array when id matches _ruleid. Otherwise it finds the module with
		/// that Number, merges its own rules with those of each extension through
		/// AccessRuleBuilder, and caches the result. For example, calls with 5, 5, 7 build, reuse,
		/// then rebuild. An id matching no module returns null and leaves the cache unchanged.
		/// </summary>
		private rrAccessRule[] GetAppAccessRules( int id )
		{
			if( _ruleid.HasValue && _ruleid.Value == id ) return _rules;
			
			foreach( ModuleAppMainBase mod in _apps )
			{
				if( mod.Number == id )
				{
					AccessRuleBuilder b = new AccessRuleBuilder();
					b.Add( mod.GetAccessRules() );
					
					foreach( ModuleAppExtBase modext in mod.Extensions )
					{
						b.Add( modext.GetAccessRules() );
					}
					
					_rules = b.Select();
					_ruleid = id;
					
					return _rules;
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// Two bands: application Name (200), then role Code (100), Name (200), Inactive (70) and
		/// the button column (70); index is not used.
		/// </summary>
		protected override rrListLayout GetGridLayout( int index )
		{
			rrListLayout r = new rrListLayout();

			rrGridBand band = r.AddBand();
			band.AddColumn( "Name", 200, true, true, false );

			band = r.AddBand();
			band.AddColumn( "Code", 100, true, true, false );
			band.AddColumn( "Name", 200, true, true, false );
			band.AddColumn( "Inactive", 70, true, false, false );
			band.AddColumn( COL_EDITP, 70, true, false, false );

			return r;
		}

		protected override bool InitSortOrder()
		{
			// The role band is sorted by Code before the base sort setup runs.
			GridHelper.InitBandSort( ListGrid.DisplayLayout.Bands[1], "Code" );

			return InitSortOrder( null, true );
		}

		/// <summary>
		/// Shows only Code (width 100) and Name (width 200) and hides every other column. Any
		/// exception is reported through Dialog.HandleError.
		/// </summary>
		public static void LayoutLookup( UltraGridLayout layout, BusinessContext context )
		{
		    try
		    {
		        var cols = new SortedList<int, UltraGridColumn>();

		        foreach (UltraGridColumn column in layout.Bands[0].Columns)
		        {
		            switch (column.Key)
		            {
		                case "Code":
		                    column.Header.Caption = AppResource.FRM_SELECT_CODE;
		                    column.Width = 100;
		                    cols.Add(0, column);
		                    break;
		                case "Name":
		                    column.Header.Caption = AppResource.FRM_SELECT_NAME;
		                    column.Width = 200;
		                    cols.Add(1, column);
		                    break;
		                default:
		                    column.Hidden = true;
		                    break;
		            }
		        }

		        // Columns are placed by their SortedList key, not by enumeration order: Code
		        // always gets position 0 and Name position 1.
		        for (int i = 0; i < cols.Count; i++)
		        {
		            cols.Values[i].Header.VisiblePosition = i;
		        }
		    }
		    catch (Exception er)
		    {
		        Dialog.HandleError(null, er);
		    }
		}

		public static void Open( IModuleContext context )
		{
			if( context == null ) throw new ArgumentNullException( "context" );

			IApplicationManager mgr = context.Manager.QueryInterface<IApplicationManager>();
			// Without an application manager the method returns without showing anything.
			if( mgr == null ) return;

			// The checkbox glyph is a global static, so the previous value is saved here and
			// restored in finally, even if construction or display throws.
			GlyphInfoBase old = UIElementDrawParams.CheckBoxGlyphInfo;
			UIElementDrawParams.CheckBoxGlyphInfo = UIElementDrawParams.Office2007CheckBoxGlyphInfo;

			frmAppRoleEdit form = null;
			
			try
			{
				form = new frmAppRoleEdit( context, mgr );
				form.Init( ListFormAction.List );
				// The dialog is shown only when form.Open returns true; in every case the form is
				// disposed afterwards.
				if( form.Open() )
				{
					MDIManager.OpenDialog( context.Manager.Controller, form );
				}
			}
			finally
			{
				if( form != null ) form.Dispose();
				form = null;
				
				UIElementDrawParams.CheckBoxGlyphInfo = old;
			}
		}

		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)ultraSB).BeginInit();
			((System.ComponentModel.ISupportInitialize)txtSearch).BeginInit();
			this.SuspendLayout();
			pnlList0.Location = new System.Drawing.Point( 8, 151 );
			pnlList0.Size = new System.Drawing.Size( 384, 12 );
			pnlList1.Location = new System.Drawing.Point( 8, 187 );
			pnlList1.Size = new System.Drawing.Size( 384, 89 );
			pnlList2.Location = new System.Drawing.Point( 8, 276 );
			pnlList2.Size = new System.Drawing.Size( 384, 12 );
			pnlCommand.Location = new System.Drawing.Point( 8, 288 );
			pnlCommand.Size = new System.Drawing.Size( 384, 32 );
			ultraSB.Location = new System.Drawing.Point( 0, 320 );
			ultraSB.Size = new System.Drawing.Size( 400, 20 );
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.ClientSize = new System.Drawing.Size( 400, 340 );
			this.Name = "frmAppRoleEdit";
			((System.ComponentModel.ISupportInitialize)ultraSB).EndInit();
			((System.ComponentModel.ISupportInitialize)txtSearch).EndInit();
			this.ResumeLayout( false );
		}
    }
}
