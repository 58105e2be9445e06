using System.Collections.Generic;
using System.Drawing;
using MELDADEX.APP.BO;
using MELDADEX.APP.Common;
using MELDADEX.APP.Core.Shared;

namespace MELDADEX.APP.Forms {
	public abstract class ModuleAppMainBase : ModuleAppBase {
		private List<ModuleAppExtBase> _ls;
		/// <summary>
		/// Nothing here assigns the image, so GroupImage is null unless a subclass overrides it.
		/// </summary>
		private Image _image;
		private ModuleContextBase _module;
		public ModuleAppMainBase(ModuleContextBase module) : base(module) {
			_module = module;
			_ls = new List<ModuleAppExtBase>();
		}
		/// <remarks>
		/// This flag indicates whether an application is visible within the user 
		/// interface.  If applications are to be hidden, the extensions must be 
		/// tested before returning a value for this property, e.g. application
		/// 4630 is hidden, if extension 4631 or 4632 apply. 
		/// </remarks>
		public virtual bool Enabled {
			get { return true; }
		}
		public abstract string Title { get; }
		/// <remarks>
		/// This flag indicates if the tree should support more than one level.  For
		/// example, SetupTree, the tree-view control on the setup form, should use
		/// two levels because the setup items are grouped in tree node.
		/// </remarks>
		public virtual bool HasTreeLevel {
			get { return false; }
		}
		public virtual int? AddToExisting {
			get { return null; }
		}
		public ModuleAppExtBase[] Extensions {
			// A copy is returned, so callers cannot change the registered extensions.
			get { return _ls.ToArray(); }
		}
		/// <remarks>
		/// This flag indicates the order (or level) applications should be sorted in the user
		/// interface.
		/// </remarks>
		public abstract int Order { get; }
		/// <remarks>
		/// This property returns the image that groups the setup items in the tree node.
		/// </remarks>
		public virtual Image GroupImage {
			get { return _image; }
		}
		public void AddExtension(ModuleAppExtBase ext) {
			// Null extensions and extensions that reject this application are silently ignored.
			if (ext != null && ext.Validate(this)) {
				_ls.Add(ext);
			}
		}
		public virtual rrMainMenuItem[] GetMainMenuItems() {
			return null;
		}
		/// <remarks>
		/// This method provides a default sort order for main menu items (used for setup sub-item, etc.).
		/// </remarks>
		public static int CompareByOrder(ModuleAppMainBase x, ModuleAppMainBase y) {
			// Nulls sort before any application, and Number breaks ties on Order. For example,
			// Order 1/Number 40 sorts before Order 1/Number 50, which sorts before Order 2/Number
			// 10.
			if (x == null) {
				return (y == null) ? 0 : -1;
			}
			if (y == null) {
				return 1;
			}
			int order = x.Order.CompareTo(y.Order);
			if (order != 0) {
				return order;
			}
			return x.Number.CompareTo(y.Number);
		}
		/// <remarks>
		/// Default handling for the enabled property of menu and toobar items. The 
		/// default setting is enabled and set to false if the user doesn't have 
		/// permission to execute the function code.
		/// </remarks>
		public virtual rrApplicationItem GetApplicationItem(rrApplicationItem item, params string[] tokens) {
			// System Admin users can see all parts of the application.
			if (_module.Context.Access.IsSysAdmin) {
				item.Enabled = true;
			}
			else {
				item.Enabled = true;
			}
			// Every token must pass Probe for the item to stay enabled. With no tokens it stays
			// enabled. The item is changed in place and also returned.
			foreach (string token in tokens) {
				item.Enabled = item.Enabled && _module.Context.Access.Probe(token);
			}
			return item;
		}
	}
}
