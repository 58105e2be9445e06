using SelneRia.CustomExtension.Framework.Data;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.Services;
using System.Windows;

namespace SelneRia.CustomExtension.Framework.MVVM
{
	public abstract class ManagerControllerBase
	{
		private string connectionString;			
		
		public ServiceProvider ServiceProvider
		{
			get
			{
				return ServiceProvider.Instance;
			}
		}

		public string ConnectionString
		{
			get
			{
				// Fetched again while empty or whitespace, so a blank result is not cached.
				if(string.IsNullOrWhiteSpace(connectionString))
				{
					connectionString = GetConnectionString();
				}
				return connectionString;
			}
		}

		/// <summary>
		/// Null until Initialize has run.
		/// </summary>
		public DependencyObject Shell
		{
			get;
			protected set;
		}

		public void Initialize()
		{
			OnInitialize();
		}
		
		public virtual bool RunQuery(string query)
		{
			return DbHelper.ExecuteNonQuery(ConnectionString, query);
		}		

		protected abstract DependencyObject OpenShell();

		#region Overridable Methods

		/// <summary>
		/// When overriden, allowing the view to be flags as active
		/// </summary>
		protected virtual void OnInitialize()
		{
			// Order matters: services are registered before the tables are set up and the shell is
			// opened, so both can use them.
			RegisterComponents();
			InitializeDataTables();
			Shell = OpenShell();
		}

		/// <summary>
		/// Return the connect string to the database.
		/// </summary>
		protected virtual string GetConnectionString()
		{
            return ModelHelper.ConnectionString;
		}

        /// <summary>
        ///	Initialize DataTable for custom tables.
        /// </summary>
        protected virtual void InitializeDataTables()
        {
        }

        /// <summary>
        ///	Register all neccessary components in this method. It may be DataProvider or other components
        /// that need to be initailized at start.
        /// </summary>
        protected virtual void RegisterComponents()
        {
        }

        /// <summary>
        /// Register Service
        /// </summary>
        protected virtual void RegisterComponent<T>(T component)
        {
            // The first registration for a type wins and later calls are ignored; the key is the
            // static type T.
            if (!ModelHelper.ServiceProvider.IsRegistered(typeof(T)))
            {
                ModelHelper.ServiceProvider.RegisterService(typeof(T), component);
            }
        }

        #endregion
	}
}
