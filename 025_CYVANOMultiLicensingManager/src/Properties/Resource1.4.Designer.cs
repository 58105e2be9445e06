namespace CYVANO.MultiLicensingManager.Properties {

    internal partial class Resource1
    {

        internal static string MSG_BLANK_SHIPPING_CAR
        {
            get
            {
                return ResourceManager.GetString("MSG_BLANK_SHIPPING_CAR", resourceCulture);
            }
        }

        internal static string MSG_BLANK_TOKEN_NO
        {
            get
            {
                return ResourceManager.GetString("MSG_BLANK_TOKEN_NO", resourceCulture);
            }
        }

        internal static string MSG_BLINDCLOSEOUT
        {
            get
            {
                return ResourceManager.GetString("MSG_BLINDCLOSEOUT", resourceCulture);
            }
        }

        internal static string MSG_CANCELLING
        {
            get
            {
                return ResourceManager.GetString("MSG_CANCELLING", resourceCulture);
            }
        }

        internal static string MSG_CANNOT_DEL_SYSTEM_ADMIN_ROLE
        {
            get
            {
                return ResourceManager.GetString("MSG_CANNOT_DEL_SYSTEM_ADMIN_ROLE", resourceCulture);
            }
        }

        internal static string MSG_CANNOT_DELETE
        {
            get
            {
                return ResourceManager.GetString("MSG_CANNOT_DELETE", resourceCulture);
            }
        }

        internal static string MSG_CANNOT_DROPDB
        {
            get
            {
                return ResourceManager.GetString("MSG_CANNOT_DROPDB", resourceCulture);
            }
        }

        internal static string MSG_CANNOT_EDIT_SYSTEM_ADMIN_ROLE
        {
            get
            {
                return ResourceManager.GetString("MSG_CANNOT_EDIT_SYSTEM_ADMIN_ROLE", resourceCulture);
            }
        }

        internal static string MSG_CannotDeleteRecord
        {
            get
            {
                return ResourceManager.GetString("MSG_CannotDeleteRecord", resourceCulture);
            }
        }

        internal static string MSG_CARRIER
        {
            get
            {
                return ResourceManager.GetString("MSG_CARRIER", resourceCulture);
            }
        }

        internal static string MSG_CASHIER_INACTIVE
        {
            get
            {
                return ResourceManager.GetString("MSG_CASHIER_INACTIVE", resourceCulture);
            }
        }

        internal static string MSG_CASHIERUPDATE
        {
            get
            {
                return ResourceManager.GetString("MSG_CASHIERUPDATE", resourceCulture);
            }
        }

        internal static string MSG_CATEGORY_SALES_REPORT
        {
            get
            {
                return ResourceManager.GetString("MSG_CATEGORY_SALES_REPORT", resourceCulture);
            }
        }

        internal static string MSG_CENTRAL_SERVER_URL_CANNT_BLANK
        {
            get
            {
                return ResourceManager.GetString("MSG_CENTRAL_SERVER_URL_CANNT_BLANK", resourceCulture);
            }
        }

        internal static string MSG_CH
        {
            get
            {
                return ResourceManager.GetString("MSG_CH", resourceCulture);
            }
        }

        internal static string MSG_CHANGES_TO_TAKE_EFFECT
        {
            get
            {
                return ResourceManager.GetString("MSG_CHANGES_TO_TAKE_EFFECT", resourceCulture);
            }
        }

        internal static string MSG_CHARTS_NOT_AVAILABLE_FOR_REPORT
        {
            get
            {
                return ResourceManager.GetString("MSG_CHARTS_NOT_AVAILABLE_FOR_REPORT", resourceCulture);
            }
        }

        internal static string MSG_CHECK_BLANK_DATABASE
        {
            get
            {
                return ResourceManager.GetString("MSG_CHECK_BLANK_DATABASE", resourceCulture);
            }
        }

        internal static string MSG_CHECK_SMTP_SETTINGS
        {
            get
            {
                return ResourceManager.GetString("MSG_CHECK_SMTP_SETTINGS", resourceCulture);
            }
        }

        internal static string MSG_CHECK_UPPERLOWERBOUND
        {
            get
            {
                return ResourceManager.GetString("MSG_CHECK_UPPERLOWERBOUND", resourceCulture);
            }
        }

        internal static string MSG_CHECKSERIALNUM_1
        {
            get
            {
                return ResourceManager.GetString("MSG_CHECKSERIALNUM_1", resourceCulture);
            }
        }

        internal static string MSG_CHECKSERIALNUM_2
        {
            get
            {
                return ResourceManager.GetString("MSG_CHECKSERIALNUM_2", resourceCulture);
            }
        }

        internal static string MSG_CHECKSERIALNUM_3
        {
            get
            {
                return ResourceManager.GetString("MSG_CHECKSERIALNUM_3", resourceCulture);
            }
        }

        internal static string MSG_CHECKURL
        {
            get
            {
                return ResourceManager.GetString("MSG_CHECKURL", resourceCulture);
            }
        }

        internal static string MSG_CHECKURL_HTTP
        {
            get
            {
                return ResourceManager.GetString("MSG_CHECKURL_HTTP", resourceCulture);
            }
        }

        internal static string MSG_CLOSE_ITEM_WITHOUT_CREATING_NEWCOMPS
        {
            get
            {
                return ResourceManager.GetString("MSG_CLOSE_ITEM_WITHOUT_CREATING_NEWCOMPS", resourceCulture);
            }
        }

        internal static string MSG_CLOSINGTIME
        {
            get
            {
                return ResourceManager.GetString("MSG_CLOSINGTIME", resourceCulture);
            }
        }

        internal static string MSG_CLOSINGTOTAL
        {
            get
            {
                return ResourceManager.GetString("MSG_CLOSINGTOTAL", resourceCulture);
            }
        }

        internal static string MSG_CODEBLANK
        {
            get
            {
                return ResourceManager.GetString("MSG_CODEBLANK", resourceCulture);
            }
        }

        internal static string MSG_COL_OVERFLOW
        {
            get
            {
                return ResourceManager.GetString("MSG_COL_OVERFLOW", resourceCulture);
            }
        }

        internal static string MSG_COL_WIDTH_OVERFLOW
        {
            get
            {
                return ResourceManager.GetString("MSG_COL_WIDTH_OVERFLOW", resourceCulture);
            }
        }

        internal static string MSG_COMIT_BATCH
        {
            get
            {
                return ResourceManager.GetString("MSG_COMIT_BATCH", resourceCulture);
            }
        }

        internal static string MSG_COMIT_BATCH1
        {
            get
            {
                return ResourceManager.GetString("MSG_COMIT_BATCH1", resourceCulture);
            }
        }

        internal static string MSG_COMIT_BATCH2
        {
            get
            {
                return ResourceManager.GetString("MSG_COMIT_BATCH2", resourceCulture);
            }
        }

        internal static string MSG_COMIT_BATCH3
        {
            get
            {
                return ResourceManager.GetString("MSG_COMIT_BATCH3", resourceCulture);
            }
        }

        internal static string MSG_COMIT_BATCH4
        {
            get
            {
                return ResourceManager.GetString("MSG_COMIT_BATCH4", resourceCulture);
            }
        }

        internal static string MSG_COMIT_BATCH5
        {
            get
            {
                return ResourceManager.GetString("MSG_COMIT_BATCH5", resourceCulture);
            }
        }

        internal static string MSG_CONFIG_MODIFY_QTY
        {
            get
            {
                return ResourceManager.GetString("MSG_CONFIG_MODIFY_QTY", resourceCulture);
            }
        }

        internal static string MSG_CONFIRM_DEACTIVATE
        {
            get
            {
                return ResourceManager.GetString("MSG_CONFIRM_DEACTIVATE", resourceCulture);
            }
        }

        internal static string MSG_CONFIRM_RELICENSE
        {
            get
            {
                return ResourceManager.GetString("MSG_CONFIRM_RELICENSE", resourceCulture);
            }
        }

        internal static string MSG_CONFIRM_SAVE_CHANGES
        {
            get
            {
                return ResourceManager.GetString("MSG_CONFIRM_SAVE_CHANGES", resourceCulture);
            }
        }

        internal static string MSG_CONFIRM_STOREID
        {
            get
            {
                return ResourceManager.GetString("MSG_CONFIRM_STOREID", resourceCulture);
            }
        }

        internal static string MSG_CONFIRMPASS_MATCH
        {
            get
            {
                return ResourceManager.GetString("MSG_CONFIRMPASS_MATCH", resourceCulture);
            }
        }

        internal static string MSG_CONNECT_OK
        {
            get
            {
                return ResourceManager.GetString("MSG_CONNECT_OK", resourceCulture);
            }
        }

        internal static string MSG_CONNECT_WARN
        {
            get
            {
                return ResourceManager.GetString("MSG_CONNECT_WARN", resourceCulture);
            }
        }

        internal static string MSG_COPY_RIGHTS
        {
            get
            {
                return ResourceManager.GetString("MSG_COPY_RIGHTS", resourceCulture);
            }
        }

        internal static string MSG_COPY_STK
        {
            get
            {
                return ResourceManager.GetString("MSG_COPY_STK", resourceCulture);
            }
        }

        internal static string MSG_COPY_SYSTEM_ADMIN_ROLE
        {
            get
            {
                return ResourceManager.GetString("MSG_COPY_SYSTEM_ADMIN_ROLE", resourceCulture);
            }
        }

        internal static string MSG_COST_OF_RECEIVED_ITEMS
        {
            get
            {
                return ResourceManager.GetString("MSG_COST_OF_RECEIVED_ITEMS", resourceCulture);
            }
        }

        internal static string MSG_COST_OF_REMAINING_ITEMS
        {
            get
            {
                return ResourceManager.GetString("MSG_COST_OF_REMAINING_ITEMS", resourceCulture);
            }
        }

        internal static string MSG_COULD_NOT_LOAD_RESOURCE
        {
            get
            {
                return ResourceManager.GetString("MSG_COULD_NOT_LOAD_RESOURCE", resourceCulture);
            }
        }

        internal static string MSG_CREATE_ACCRECEIVABLEFOR_CUST
        {
            get
            {
                return ResourceManager.GetString("MSG_CREATE_ACCRECEIVABLEFOR_CUST", resourceCulture);
            }
        }

        internal static string MSG_CREATE_BATCH
        {
            get
            {
                return ResourceManager.GetString("MSG_CREATE_BATCH", resourceCulture);
            }
        }

        internal static string MSG_CREATE_BATCH1
        {
            get
            {
                return ResourceManager.GetString("MSG_CREATE_BATCH1", resourceCulture);
            }
        }

        internal static string MSG_CUST_NO_VALIDATION
        {
            get
            {
                return ResourceManager.GetString("MSG_CUST_NO_VALIDATION", resourceCulture);
            }
        }

        internal static string MSG_CUSTOMERCOUNT
        {
            get
            {
                return ResourceManager.GetString("MSG_CUSTOMERCOUNT", resourceCulture);
            }
        }

        internal static string MSG_DATA_ACCESS
        {
            get
            {
                return ResourceManager.GetString("MSG_DATA_ACCESS", resourceCulture);
            }
        }

        internal static string MSG_DATABASE_VER1
        {
            get
            {
                return ResourceManager.GetString("MSG_DATABASE_VER1", resourceCulture);
            }
        }

        internal static string MSG_DATABASE_VER2
        {
            get
            {
                return ResourceManager.GetString("MSG_DATABASE_VER2", resourceCulture);
            }
        }

        internal static string MSG_DATE_CANNOT_BLANCK
        {
            get
            {
                return ResourceManager.GetString("MSG_DATE_CANNOT_BLANCK", resourceCulture);
            }
        }

        internal static string MSG_DB_REMOVE
        {
            get
            {
                return ResourceManager.GetString("MSG_DB_REMOVE", resourceCulture);
            }
        }

        internal static string MSG_DELETE_ADMINRIGHTS
        {
            get
            {
                return ResourceManager.GetString("MSG_DELETE_ADMINRIGHTS", resourceCulture);
            }
        }

        internal static string MSG_DELETE_BATCH
        {
            get
            {
                return ResourceManager.GetString("MSG_DELETE_BATCH", resourceCulture);
            }
        }

        internal static string MSG_DELETE_BATCH_ITEM
        {
            get
            {
                return ResourceManager.GetString("MSG_DELETE_BATCH_ITEM", resourceCulture);
            }
        }

        internal static string MSG_DELETE_BATCH1
        {
            get
            {
                return ResourceManager.GetString("MSG_DELETE_BATCH1", resourceCulture);
            }
        }

        internal static string MSG_DELETE_CATS
        {
            get
            {
                return ResourceManager.GetString("MSG_DELETE_CATS", resourceCulture);
            }
        }

        internal static string MSG_DELETE_CONFIRMATION
        {
            get
            {
                return ResourceManager.GetString("MSG_DELETE_CONFIRMATION", resourceCulture);
            }
        }

        internal static string MSG_DELETE_CUSTOMRE
        {
            get
            {
                return ResourceManager.GetString("MSG_DELETE_CUSTOMRE", resourceCulture);
            }
        }

        internal static string MSG_DELETE_DATABASE
        {
            get
            {
                return ResourceManager.GetString("MSG_DELETE_DATABASE", resourceCulture);
            }
        }

        internal static string MSG_DELETE_DB_HEADER
        {
            get
            {
                return ResourceManager.GetString("MSG_DELETE_DB_HEADER", resourceCulture);
            }
        }

        internal static string MSG_DELETE_ENTRY
        {
            get
            {
                return ResourceManager.GetString("MSG_DELETE_ENTRY", resourceCulture);
            }
        }

        internal static string MSG_DELETE_POSTASKPAD
        {
            get
            {
                return ResourceManager.GetString("MSG_DELETE_POSTASKPAD", resourceCulture);
            }
        }

        internal static string MSG_DELETE_RIGHTS
        {
            get
            {
                return ResourceManager.GetString("MSG_DELETE_RIGHTS", resourceCulture);
            }
        }

        internal static string MSG_DELETE_ST_ORDERS
        {
            get
            {
                return ResourceManager.GetString("MSG_DELETE_ST_ORDERS", resourceCulture);
            }
        }

        internal static string MSG_DIMENSIONNAME_UNIQUE
        {
            get
            {
                return ResourceManager.GetString("MSG_DIMENSIONNAME_UNIQUE", resourceCulture);
            }
        }

        internal static string MSG_DISCOUNT_QTYGRETERTHANZERO
        {
            get
            {
                return ResourceManager.GetString("MSG_DISCOUNT_QTYGRETERTHANZERO", resourceCulture);
            }
        }

        internal static string MSG_DOESNOTSUPPORTPROPERTY
        {
            get
            {
                return ResourceManager.GetString("MSG_DOESNOTSUPPORTPROPERTY", resourceCulture);
            }
        }

        internal static string MSG_DONE_FIX1
        {
            get
            {
                return ResourceManager.GetString("MSG_DONE_FIX1", resourceCulture);
            }
        }

        internal static string MSG_DONE_FIX2
        {
            get
            {
                return ResourceManager.GetString("MSG_DONE_FIX2", resourceCulture);
            }
        }

        internal static string MSG_DOWNLOADED
        {
            get
            {
                return ResourceManager.GetString("MSG_DOWNLOADED", resourceCulture);
            }
        }

        internal static string MSG_DUPL_HH_NO
        {
            get
            {
                return ResourceManager.GetString("MSG_DUPL_HH_NO", resourceCulture);
            }
        }

        internal static string MSG_DUPLICATE_CUSTALIAS
        {
            get
            {
                return ResourceManager.GetString("MSG_DUPLICATE_CUSTALIAS", resourceCulture);
            }
        }

        internal static string MSG_DUPLICATE_SERIAL_NO
        {
            get
            {
                return ResourceManager.GetString("MSG_DUPLICATE_SERIAL_NO", resourceCulture);
            }
        }

        internal static string MSG_DUPLICATEALISE
        {
            get
            {
                return ResourceManager.GetString("MSG_DUPLICATEALISE", resourceCulture);
            }
        }

        internal static string MSG_DUPLICATENOTZEROQUANTITY_NOTALLOW
        {
            get
            {
                return ResourceManager.GetString("MSG_DUPLICATENOTZEROQUANTITY_NOTALLOW", resourceCulture);
            }
        }

        internal static string MSG_EACH_POS_STATION_RESTARTED
        {
            get
            {
                return ResourceManager.GetString("MSG_EACH_POS_STATION_RESTARTED", resourceCulture);
            }
        }

        internal static string MSG_EMAIL_SENT
        {
            get
            {
                return ResourceManager.GetString("MSG_EMAIL_SENT", resourceCulture);
            }
        }

        internal static string MSG_EMAILADDRESS
        {
            get
            {
                return ResourceManager.GetString("MSG_EMAILADDRESS", resourceCulture);
            }
        }

        internal static string MSG_EMPTY_KEY
        {
            get
            {
                return ResourceManager.GetString("MSG_EMPTY_KEY", resourceCulture);
            }
        }

        internal static string MSG_ENFORCETOCHECKOPTION
        {
            get
            {
                return ResourceManager.GetString("MSG_ENFORCETOCHECKOPTION", resourceCulture);
            }
        }

        internal static string MSG_ENTER_TARE_WEIGHT
        {
            get
            {
                return ResourceManager.GetString("MSG_ENTER_TARE_WEIGHT", resourceCulture);
            }
        }

        internal static string MSG_ENTRY_REQ
        {
            get
            {
                return ResourceManager.GetString("MSG_ENTRY_REQ", resourceCulture);
            }
        }

        internal static string MSG_EXECUTE_SCRIPTS_TO_RECREATE_CUSTOM_TABLES
        {
            get
            {
                return ResourceManager.GetString("MSG_EXECUTE_SCRIPTS_TO_RECREATE_CUSTOM_TABLES", resourceCulture);
            }
        }

        internal static string MSG_EXPDATE
        {
            get
            {
                return ResourceManager.GetString("MSG_EXPDATE", resourceCulture);
            }
        }

        internal static string MSG_EXPIRATIONDATE
        {
            get
            {
                return ResourceManager.GetString("MSG_EXPIRATIONDATE", resourceCulture);
            }
        }

        internal static string MSG_FEWBUTTONLAYOUT
        {
            get
            {
                return ResourceManager.GetString("MSG_FEWBUTTONLAYOUT", resourceCulture);
            }
        }

        internal static string MSG_FILENAME_CANNOT_BLANK
        {
            get
            {
                return ResourceManager.GetString("MSG_FILENAME_CANNOT_BLANK", resourceCulture);
            }
        }

        internal static string MSG_FIXEDTAREWT
        {
            get
            {
                return ResourceManager.GetString("MSG_FIXEDTAREWT", resourceCulture);
            }
        }

        internal static string MSG_FOR_CONTINUE
        {
            get
            {
                return ResourceManager.GetString("MSG_FOR_CONTINUE", resourceCulture);
            }
        }

        internal static string MSG_FORCETOCHANGEPASSWORD
        {
            get
            {
                return ResourceManager.GetString("MSG_FORCETOCHANGEPASSWORD", resourceCulture);
            }
        }

        internal static string MSG_GLOBALCUSTOMER
        {
            get
            {
                return ResourceManager.GetString("MSG_GLOBALCUSTOMER", resourceCulture);
            }
        }

        internal static string MSG_HOURNO
        {
            get
            {
                return ResourceManager.GetString("MSG_HOURNO", resourceCulture);
            }
        }

        internal static string MSG_HOURS
        {
            get
            {
                return ResourceManager.GetString("MSG_HOURS", resourceCulture);
            }
        }

        internal static string MSG_HQ_DB_ALLOWED
        {
            get
            {
                return ResourceManager.GetString("MSG_HQ_DB_ALLOWED", resourceCulture);
            }
        }

        internal static string MSG_IMPORT
        {
            get
            {
                return ResourceManager.GetString("MSG_IMPORT", resourceCulture);
            }
        }

        internal static string MSG_INACTIVE_USER
        {
            get
            {
                return ResourceManager.GetString("MSG_INACTIVE_USER", resourceCulture);
            }
        }

        internal static string MSG_INACTIVEUSER
        {
            get
            {
                return ResourceManager.GetString("MSG_INACTIVEUSER", resourceCulture);
            }
        }

        internal static string MSG_INSTALL_TABLE_ATHQ
        {
            get
            {
                return ResourceManager.GetString("MSG_INSTALL_TABLE_ATHQ", resourceCulture);
            }
        }

        internal static string MSG_INSUFFICIENT_COLUMN
        {
            get
            {
                return ResourceManager.GetString("MSG_INSUFFICIENT_COLUMN", resourceCulture);
            }
        }

        internal static string MSG_INV_LOC
        {
            get
            {
                return ResourceManager.GetString("MSG_INV_LOC", resourceCulture);
            }
        }

        internal static string MSG_INV_TERM
        {
            get
            {
                return ResourceManager.GetString("MSG_INV_TERM", resourceCulture);
            }
        }

        internal static string MSG_INV_USER
        {
            get
            {
                return ResourceManager.GetString("MSG_INV_USER", resourceCulture);
            }
        }

        internal static string MSG_INVALID_CENTRAL_URL_FORMAT
        {
            get
            {
                return ResourceManager.GetString("MSG_INVALID_CENTRAL_URL_FORMAT", resourceCulture);
            }
        }

        internal static string MSG_INVALID_FIEL2
        {
            get
            {
                return ResourceManager.GetString("MSG_INVALID_FIEL2", resourceCulture);
            }
        }

        internal static string MSG_INVALID_FIELD
        {
            get
            {
                return ResourceManager.GetString("MSG_INVALID_FIELD", resourceCulture);
            }
        }

        internal static string MSG_INVALID_LOCATION
        {
            get
            {
                return ResourceManager.GetString("MSG_INVALID_LOCATION", resourceCulture);
            }
        }

        internal static string MSG_INVALID_TRANS_NO
        {
            get
            {
                return ResourceManager.GetString("MSG_INVALID_TRANS_NO", resourceCulture);
            }
        }

        internal static string MSG_INVOICE_EXPORTED
        {
            get
            {
                return ResourceManager.GetString("MSG_INVOICE_EXPORTED", resourceCulture);
            }
        }

        internal static string MSG_ITEM_SAVEDATA
        {
            get
            {
                return ResourceManager.GetString("MSG_ITEM_SAVEDATA", resourceCulture);
            }
        }

        internal static string MSG_ITEM_SUCCESSFULLY_CREATED
        {
            get
            {
                return ResourceManager.GetString("MSG_ITEM_SUCCESSFULLY_CREATED", resourceCulture);
            }
        }

        internal static string MSG_LAYWAYNO
        {
            get
            {
                return ResourceManager.GetString("MSG_LAYWAYNO", resourceCulture);
            }
        }

        internal static string MSG_LIC_INVALID
        {
            get
            {
                return ResourceManager.GetString("MSG_LIC_INVALID", resourceCulture);
            }
        }

        internal static string MSG_LINKCUST_ACCOUNT
        {
            get
            {
                return ResourceManager.GetString("MSG_LINKCUST_ACCOUNT", resourceCulture);
            }
        }

        internal static string MSG_LOCKOUT_PERIOD
        {
            get
            {
                return ResourceManager.GetString("MSG_LOCKOUT_PERIOD", resourceCulture);
            }
        }

        internal static string MSG_LOGIN
        {
            get
            {
                return ResourceManager.GetString("MSG_LOGIN", resourceCulture);
            }
        }

        internal static string MSG_LOGIN_NAME
        {
            get
            {
                return ResourceManager.GetString("MSG_LOGIN_NAME", resourceCulture);
            }
        }

        internal static string MSG_LOGON_ATTEMPTS
        {
            get
            {
                return ResourceManager.GetString("MSG_LOGON_ATTEMPTS", resourceCulture);
            }
        }

        internal static string MSG_LOGON_ATTEMPTS_FAIL
        {
            get
            {
                return ResourceManager.GetString("MSG_LOGON_ATTEMPTS_FAIL", resourceCulture);
            }
        }

        internal static string MSG_LOGOUT
        {
            get
            {
                return ResourceManager.GetString("MSG_LOGOUT", resourceCulture);
            }
        }

        internal static string MSG_LOTM_ATTRIBUTE
        {
            get
            {
                return ResourceManager.GetString("MSG_LOTM_ATTRIBUTE", resourceCulture);
            }
        }

        internal static string MSG_LOTM_REMOVE
        {
            get
            {
                return ResourceManager.GetString("MSG_LOTM_REMOVE", resourceCulture);
            }
        }

        internal static string MSG_MATRIX_AVAILABILITY_REPORT
        {
            get
            {
                return ResourceManager.GetString("MSG_MATRIX_AVAILABILITY_REPORT", resourceCulture);
            }
        }

        internal static string MSG_MATRIX_SALES_REPORT
        {
            get
            {
                return ResourceManager.GetString("MSG_MATRIX_SALES_REPORT", resourceCulture);
            }
        }

        internal static string MSG_MAXAMOUNT
        {
            get
            {
                return ResourceManager.GetString("MSG_MAXAMOUNT", resourceCulture);
            }
        }

        internal static string MSG_MAXIMUM_TRANSVALUE
        {
            get
            {
                return ResourceManager.GetString("MSG_MAXIMUM_TRANSVALUE", resourceCulture);
            }
        }

        internal static string MSG_MINAMOUNT
        {
            get
            {
                return ResourceManager.GetString("MSG_MINAMOUNT", resourceCulture);
            }
        }

        internal static string MSG_MINIMUM_TRANSVALUE
        {
            get
            {
                return ResourceManager.GetString("MSG_MINIMUM_TRANSVALUE", resourceCulture);
            }
        }

        internal static string MSG_MUST_NUMERIC
        {
            get
            {
                return ResourceManager.GetString("MSG_MUST_NUMERIC", resourceCulture);
            }
        }

        internal static string MSG_MUST_POSITIVE
        {
            get
            {
                return ResourceManager.GetString("MSG_MUST_POSITIVE", resourceCulture);
            }
        }

        internal static string MSG_NAMEID_NOTEMPTY
        {
            get
            {
                return ResourceManager.GetString("MSG_NAMEID_NOTEMPTY", resourceCulture);
            }
        }

        internal static string MSG_NEWITEM
        {
            get
            {
                return ResourceManager.GetString("MSG_NEWITEM", resourceCulture);
            }
        }

        internal static string MSG_NO_COMPONENTS_TO_SELECT
        {
            get
            {
                return ResourceManager.GetString("MSG_NO_COMPONENTS_TO_SELECT", resourceCulture);
            }
        }

        internal static string MSG_NO_DATA_TO_DISPLAY_REPORT
        {
            get
            {
                return ResourceManager.GetString("MSG_NO_DATA_TO_DISPLAY_REPORT", resourceCulture);
            }
        }

        internal static string MSG_NO_DATA_TO_DSIP_CHART
        {
            get
            {
                return ResourceManager.GetString("MSG_NO_DATA_TO_DSIP_CHART", resourceCulture);
            }
        }

        internal static string MSG_NO_OF_SALES_TRANS
        {
            get
            {
                return ResourceManager.GetString("MSG_NO_OF_SALES_TRANS", resourceCulture);
            }
        }

        internal static string MSG_NO_ROWS_SELECTED
        {
            get
            {
                return ResourceManager.GetString("MSG_NO_ROWS_SELECTED", resourceCulture);
            }
        }

        internal static string MSG_NODISCREPANCY
        {
            get
            {
                return ResourceManager.GetString("MSG_NODISCREPANCY", resourceCulture);
            }
        }

        internal static string MSG_NOPASSWORDSAVE
        {
            get
            {
                return ResourceManager.GetString("MSG_NOPASSWORDSAVE", resourceCulture);
            }
        }

        internal static string MSG_NOT_BLANK
        {
            get
            {
                return ResourceManager.GetString("MSG_NOT_BLANK", resourceCulture);
            }
        }

        internal static string MSG_NOT_BLANK1
        {
            get
            {
                return ResourceManager.GetString("MSG_NOT_BLANK1", resourceCulture);
            }
        }

        internal static string MSG_NOT_CHANGE
        {
            get
            {
                return ResourceManager.GetString("MSG_NOT_CHANGE", resourceCulture);
            }
        }

        internal static string MSG_NOT_CONNECT_TO_DB
        {
            get
            {
                return ResourceManager.GetString("MSG_NOT_CONNECT_TO_DB", resourceCulture);
            }
        }

        internal static string MSG_NOT_FOUND
        {
            get
            {
                return ResourceManager.GetString("MSG_NOT_FOUND", resourceCulture);
            }
        }

        internal static string MSG_NOT_INST
        {
            get
            {
                return ResourceManager.GetString("MSG_NOT_INST", resourceCulture);
            }
        }

        internal static string MSG_NOT_NULL
        {
            get
            {
                return ResourceManager.GetString("MSG_NOT_NULL", resourceCulture);
            }
        }

        internal static string MSG_NOT_UNIQUE
        {
            get
            {
                return ResourceManager.GetString("MSG_NOT_UNIQUE", resourceCulture);
            }
        }

        internal static string MSG_NOT_VALID_CENTRAL_DB
        {
            get
            {
                return ResourceManager.GetString("MSG_NOT_VALID_CENTRAL_DB", resourceCulture);
            }
        }

        internal static string MSG_NOTALLOWTODELETE_REGISTER
        {
            get
            {
                return ResourceManager.GetString("MSG_NOTALLOWTODELETE_REGISTER", resourceCulture);
            }
        }

        internal static string MSG_NUMBER_VALIDATION
        {
            get
            {
                return ResourceManager.GetString("MSG_NUMBER_VALIDATION", resourceCulture);
            }
        }

        internal static string MSG_ONHANDQTY
        {
            get
            {
                return ResourceManager.GetString("MSG_ONHANDQTY", resourceCulture);
            }
        }

        internal static string MSG_ONLY_MANAGERRIGHTS
        {
            get
            {
                return ResourceManager.GetString("MSG_ONLY_MANAGERRIGHTS", resourceCulture);
            }
        }

        internal static string MSG_OPEN_BATCH
        {
            get
            {
                return ResourceManager.GetString("MSG_OPEN_BATCH", resourceCulture);
            }
        }

        internal static string MSG_OPENINGTIME
        {
            get
            {
                return ResourceManager.GetString("MSG_OPENINGTIME", resourceCulture);
            }
        }

        internal static string MSG_OPENINGTOTAL
        {
            get
            {
                return ResourceManager.GetString("MSG_OPENINGTOTAL", resourceCulture);
            }
        }

        internal static string MSG_OPERATION_OK
        {
            get
            {
                return ResourceManager.GetString("MSG_OPERATION_OK", resourceCulture);
            }
        }

        internal static string MSG_OPRT_CANCELLED
        {
            get
            {
                return ResourceManager.GetString("MSG_OPRT_CANCELLED", resourceCulture);
            }
        }

        internal static string MSG_ORDERCOMMENT
        {
            get
            {
                return ResourceManager.GetString("MSG_ORDERCOMMENT", resourceCulture);
            }
        }

        internal static string MSG_ORDERHASH
        {
            get
            {
                return ResourceManager.GetString("MSG_ORDERHASH", resourceCulture);
            }
        }

        internal static string MSG_ORDERS_CREATED
        {
            get
            {
                return ResourceManager.GetString("MSG_ORDERS_CREATED", resourceCulture);
            }
        }

        internal static string MSG_ORDERS_IMPORTED
        {
            get
            {
                return ResourceManager.GetString("MSG_ORDERS_IMPORTED", resourceCulture);
            }
        }

        internal static string MSG_ORIGINALCOST
        {
            get
            {
                return ResourceManager.GetString("MSG_ORIGINALCOST", resourceCulture);
            }
        }

        internal static string MSG_OVERSHORT
        {
            get
            {
                return ResourceManager.GetString("MSG_OVERSHORT", resourceCulture);
            }
        }

        internal static string MSG_PAGE_IS_WORKINPROGRESS
        {
            get
            {
                return ResourceManager.GetString("MSG_PAGE_IS_WORKINPROGRESS", resourceCulture);
            }
        }

        internal static string MSG_PASS_LIMIT
        {
            get
            {
                return ResourceManager.GetString("MSG_PASS_LIMIT", resourceCulture);
            }
        }

        internal static string MSG_PASSWAORDLENGTH
        {
            get
            {
                return ResourceManager.GetString("MSG_PASSWAORDLENGTH", resourceCulture);
            }
        }

        internal static string MSG_PASSWORD_AGE_LIMIT
        {
            get
            {
                return ResourceManager.GetString("MSG_PASSWORD_AGE_LIMIT", resourceCulture);
            }
        }

        internal static string MSG_PASSWORD_CHANGE
        {
            get
            {
                return ResourceManager.GetString("MSG_PASSWORD_CHANGE", resourceCulture);
            }
        }

        internal static string MSG_PASSWORD_NUMLIMIT
        {
            get
            {
                return ResourceManager.GetString("MSG_PASSWORD_NUMLIMIT", resourceCulture);
            }
        }

        internal static string MSG_PASSWORD_REMINDER_LIMIT
        {
            get
            {
                return ResourceManager.GetString("MSG_PASSWORD_REMINDER_LIMIT", resourceCulture);
            }
        }

        internal static string MSG_PASSWORDEXPIRY
        {
            get
            {
                return ResourceManager.GetString("MSG_PASSWORDEXPIRY", resourceCulture);
            }
        }

        internal static string MSG_PASSWORDEXPIRY_TITLE
        {
            get
            {
                return ResourceManager.GetString("MSG_PASSWORDEXPIRY_TITLE", resourceCulture);
            }
        }

        internal static string MSG_PAYMENT_NOT_DONE
        {
            get
            {
                return ResourceManager.GetString("MSG_PAYMENT_NOT_DONE", resourceCulture);
            }
        }

        internal static string MSG_PHY_INV_COUNT
        {
            get
            {
                return ResourceManager.GetString("MSG_PHY_INV_COUNT", resourceCulture);
            }
        }
    }
}
