namespace CYVANO.MultiLicensingManager.Properties {
    internal partial class Resource1 {
        
        internal static string LBL_RESET_VIEW {
            get {
                return ResourceManager.GetString("LBL_RESET_VIEW", resourceCulture);
            }
        }
        
        internal static string LBL_RESOURCE_FILE {
            get {
                return ResourceManager.GetString("LBL_RESOURCE_FILE", resourceCulture);
            }
        }
        
        internal static string LBL_RESTART_STK {
            get {
                return ResourceManager.GetString("LBL_RESTART_STK", resourceCulture);
            }
        }
        
        internal static string LBL_RESTART_Terminal {
            get {
                return ResourceManager.GetString("LBL_RESTART_Terminal", resourceCulture);
            }
        }
        
        internal static string LBL_RESTORE {
            get {
                return ResourceManager.GetString("LBL_RESTORE", resourceCulture);
            }
        }
        
        internal static string LBL_RETURN {
            get {
                return ResourceManager.GetString("LBL_RETURN", resourceCulture);
            }
        }
        
        internal static string LBL_RETURN_LIMIT {
            get {
                return ResourceManager.GetString("LBL_RETURN_LIMIT", resourceCulture);
            }
        }
        
        internal static string LBL_RETURNREASONCODE {
            get {
                return ResourceManager.GetString("LBL_RETURNREASONCODE", resourceCulture);
            }
        }
        
        internal static string LBL_REVERSAL {
            get {
                return ResourceManager.GetString("LBL_REVERSAL", resourceCulture);
            }
        }
        
        internal static string LBL_REVIEW_CHANGES {
            get {
                return ResourceManager.GetString("LBL_REVIEW_CHANGES", resourceCulture);
            }
        }
        
        internal static string LBL_RIGHT_BOTTOM {
            get {
                return ResourceManager.GetString("LBL_RIGHT_BOTTOM", resourceCulture);
            }
        }
        
        internal static string LBL_RIGHT_MIDDLE {
            get {
                return ResourceManager.GetString("LBL_RIGHT_MIDDLE", resourceCulture);
            }
        }
        
        internal static string LBL_RIGHT_TOP {
            get {
                return ResourceManager.GetString("LBL_RIGHT_TOP", resourceCulture);
            }
        }
        
        internal static string LBL_RM4SCC {
            get {
                return ResourceManager.GetString("LBL_RM4SCC", resourceCulture);
            }
        }
        
        internal static string LBL_MELDADEX_CENTRAL {
            get {
                return ResourceManager.GetString("LBL_MELDADEX_CENTRAL", resourceCulture);
            }
        }
        
        internal static string LBL_MELDADEX_CSV {
            get {
                return ResourceManager.GetString("LBL_MELDADEX_CSV", resourceCulture);
            }
        }
        
        internal static string LBL_MELDADEX_CUST_FIELD {
            get {
                return ResourceManager.GetString("LBL_MELDADEX_CUST_FIELD", resourceCulture);
            }
        }
        
        internal static string LBL_MELDADEX_LICENSING_SERVER {
            get {
                return ResourceManager.GetString("LBL_MELDADEX_LICENSING_SERVER", resourceCulture);
            }
        }
        
        internal static string LBL_MELDADEX_TAX {
            get {
                return ResourceManager.GetString("LBL_MELDADEX_TAX", resourceCulture);
            }
        }
        
        internal static string LBL_MELDADEX_Uom {
            get {
                return ResourceManager.GetString("LBL_MELDADEX_Uom", resourceCulture);
            }
        }
        
        internal static string LBL_MELDADEX_XML {
            get {
                return ResourceManager.GetString("LBL_MELDADEX_XML", resourceCulture);
            }
        }
        
        internal static string LBL_RMHPOSROLE {
            get {
                return ResourceManager.GetString("LBL_RMHPOSROLE", resourceCulture);
            }
        }
        
        internal static string LBL_ROLE {
            get {
                return ResourceManager.GetString("LBL_ROLE", resourceCulture);
            }
        }
        
        internal static string LBL_ROLE_NAME {
            get {
                return ResourceManager.GetString("LBL_ROLE_NAME", resourceCulture);
            }
        }
        
