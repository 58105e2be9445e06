namespace CYVANO.MultiLicensingManager.Properties {
    internal partial class Resource1 {

        internal static string New {
            get {
                return ResourceManager.GetString("New", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon NewAliasIcon1 {
            get {
                object obj = ResourceManager.GetObject("NewAliasIcon1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Bitmap NEXT_2_24 {
            get {
                object obj = ResourceManager.GetObject("NEXT_2_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        internal static string Options {
            get {
                return ResourceManager.GetString("Options", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon Payment_Terms_2_161 {
            get {
                object obj = ResourceManager.GetObject("Payment_Terms_2_161", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static string POLE_COLUMN_DESCRIPTION {
            get {
                return ResourceManager.GetString("POLE_COLUMN_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap PREVIOUS_5_24 {
            get {
                object obj = ResourceManager.GetObject("PREVIOUS_5_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string Print {
            get {
                return ResourceManager.GetString("Print", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap printer_2_48 {
            get {
                object obj = ResourceManager.GetObject("printer_2_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Icon Purchase_4_16 {
            get {
                object obj = ResourceManager.GetObject("Purchase_4_16", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon reason_code_2_161 {
            get {
                object obj = ResourceManager.GetObject("reason_code_2_161", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static string REASONCODE_COLCAP_CODE {
            get {
                return ResourceManager.GetString("REASONCODE_COLCAP_CODE", resourceCulture);
            }
        }
        
        internal static string REASONCODE_COLCAP_DESCRIPTION {
            get {
                return ResourceManager.GetString("REASONCODE_COLCAP_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string REASONCODE_COLCAP_TYPE {
            get {
                return ResourceManager.GetString("REASONCODE_COLCAP_TYPE", resourceCulture);
            }
        }
        
        internal static string Refresh {
            get {
                return ResourceManager.GetString("Refresh", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Refresh_4_24 {
            get {
                object obj = ResourceManager.GetObject("Refresh_4_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Refresh_4_48 {
            get {
                object obj = ResourceManager.GetObject("Refresh_4_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Refresh_4_48___Copy {
            get {
                object obj = ResourceManager.GetObject("Refresh_4_48___Copy", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon Refresh_4_48___Copy1 {
            get {
                object obj = ResourceManager.GetObject("Refresh_4_48___Copy1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static string RefreshFilters {
            get {
                return ResourceManager.GetString("RefreshFilters", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap register_6_16 {
            get {
                object obj = ResourceManager.GetObject("register_6_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap register_license_2__24a {
            get {
                object obj = ResourceManager.GetObject("register_license_2__24a", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap register_license_2_48a {
            get {
                object obj = ResourceManager.GetObject("register_license_2_48a", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Register_setup_5_16 {
            get {
                object obj = ResourceManager.GetObject("Register_setup_5_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Remove {
            get {
                return ResourceManager.GetString("Remove", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon reportFile {
            get {
                object obj = ResourceManager.GetObject("reportFile", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Reset_Store2_241 {
            get {
                object obj = ResourceManager.GetObject("Reset_Store2_241", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Reset_Store2_481 {
            get {
                object obj = ResourceManager.GetObject("Reset_Store2_481", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string ResetView {
            get {
                return ResourceManager.GetString("ResetView", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap MELDADEX {
            get {
                object obj = ResourceManager.GetObject("MELDADEX", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon MELDADEX_Manager_64 {
            get {
                object obj = ResourceManager.GetObject("MELDADEX_Manager_64", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap MELDADEX_MLM_1 {
            get {
                object obj = ResourceManager.GetObject("MELDADEX_MLM_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap MELDADEX_S_Icon1622 {
            get {
                object obj = ResourceManager.GetObject("MELDADEX_S_Icon1622", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Icon MELDADEX_S_Icon2 {
            get {
                object obj = ResourceManager.GetObject("MELDADEX_S_Icon2", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap MELDADEX2 {
            get {
                object obj = ResourceManager.GetObject("MELDADEX2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Save___Close_8_24 {
            get {
                object obj = ResourceManager.GetObject("Save___Close_8_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Save___Close_8_48 {
            get {
                object obj = ResourceManager.GetObject("Save___Close_8_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Save___Edit_5_24 {
            get {
                object obj = ResourceManager.GetObject("Save___Edit_5_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Save___Edit_5_48 {
            get {
                object obj = ResourceManager.GetObject("Save___Edit_5_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Save___New_2_24 {
            get {
                object obj = ResourceManager.GetObject("Save___New_2_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Save___New_2_48 {
            get {
                object obj = ResourceManager.GetObject("Save___New_2_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Save_2_24 {
            get {
                object obj = ResourceManager.GetObject("Save_2_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Save_2_48 {
            get {
                object obj = ResourceManager.GetObject("Save_2_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Save_3_24 {
            get {
                object obj = ResourceManager.GetObject("Save_3_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Save_3_48 {
            get {
                object obj = ResourceManager.GetObject("Save_3_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Save_6_24 {
            get {
                object obj = ResourceManager.GetObject("Save_6_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Save_6_48 {
            get {
                object obj = ResourceManager.GetObject("Save_6_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Save_8_24 {
            get {
                object obj = ResourceManager.GetObject("Save_8_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Save_8_48 {
            get {
                object obj = ResourceManager.GetObject("Save_8_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon similar to (Icon).
        /// </summary>
        internal static System.Drawing.Icon ScheduleIcon1 {
            get {
                object obj = ResourceManager.GetObject("ScheduleIcon1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static string SelectTheTypeOfItemToCreate {
            get {
                return ResourceManager.GetString("SelectTheTypeOfItemToCreate", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap SETTING_2_48 {
            get {
                object obj = ResourceManager.GetObject("SETTING_2_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Settings {
            get {
                return ResourceManager.GetString("Settings", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap SHOW_license2_24 {
            get {
                object obj = ResourceManager.GetObject("SHOW_license2_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SHOW_license2_48 {
            get {
                object obj = ResourceManager.GetObject("SHOW_license2_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Icon stk_batch1 {
            get {
                object obj = ResourceManager.GetObject("stk_batch1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon stk_filter1 {
            get {
                object obj = ResourceManager.GetObject("stk_filter1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon STK_Import481 {
            get {
                object obj = ResourceManager.GetObject("STK_Import481", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon STK_Options1 {
            get {
                object obj = ResourceManager.GetObject("STK_Options1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon stk_preview1 {
            get {
                object obj = ResourceManager.GetObject("stk_preview1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon stk_print {
            get {
                object obj = ResourceManager.GetObject("stk_print", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon stk_Print1 {
            get {
                object obj = ResourceManager.GetObject("stk_Print1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Store_3_48 {
            get {
                object obj = ResourceManager.GetObject("Store_3_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Store_4_16A23 {
            get {
                object obj = ResourceManager.GetObject("Store_4_16A23", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Store_5_16A23 {
            get {
                object obj = ResourceManager.GetObject("Store_5_16A23", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Store_Configuration_4_16 {
            get {
                object obj = ResourceManager.GetObject("Store_Configuration_4_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Icon StoreIcon {
            get {
                object obj = ResourceManager.GetObject("StoreIcon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }
        
        internal static string SUPPLIER_COLCAP_ACCOUNTNUMBER {
            get {
                return ResourceManager.GetString("SUPPLIER_COLCAP_ACCOUNTNUMBER", resourceCulture);
            }
        }
        
        internal static string SUPPLIER_COLCAP_CODE {
            get {
                return ResourceManager.GetString("SUPPLIER_COLCAP_CODE", resourceCulture);
            }
        }
        
        internal static string SUPPLIER_COLCAP_CONTACTNAME {
            get {
                return ResourceManager.GetString("SUPPLIER_COLCAP_CONTACTNAME", resourceCulture);
            }
        }
        
        internal static string SUPPLIER_COLCAP_FAXNUMBER {
            get {
                return ResourceManager.GetString("SUPPLIER_COLCAP_FAXNUMBER", resourceCulture);
            }
        }
        
        internal static string SUPPLIER_COLCAP_PHONENUMBER {
            get {
                return ResourceManager.GetString("SUPPLIER_COLCAP_PHONENUMBER", resourceCulture);
            }
        }
        
        internal static string SUPPLIER_COLCAP_SUPPLIERNAME {
            get {
                return ResourceManager.GetString("SUPPLIER_COLCAP_SUPPLIERNAME", resourceCulture);
            }
        }
        
        internal static string SUPPLIER_COLCAP_TERMS {
            get {
                return ResourceManager.GetString("SUPPLIER_COLCAP_TERMS", resourceCulture);
            }
        }
        
        internal static string SUPPLIER_COLCAP_WEBPAGEADDRESS {
            get {
                return ResourceManager.GetString("SUPPLIER_COLCAP_WEBPAGEADDRESS", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon SupplierIcon {
            get {
                object obj = ResourceManager.GetObject("SupplierIcon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap template_database_01_copy {
            get {
                object obj = ResourceManager.GetObject("template_database_01_copy", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Terminal_3_24 {
            get {
                object obj = ResourceManager.GetObject("Terminal_3_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Terminal_3_48 {
            get {
                object obj = ResourceManager.GetObject("Terminal_3_48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Terminal22 {
            get {
                object obj = ResourceManager.GetObject("Terminal22", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon TerminalList {
            get {
                object obj = ResourceManager.GetObject("TerminalList", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }
        
        internal static string TITLE_LICENSEING {
            get {
                return ResourceManager.GetString("TITLE_LICENSEING", resourceCulture);
            }
        }
        
        internal static string TOOL_MANAGE_SCHEDULES {
            get {
                return ResourceManager.GetString("TOOL_MANAGE_SCHEDULES", resourceCulture);
            }
        }

        internal static string TOOL_SET {
            get {
                return ResourceManager.GetString("TOOL_SET", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap treeCollapsed2 {
            get {
                object obj = ResourceManager.GetObject("treeCollapsed2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap treeExpanded2 {
            get {
                object obj = ResourceManager.GetObject("treeExpanded2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap treeSpace2 {
            get {
                object obj = ResourceManager.GetObject("treeSpace2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string VAL_ENTER_STORE_DETAILS {
            get {
                return ResourceManager.GetString("VAL_ENTER_STORE_DETAILS", resourceCulture);
            }
        }
        
        internal static string VAL_INVALID_EMAIL {
            get {
                return ResourceManager.GetString("VAL_INVALID_EMAIL", resourceCulture);
            }
        }
        
        internal static string VAL_MUSTBE_NUMBER {
            get {
                return ResourceManager.GetString("VAL_MUSTBE_NUMBER", resourceCulture);
            }
        }

        internal static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
    }
}
