namespace MELDADEX.APP.Forms {
	public abstract class ModuleAppExtBase : ModuleAppBase {
		public ModuleAppExtBase(ModuleContextBase module) : base(module) {
		}
		/// <remarks>
		/// Defines whether an extended application is valid 
		/// for a given main application.
		/// </remarks>
		public virtual bool Validate(ModuleAppMainBase main) {
			// Every main application is accepted by default. AddExtension drops any extension
			// whose override returns false.
			return true;
		}
	}
}