        internal static string LBL_ROUND_RESULT_CONFI_RULES {
            get {
                return ResourceManager.GetString("LBL_ROUND_RESULT_CONFI_RULES", resourceCulture);
            }
        }
        
        internal static string LBL_ROUND_RESULT_DOWN {
            get {
                return ResourceManager.GetString("LBL_ROUND_RESULT_DOWN", resourceCulture);
            }
        }
        
        internal static string LBL_ROUND_RESULT_UP {
            get {
                return ResourceManager.GetString("LBL_ROUND_RESULT_UP", resourceCulture);
            }
        }
        
        internal static string LBL_ROUNDING_RULES {
            get {
                return ResourceManager.GetString("LBL_ROUNDING_RULES", resourceCulture);
            }
        }
        
        internal static string LBL_ROW {
            get {
                return ResourceManager.GetString("LBL_ROW", resourceCulture);
            }
        }
        
        internal static string LBL_RPT_DETAILS {
            get {
                return ResourceManager.GetString("LBL_RPT_DETAILS", resourceCulture);
            }
        }
        
        internal static string LBL_RPT_PERCENTAGE {
            get {
                return ResourceManager.GetString("LBL_RPT_PERCENTAGE", resourceCulture);
            }
        }
        
        internal static string LBL_RR_ADDON_ADMINISTRATOR {
            get {
                return ResourceManager.GetString("LBL_RR_ADDON_ADMINISTRATOR", resourceCulture);
            }
        }
        
        internal static string LBL_RR_ADDON_SETUP {
            get {
                return ResourceManager.GetString("LBL_RR_ADDON_SETUP", resourceCulture);
            }
        }
        
        internal static string LBL_RR_BUYBACK {
            get {
                return ResourceManager.GetString("LBL_RR_BUYBACK", resourceCulture);
            }
        }
        
        internal static string LBL_RR_LICENSING {
            get {
                return ResourceManager.GetString("LBL_RR_LICENSING", resourceCulture);
            }
        }
        
        internal static string LBL_RR_LICENSING_SERVER {
            get {
                return ResourceManager.GetString("LBL_RR_LICENSING_SERVER", resourceCulture);
            }
        }
        
        internal static string LBL_RR_RMS_UTILITY_ORDER_UPD {
            get {
                return ResourceManager.GetString("LBL_RR_RMS_UTILITY_ORDER_UPD", resourceCulture);
            }
        }
        
        internal static string LBL_SALE_PRICE {
            get {
                return ResourceManager.GetString("LBL_SALE_PRICE", resourceCulture);
            }
        }
        
        internal static string LBL_SALEREPNAME {
            get {
                return ResourceManager.GetString("LBL_SALEREPNAME", resourceCulture);
            }
        }
        
        internal static string LBL_SALES_COMM_REPORT {
            get {
                return ResourceManager.GetString("LBL_SALES_COMM_REPORT", resourceCulture);
            }
        }
        
        internal static string LBL_SALES_RECEIPT {
            get {
                return ResourceManager.GetString("LBL_SALES_RECEIPT", resourceCulture);
            }
        }
        
        internal static string LBL_SALES_REP {
            get {
                return ResourceManager.GetString("LBL_SALES_REP", resourceCulture);
            }
        }
        
        internal static string LBL_SALES_REPORT {
            get {
                return ResourceManager.GetString("LBL_SALES_REPORT", resourceCulture);
            }
        }
        
        internal static string LBL_SALES_TAX_SELECTION {
            get {
                return ResourceManager.GetString("LBL_SALES_TAX_SELECTION", resourceCulture);
            }
        }
        
        internal static string LBL_SALES_TAXRATE {
            get {
                return ResourceManager.GetString("LBL_SALES_TAXRATE", resourceCulture);
            }
        }
        
        internal static string LBL_SALESENDS {
            get {
                return ResourceManager.GetString("LBL_SALESENDS", resourceCulture);
            }
        }
        
        internal static string LBL_SALESREP {
            get {
                return ResourceManager.GetString("LBL_SALESREP", resourceCulture);
            }
        }
        
        internal static string LBL_SALESREPNO {
            get {
                return ResourceManager.GetString("LBL_SALESREPNO", resourceCulture);
            }
        }
        
        internal static string LBL_SALESREPNUMBER {
            get {
                return ResourceManager.GetString("LBL_SALESREPNUMBER", resourceCulture);
            }
        }
        
