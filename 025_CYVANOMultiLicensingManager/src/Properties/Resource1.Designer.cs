namespace CYVANO.MultiLicensingManager.Properties {
    internal partial class Resource1 {
        
        internal static string LBL_DEFAULTTENDER {
            get {
                return ResourceManager.GetString("LBL_DEFAULTTENDER", resourceCulture);
            }
        }
        
        internal static string LBL_DEFINE {
            get {
                return ResourceManager.GetString("LBL_DEFINE", resourceCulture);
            }
        }
        
        internal static string LBL_DEFINE_ITEM_MESSAGE {
            get {
                return ResourceManager.GetString("LBL_DEFINE_ITEM_MESSAGE", resourceCulture);
            }
        }
        
        internal static string LBL_DEFINE_NEW_ITEM_PROP {
            get {
                return ResourceManager.GetString("LBL_DEFINE_NEW_ITEM_PROP", resourceCulture);
            }
        }
        
        internal static string LBL_DEL_ENTRY {
            get {
                return ResourceManager.GetString("LBL_DEL_ENTRY", resourceCulture);
            }
        }
        
        internal static string LBL_DEL_TOKEN {
            get {
                return ResourceManager.GetString("LBL_DEL_TOKEN", resourceCulture);
            }
        }
        
        internal static string LBL_DELETE {
            get {
                return ResourceManager.GetString("LBL_DELETE", resourceCulture);
            }
        }
        
        internal static string LBL_DELETE_AUDIT_LOGS {
            get {
                return ResourceManager.GetString("LBL_DELETE_AUDIT_LOGS", resourceCulture);
            }
        }
        
        internal static string LBL_DELETE_DATA {
            get {
                return ResourceManager.GetString("LBL_DELETE_DATA", resourceCulture);
            }
        }
        
        internal static string LBL_DELETE_INDEXES {
            get {
                return ResourceManager.GetString("LBL_DELETE_INDEXES", resourceCulture);
            }
        }
        
        internal static string LBL_DELETE_ITEM {
            get {
                return ResourceManager.GetString("LBL_DELETE_ITEM", resourceCulture);
            }
        }
        
        internal static string LBL_DELIVERY {
            get {
                return ResourceManager.GetString("LBL_DELIVERY", resourceCulture);
            }
        }
        
        internal static string LBL_DELIVERY_DATE {
            get {
                return ResourceManager.GetString("LBL_DELIVERY_DATE", resourceCulture);
            }
        }
        
        internal static string LBL_DELIVERY_METHOD {
            get {
                return ResourceManager.GetString("LBL_DELIVERY_METHOD", resourceCulture);
            }
        }
        
        internal static string LBL_DELIVERY_NO {
            get {
                return ResourceManager.GetString("LBL_DELIVERY_NO", resourceCulture);
            }
        }
        
        internal static string LBL_DELIVERY_NOTES {
            get {
                return ResourceManager.GetString("LBL_DELIVERY_NOTES", resourceCulture);
            }
        }
        
        internal static string LBL_DELIVERY_NUMBER {
            get {
                return ResourceManager.GetString("LBL_DELIVERY_NUMBER", resourceCulture);
            }
        }
        
        internal static string LBL_DEMO {
            get {
                return ResourceManager.GetString("LBL_DEMO", resourceCulture);
            }
        }
        
        internal static string LBL_DEPARTMENTNAME {
            get {
                return ResourceManager.GetString("LBL_DEPARTMENTNAME", resourceCulture);
            }
        }
        
        internal static string LBL_DEPOSIT {
            get {
                return ResourceManager.GetString("LBL_DEPOSIT", resourceCulture);
            }
        }
        
        internal static string LBL_DEPT_SALES_REPORT {
            get {
                return ResourceManager.GetString("LBL_DEPT_SALES_REPORT", resourceCulture);
            }
        }
        
        internal static string LBL_DEPT_SALES_TAX_INC_REPORT {
            get {
                return ResourceManager.GetString("LBL_DEPT_SALES_TAX_INC_REPORT", resourceCulture);
            }
        }
        
        internal static string LBL_DESC_CALC_MODE {
            get {
                return ResourceManager.GetString("LBL_DESC_CALC_MODE", resourceCulture);
            }
        }
        
        internal static string LBL_DESCENDING {
            get {
                return ResourceManager.GetString("LBL_DESCENDING", resourceCulture);
            }
        }
        
        internal static string LBL_DESCRIPTION {
            get {
                return ResourceManager.GetString("LBL_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string LBL_DESTINATION_ZIP_CODE {
            get {
                return ResourceManager.GetString("LBL_DESTINATION_ZIP_CODE", resourceCulture);
            }
        }
        
        internal static string LBL_DEVICE {
            get {
                return ResourceManager.GetString("LBL_DEVICE", resourceCulture);
            }
        }
        
        internal static string LBL_DEVICE_NAME {
            get {
                return ResourceManager.GetString("LBL_DEVICE_NAME", resourceCulture);
            }
        }
        
        internal static string LBL_DEVICE_TYPE {
            get {
                return ResourceManager.GetString("LBL_DEVICE_TYPE", resourceCulture);
            }
        }
        
        internal static string LBL_DEVICEID {
            get {
                return ResourceManager.GetString("LBL_DEVICEID", resourceCulture);
            }
        }
        
        internal static string LBL_DIM_COMP_ITEM {
            get {
                return ResourceManager.GetString("LBL_DIM_COMP_ITEM", resourceCulture);
            }
        }
        
        internal static string LBL_DIM1 {
            get {
                return ResourceManager.GetString("LBL_DIM1", resourceCulture);
            }
        }
        
        internal static string LBL_DIMENSION {
            get {
                return ResourceManager.GetString("LBL_DIMENSION", resourceCulture);
            }
        }
        
        internal static string LBL_DIMENSION1 {
            get {
                return ResourceManager.GetString("LBL_DIMENSION1", resourceCulture);
            }
        }
        
        internal static string LBL_DIMENTIONS {
            get {
                return ResourceManager.GetString("LBL_DIMENTIONS", resourceCulture);
            }
        }
        
        internal static string LBL_DISC_RATE {
            get {
                return ResourceManager.GetString("LBL_DISC_RATE", resourceCulture);
            }
        }
        
        internal static string LBL_DISCOUNT {
            get {
                return ResourceManager.GetString("LBL_DISCOUNT", resourceCulture);
            }
        }
        
        internal static string LBL_DISCOUNT_ITEM_NON_INVENOTRY {
            get {
                return ResourceManager.GetString("LBL_DISCOUNT_ITEM_NON_INVENOTRY", resourceCulture);
            }
        }
        
        internal static string LBL_DISCOUNT_ODD_ITEMS {
            get {
                return ResourceManager.GetString("LBL_DISCOUNT_ODD_ITEMS", resourceCulture);
            }
        }
        
        internal static string LBL_DISCOUNTITEM_NONINV_NONTAX {
            get {
                return ResourceManager.GetString("LBL_DISCOUNTITEM_NONINV_NONTAX", resourceCulture);
            }
        }
        
        internal static string LBL_DISCOUNTREASONCODE {
            get {
                return ResourceManager.GetString("LBL_DISCOUNTREASONCODE", resourceCulture);
            }
        }
        
        internal static string LBL_DISCREPANCY {
            get {
                return ResourceManager.GetString("LBL_DISCREPANCY", resourceCulture);
            }
        }
        
        internal static string LBL_DISPLAY_ITEMS_PIC {
            get {
                return ResourceManager.GetString("LBL_DISPLAY_ITEMS_PIC", resourceCulture);
            }
        }
        
        internal static string LBL_DISPLAY_THESE_QTYS {
            get {
                return ResourceManager.GetString("LBL_DISPLAY_THESE_QTYS", resourceCulture);
            }
        }
        
        internal static string LBL_DOC_DATE {
            get {
                return ResourceManager.GetString("LBL_DOC_DATE", resourceCulture);
            }
        }
        
        internal static string LBL_DOC_NUM {
            get {
                return ResourceManager.GetString("LBL_DOC_NUM", resourceCulture);
            }
        }
        
        internal static string LBL_DOCUMENT {
            get {
                return ResourceManager.GetString("LBL_DOCUMENT", resourceCulture);
            }
        }
        
        internal static string LBL_DOMAIN {
            get {
                return ResourceManager.GetString("LBL_DOMAIN", resourceCulture);
            }
        }
        
        internal static string LBL_DONT_PRINT_RECEIPT {
            get {
                return ResourceManager.GetString("LBL_DONT_PRINT_RECEIPT", resourceCulture);
            }
        }
        
        internal static string LBL_DONT_ROUND_RESULT {
            get {
                return ResourceManager.GetString("LBL_DONT_ROUND_RESULT", resourceCulture);
            }
        }
        
        internal static string LBL_DUE_DAYS {
            get {
                return ResourceManager.GetString("LBL_DUE_DAYS", resourceCulture);
            }
        }
        
        internal static string LBL_DUPLICATE_ENTRY {
            get {
                return ResourceManager.GetString("LBL_DUPLICATE_ENTRY", resourceCulture);
            }
        }
        
        internal static string LBL_DUPLICATE_LOOKUP_CODE {
            get {
                return ResourceManager.GetString("LBL_DUPLICATE_LOOKUP_CODE", resourceCulture);
            }
        }
        
        internal static string LBL_EAN_13 {
            get {
                return ResourceManager.GetString("LBL_EAN_13", resourceCulture);
            }
        }
        
        internal static string LBL_EAN_13_PLUS_2 {
            get {
                return ResourceManager.GetString("LBL_EAN_13_PLUS_2", resourceCulture);
            }
        }
        
        internal static string LBL_EAN_13_PLUS_5 {
            get {
                return ResourceManager.GetString("LBL_EAN_13_PLUS_5", resourceCulture);
            }
        }
        
        internal static string LBL_EAN_14 {
            get {
                return ResourceManager.GetString("LBL_EAN_14", resourceCulture);
            }
        }
        
        internal static string LBL_EAN_8 {
            get {
                return ResourceManager.GetString("LBL_EAN_8", resourceCulture);
            }
        }
        
        internal static string LBL_EAN_8PLUS2 {
            get {
                return ResourceManager.GetString("LBL_EAN_8PLUS2", resourceCulture);
            }
        }
        
        internal static string LBL_EAN_8PLUS5 {
            get {
                return ResourceManager.GetString("LBL_EAN_8PLUS5", resourceCulture);
            }
        }
        
        internal static string LBL_EAN128 {
            get {
                return ResourceManager.GetString("LBL_EAN128", resourceCulture);
            }
        }
        
        internal static string LBL_EAN13 {
            get {
                return ResourceManager.GetString("LBL_EAN13", resourceCulture);
            }
        }
        
        internal static string LBL_EAN8 {
            get {
                return ResourceManager.GetString("LBL_EAN8", resourceCulture);
            }
        }
        
        internal static string LBL_ECCASH_CARD {
            get {
                return ResourceManager.GetString("LBL_ECCASH_CARD", resourceCulture);
            }
        }
        
        internal static string LBL_EDIT {
            get {
                return ResourceManager.GetString("LBL_EDIT", resourceCulture);
            }
        }
        
        internal static string LBL_EDIT_ITEM {
            get {
                return ResourceManager.GetString("LBL_EDIT_ITEM", resourceCulture);
            }
        }
        
        internal static string LBL_EDITANDCHECKQUERY {
            get {
                return ResourceManager.GetString("LBL_EDITANDCHECKQUERY", resourceCulture);
            }
        }
        
        internal static string LBL_EFTDEVICEPROFILERECID {
            get {
                return ResourceManager.GetString("LBL_EFTDEVICEPROFILERECID", resourceCulture);
            }
        }
        
        internal static string LBL_EFTFUNCTIONALITYPROFILERECID {
            get {
                return ResourceManager.GetString("LBL_EFTFUNCTIONALITYPROFILERECID", resourceCulture);
            }
        }
        
        internal static string LBL_EFTPROFILERECID {
            get {
                return ResourceManager.GetString("LBL_EFTPROFILERECID", resourceCulture);
            }
        }
        
        internal static string LBL_EFTTERMINALNUM {
            get {
                return ResourceManager.GetString("LBL_EFTTERMINALNUM", resourceCulture);
            }
        }
        
        internal static string LBL_Elavon {
            get {
                return ResourceManager.GetString("LBL_Elavon", resourceCulture);
            }
        }
        
        internal static string LBL_EMAIL {
            get {
                return ResourceManager.GetString("LBL_EMAIL", resourceCulture);
            }
        }
        
        internal static string LBL_EMAIL_ADDRESS {
            get {
                return ResourceManager.GetString("LBL_EMAIL_ADDRESS", resourceCulture);
            }
        }
        
        internal static string LBL_EMAIL_FROM {
            get {
                return ResourceManager.GetString("LBL_EMAIL_FROM", resourceCulture);
            }
        }
        
        internal static string LBL_EMAIL_SUB {
            get {
                return ResourceManager.GetString("LBL_EMAIL_SUB", resourceCulture);
            }
        }
        
        internal static string LBL_EMAIL_TO {
            get {
                return ResourceManager.GetString("LBL_EMAIL_TO", resourceCulture);
            }
        }
        
        internal static string LBL_EMPLOYEE {
            get {
                return ResourceManager.GetString("LBL_EMPLOYEE", resourceCulture);
            }
        }
        
        internal static string LBL_EMPTY_AS_DISCREPANT {
            get {
                return ResourceManager.GetString("LBL_EMPTY_AS_DISCREPANT", resourceCulture);
            }
        }
        
        internal static string LBL_EMV_SECURE_DEVICE_ID {
            get {
                return ResourceManager.GetString("LBL_EMV_SECURE_DEVICE_ID", resourceCulture);
            }
        }
        
        internal static string LBL_ENABLE {
            get {
                return ResourceManager.GetString("LBL_ENABLE", resourceCulture);
            }
        }
        
        internal static string LBL_ENABLED {
            get {
                return ResourceManager.GetString("LBL_ENABLED", resourceCulture);
            }
        }
        
        internal static string LBL_ENABLED_ITEM_DETAILROW {
            get {
                return ResourceManager.GetString("LBL_ENABLED_ITEM_DETAILROW", resourceCulture);
            }
        }
        
        internal static string LBL_END_DATE {
            get {
                return ResourceManager.GetString("LBL_END_DATE", resourceCulture);
            }
        }
        
        internal static string LBL_END_PRICE {
            get {
                return ResourceManager.GetString("LBL_END_PRICE", resourceCulture);
            }
        }
        
        internal static string LBL_ENDPRICE {
            get {
                return ResourceManager.GetString("LBL_ENDPRICE", resourceCulture);
            }
        }
        
        internal static string LBL_ENFORCE_LIMIT_PER {
            get {
                return ResourceManager.GetString("LBL_ENFORCE_LIMIT_PER", resourceCulture);
            }
        }
        
        internal static string LBL_ENTER_NEXT_TRANS_NO {
            get {
                return ResourceManager.GetString("LBL_ENTER_NEXT_TRANS_NO", resourceCulture);
            }
        }
        
        internal static string LBL_ENTER_NO_BREAKOUT {
            get {
                return ResourceManager.GetString("LBL_ENTER_NO_BREAKOUT", resourceCulture);
            }
        }
        
        internal static string LBL_ENTER_STORE_DETAILS {
            get {
                return ResourceManager.GetString("LBL_ENTER_STORE_DETAILS", resourceCulture);
            }
        }
        
        internal static string LBL_ENTER_STORE_DETAILS1 {
            get {
                return ResourceManager.GetString("LBL_ENTER_STORE_DETAILS1", resourceCulture);
            }
        }
        
        internal static string LBL_ENTER_TO_BUILD {
            get {
                return ResourceManager.GetString("LBL_ENTER_TO_BUILD", resourceCulture);
            }
        }
        
        internal static string LBL_ENTRIES {
            get {
                return ResourceManager.GetString("LBL_ENTRIES", resourceCulture);
            }
        }
        
        internal static string LBL_ENTRIES_TO_ADD {
            get {
                return ResourceManager.GetString("LBL_ENTRIES_TO_ADD", resourceCulture);
            }
        }
        
        internal static string LBL_ENTRIES_TO_UPDATE {
            get {
                return ResourceManager.GetString("LBL_ENTRIES_TO_UPDATE", resourceCulture);
            }
        }
        
        internal static string LBL_ENTRIES_WITH_ERRORS {
            get {
                return ResourceManager.GetString("LBL_ENTRIES_WITH_ERRORS", resourceCulture);
            }
        }
        
        internal static string LBL_ENTRIES_WITH_UPDATE {
            get {
                return ResourceManager.GetString("LBL_ENTRIES_WITH_UPDATE", resourceCulture);
            }
        }
        
        internal static string LBL_ENTRY {
            get {
                return ResourceManager.GetString("LBL_ENTRY", resourceCulture);
            }
        }
        
        internal static string LBL_ENUM_ITEM_TYPE {
            get {
                return ResourceManager.GetString("LBL_ENUM_ITEM_TYPE", resourceCulture);
            }
        }
        
        internal static string LBL_EQUAL_TO {
            get {
                return ResourceManager.GetString("LBL_EQUAL_TO", resourceCulture);
            }
        }
        
        internal static string LBL_EVENTS_AUDIT_LOGS {
            get {
                return ResourceManager.GetString("LBL_EVENTS_AUDIT_LOGS", resourceCulture);
            }
        }
        
        internal static string LBL_EX_RATE {
            get {
                return ResourceManager.GetString("LBL_EX_RATE", resourceCulture);
            }
        }
        
        internal static string LBL_EXAM {
            get {
                return ResourceManager.GetString("LBL_EXAM", resourceCulture);
            }
        }
        
        internal static string LBL_EXAMPLE {
            get {
                return ResourceManager.GetString("LBL_EXAMPLE", resourceCulture);
            }
        }
        
        internal static string LBL_EXAMPLES {
            get {
                return ResourceManager.GetString("LBL_EXAMPLES", resourceCulture);
            }
        }
        
        internal static string LBL_EXCHANGE_RATE {
            get {
                return ResourceManager.GetString("LBL_EXCHANGE_RATE", resourceCulture);
            }
        }
        
        internal static string LBL_EXCLUDE {
            get {
                return ResourceManager.GetString("LBL_EXCLUDE", resourceCulture);
            }
        }
        
        internal static string LBL_EXCLUDED {
            get {
                return ResourceManager.GetString("LBL_EXCLUDED", resourceCulture);
            }
        }
        
        internal static string LBL_EXDESCRIPTION {
            get {
                return ResourceManager.GetString("LBL_EXDESCRIPTION", resourceCulture);
            }
        }
        
        internal static string LBL_EXISTING_ITEM {
            get {
                return ResourceManager.GetString("LBL_EXISTING_ITEM", resourceCulture);
            }
        }
        
        internal static string LBL_EXIT {
            get {
                return ResourceManager.GetString("LBL_EXIT", resourceCulture);
            }
        }
        
        internal static string LBL_EXP {
            get {
                return ResourceManager.GetString("LBL_EXP", resourceCulture);
            }
        }
        
        internal static string LBL_EXPAND_ALL {
            get {
                return ResourceManager.GetString("LBL_EXPAND_ALL", resourceCulture);
            }
        }
        
        internal static string LBL_EXPECTED {
            get {
                return ResourceManager.GetString("LBL_EXPECTED", resourceCulture);
            }
        }
        
        internal static string LBL_EXPIRATION {
            get {
                return ResourceManager.GetString("LBL_EXPIRATION", resourceCulture);
            }
        }
        
        internal static string LBL_EXPIRE_IN_DAY {
            get {
                return ResourceManager.GetString("LBL_EXPIRE_IN_DAY", resourceCulture);
            }
        }
        
        internal static string LBL_EXPIRED {
            get {
                return ResourceManager.GetString("LBL_EXPIRED", resourceCulture);
            }
        }
        
        internal static string LBL_EXPLAINATION {
            get {
                return ResourceManager.GetString("LBL_EXPLAINATION", resourceCulture);
            }
        }
        
        internal static string LBL_EXPORT_DATA {
            get {
                return ResourceManager.GetString("LBL_EXPORT_DATA", resourceCulture);
            }
        }
        
        internal static string LBL_EXPORT_DIM {
            get {
                return ResourceManager.GetString("LBL_EXPORT_DIM", resourceCulture);
            }
        }
        
        internal static string LBL_EXPORT_FILE_SPECIFICATION {
            get {
                return ResourceManager.GetString("LBL_EXPORT_FILE_SPECIFICATION", resourceCulture);
            }
        }
        
        internal static string LBL_EXPORT_INFORMATION {
            get {
                return ResourceManager.GetString("LBL_EXPORT_INFORMATION", resourceCulture);
            }
        }
        
        internal static string LBL_EXPORT_MATRIX_DIM {
            get {
                return ResourceManager.GetString("LBL_EXPORT_MATRIX_DIM", resourceCulture);
            }
        }
        
        internal static string LBL_EXPORT_TO_ACC {
            get {
                return ResourceManager.GetString("LBL_EXPORT_TO_ACC", resourceCulture);
            }
        }
        
        internal static string LBL_EXPORT_TO_EXCEL {
            get {
                return ResourceManager.GetString("LBL_EXPORT_TO_EXCEL", resourceCulture);
            }
        }
        
        internal static string LBL_EXPORT_TO_PDF {
            get {
                return ResourceManager.GetString("LBL_EXPORT_TO_PDF", resourceCulture);
            }
        }
        
        internal static string LBL_EXPOTOEXCEL {
            get {
                return ResourceManager.GetString("LBL_EXPOTOEXCEL", resourceCulture);
            }
        }
        
        internal static string LBL_EXT_DESC {
            get {
                return ResourceManager.GetString("LBL_EXT_DESC", resourceCulture);
            }
        }
        
        internal static string LBL_EXTENDED {
            get {
                return ResourceManager.GetString("LBL_EXTENDED", resourceCulture);
            }
        }
        
        internal static string LBL_EXTENDED_39 {
            get {
                return ResourceManager.GetString("LBL_EXTENDED_39", resourceCulture);
            }
        }
        
        internal static string LBL_EXTENDED_93 {
            get {
                return ResourceManager.GetString("LBL_EXTENDED_93", resourceCulture);
            }
        }
        
        internal static string LBL_EXTENDED_CODE93 {
            get {
                return ResourceManager.GetString("LBL_EXTENDED_CODE93", resourceCulture);
            }
        }
        
        internal static string LBL_EXTENDED_PRICE {
            get {
                return ResourceManager.GetString("LBL_EXTENDED_PRICE", resourceCulture);
            }
        }
        
        internal static string LBL_EXTENDEDPROPERTIES {
            get {
                return ResourceManager.GetString("LBL_EXTENDEDPROPERTIES", resourceCulture);
            }
        }
        
        internal static string LBL_EXTENSION {
            get {
                return ResourceManager.GetString("LBL_EXTENSION", resourceCulture);
            }
        }
        
        internal static string LBL_FALSE {
            get {
                return ResourceManager.GetString("LBL_FALSE", resourceCulture);
            }
        }
        
        internal static string LBL_FASTENTRY {
            get {
                return ResourceManager.GetString("LBL_FASTENTRY", resourceCulture);
            }
        }
        
        internal static string LBL_FAV_BREAKAWAY_ITEM {
            get {
                return ResourceManager.GetString("LBL_FAV_BREAKAWAY_ITEM", resourceCulture);
            }
        }
        
        internal static string LBL_FAX {
            get {
                return ResourceManager.GetString("LBL_FAX", resourceCulture);
            }
        }
        
        internal static string LBL_FAX_NUMBER {
            get {
                return ResourceManager.GetString("LBL_FAX_NUMBER", resourceCulture);
            }
        }
        
        internal static string LBL_FAXDETAILS {
            get {
                return ResourceManager.GetString("LBL_FAXDETAILS", resourceCulture);
            }
        }
        
        internal static string LBL_FB_ACCDB {
            get {
                return ResourceManager.GetString("LBL_FB_ACCDB", resourceCulture);
            }
        }
        
        internal static string LBL_FB_ACTIVATIONKEY {
            get {
                return ResourceManager.GetString("LBL_FB_ACTIVATIONKEY", resourceCulture);
            }
        }
        
        internal static string LBL_FB_BLANK_DB {
            get {
                return ResourceManager.GetString("LBL_FB_BLANK_DB", resourceCulture);
            }
        }
        
        internal static string LBL_FB_CANCELUPDATE {
            get {
                return ResourceManager.GetString("LBL_FB_CANCELUPDATE", resourceCulture);
            }
        }
        
        internal static string LBL_FB_EXP_EVEPERIOD {
            get {
                return ResourceManager.GetString("LBL_FB_EXP_EVEPERIOD", resourceCulture);
            }
        }
        
        internal static string LBL_FB_HQ_DB {
            get {
                return ResourceManager.GetString("LBL_FB_HQ_DB", resourceCulture);
            }
        }
        
        internal static string LBL_FB_HQ_LINKMODE {
            get {
                return ResourceManager.GetString("LBL_FB_HQ_LINKMODE", resourceCulture);
            }
        }
        
        internal static string LBL_FB_HQCONN {
            get {
                return ResourceManager.GetString("LBL_FB_HQCONN", resourceCulture);
            }
        }
        
        internal static string LBL_FB_INVALID_DB {
            get {
                return ResourceManager.GetString("LBL_FB_INVALID_DB", resourceCulture);
            }
        }
        
        internal static string LBL_FB_PLS_SPECIFY {
            get {
                return ResourceManager.GetString("LBL_FB_PLS_SPECIFY", resourceCulture);
            }
        }
        
        internal static string LBL_FB_THANKU_REG {
            get {
                return ResourceManager.GetString("LBL_FB_THANKU_REG", resourceCulture);
            }
        }
        
        internal static string LBL_FIELD {
            get {
                return ResourceManager.GetString("LBL_FIELD", resourceCulture);
            }
        }
        
        internal static string LBL_FIELD_DELIMITER {
            get {
                return ResourceManager.GetString("LBL_FIELD_DELIMITER", resourceCulture);
            }
        }
        
        internal static string LBL_FIELD_ENCLOSED {
            get {
                return ResourceManager.GetString("LBL_FIELD_ENCLOSED", resourceCulture);
            }
        }
        
        internal static string LBL_FIELD_MATCHING {
            get {
                return ResourceManager.GetString("LBL_FIELD_MATCHING", resourceCulture);
            }
        }
        
        internal static string LBL_FIELD1 {
            get {
                return ResourceManager.GetString("LBL_FIELD1", resourceCulture);
            }
        }
        
        internal static string LBL_FIELD2 {
            get {
                return ResourceManager.GetString("LBL_FIELD2", resourceCulture);
            }
        }
        
        internal static string LBL_FIELD3 {
            get {
                return ResourceManager.GetString("LBL_FIELD3", resourceCulture);
            }
        }
        
        internal static string LBL_FIELD4 {
            get {
                return ResourceManager.GetString("LBL_FIELD4", resourceCulture);
            }
        }
        
        internal static string LBL_FIELD5 {
            get {
                return ResourceManager.GetString("LBL_FIELD5", resourceCulture);
            }
        }
        
        internal static string LBL_FILE {
            get {
                return ResourceManager.GetString("LBL_FILE", resourceCulture);
            }
        }
        
        internal static string LBL_FILE_FORMAT {
            get {
                return ResourceManager.GetString("LBL_FILE_FORMAT", resourceCulture);
            }
        }
        
        internal static string LBL_FILE_IMPORT_MSG {
            get {
                return ResourceManager.GetString("LBL_FILE_IMPORT_MSG", resourceCulture);
            }
        }
        
        internal static string LBL_FILE_IMPORT_MSG1 {
            get {
                return ResourceManager.GetString("LBL_FILE_IMPORT_MSG1", resourceCulture);
            }
        }
        
        internal static string LBL_FILE_NAME {
            get {
                return ResourceManager.GetString("LBL_FILE_NAME", resourceCulture);
            }
        }
        
        internal static string LBL_FILE_TO_IMPORT {
            get {
                return ResourceManager.GetString("LBL_FILE_TO_IMPORT", resourceCulture);
            }
        }
        
        internal static string LBL_FILE_TYPE {
            get {
                return ResourceManager.GetString("LBL_FILE_TYPE", resourceCulture);
            }
        }
        
        internal static string LBL_FILELD {
            get {
                return ResourceManager.GetString("LBL_FILELD", resourceCulture);
            }
        }
        
        internal static string LBL_FILENAME {
            get {
                return ResourceManager.GetString("LBL_FILENAME", resourceCulture);
            }
        }
        
        internal static string LBL_FILES {
            get {
                return ResourceManager.GetString("LBL_FILES", resourceCulture);
            }
        }
        
        internal static string LBL_FILTER {
            get {
                return ResourceManager.GetString("LBL_FILTER", resourceCulture);
            }
        }
        
        internal static string LBl_FILTER_BY_ATTRIBUTES {
            get {
                return ResourceManager.GetString("LBl_FILTER_BY_ATTRIBUTES", resourceCulture);
            }
        }
        
        internal static string LBL_FILTER_EXP_MESSAGE {
            get {
                return ResourceManager.GetString("LBL_FILTER_EXP_MESSAGE", resourceCulture);
            }
        }
        
        internal static string LBL_FILTER_SPECIFICATION {
            get {
                return ResourceManager.GetString("LBL_FILTER_SPECIFICATION", resourceCulture);
            }
        }
        
        internal static string LBL_FILTER_VALUE {
            get {
                return ResourceManager.GetString("LBL_FILTER_VALUE", resourceCulture);
            }
        }
        
        internal static string LBL_FILTERS {
            get {
                return ResourceManager.GetString("LBL_FILTERS", resourceCulture);
            }
        }
        
        internal static string LBL_FINANCECHARGE_ANNUALINTRATE {
            get {
                return ResourceManager.GetString("LBL_FINANCECHARGE_ANNUALINTRATE", resourceCulture);
            }
        }
        
        internal static string LBL_FINANCECHARGE_FINCHARGES {
            get {
                return ResourceManager.GetString("LBL_FINANCECHARGE_FINCHARGES", resourceCulture);
            }
        }
        
        internal static string LBL_FINANCECHARGE_MINFINCHARGES {
            get {
                return ResourceManager.GetString("LBL_FINANCECHARGE_MINFINCHARGES", resourceCulture);
            }
        }
        
        internal static string LBL_FIND {
            get {
                return ResourceManager.GetString("LBL_FIND", resourceCulture);
            }
        }
        
        internal static string LBL_FIND_WHAT {
            get {
                return ResourceManager.GetString("LBL_FIND_WHAT", resourceCulture);
            }
        }
        
        internal static string LBL_FIRST {
            get {
                return ResourceManager.GetString("LBL_FIRST", resourceCulture);
            }
        }
        
        internal static string LBL_FIXED_AMT {
            get {
                return ResourceManager.GetString("LBL_FIXED_AMT", resourceCulture);
            }
        }
        
        internal static string LBL_FIXED_TARE_WEIGHT {
            get {
                return ResourceManager.GetString("LBL_FIXED_TARE_WEIGHT", resourceCulture);
            }
        }
        
        internal static string LBL_FIXEDRATE {
            get {
                return ResourceManager.GetString("LBL_FIXEDRATE", resourceCulture);
            }
        }
        
        internal static string LBL_FLOOR_LIMIT {
            get {
                return ResourceManager.GetString("LBL_FLOOR_LIMIT", resourceCulture);
            }
        }
        
        internal static string LBL_FOLE_FORMAT_MSG {
            get {
                return ResourceManager.GetString("LBL_FOLE_FORMAT_MSG", resourceCulture);
            }
        }
        
        internal static string LBL_FONT_COLOR {
            get {
                return ResourceManager.GetString("LBL_FONT_COLOR", resourceCulture);
            }
        }
        
        internal static string LBL_FOOD_STAMP {
            get {
                return ResourceManager.GetString("LBL_FOOD_STAMP", resourceCulture);
            }
        }
        
        internal static string LBL_FORM_NAME {
            get {
                return ResourceManager.GetString("LBL_FORM_NAME", resourceCulture);
            }
        }
        
        internal static string LBL_FORMATTED {
            get {
                return ResourceManager.GetString("LBL_FORMATTED", resourceCulture);
            }
        }
        
        internal static string LBL_FUCTIONS {
            get {
                return ResourceManager.GetString("LBL_FUCTIONS", resourceCulture);
            }
        }
        
        internal static string LBL_FUNCTIONALITYID {
            get {
                return ResourceManager.GetString("LBL_FUNCTIONALITYID", resourceCulture);
            }
        }
        
        internal static string LBL_GEN_SELECTION {
            get {
                return ResourceManager.GetString("LBL_GEN_SELECTION", resourceCulture);
            }
        }
        
        internal static string LBL_GENERAL {
            get {
                return ResourceManager.GetString("LBL_GENERAL", resourceCulture);
            }
        }
        
        internal static string LBL_GENERAL_CARRIER {
            get {
                return ResourceManager.GetString("LBL_GENERAL_CARRIER", resourceCulture);
            }
        }
    }
}
