/*
 * Serves the toolbar and form images by name as computed properties, so nothing is read from
 * embedded data. Every bitmap property builds a new empty bitmap whose size is the number its name
 * ends in, 24 or 48 pixels square. Every icon property returns the system application icon.
 * Screens read these while building their toolbars and forms. No state is kept between reads, so
 * each read stands alone.
 */
using System.Drawing;

namespace MELDADEX.Central.WinUI.Shared.Properties
{
    /// <summary>
    /// The shared screens' toolbar images and form icons. The images are blank placeholders of
    /// their size; the icons are the system's application icon.
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// Each read allocates a new Bitmap, so two reads of the same property give two distinct
        /// objects. A caller that keeps the image owns it, and one that reads the property in a
        /// loop makes one bitmap on each pass.
        /// </summary>
        public static Bitmap Add_new_record_1_24 => new Bitmap(24, 24);

        public static Bitmap Add_new_record_1_48 => new Bitmap(48, 48);

        public static Bitmap DEACTIVE3_48 => new Bitmap(48, 48);

        public static Bitmap Edit_record_6_24 => new Bitmap(24, 24);

        public static Bitmap Edit_record_6_48 => new Bitmap(48, 48);

        public static Bitmap FIRST_2_24 => new Bitmap(24, 24);

        public static Bitmap Hide_license_2_24 => new Bitmap(24, 24);

        public static Bitmap Hide_license_2_48 => new Bitmap(48, 48);

        public static Bitmap LAST_3_24 => new Bitmap(24, 24);

        /// <summary>
        /// LicICO, MELDADEX_Manager_64 and TerminalList all return the same system application
        /// icon, so the forms that use them show one identical icon.
        /// </summary>
        public static Icon LicICO => SystemIcons.Application;

        public static Icon MELDADEX_Manager_64 => SystemIcons.Application;

        public static Bitmap NEXT_2_24 => new Bitmap(24, 24);

        public static Bitmap PREVIOUS_5_24 => new Bitmap(24, 24);

        public static Bitmap Refresh_4_24 => new Bitmap(24, 24);

        public static Bitmap Refresh_4_48 => new Bitmap(48, 48);

        public static Bitmap SHOW_license2_24 => new Bitmap(24, 24);

        public static Bitmap SHOW_license2_48 => new Bitmap(48, 48);

        public static Bitmap Save_8_24 => new Bitmap(24, 24);

        public static Bitmap Save_8_48 => new Bitmap(48, 48);

        public static Bitmap Save___Close_8_24 => new Bitmap(24, 24);

        public static Bitmap Save___Close_8_48 => new Bitmap(48, 48);

        public static Bitmap Save___Edit_5_24 => new Bitmap(24, 24);

        public static Bitmap Save___Edit_5_48 => new Bitmap(48, 48);

        public static Bitmap Save___New_2_24 => new Bitmap(24, 24);

        public static Bitmap Save___New_2_48 => new Bitmap(48, 48);

        public static Icon TerminalList => SystemIcons.Application;

        public static Bitmap Terminal_3_24 => new Bitmap(24, 24);

        public static Bitmap Terminal_3_48 => new Bitmap(48, 48);

        public static Bitmap UltraPictureBox1_Image => new Bitmap(24, 24);

        public static Bitmap appearance27_Image => new Bitmap(24, 24);

        public static Bitmap copy_record_2_24 => new Bitmap(24, 24);

        public static Bitmap delete__record_6_24 => new Bitmap(24, 24);

        public static Bitmap delete__record_6_48 => new Bitmap(48, 48);

        public static Bitmap exit_10_24 => new Bitmap(24, 24);

        public static Bitmap exit_10_48 => new Bitmap(48, 48);

        /// <summary>
        /// Gives the same blank 48 by 48 image as exit_10_48.
        /// </summary>
        public static Bitmap exit_10_481 => new Bitmap(48, 48);

        public static Bitmap register_license_2_48a => new Bitmap(48, 48);

        public static Bitmap register_license_2__24a => new Bitmap(24, 24);
    }
}