        internal static string LBL_SALESREPPHONE {
            get {
                return ResourceManager.GetString("LBL_SALESREPPHONE", resourceCulture);
            }
        }
        
        internal static string LBL_SALESREPR {
            get {
                return ResourceManager.GetString("LBL_SALESREPR", resourceCulture);
            }
        }
        
        internal static string LBL_SALESREPR_EMAIL {
            get {
                return ResourceManager.GetString("LBL_SALESREPR_EMAIL", resourceCulture);
            }
        }
        
        internal static string LBL_SALESREPR_FIXAMT {
            get {
                return ResourceManager.GetString("LBL_SALESREPR_FIXAMT", resourceCulture);
            }
        }
        
        internal static string LBL_SALESREPR_ID {
            get {
                return ResourceManager.GetString("LBL_SALESREPR_ID", resourceCulture);
            }
        }
        
        internal static string LBL_SALESREPR_NAME {
            get {
                return ResourceManager.GetString("LBL_SALESREPR_NAME", resourceCulture);
            }
        }
        
        internal static string LBL_SALESREPR_PROFIT {
            get {
                return ResourceManager.GetString("LBL_SALESREPR_PROFIT", resourceCulture);
            }
        }
        
        internal static string LBL_SALESREPR_SALE {
            get {
                return ResourceManager.GetString("LBL_SALESREPR_SALE", resourceCulture);
            }
        }
        
        internal static string LBL_SALESREPR_TEL {
            get {
                return ResourceManager.GetString("LBL_SALESREPR_TEL", resourceCulture);
            }
        }
        
        internal static string LBL_SALESTARTS {
            get {
                return ResourceManager.GetString("LBL_SALESTARTS", resourceCulture);
            }
        }
        
        internal static string LBL_SALESTAXEX {
            get {
                return ResourceManager.GetString("LBL_SALESTAXEX", resourceCulture);
            }
        }
        
        internal static string LBL_SAMPLE {
            get {
                return ResourceManager.GetString("LBL_SAMPLE", resourceCulture);
            }
        }
        
        internal static string LBL_SAVE {
            get {
                return ResourceManager.GetString("LBL_SAVE", resourceCulture);
            }
        }
        
        internal static string LBL_SAVE_AS {
            get {
                return ResourceManager.GetString("LBL_SAVE_AS", resourceCulture);
            }
        }
        
        internal static string LBL_SAVE_CLOSE {
            get {
                return ResourceManager.GetString("LBL_SAVE_CLOSE", resourceCulture);
            }
        }
        
        internal static string LBL_SAVE_EDIT {
            get {
                return ResourceManager.GetString("LBL_SAVE_EDIT", resourceCulture);
            }
        }
        
        internal static string LBL_SAVE_NEW {
            get {
                return ResourceManager.GetString("LBL_SAVE_NEW", resourceCulture);
            }
        }
        
        internal static string LBL_SCALEENABLEREGISTER {
            get {
                return ResourceManager.GetString("LBL_SCALEENABLEREGISTER", resourceCulture);
            }
        }
        
        internal static string LBL_SCATEGORY {
            get {
                return ResourceManager.GetString("LBL_SCATEGORY", resourceCulture);
            }
        }
        
        internal static string LBL_SCHEDULE {
            get {
                return ResourceManager.GetString("LBL_SCHEDULE", resourceCulture);
            }
        }
        
        internal static string LBL_SCOPE {
            get {
                return ResourceManager.GetString("LBL_SCOPE", resourceCulture);
            }
        }
        
        internal static string LBL_SCROLL {
            get {
                return ResourceManager.GetString("LBL_SCROLL", resourceCulture);
            }
        }
        
        internal static string LBL_SCTT {
            get {
                return ResourceManager.GetString("LBL_SCTT", resourceCulture);
            }
        }
        
        internal static string LBL_SDEPARTMENT {
            get {
                return ResourceManager.GetString("LBL_SDEPARTMENT", resourceCulture);
            }
        }
        
        internal static string LBL_SDESCRIPTION {
            get {
                return ResourceManager.GetString("LBL_SDESCRIPTION", resourceCulture);
            }
        }
        
