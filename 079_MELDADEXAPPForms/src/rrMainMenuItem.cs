using System.Drawing;
using System.Windows.Forms;

namespace MELDADEX.APP.Forms {
	/// <summary>
	/// The MF_ITEM5 class (menu function item) provides a data structure for
	/// main menu item.
	/// </summary>
	public class rrMainMenuItem {
		/// <summary>
		/// A string value that globally identifies the item.
		/// </summary>
		public string Key;
		/// <summary>
		/// A string that identifies the menu item when displayed.
		/// </summary>
		public string Title;
		/// <summary>
		/// A string that shows help information about the menu item when displayed.
		/// </summary>
		public string ToolTip;
		/// <summary>
		/// A value that identifies short-cut keys.
		/// </summary>
		public Shortcut Shortcut;
		/// <summary>
		/// A bool value to indicate whether a menu item is the beginning of a new 
		/// group, e.g. seperators.
		/// </summary>
		public bool NewGroup;
		/// <summary>
		/// A bool value to indicate whether a menu item is enabled.
		/// </summary>
		public bool Enabled;
		/// <summary>
		/// The image that represents the menu item.
		/// </summary>
		public Image Image;
		/// <summary>
		/// An object that specifies the parent menu item.
		/// </summary>
		public rrMainMenuParent Parent;
		/// <summary>
		/// An array of objects that specifies the child menu items.
		/// </summary>
		public rrMainMenuItem[] SubItems;
		/// <summary>
		/// Creates a menu function item.
		/// </summary>
		public rrMainMenuItem(
			string key,
			string title,
			string tooltip,
			bool enabled) {
			// Shortcut, NewGroup, Image, Parent and SubItems keep their default values. SubItems
			// is null, not an empty array, unless assigned.
			Key = key;
			Title = title;
			ToolTip = tooltip;
			Enabled = enabled;
		}
	}
}
