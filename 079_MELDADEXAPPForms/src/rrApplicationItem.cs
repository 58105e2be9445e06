using System;
using System.Drawing;
using System.Windows.Forms;
using MELDADEX.APP.BO;

namespace MELDADEX.APP.Forms {
	/// <summary>
	/// This class provides a data structure for application menu and toolbar items.
	/// </summary>
	public class rrApplicationItem {
		/// <summary>
		/// A string value that globally identifies the item.
		/// </summary>
		public string Key;
		/// <summary>
		/// A value that distinguishes this item from all other items (see rrItemType).
		/// </summary>
		public rrAppItemType Type;
		/// <summary>
		/// A string that identifies the menu, tool or treeview item when displayed.
		/// </summary>
		public string Title;
		/// <summary>
		/// A string value that identifies the parent menu, toolbar or treeview item.
		/// </summary>
		public string Parent;
		/// <summary>
		/// A string value that identifies the previous (or sibling) menu, toolbar or treeview item.
		/// </summary>
		public string Sibling;
		/// <summary>
		/// The image that represents the item.
		/// </summary>
		public Image Image;
		/// <summary>
		/// An optional object to define a new group, e.g. seperators in menus, toolbars or defining new treeview links.
		/// </summary>
		public rrMenuGroup BeginNewGroup;
		/// <summary>
		/// Defines whether an item is enabled (visible, selectable)
		/// </summary>
		/// <remarks>
		/// This flag will automatically be overwritten by the form factory if an item
		/// refers to an application, action or service (i.e. T/A/S) and the current 
		/// user does not have the necessary rights.
		/// </remarks>
		public bool Enabled = true;
		/// <summary>
		/// Creates a rrApplicationItem item.
		/// </summary>
		public rrApplicationItem(
			string key,
			rrAppItemType type,
			string title,
			string parent,
			string sibling) {
				// The constructors leave Enabled at true. GetApplicationItem may clear it later.
				Key = key;
				Type = type;
				Title = title;
				Parent = parent;
				Sibling = sibling;
				Image = null;
				// The two shorter constructors always set a None group, so BeginNewGroup is not
				// null after them.
				BeginNewGroup = new rrMenuGroup(menuGroupType.None);
		}
		public rrApplicationItem(
			string key,
			rrAppItemType type,
			string title,
			string parent,
			string sibling,
			Image image) {
				Key = key;
				Type = type;
				Title = title;
				Parent = parent;
				Sibling = sibling;
				Image = image;
				BeginNewGroup = new rrMenuGroup(menuGroupType.None);
		}
		public rrApplicationItem(
			string key,
			rrAppItemType type,
			string title,
			string parent,
			string sibling,
			Image image,
			rrMenuGroup beginNewGroup) : this(key, type, title, parent, sibling, image) {
				// This replaces the None group set by the chained constructor. Passing null leaves
				// BeginNewGroup null.
				BeginNewGroup = beginNewGroup;
		}
	}
}