        internal static string LBL_SECURITY_LEVEL {
            get {
                return ResourceManager.GetString("LBL_SECURITY_LEVEL", resourceCulture);
            }
        }
        
        internal static string LBL_SELCT_ITEM {
            get {
                return ResourceManager.GetString("LBL_SELCT_ITEM", resourceCulture);
            }
        }
        
        internal static string LBL_SELECT_COUPON_FORMAT {
            get {
                return ResourceManager.GetString("LBL_SELECT_COUPON_FORMAT", resourceCulture);
            }
        }
        
        internal static string LBL_SELECT_DATABASE {
            get {
                return ResourceManager.GetString("LBL_SELECT_DATABASE", resourceCulture);
            }
        }
        
        internal static string LBL_SELECT_DIM_AND_ATTR {
            get {
                return ResourceManager.GetString("LBL_SELECT_DIM_AND_ATTR", resourceCulture);
            }
        }
        
        internal static string LBL_SELECT_IMPORT_OPTION {
            get {
                return ResourceManager.GetString("LBL_SELECT_IMPORT_OPTION", resourceCulture);
            }
        }
        
        internal static string LBL_SELECT_PATH {
            get {
                return ResourceManager.GetString("LBL_SELECT_PATH", resourceCulture);
            }
        }
        
        internal static string LBL_SELECT_PAYMENTPROFILE {
            get {
                return ResourceManager.GetString("LBL_SELECT_PAYMENTPROFILE", resourceCulture);
            }
        }
        
        internal static string LBL_SELECT_PIC {
            get {
                return ResourceManager.GetString("LBL_SELECT_PIC", resourceCulture);
            }
        }
        
        internal static string LBL_SELECT_QTY_VALUES {
            get {
                return ResourceManager.GetString("LBL_SELECT_QTY_VALUES", resourceCulture);
            }
        }
        
        internal static string LBL_SELECT_RMS_PIC_FILDER {
            get {
                return ResourceManager.GetString("LBL_SELECT_RMS_PIC_FILDER", resourceCulture);
            }
        }
        
        internal static string LBL_SELECT_TASK {
            get {
                return ResourceManager.GetString("LBL_SELECT_TASK", resourceCulture);
            }
        }
        
        internal static string LBL_SELECT_TASK_TO_PERFORM {
            get {
                return ResourceManager.GetString("LBL_SELECT_TASK_TO_PERFORM", resourceCulture);
            }
        }
        
        internal static string LBL_SELECT_TEXT_FILE {
            get {
                return ResourceManager.GetString("LBL_SELECT_TEXT_FILE", resourceCulture);
            }
        }
        
        internal static string LBL_SELECT_TEXT_FILE_TO_EXPORT_DATA {
            get {
                return ResourceManager.GetString("LBL_SELECT_TEXT_FILE_TO_EXPORT_DATA", resourceCulture);
            }
        }
        
        internal static string LBL_SELECT_THE_ITEMS_TO_UPDATE {
            get {
                return ResourceManager.GetString("LBL_SELECT_THE_ITEMS_TO_UPDATE", resourceCulture);
            }
        }
        
        internal static string LBL_SELECTALL {
            get {
                return ResourceManager.GetString("LBL_SELECTALL", resourceCulture);
            }
        }
        
        internal static string LBL_SELECTED_CAT_ITEM {
            get {
                return ResourceManager.GetString("LBL_SELECTED_CAT_ITEM", resourceCulture);
            }
        }
        
        internal static string LBL_SELECTED_DEPT_ITEM {
            get {
                return ResourceManager.GetString("LBL_SELECTED_DEPT_ITEM", resourceCulture);
            }
        }
        
        internal static string LBL_SELECTED_SUPP_ITEM {
            get {
                return ResourceManager.GetString("LBL_SELECTED_SUPP_ITEM", resourceCulture);
            }
        }
        
        internal static string LBL_SELECTER {
            get {
                return ResourceManager.GetString("LBL_SELECTER", resourceCulture);
            }
        }
        
        internal static string LBL_SELECTION_LIST {
            get {
                return ResourceManager.GetString("LBL_SELECTION_LIST", resourceCulture);
            }
        }
        
        internal static string LBL_SELECTION_TYPE {
            get {
                return ResourceManager.GetString("LBL_SELECTION_TYPE", resourceCulture);
            }
        }
        
