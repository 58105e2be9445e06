/*
 * A minimal IModuleContext that forwards context, settings, form data and the lookup rule to the
 * module manager, with no descriptor, no lookups and an Execute that does nothing.
 */
using MELDADEX.APP.BO;
using MELDADEX.APP.Common;

namespace MELDADEX.APP.Forms {
	public class ModuleContextDefault : IModuleContext {
		private IModuleManager _manager;
		/// <summary>
		/// Rejects a manager without a Context, since Context returns the manager's context
		/// directly.
		/// </summary>
		public ModuleContextDefault(IModuleManager manager) {
			if (manager == null) {
				throw new System.ArgumentNullException("manager");
			}
			if (manager.Context == null) {
				throw new System.ArgumentNullException("context");
			}
			_manager = manager;
		}
		public IModuleManager Manager {
			get { return _manager; }
		}
		public IBusinessContext Context {
			get { return _manager.Context; }
		}
		public SettingsFile Settings {
			get { return _manager.Settings; }
		}
		public FormSettings FormData {
			get { return _manager.FormData; }
		}
		public ModuleDescriptor Descriptor {
			get { return null; }
		}
		/// <summary>
		/// Always false, because no separate module context can be supplied here.
		/// </summary>
		public bool IsRemote {
			get { return false; }
		}
		public void Execute(string key, string param, object filters = null) {
			// nothing to do
		}
		#region LookupTable
		public ILookupFormRule LookupRule {
			get { return _manager.LookupForm.DefaultRule; }
		}
		public ILookupable LookupTable(string table, int subtype, ILookupFormRule rule, string code) {
			// nothing to do
			return null;
		}
		public IModuleLookup Lookup {
			get { return null; }
		}
		#endregion
		#region QueryInterface                              
		/// <summary>
		/// Returns null for every requested interface.
		/// </summary>
		public T QueryInterface<T>() where T : class {
			return null;
		}
		#endregion
	}
}
