/*
 * Exposes embedded bitmaps as static properties, each looked up by name in one resource set
 * through a ResourceManager created on first use. Lookups pass the culture of ResAppText, so a
 * localized resource set can supply a different image, with ResourceManager falling back to the
 * neutral resources. Each property read calls GetObject again; only the manager itself is kept.
 */
using System.Drawing;
using System.Globalization;
using System.Resources;

using MELDADEX.APP.Common;

namespace MELDADEX.APP.Forms
{
    /// <summary>
	/// Embedded images
	/// </summary>
	public static class ImgAppCore
	{
		#region Resource manager
		// Resource manager
		private static ResourceManager manager;

		// Resource manager, if not created, create one
		private static ResourceManager Manager
		{
			get
			{
				// The base name must match the embedded resources inside this assembly, otherwise
				// every image lookup throws MissingManifestResourceException.
				if (manager == null)
				{
					manager = new ResourceManager("MELDADEX.APP.Forms.ImageAppCore", typeof(ImgAppCore).Assembly);
				}
				return manager;
			}
		}
		#endregion Resource manager

		#region Culture info
		/// <summary>
		/// Shares the text resources' culture, so changing that culture changes which images later
		/// reads return.
		/// </summary>
		public static CultureInfo Culture { get { return ResAppText.Culture; } }
		#endregion Culture info

		#region Images
		/// <summary>
		/// A name not found yields null, since GetObject returns null and the cast passes it
		/// through; a resource of another type would throw InvalidCastException.
		/// </summary>
		public static Bitmap Current { get { return (Bitmap)Manager.GetObject("Current", Culture); } }
        public static Bitmap RecAdd { get { return (Bitmap)Manager.GetObject("RecAdd", Culture); } }
        public static Bitmap RecCopy { get { return (Bitmap)Manager.GetObject("RecCopy", Culture); } }
        public static Bitmap RecEdit { get { return (Bitmap)Manager.GetObject("RecEdit", Culture); } }
        public static Bitmap RecView { get { return (Bitmap)Manager.GetObject("RecView", Culture); } }
        public static Bitmap RecDel { get { return (Bitmap)Manager.GetObject("RecDel", Culture); } }
        public static Bitmap Detail { get { return (Bitmap)Manager.GetObject("Detail", Culture); } }
        public static Bitmap Lookup { get { return (Bitmap)Manager.GetObject("Lookup", Culture); } }
        public static Bitmap Delete { get { return (Bitmap)Manager.GetObject("Delete", Culture); } }
        public static Bitmap Undo { get { return (Bitmap)Manager.GetObject("Undo", Culture); } }
        public static Bitmap Mail { get { return (Bitmap)Manager.GetObject("Mail", Culture); } }
        public static Bitmap Web { get { return (Bitmap)Manager.GetObject("Web", Culture); } }

        /// <summary>
        /// Here the resource keys differ from the property names, so renaming a property does not
        /// change what it loads.
        /// </summary>
        public static Bitmap FormulaLarge { get { return (Bitmap)Manager.GetObject("formula_1_48", Culture); } }
        public static Bitmap FormulaSmall { get { return (Bitmap)Manager.GetObject("formula_1_24", Culture); } }
        public static Bitmap ExitApp { get { return (Bitmap)Manager.GetObject("exit_app_48", Culture); } }
        public static Bitmap CloseForm { get { return (Bitmap)Manager.GetObject("exit_10_48", Culture); } }
        #endregion Images
    }
}