        internal static string LBL_SERIAL {
            get {
                return ResourceManager.GetString("LBL_SERIAL", resourceCulture);
            }
        }
        
        internal static string LBL_SERIAL_ITEM {
            get {
                return ResourceManager.GetString("LBL_SERIAL_ITEM", resourceCulture);
            }
        }
        
        internal static string LBL_SERIAL_NO_1 {
            get {
                return ResourceManager.GetString("LBL_SERIAL_NO_1", resourceCulture);
            }
        }
        
        internal static string LBL_SERIAL_NO_2 {
            get {
                return ResourceManager.GetString("LBL_SERIAL_NO_2", resourceCulture);
            }
        }
        
        internal static string LBL_SERIAL_NO_3 {
            get {
                return ResourceManager.GetString("LBL_SERIAL_NO_3", resourceCulture);
            }
        }
        
        internal static string LBL_SERIAL_NUMBER {
            get {
                return ResourceManager.GetString("LBL_SERIAL_NUMBER", resourceCulture);
            }
        }
        
        internal static string LBL_SERIAL_PREFIX1 {
            get {
                return ResourceManager.GetString("LBL_SERIAL_PREFIX1", resourceCulture);
            }
        }
        
        internal static string LBL_SERIAL_PREFIX2 {
            get {
                return ResourceManager.GetString("LBL_SERIAL_PREFIX2", resourceCulture);
            }
        }
        
        internal static string LBL_SERIAL_PREFIX3 {
            get {
                return ResourceManager.GetString("LBL_SERIAL_PREFIX3", resourceCulture);
            }
        }
        
        internal static string LBL_SERILISED_ITEM_DETAIL {
            get {
                return ResourceManager.GetString("LBL_SERILISED_ITEM_DETAIL", resourceCulture);
            }
        }
        
        internal static string LBL_SERVER {
            get {
                return ResourceManager.GetString("LBL_SERVER", resourceCulture);
            }
        }
        
        internal static string LBL_SERVER_ADDRESS {
            get {
                return ResourceManager.GetString("LBL_SERVER_ADDRESS", resourceCulture);
            }
        }
        
        internal static string LBL_SERVER_ADDRESS_CAYAN {
            get {
                return ResourceManager.GetString("LBL_SERVER_ADDRESS_CAYAN", resourceCulture);
            }
        }
        
        internal static string LBL_SERVER_ADDRESS_MERCURY {
            get {
                return ResourceManager.GetString("LBL_SERVER_ADDRESS_MERCURY", resourceCulture);
            }
        }
        
        internal static string LBL_SERVER_NAME {
            get {
                return ResourceManager.GetString("LBL_SERVER_NAME", resourceCulture);
            }
        }
        
        internal static string LBL_SERVER_PORT {
            get {
                return ResourceManager.GetString("LBL_SERVER_PORT", resourceCulture);
            }
        }
        
        internal static string LBL_SERVER_PORT_CAYAN {
            get {
                return ResourceManager.GetString("LBL_SERVER_PORT_CAYAN", resourceCulture);
            }
        }
        
        internal static string LBL_SERVER_PORT_NUMBER {
            get {
                return ResourceManager.GetString("LBL_SERVER_PORT_NUMBER", resourceCulture);
            }
        }
        
        internal static string LBL_SET {
            get {
                return ResourceManager.GetString("LBL_SET", resourceCulture);
            }
        }
        
        internal static string LBL_SET_DATES {
            get {
                return ResourceManager.GetString("LBL_SET_DATES", resourceCulture);
            }
        }
        
        internal static string LBL_SET_DEFAULT {
            get {
                return ResourceManager.GetString("LBL_SET_DEFAULT", resourceCulture);
            }
        }
        
        internal static string LBL_SET_FIELD_POSITIONS {
            get {
                return ResourceManager.GetString("LBL_SET_FIELD_POSITIONS", resourceCulture);
            }
        }
        
        internal static string LBL_SET_FILTER {
            get {
                return ResourceManager.GetString("LBL_SET_FILTER", resourceCulture);
            }
        }
        
        internal static string LBL_SET_FILTER_TO_MODIFY_ITEM {
            get {
                return ResourceManager.GetString("LBL_SET_FILTER_TO_MODIFY_ITEM", resourceCulture);
            }
        }
        
