namespace MELDADEX.APP.Forms {
	/// <summary>
	/// Describes the group an application item begins, e.g. a separator with an optional label.
	/// </summary>
	public class rrMenuGroup {
		/// <summary>
		/// Title stays null when only a group type is given.
		/// </summary>
		public rrMenuGroup(menuGroupType groupType) {
			GroupType = groupType;
		}
		public rrMenuGroup(menuGroupType groupType, string label) {
			GroupType = groupType;
			Title = label;
		}
		public menuGroupType GroupType { get; set; }
		public string Title { get; set; }
	}
}
