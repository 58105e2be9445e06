/*
 * Gives typed static access to the resources the screens use. String properties look their key up
 * in the shared Resource1 resource manager for the chosen culture. Image properties build empty
 * bitmaps of fixed sizes, and the icon property returns the system application icon. Only the
 * manager is kept between reads; every other property is computed again each time it is read.
 */
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace CYVANO.MultiLicensingManager.Properties
{
    /// <summary>
    /// The resource manager of Resource1's strings (Resource1.resx; its texts are not in the repo, so a key
    /// without an entry reads as null), and the images the screens name: blank placeholders of their size,
    /// the form icon the system's application icon.
    /// </summary>
    internal partial class Resource1
    {
        private static ResourceManager resourceMan;

        /// <summary>
        /// Created on the first read of any string property and reused afterwards. The base name
        /// must match the embedded resource's full name, or every lookup fails.
        /// </summary>
        internal static ResourceManager ResourceManager => resourceMan ??= new ResourceManager("CYVANO.MultiLicensingManager.Properties.Resource1", typeof(Resource1).Assembly);

        /// <summary>
        /// Null by default, in which case every string lookup below uses the current thread's UI
        /// culture. Setting it forces one culture for all string properties.
        /// </summary>
        internal static CultureInfo Culture { get => resourceCulture; set => resourceCulture = value; }

        private static CultureInfo resourceCulture;

        /// <summary>
        /// Every read of an image property allocates a new bitmap, so two reads give separate
        /// objects and the caller owns and disposes each one.
        /// </summary>
        internal static Bitmap Accounts_3_16 => new Bitmap(16, 16);

        internal static Bitmap Add_new_record_1_24 => new Bitmap(24, 24);

        internal static Bitmap Add_new_record_1_48 => new Bitmap(48, 48);

        /// <summary>
        /// Each string property reads its key at the moment of the call, so changing Culture
        /// affects later reads without a restart.
        /// </summary>
        internal static string BTN_CAP_HIDE_EXPIRE_LIC => ResourceManager.GetString("BTN_CAP_HIDE_EXPIRE_LIC", resourceCulture);

        internal static string BTN_CAP_SHOW_EXPIRE_LIC => ResourceManager.GetString("BTN_CAP_SHOW_EXPIRE_LIC", resourceCulture);

        internal static string BTN_CLOSE => ResourceManager.GetString("BTN_CLOSE", resourceCulture);

        internal static string COL_EXP_DATE => ResourceManager.GetString("COL_EXP_DATE", resourceCulture);

        internal static string COL_VERSION => ResourceManager.GetString("COL_VERSION", resourceCulture);

        internal static string CannotDeleteRecord => ResourceManager.GetString("CannotDeleteRecord", resourceCulture);

        /// <summary>
        /// This placeholder is 48 by 48, matching the suffix of its name.
        /// </summary>
        internal static Bitmap DEACTIVE3_48 => new Bitmap(48, 48);

        internal static string DLG_ERROR => ResourceManager.GetString("DLG_ERROR", resourceCulture);

        /// <summary>
        /// Diagnostic_BKP3_481 is 48 by 48, the same size as the other diagnostic images.
        /// </summary>
        internal static Bitmap Diagnostic_BKP3_481 => new Bitmap(48, 48);

        internal static Bitmap Diagnostics1_48 => new Bitmap(48, 48);

        internal static Bitmap Diagnostics3_48 => new Bitmap(48, 48);

        internal static string EditLabel => ResourceManager.GetString("EditLabel", resourceCulture);

        internal static Bitmap Edit_record_6_24 => new Bitmap(24, 24);

        internal static Bitmap Edit_record_6_48 => new Bitmap(48, 48);

        internal static string Error => ResourceManager.GetString("Error", resourceCulture);

        internal static string ExportToExcel => ResourceManager.GetString("ExportToExcel", resourceCulture);

        internal static string ExportToPdf => ResourceManager.GetString("ExportToPdf", resourceCulture);

        internal static Bitmap Export_To_PDF_1_24 => new Bitmap(24, 24);

        internal static Bitmap FIRST_2_24 => new Bitmap(24, 24);

        internal static string FRM_CUST_REG_PRODUCT => ResourceManager.GetString("FRM_CUST_REG_PRODUCT", resourceCulture);

        internal static Bitmap Help_1_48 => new Bitmap(48, 48);

        /// <summary>
        /// Help_1_481 is 48 by 48, like Help_1_48, but each read yields a separate object.
        /// </summary>
        internal static Bitmap Help_1_481 => new Bitmap(48, 48);

        internal static Bitmap Hide_license_2_24 => new Bitmap(24, 24);

        internal static Bitmap Hide_license_2_48 => new Bitmap(48, 48);

        internal static string Home => ResourceManager.GetString("Home", resourceCulture);

        internal static Bitmap LAST_3_24 => new Bitmap(24, 24);

        internal static string LBL_ACTIVATE => ResourceManager.GetString("LBL_ACTIVATE", resourceCulture);

        internal static string LBL_ADDRESS => ResourceManager.GetString("LBL_ADDRESS", resourceCulture);

        internal static string LBL_APP_SHUT_DOWN => ResourceManager.GetString("LBL_APP_SHUT_DOWN", resourceCulture);

        internal static string LBL_CITY_STATE => ResourceManager.GetString("LBL_CITY_STATE", resourceCulture);

        internal static string LBL_HOME => ResourceManager.GetString("LBL_HOME", resourceCulture);

        internal static string LBL_LICENSING => ResourceManager.GetString("LBL_LICENSING", resourceCulture);

        internal static string LBL_NAME => ResourceManager.GetString("LBL_NAME", resourceCulture);

        internal static string LBL_NOT_REACH_SERVER => ResourceManager.GetString("LBL_NOT_REACH_SERVER", resourceCulture);

        internal static string LBL_NUMBER => ResourceManager.GetString("LBL_NUMBER", resourceCulture);

        internal static string LBL_PHONE_FAX => ResourceManager.GetString("LBL_PHONE_FAX", resourceCulture);

        internal static string LBL_PRODUCTS => ResourceManager.GetString("LBL_PRODUCTS", resourceCulture);

        internal static string LBL_ZIP_COUNTRY => ResourceManager.GetString("LBL_ZIP_COUNTRY", resourceCulture);

        /// <summary>
        /// Unlike the images, this returns the shared system icon rather than a new object.
        /// </summary>
        internal static Icon LicICO => SystemIcons.Application;

        internal static string ListOptions => ResourceManager.GetString("ListOptions", resourceCulture);

        internal static string MENU_TOOLS => ResourceManager.GetString("MENU_TOOLS", resourceCulture);

        internal static string MSG_BLANK_DATABASE_ERROR => ResourceManager.GetString("MSG_BLANK_DATABASE_ERROR", resourceCulture);

        internal static Bitmap Memorize_3_48 => new Bitmap(48, 48);

        /// <summary>
        /// The appearance images are all 16 by 16 placeholders.
        /// </summary>
        internal static Bitmap appearance18_Image => new Bitmap(16, 16);

        internal static Bitmap appearance19_Image => new Bitmap(16, 16);

        internal static Bitmap appearance20_Image => new Bitmap(16, 16);

        internal static Bitmap appearance21_Image => new Bitmap(16, 16);

        internal static Bitmap appearance23_Image => new Bitmap(16, 16);

        internal static Bitmap appearance25_Image => new Bitmap(16, 16);

        internal static Bitmap appearance27_Image => new Bitmap(16, 16);

        internal static Bitmap appearance32_Image => new Bitmap(16, 16);

        internal static Bitmap appearance34_Image => new Bitmap(16, 16);

        internal static Bitmap appearance36_Image => new Bitmap(16, 16);

        internal static Bitmap copy_record_2_24 => new Bitmap(24, 24);

        internal static Bitmap delete__record_6_24 => new Bitmap(24, 24);

        internal static Bitmap delete__record_6_48 => new Bitmap(48, 48);

        internal static Bitmap diagnostic_template_database_1_copy => new Bitmap(48, 48);

        internal static Bitmap diagnostic_template_database_2_copy => new Bitmap(48, 48);

        /// <summary>
        /// edit_store_211 is 21 by 21, the only image of that size, while edit_store_4 below is 48
        /// by 48.
        /// </summary>
        internal static Bitmap edit_store_211 => new Bitmap(21, 21);

        internal static Bitmap edit_store_4 => new Bitmap(48, 48);

        /// <summary>
        /// exit_10_2411 is 24 by 24 and exit_10_4811 is 48 by 48.
        /// </summary>
        internal static Bitmap exit_10_2411 => new Bitmap(24, 24);

        internal static Bitmap exit_10_4811 => new Bitmap(48, 48);

        internal static Bitmap exit_application_8_48 => new Bitmap(48, 48);

        internal static Bitmap export_to_Excel_1_24 => new Bitmap(24, 24);

        internal static Bitmap licensing_4_16 => new Bitmap(16, 16);

        /// <summary>
        /// licensing_4_481 is 48 by 48, paired with the 16 by 16 licensing_4_16.
        /// </summary>
        internal static Bitmap licensing_4_481 => new Bitmap(48, 48);
    }
}