        internal static string LBL_SET_TRANS_LINE1 {
            get {
                return ResourceManager.GetString("LBL_SET_TRANS_LINE1", resourceCulture);
            }
        }
        
        internal static string LBL_SET_TRANS_LINE2 {
            get {
                return ResourceManager.GetString("LBL_SET_TRANS_LINE2", resourceCulture);
            }
        }
        
        internal static string LBL_SET_TRANS_LINE3 {
            get {
                return ResourceManager.GetString("LBL_SET_TRANS_LINE3", resourceCulture);
            }
        }
        
        internal static string LBL_SETPRIMARY {
            get {
                return ResourceManager.GetString("LBL_SETPRIMARY", resourceCulture);
            }
        }
        
        internal static string LBL_SETTING_SELECTEDBUTTON {
            get {
                return ResourceManager.GetString("LBL_SETTING_SELECTEDBUTTON", resourceCulture);
            }
        }
        
        internal static string LBL_SETUP {
            get {
                return ResourceManager.GetString("LBL_SETUP", resourceCulture);
            }
        }
        
        internal static string LBL_SHIFT_ACCESS_TOKEN {
            get {
                return ResourceManager.GetString("LBL_SHIFT_ACCESS_TOKEN", resourceCulture);
            }
        }
        
        internal static string LBL_SHIFT4 {
            get {
                return ResourceManager.GetString("LBL_SHIFT4", resourceCulture);
            }
        }
        
        internal static string LBL_SHIFT4_ITEM_SETTING {
            get {
                return ResourceManager.GetString("LBL_SHIFT4_ITEM_SETTING", resourceCulture);
            }
        }
        
        internal static string LBL_SHIFT4_PARTIAL_AUTHORIZATION_ITEM_SETTINGS {
            get {
                return ResourceManager.GetString("LBL_SHIFT4_PARTIAL_AUTHORIZATION_ITEM_SETTINGS", resourceCulture);
            }
        }
        
        internal static string LBL_SHIP {
            get {
                return ResourceManager.GetString("LBL_SHIP", resourceCulture);
            }
        }
        
        internal static string LBL_SHIP_METHOD {
            get {
                return ResourceManager.GetString("LBL_SHIP_METHOD", resourceCulture);
            }
        }
        
        internal static string LBL_SHIP_VIA {
            get {
                return ResourceManager.GetString("LBL_SHIP_VIA", resourceCulture);
            }
        }
        
        internal static string LBL_SHIPPING {
            get {
                return ResourceManager.GetString("LBL_SHIPPING", resourceCulture);
            }
        }
        
        internal static string LBL_SHIPPINGCAR_MAINURL {
            get {
                return ResourceManager.GetString("LBL_SHIPPINGCAR_MAINURL", resourceCulture);
            }
        }
        
        internal static string LBL_SHIPPINGCAR_SERVICE {
            get {
                return ResourceManager.GetString("LBL_SHIPPINGCAR_SERVICE", resourceCulture);
            }
        }
        
        internal static string LBL_SHIPPINGCAR_SHIPPINGURL {
            get {
                return ResourceManager.GetString("LBL_SHIPPINGCAR_SHIPPINGURL", resourceCulture);
            }
        }
        
        internal static string LBL_SHIPPINGCAR_TRACKINGURL {
            get {
                return ResourceManager.GetString("LBL_SHIPPINGCAR_TRACKINGURL", resourceCulture);
            }
        }
        
        internal static string LBL_SHIPPINGCARSERVICE_CHARG {
            get {
                return ResourceManager.GetString("LBL_SHIPPINGCARSERVICE_CHARG", resourceCulture);
            }
        }
        
        internal static string LBL_SHIPPINGCARSERVICE_NAME {
            get {
                return ResourceManager.GetString("LBL_SHIPPINGCARSERVICE_NAME", resourceCulture);
            }
        }
        
        internal static string LBL_SHIPVIA {
            get {
                return ResourceManager.GetString("LBL_SHIPVIA", resourceCulture);
            }
        }
        
        internal static string LBL_SHOW {
            get {
                return ResourceManager.GetString("LBL_SHOW", resourceCulture);
            }
        }
        
        internal static string LBL_SHOW_ALL_ITEMS {
            get {
                return ResourceManager.GetString("LBL_SHOW_ALL_ITEMS", resourceCulture);
            }
        }
        
