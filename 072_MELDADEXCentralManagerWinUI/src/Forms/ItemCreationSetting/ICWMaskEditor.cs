using MELDADEX.Central.Manager.WinUI.Properties;
using MELDADEX.APP.Resources;

namespace MELDADEX.Central.Manager.WinUI.Forms.ItemCreationSetting
{
	/// <summary>
	/// The ICWMaskEditor class is used to select a mask.
	/// </summary>
	public static class ICWMaskEditor
	{
		/// <summary>
		/// Open a dialog with the specified parameter to configure the mask.
		/// </summary>
		/// <param name="param">
		/// Mask configuration, has the following form:
		/// <para>
		/// - first 4 bytes:</para>
		/// 
		/// <para>
		/// 	-- 1st byte: available of change type (0: NOT available, 1: available).</para>
		/// <para>
		/// 	-- 2nd byte: value type (0: alphabet, 1: numeric, 2: alphanumeric).</para>
		/// <para>
		/// 	-- 3rd byte: mark type (0: alphabet, 1: uppercase alphabet, 2: lowercase alphabet, 3: alphanumeric, 4: uppercase alphanumeric, 5: lowercase alphanumeric).</para>
		/// <para>
		/// 	-- 4th byte: mask length (1 - 20).</para>
		/// <para>
		/// - remainder part: the current mask.</para>
		/// </param>
		/// <returns>
		/// The selected mask in the format "1MMMMMMM...".
		/// <para>1: refer to ICW_MODE_USER.</para>
		/// <para>MMMM...: the mask string of the selected mask with the length from 1 to 20.</para>
		/// </returns>
		public static string Open(string param)
		{
			// Fewer than four characters cannot hold the header, so null is returned, the same
			// result as a cancelled dialog.
			if (string.IsNullOrEmpty(param) || param.Length < 4) return null;

			bool isAvailableChangeType = param.Substring(0, 1) == "1";

			byte valueType, markType, maxLength;
			// Each header field is a single character parsed as a byte, so a non-digit character
			// gives null instead of an exception.
			if (!byte.TryParse(param.Substring(1, 1), out valueType)) return null;
			if (!byte.TryParse(param.Substring(2, 1), out markType)) return null;
			if (!byte.TryParse(param.Substring(3, 1), out maxLength)) return null;

			// Everything after the four header characters is the current mask; "1138AB12" gives
			// change type available, value type 1, mark type 3, length 8 and mask "AB12".
			string mask = param.Substring(4);
			using (frmICWMaskEditor frm = new frmICWMaskEditor(mask, isAvailableChangeType, valueType, markType, maxLength))
			{
				// Only OK produces a result; any other way of closing returns null.
				if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					return "1" + frm.Mask;
			}

			return null;
		}
	}
}
