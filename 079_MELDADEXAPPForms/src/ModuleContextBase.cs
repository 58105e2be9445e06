/*
 * Base for module contexts: each one forwards settings, form data and the lookup rule to its
 * module manager. A subclass can supply its own business context by overriding moduleContext,
 * which then serves Context and makes IsRemote true. A Fault set on the context makes Validate
 * return false, and Clear and Close act only on the overriding context.
 */
using MELDADEX.APP.BO;
using MELDADEX.APP.Common;
using MELDADEX.APP.DB;

namespace MELDADEX.APP.Forms {
	public abstract class ModuleContextBase : IModuleContext {
		private IModuleManager _manager;
		/// <summary>
		/// Both the manager and its Context must be non-null, because Context falls back to the
		/// manager's context.
		/// </summary>
		public ModuleContextBase(IModuleManager manager) {
			if (manager == null) {
				throw new System.ArgumentNullException("manager");
			}
			if (manager.Context == null) {
				throw new System.ArgumentNullException("context");
			}
			_manager = manager;
		}
		public abstract ModuleDescriptor Descriptor { get; }
		protected virtual IBusinessContext moduleContext { get { return null; } }
		public IModuleManager Manager {
			get { return _manager; }
		}
		public IBusinessContext Context {
			get { return moduleContext != null ? moduleContext : _manager.Context; }
		}
		public SettingsFile Settings {
			get { return _manager.Settings; }
		}
		public FormSettings FormData {
			get { return _manager.FormData; }
		}
		public ModuleContextFault Fault { get; set; }
		public bool IsRemote {
			get { return moduleContext != null; }
		}
		public virtual bool Validate() { return (Fault == null); }
		public virtual void Initialize() { }
		public virtual ModuleLicense License { get { return null; } }
		public abstract void Execute(string key, string param, object filters = null);
		public virtual DatabaseAdminBase GetDatabaseAdmin() { return null; }
		#region LookupTable
		public abstract ModuleAppBase[] GetApplications();
		public ILookupFormRule LookupRule {
			get { return _manager.LookupForm.DefaultRule; }
		}
		public virtual ILookupable LookupTable(string table, int subtype, ILookupFormRule rule, string code) {
			// nothing to do
			return null;
		}
		public virtual IModuleLookup Lookup {
			get { return null; }
		}
		#endregion
		#region Misc
		public virtual void Clear() {
			if (moduleContext == null) {
				return;
			}
			// Clears only when the overriding context also implements IContextManager; otherwise
			// nothing happens.
			IContextManager manager = moduleContext as IContextManager;
			if (manager != null) {
				manager.Clear();
			}
		}
		public virtual void Close() {
			if (moduleContext == null) {
				return;
			}
			// Closes only through IRemoteContextManager; a context that does not implement it is
			// not touched.
			IRemoteContextManager manager = moduleContext as IRemoteContextManager;
			if (manager != null) {
				manager.Close();
			}
		}
		public virtual T QueryInterface<T>() where T : class {
			return null;
		}
		#endregion
	}
}
