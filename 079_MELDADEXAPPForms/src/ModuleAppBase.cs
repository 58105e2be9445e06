/*
 * Base for module application objects: it keeps the module's descriptor and declares the menu,
 * access-rule and number members that subclasses supply.
 */
using MELDADEX.APP.BO;
using MELDADEX.APP.Common;
using MELDADEX.APP.Core.Shared;

namespace MELDADEX.APP.Forms {
	/// <remarks>
	/// Component is a factory object that provides module information needed by the user interface layer.
	/// </remarks>
	public abstract class ModuleAppBase {
		private ModuleDescriptor _descriptor;
		/// <summary>
		/// Static, so all modules share one instance; it is fetched from ServiceProvider on first
		/// access and fetched again on later accesses while it is still null.
		/// </summary>
		private static ContextAccessManager _accessMgr;
		public ModuleAppBase(ModuleContextBase module) {
			if (module == null) {
				throw new System.ArgumentNullException("module");
			}
			_descriptor = module.Descriptor;
		}
		public ModuleDescriptor Descriptor {
			get { return _descriptor; }
		}
		public abstract rrApplicationItem[] GetMenuItems();
		public abstract rrAccessRule[] GetAccessRules();
		public abstract int Number { get; }
		protected ContextAccessManager AccessManager {
			get {
				if (_accessMgr == null) {
					_accessMgr = ServiceProvider.Instance.GetObject(typeof(ContextAccessManager)) as ContextAccessManager;
				}
				return _accessMgr;
			}
		}
	}
}