        internal static string LBL_SHOW_COMMENTS {
            get {
                return ResourceManager.GetString("LBL_SHOW_COMMENTS", resourceCulture);
            }
        }
        
        internal static string LBL_SHOW_DISCR {
            get {
                return ResourceManager.GetString("LBL_SHOW_DISCR", resourceCulture);
            }
        }
        
        internal static string LBL_SHOW_FIELDS {
            get {
                return ResourceManager.GetString("LBL_SHOW_FIELDS", resourceCulture);
            }
        }
        
        internal static string LBL_SHOW_PACK_SIZE_SELECTION {
            get {
                return ResourceManager.GetString("LBL_SHOW_PACK_SIZE_SELECTION", resourceCulture);
            }
        }
        
        internal static string LBL_SHOWALL {
            get {
                return ResourceManager.GetString("LBL_SHOWALL", resourceCulture);
            }
        }
        
        internal static string LBL_SHOWDETAILS {
            get {
                return ResourceManager.GetString("LBL_SHOWDETAILS", resourceCulture);
            }
        }
        
        internal static string LBL_SHOWREMINDER {
            get {
                return ResourceManager.GetString("LBL_SHOWREMINDER", resourceCulture);
            }
        }
        
        internal static string LBL_SIGN_EXIST {
            get {
                return ResourceManager.GetString("LBL_SIGN_EXIST", resourceCulture);
            }
        }
        
        internal static string LBL_SIGNATURE {
            get {
                return ResourceManager.GetString("LBL_SIGNATURE", resourceCulture);
            }
        }
        
        internal static string LBL_SITEM {
            get {
                return ResourceManager.GetString("LBL_SITEM", resourceCulture);
            }
        }
        
        internal static string LBL_SMART_MERCHANTS {
            get {
                return ResourceManager.GetString("LBL_SMART_MERCHANTS", resourceCulture);
            }
        }
        
        internal static string LBL_SMTP_HOST {
            get {
                return ResourceManager.GetString("LBL_SMTP_HOST", resourceCulture);
            }
        }
        
        internal static string LBL_SMTP_PORT {
            get {
                return ResourceManager.GetString("LBL_SMTP_PORT", resourceCulture);
            }
        }
        
        internal static string LBL_SMTP_SERVER {
            get {
                return ResourceManager.GetString("LBL_SMTP_SERVER", resourceCulture);
            }
        }
        
        internal static string LBL_SMTP_USERNAME {
            get {
                return ResourceManager.GetString("LBL_SMTP_USERNAME", resourceCulture);
            }
        }
        
        internal static string LBL_SOFTWARE_APPLICATION {
            get {
                return ResourceManager.GetString("LBL_SOFTWARE_APPLICATION", resourceCulture);
            }
        }
        
        internal static string LBL_SOFTWARE_CODE {
            get {
                return ResourceManager.GetString("LBL_SOFTWARE_CODE", resourceCulture);
            }
        }
        
        internal static string LBL_SOLDPRICE {
            get {
                return ResourceManager.GetString("LBL_SOLDPRICE", resourceCulture);
            }
        }
        
        internal static string LBL_SORT_COL {
            get {
                return ResourceManager.GetString("LBL_SORT_COL", resourceCulture);
            }
        }
        
        internal static string LBL_SORT_DIRECTION {
            get {
                return ResourceManager.GetString("LBL_SORT_DIRECTION", resourceCulture);
            }
        }
        
        internal static string LBL_SORT_ENTRIES_BY {
            get {
                return ResourceManager.GetString("LBL_SORT_ENTRIES_BY", resourceCulture);
            }
        }
        
        internal static string LBL_SORTING {
            get {
                return ResourceManager.GetString("LBL_SORTING", resourceCulture);
            }
        }
        
        internal static string LBL_SOUNDPAYMENT {
            get {
                return ResourceManager.GetString("LBL_SOUNDPAYMENT", resourceCulture);
            }
        }
        
        internal static string LBL_SPACE_AVAILABLE {
            get {
                return ResourceManager.GetString("LBL_SPACE_AVAILABLE", resourceCulture);
            }
        }
        
