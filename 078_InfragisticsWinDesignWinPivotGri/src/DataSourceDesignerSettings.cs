/*
 * Holds the design-time description of an OLAP data source as flat properties and converts it to
 * and from XMLA or ADOMD initial-settings objects. FromInitialSettings picks FromXMLASettings or
 * FromADOMDSettings by the runtime type of the settings. The ADOMD path recovers server,
 * credentials and version from its connection string through ParseConnectionString. ToDataSource
 * goes the other way, building the matching settings object and data source from the stored
 * values. InitializeFrom copies every property, and Clone relies on it for a separate copy.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace Infragistics.Win.Design.WinPivotGrid
{
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class DataSourceDesignerSettings
	{
		/// <summary>
		/// Backing value for Provider, which reads and writes it by enum member name; until set it
		/// holds the enum's default value.
		/// </summary>
		private DataSourceProvider provider;

		#region Properties

		#region Provider

		[EditorBrowsable( EditorBrowsableState.Never )]
		[DefaultValue( null )]
		public string Provider
		{
			// Returns the member name, e.g. "XMLA".
			get { return this.provider.ToString(); }
			set
			{
				DataSourceProvider result;
				// This overload of Enum.TryParse is case-sensitive, so "xmla" fails; a null or
				// unknown name throws ArgumentException and leaves the provider unchanged.
				if ( Enum.TryParse<DataSourceProvider>( value, out result ) )
					this.provider = result;
				else
					throw new ArgumentException();
			}
		}

		#endregion // Provider

		#region ServerURL

		[DefaultValue( null )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public string ServerURL { get; set; }

		#endregion // ServerURL

		#region Username

		[DefaultValue( null )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public string Username { get; set; }

		#endregion // Username

		#region Password

		[DefaultValue( null )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public string Password { get; set; }

		#endregion // Password

		#region Catalog

		[EditorBrowsable( EditorBrowsableState.Never )]
		[DefaultValue( null )]
		public string Catalog { get; set; }

		#endregion // Catalog

		#region Cube

		[EditorBrowsable( EditorBrowsableState.Never )]
		[DefaultValue( null )]
		public string Cube { get; set; }

		#endregion // Cube

		#region Columns

		[EditorBrowsable( EditorBrowsableState.Never )]
		[DefaultValue( null )]
		public string Columns { get; set; }

		#endregion // Columns

		#region Rows

		[EditorBrowsable( EditorBrowsableState.Never )]
		[DefaultValue( null )]
		public string Rows { get; set; }

		#endregion // Rows

		#region Measures

		[DefaultValue( null )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public string Measures { get; set; }

		#endregion // Measures

		#region Filters

		[EditorBrowsable( EditorBrowsableState.Never )]
		[DefaultValue( null )]
		public string Filters { get; set; }

		#endregion // Filters

		#region OLAP version

		/// <summary>
		/// Zero means no version was found or set.
		/// </summary>
		[DefaultValue( 0 )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public int OLAPVersion { get; set; }

		#endregion // OLAP version

		#endregion // Properties

		#region Methods

		#region Public

		public override string ToString()
		{
			// Reports the name of the data source class ToDataSource would build; every provider
			// other than XMLA reports the ADOMD type.
			return provider == DataSourceProvider.XMLA ? typeof( Infragistics.Olap.Xmla.XmlaDataSource ).Name : typeof( Infragistics.Olap.Adomd.AdomdDataSource ).Name;
		}

		#endregion //Public

		#region Internal

		internal static DataSourceDesignerSettings FromInitialSettings( Olap.InitialSettings settings )
		{
			Olap.Xmla.XmlaInitialSettings initialSettings = settings as Olap.Xmla.XmlaInitialSettings;
			// The ADOMD cast is tried only when the XMLA cast failed; a null or any other settings
			// type falls through to return null.
			Olap.Adomd.AdomdInitialSettings adomdIntialSettings = (initialSettings == null) ?  settings as Olap.Adomd.AdomdInitialSettings : null;
			
			if (initialSettings != null)
			{
				return DataSourceDesignerSettings.FromXMLASettings(initialSettings);
			}
			else if (adomdIntialSettings != null)
			{
				return DataSourceDesignerSettings.FromADOMDSettings(adomdIntialSettings);
			}
			else
				return null;
		}

		/// <summary>
		/// ADOMD settings keep server, credentials and version inside one connection string, so
		/// those four values are parsed out rather than copied.
		/// </summary>
		internal static DataSourceDesignerSettings FromADOMDSettings( Olap.Adomd.AdomdInitialSettings settings )
		{
			if ( settings == null )
				return null;

			var result = new DataSourceDesignerSettings
			{
				provider = DataSourceProvider.ADOMD,
				Catalog = settings.Catalog,
				Cube = settings.Cube,
				Columns = settings.Columns,
				Rows = settings.Rows,
				Measures = settings.Measures,
				Filters = settings.Filters,
			};

			string connectionString = settings.ConnectionString;
			string url;
			string username;
			string password;
			int olapVersion = 0;
			// Keys that are absent or unparsable leave empty strings and a version of 0.
			ParseConnectionString( connectionString, out url, out username, out password, out olapVersion );
			
			result.ServerURL = url;
			result.Username = username;
			result.Password = password;
			result.OLAPVersion = olapVersion;

			return result;
		}

		internal static DataSourceDesignerSettings FromXMLASettings( Olap.Xmla.XmlaInitialSettings settings )
		{
			if ( settings == null )
				return null;

			return new DataSourceDesignerSettings
			{
				provider = DataSourceProvider.XMLA,
				ServerURL = settings.ServerUrl,
				Catalog = settings.Catalog,
				Cube = settings.Cube,
				Columns = settings.Columns,
				Rows = settings.Rows,
				Measures = settings.Measures,
				Filters = settings.Filters,
				Username = settings.Username,
				Password = settings.Password
			};
		}

		/// <summary>
		/// Keys are matched case-sensitively and only when followed by a semicolon, so a final pair
		/// with no trailing ';' is ignored. Only the data source value may be unquoted; user name,
		/// password and provider are read only from a double-quoted value.
		/// </summary>
		internal static void ParseConnectionString( string connectionString, out string url, out string username, out string password, out int olapVersion )
		{
			url = string.Empty;
			username = string.Empty;
			password = string.Empty;
			olapVersion = 0;

			Match m = null;
			// Each pattern takes the key, optional spaces, '=', and everything up to the next ';'.
			Regex dataSourceMatcher = new Regex( "data(\\s*)source(\\s*)=(\\s*)[^;]+;" );
			Regex userNameMatcher = new Regex( "user(\\s*)name(\\s*)=(\\s*)[^;]+;" );
			Regex passwordMatcher = new Regex( "password(\\s*)=(\\s*)[^;]+;" );
			Regex providerMatcher = new Regex( "provider(\\s*)=(\\s*)[^;]+;" );
			// Finds the first double-quoted run inside a matched pair; its quotes are stripped to
			// give the value.
			Regex caseInsensitiveTextMatcher = new Regex( "\"[^\"]+\"" );

			m = dataSourceMatcher.Match( connectionString );
			if ( m.Success )
			{
				string tmp = m.Value;
				m = caseInsensitiveTextMatcher.Match( tmp );
				if ( m.Success )
					url = m.Value.Replace( "\"", String.Empty );
				else
				{
					// Unquoted fallback: for "data source = srv ;" the text between '=' and the
					// single trailing ';' is " srv ", trimmed to "srv".
					int startIndex = tmp.IndexOf( "=" );
					if ( startIndex >= 0 )
					{
						startIndex++;
						int endIndex = tmp.IndexOf( ";" );
						if ( endIndex >= 0 )
						{
							int length = endIndex - startIndex;
							url = tmp.Substring( startIndex, length );
							url = url.Trim();
						}
					}
				}
			}

			m = userNameMatcher.Match( connectionString );
			if ( m.Success )
			{
				m = caseInsensitiveTextMatcher.Match( m.Value );
				if ( m.Success )
					username = m.Value.Replace( "\"", String.Empty );
			}

			m = passwordMatcher.Match( connectionString );
			if ( m.Success )
			{
				m = caseInsensitiveTextMatcher.Match( m.Value );
				if ( m.Success )
					password = m.Value.Replace( "\"", String.Empty );
			}
			m = providerMatcher.Match( connectionString );
			if ( m.Success )
			{
				m = caseInsensitiveTextMatcher.Match( m.Value );
				if ( m.Success )
				{
					var tmp = m.Value.Replace( "\"", String.Empty );
					// Keeps only the text after the first dot, so provider="MSOLAP.4"; gives "4";
					// with no dot the whole value is parsed.
					var index = tmp.IndexOf( "." );
					if ( index >= 0 && index < tmp.Length )
					{
						tmp = tmp.Substring( index + 1 );
					}
					// A non-integer remainder leaves olapVersion at 0, since a failed TryParse
					// sets it to 0.
					int.TryParse( tmp, out olapVersion );
				}
			}
		}

		internal void InitializeFrom( DataSourceDesignerSettings source )
		{
			// A null source resets the provider to XMLA and clears every other property to null or
			// 0.
			provider = (source == null) ? DataSourceProvider.XMLA : source.provider;
			Catalog = (source == null) ? null : source.Catalog;
			Cube = (source == null) ? null : source.Cube;
			Columns = (source == null) ? null : source.Columns;
			Filters = (source == null) ? null : source.Filters;
			Measures = (source == null) ? null : source.Measures;
			Password = (source == null) ? null : source.Password;
			Rows = (source == null) ? null : source.Rows;
			ServerURL = (source == null) ? null : source.ServerURL;
			Username = (source == null) ? null : source.Username;
			OLAPVersion = (source == null) ? 0 : source.OLAPVersion;
		}

		/// <summary>
		/// Strings are immutable, so the copy shares no changeable state with this instance.
		/// </summary>
		internal DataSourceDesignerSettings Clone()
		{
			var result = new DataSourceDesignerSettings();
			result.InitializeFrom( this );
			return result;
		}

		/// <summary>
		/// XMLA gets server and credentials as separate properties; ADOMD gets them, with the
		/// version, packed into one connection string by BuildConnectionString.
		/// </summary>
		internal Olap.OlapDataSource ToDataSource()
		{
			Olap.InitialSettings initialSettings = null;
			switch (provider)
			{
				case DataSourceProvider.XMLA:
					var xmlaSettings = new Olap.Xmla.XmlaInitialSettings();

					xmlaSettings.Catalog = Catalog;
					xmlaSettings.ServerUrl = ServerURL;
					xmlaSettings.Username = Username;
					xmlaSettings.Password = Password;

					initialSettings = xmlaSettings;
					break;
				case DataSourceProvider.ADOMD:
					var adomdSettings = new Olap.Adomd.AdomdInitialSettings();
					
					adomdSettings.Catalog = Catalog;
					adomdSettings.ConnectionString = Olap.Adomd.AdomdDataSource.BuildConnectionString(ServerURL, OLAPVersion, Username, Password);
					initialSettings = adomdSettings;
					break;
				default:
					break;
			}
			// These properties live on the common base settings type, so they are set once for
			// either provider after the switch.
			initialSettings.Columns = this.Columns;
			initialSettings.Cube = this.Cube;
			initialSettings.Filters = this.Filters;
			initialSettings.Measures = this.Measures;
			initialSettings.Rows = this.Rows;

			// Any provider other than XMLA builds an ADOMD data source, matching what ToString
			// reports.
			if (provider == DataSourceProvider.XMLA)
			{
				return new Olap.Xmla.XmlaDataSource(initialSettings as Olap.Xmla.XmlaInitialSettings);
			}
			else
			{
				return new Olap.Adomd.AdomdDataSource(initialSettings as Olap.Adomd.AdomdInitialSettings);
			}
		}
		#endregion

		#endregion
	}
}