        internal static string LBL_SPECIAL {
            get {
                return ResourceManager.GetString("LBL_SPECIAL", resourceCulture);
            }
        }
        
        internal static string LBL_SPECIFIED {
            get {
                return ResourceManager.GetString("LBL_SPECIFIED", resourceCulture);
            }
        }
        
        internal static string LBL_SPECIFY_CODE {
            get {
                return ResourceManager.GetString("LBL_SPECIFY_CODE", resourceCulture);
            }
        }
        
        internal static string LBL_SPECIFY_COUNT_SERIAL_NO_TO_GENERATE {
            get {
                return ResourceManager.GetString("LBL_SPECIFY_COUNT_SERIAL_NO_TO_GENERATE", resourceCulture);
            }
        }
        
        internal static string LBL_SPECIFY_FILENAME {
            get {
                return ResourceManager.GetString("LBL_SPECIFY_FILENAME", resourceCulture);
            }
        }
        
        internal static string LBL_SPECIFY_INFO_INCLUDE_IN_ITEM {
            get {
                return ResourceManager.GetString("LBL_SPECIFY_INFO_INCLUDE_IN_ITEM", resourceCulture);
            }
        }
        
        internal static string LBL_SPECIFY_PRICE_CHANGED {
            get {
                return ResourceManager.GetString("LBL_SPECIFY_PRICE_CHANGED", resourceCulture);
            }
        }
        
        internal static string LBL_SPECIFY_PROP_OF_THIS_ITEM {
            get {
                return ResourceManager.GetString("LBL_SPECIFY_PROP_OF_THIS_ITEM", resourceCulture);
            }
        }
        
        internal static string LBL_SQL_SERVER_AUTH {
            get {
                return ResourceManager.GetString("LBL_SQL_SERVER_AUTH", resourceCulture);
            }
        }
        
        internal static string LBL_STANDARD {
            get {
                return ResourceManager.GetString("LBL_STANDARD", resourceCulture);
            }
        }
        
        internal static string LBL_STANDARD_2OF5 {
            get {
                return ResourceManager.GetString("LBL_STANDARD_2OF5", resourceCulture);
            }
        }
        
        internal static string LBL_START_DATE {
            get {
                return ResourceManager.GetString("LBL_START_DATE", resourceCulture);
            }
        }
        
        internal static string LBL_START_IMPORT_LINE {
            get {
                return ResourceManager.GetString("LBL_START_IMPORT_LINE", resourceCulture);
            }
        }
        
        internal static string LBL_START_SN_1 {
            get {
                return ResourceManager.GetString("LBL_START_SN_1", resourceCulture);
            }
        }
        
        internal static string LBL_START_SN_2 {
            get {
                return ResourceManager.GetString("LBL_START_SN_2", resourceCulture);
            }
        }
        
        internal static string LBL_START_SN_3 {
            get {
                return ResourceManager.GetString("LBL_START_SN_3", resourceCulture);
            }
        }
        
        internal static string LBL_STARTCOLUMN {
            get {
                return ResourceManager.GetString("LBL_STARTCOLUMN", resourceCulture);
            }
        }
        
        internal static string LBL_STARTROW {
            get {
                return ResourceManager.GetString("LBL_STARTROW", resourceCulture);
            }
        }
        
        internal static string LBL_STAT_TYPE {
            get {
                return ResourceManager.GetString("LBL_STAT_TYPE", resourceCulture);
            }
        }
        
        internal static string LBL_STATEMENT {
            get {
                return ResourceManager.GetString("LBL_STATEMENT", resourceCulture);
            }
        }
        
        internal static string LBL_STATUS {
            get {
                return ResourceManager.GetString("LBL_STATUS", resourceCulture);
            }
        }
        
        internal static string LBL_STERLING {
            get {
                return ResourceManager.GetString("LBL_STERLING", resourceCulture);
            }
        }
        
        internal static string LBL_STOCK_AVAILABILITY {
            get {
                return ResourceManager.GetString("LBL_STOCK_AVAILABILITY", resourceCulture);
            }
        }
        
        internal static string LBL_StockTake {
            get {
                return ResourceManager.GetString("LBL_StockTake", resourceCulture);
            }
        }
        
        internal static string LBL_STOP {
            get {
                return ResourceManager.GetString("LBL_STOP", resourceCulture);
            }
        }
    }
}
