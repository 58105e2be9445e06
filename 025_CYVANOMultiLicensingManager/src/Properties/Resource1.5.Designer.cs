namespace CYVANO.MultiLicensingManager.Properties
{
    internal partial class Resource1
    {

        internal static string MSG_PHY_INV_DISCRE
        {
            get
            {
                return ResourceManager.GetString("MSG_PHY_INV_DISCRE", resourceCulture);
            }
        }

        internal static string MSG_PHYINV_CALCULATE
        {
            get
            {
                return ResourceManager.GetString("MSG_PHYINV_CALCULATE", resourceCulture);
            }
        }

        internal static string MSG_PHYINV_COMMIT
        {
            get
            {
                return ResourceManager.GetString("MSG_PHYINV_COMMIT", resourceCulture);
            }
        }

        internal static string MSG_PHYSICAL_INV_NO
        {
            get
            {
                return ResourceManager.GetString("MSG_PHYSICAL_INV_NO", resourceCulture);
            }
        }

        internal static string MSG_PO_NOTCOMMIT
        {
            get
            {
                return ResourceManager.GetString("MSG_PO_NOTCOMMIT", resourceCulture);
            }
        }

        internal static string MSG_PO_RECEV
        {
            get
            {
                return ResourceManager.GetString("MSG_PO_RECEV", resourceCulture);
            }
        }

        internal static string MSG_PO_SAVE_CHANGES
        {
            get
            {
                return ResourceManager.GetString("MSG_PO_SAVE_CHANGES", resourceCulture);
            }
        }

        internal static string MSG_PO_WORKSHEET_FOR
        {
            get
            {
                return ResourceManager.GetString("MSG_PO_WORKSHEET_FOR", resourceCulture);
            }
        }

        internal static string MSG_POLE_BLANKMESSAGE
        {
            get
            {
                return ResourceManager.GetString("MSG_POLE_BLANKMESSAGE", resourceCulture);
            }
        }

        internal static string MSG_POLE_UNIQUEMSG
        {
            get
            {
                return ResourceManager.GetString("MSG_POLE_UNIQUEMSG", resourceCulture);
            }
        }

        internal static string MSG_PORT_ACCESS
        {
            get
            {
                return ResourceManager.GetString("MSG_PORT_ACCESS", resourceCulture);
            }
        }

        internal static string MSG_POST_CREDIT_NOTE
        {
            get
            {
                return ResourceManager.GetString("MSG_POST_CREDIT_NOTE", resourceCulture);
            }
        }

        internal static string MSG_POST_INVOICE
        {
            get
            {
                return ResourceManager.GetString("MSG_POST_INVOICE", resourceCulture);
            }
        }

        internal static string MSG_POSTASK_PADS
        {
            get
            {
                return ResourceManager.GetString("MSG_POSTASK_PADS", resourceCulture);
            }
        }

        internal static string MSG_PREVIEW_REPORT
        {
            get
            {
                return ResourceManager.GetString("MSG_PREVIEW_REPORT", resourceCulture);
            }
        }

        internal static string MSG_PRINTING_BLIND_CLOSEOUT
        {
            get
            {
                return ResourceManager.GetString("MSG_PRINTING_BLIND_CLOSEOUT", resourceCulture);
            }
        }

        internal static string MSG_PROCESSORCODE
        {
            get
            {
                return ResourceManager.GetString("MSG_PROCESSORCODE", resourceCulture);
            }
        }

        internal static string MSG_PROCESSORTYPEUNIQUEMSG
        {
            get
            {
                return ResourceManager.GetString("MSG_PROCESSORTYPEUNIQUEMSG", resourceCulture);
            }
        }

        internal static string MSG_PROFILEDEPENDENCY
        {
            get
            {
                return ResourceManager.GetString("MSG_PROFILEDEPENDENCY", resourceCulture);
            }
        }

        internal static string MSG_PROFIT_MARGIN
        {
            get
            {
                return ResourceManager.GetString("MSG_PROFIT_MARGIN", resourceCulture);
            }
        }

        internal static string MSG_PROFIT_MARGIN_VALUE
        {
            get
            {
                return ResourceManager.GetString("MSG_PROFIT_MARGIN_VALUE", resourceCulture);
            }
        }

        internal static string MSG_PROFIT_MARGIN_VALUE_MAIN
        {
            get
            {
                return ResourceManager.GetString("MSG_PROFIT_MARGIN_VALUE_MAIN", resourceCulture);
            }
        }

        internal static string MSG_PURCHASE_ORDER_FOR
        {
            get
            {
                return ResourceManager.GetString("MSG_PURCHASE_ORDER_FOR", resourceCulture);
            }
        }

        internal static string MSG_PWD_CHANGED
        {
            get
            {
                return ResourceManager.GetString("MSG_PWD_CHANGED", resourceCulture);
            }
        }

        internal static string MSG_QSC_LOGIN
        {
            get
            {
                return ResourceManager.GetString("MSG_QSC_LOGIN", resourceCulture);
            }
        }

        internal static string MSG_QTYCOMM
        {
            get
            {
                return ResourceManager.GetString("MSG_QTYCOMM", resourceCulture);
            }
        }

        internal static string MSG_QTYONLAYWAY
        {
            get
            {
                return ResourceManager.GetString("MSG_QTYONLAYWAY", resourceCulture);
            }
        }

        internal static string MSG_QUANTITYPRICE_NONZERO
        {
            get
            {
                return ResourceManager.GetString("MSG_QUANTITYPRICE_NONZERO", resourceCulture);
            }
        }

        internal static string MSG_READCONFIG_FILE
        {
            get
            {
                return ResourceManager.GetString("MSG_READCONFIG_FILE", resourceCulture);
            }
        }

        internal static string MSG_RECOUNT
        {
            get
            {
                return ResourceManager.GetString("MSG_RECOUNT", resourceCulture);
            }
        }

        internal static string MSG_RECOUNT1
        {
            get
            {
                return ResourceManager.GetString("MSG_RECOUNT1", resourceCulture);
            }
        }

        internal static string MSG_REG_INF_ERR
        {
            get
            {
                return ResourceManager.GetString("MSG_REG_INF_ERR", resourceCulture);
            }
        }

        internal static string MSG_REG_INF_OK
        {
            get
            {
                return ResourceManager.GetString("MSG_REG_INF_OK", resourceCulture);
            }
        }

        internal static string MSG_REGISTER_NOT_ACTIVATED
        {
            get
            {
                return ResourceManager.GetString("MSG_REGISTER_NOT_ACTIVATED", resourceCulture);
            }
        }

        internal static string MSG_REGISTER_SAVE
        {
            get
            {
                return ResourceManager.GetString("MSG_REGISTER_SAVE", resourceCulture);
            }
        }

        internal static string MSG_REGISTERED_SUCCESSFULLY
        {
            get
            {
                return ResourceManager.GetString("MSG_REGISTERED_SUCCESSFULLY", resourceCulture);
            }
        }

        internal static string MSG_REGISTRATION_EXPIRED
        {
            get
            {
                return ResourceManager.GetString("MSG_REGISTRATION_EXPIRED", resourceCulture);
            }
        }

        internal static string MSG_REINDEX_SUCCESSFULLY
        {
            get
            {
                return ResourceManager.GetString("MSG_REINDEX_SUCCESSFULLY", resourceCulture);
            }
        }

        internal static string MSG_REMINDERPERIOD_MAXAGE_VAL
        {
            get
            {
                return ResourceManager.GetString("MSG_REMINDERPERIOD_MAXAGE_VAL", resourceCulture);
            }
        }

        internal static string MSG_REPORT_BASKET_ANALYSIS_SUM
        {
            get
            {
                return ResourceManager.GetString("MSG_REPORT_BASKET_ANALYSIS_SUM", resourceCulture);
            }
        }

        internal static string MSG_REPORT_CREATE
        {
            get
            {
                return ResourceManager.GetString("MSG_REPORT_CREATE", resourceCulture);
            }
        }

        internal static string MSG_REPORT_DELETE
        {
            get
            {
                return ResourceManager.GetString("MSG_REPORT_DELETE", resourceCulture);
            }
        }

        internal static string MSG_REPORT_EXISTS
        {
            get
            {
                return ResourceManager.GetString("MSG_REPORT_EXISTS", resourceCulture);
            }
        }

        internal static string MSG_REPORT_MEMORISED
        {
            get
            {
                return ResourceManager.GetString("MSG_REPORT_MEMORISED", resourceCulture);
            }
        }

        internal static string MSG_REPORTGENERATEDON
        {
            get
            {
                return ResourceManager.GetString("MSG_REPORTGENERATEDON", resourceCulture);
            }
        }

        internal static string MSG_REPORTNAME_BLANCK
        {
            get
            {
                return ResourceManager.GetString("MSG_REPORTNAME_BLANCK", resourceCulture);
            }
        }

        internal static string MSG_REQUIRED_NUMRICDIGIT
        {
            get
            {
                return ResourceManager.GetString("MSG_REQUIRED_NUMRICDIGIT", resourceCulture);
            }
        }

        internal static string MSG_REQUIRED_SPECIALCHARACTER
        {
            get
            {
                return ResourceManager.GetString("MSG_REQUIRED_SPECIALCHARACTER", resourceCulture);
            }
        }

        internal static string MSG_REQUIRED_UPPERCASELETTERNO
        {
            get
            {
                return ResourceManager.GetString("MSG_REQUIRED_UPPERCASELETTERNO", resourceCulture);
            }
        }

        internal static string MSG_RESET_STORE
        {
            get
            {
                return ResourceManager.GetString("MSG_RESET_STORE", resourceCulture);
            }
        }

        internal static string MSG_RESOURCE_FILE_GENERATED
        {
            get
            {
                return ResourceManager.GetString("MSG_RESOURCE_FILE_GENERATED", resourceCulture);
            }
        }

        internal static string MSG_RESTART_MANAGER_TO_EFFECTIVE_CHANGES
        {
            get
            {
                return ResourceManager.GetString("MSG_RESTART_MANAGER_TO_EFFECTIVE_CHANGES", resourceCulture);
            }
        }

        internal static string MSG_RESTORE_COMPLETE
        {
            get
            {
                return ResourceManager.GetString("MSG_RESTORE_COMPLETE", resourceCulture);
            }
        }

        internal static string MSG_MELDADEX_CONFIGURATION
        {
            get
            {
                return ResourceManager.GetString("MSG_MELDADEX_CONFIGURATION", resourceCulture);
            }
        }

        internal static string MSG_MELDADEX_INSTANCE
        {
            get
            {
                return ResourceManager.GetString("MSG_MELDADEX_INSTANCE", resourceCulture);
            }
        }

        internal static string MSG_MELDADEX_REGISTER_CONFIG
        {
            get
            {
                return ResourceManager.GetString("MSG_MELDADEX_REGISTER_CONFIG", resourceCulture);
            }
        }

        internal static string MSG_RMS_UTILITY_STORE
        {
            get
            {
                return ResourceManager.GetString("MSG_RMS_UTILITY_STORE", resourceCulture);
            }
        }

        internal static string MSG_RUNNINGCOUNT
        {
            get
            {
                return ResourceManager.GetString("MSG_RUNNINGCOUNT", resourceCulture);
            }
        }

        internal static string MSG_RUNNINGSALES
        {
            get
            {
                return ResourceManager.GetString("MSG_RUNNINGSALES", resourceCulture);
            }
        }

        internal static string MSG_SALESREP_DUP
        {
            get
            {
                return ResourceManager.GetString("MSG_SALESREP_DUP", resourceCulture);
            }
        }

        internal static string MSG_SALESREP_UNIQUENUM
        {
            get
            {
                return ResourceManager.GetString("MSG_SALESREP_UNIQUENUM", resourceCulture);
            }
        }

        internal static string MSG_SALESREPR_TITLE
        {
            get
            {
                return ResourceManager.GetString("MSG_SALESREPR_TITLE", resourceCulture);
            }
        }

        internal static string MSG_SAVED_SUCCESSFULLY
        {
            get
            {
                return ResourceManager.GetString("MSG_SAVED_SUCCESSFULLY", resourceCulture);
            }
        }

        internal static string MSG_SAVETASKPAD
        {
            get
            {
                return ResourceManager.GetString("MSG_SAVETASKPAD", resourceCulture);
            }
        }

        internal static string MSG_SEC_TEXT
        {
            get
            {
                return ResourceManager.GetString("MSG_SEC_TEXT", resourceCulture);
            }
        }

        internal static string MSG_SELECT_DEVICE
        {
            get
            {
                return ResourceManager.GetString("MSG_SELECT_DEVICE", resourceCulture);
            }
        }

        internal static string MSG_SELECT_DIFF_ITEM
        {
            get
            {
                return ResourceManager.GetString("MSG_SELECT_DIFF_ITEM", resourceCulture);
            }
        }

        internal static string MSG_SELECT_FILTER
        {
            get
            {
                return ResourceManager.GetString("MSG_SELECT_FILTER", resourceCulture);
            }
        }

        internal static string MSG_SELECT_ITEM
        {
            get
            {
                return ResourceManager.GetString("MSG_SELECT_ITEM", resourceCulture);
            }
        }

        internal static string MSG_SELECT_ITEM_TYPE
        {
            get
            {
                return ResourceManager.GetString("MSG_SELECT_ITEM_TYPE", resourceCulture);
            }
        }

        internal static string MSG_SELECT_NAME
        {
            get
            {
                return ResourceManager.GetString("MSG_SELECT_NAME", resourceCulture);
            }
        }

        internal static string MSG_SELECT_ORDER
        {
            get
            {
                return ResourceManager.GetString("MSG_SELECT_ORDER", resourceCulture);
            }
        }

        internal static string MSG_SELECT_PATH
        {
            get
            {
                return ResourceManager.GetString("MSG_SELECT_PATH", resourceCulture);
            }
        }

        internal static string MSG_SELECT1RECORD
        {
            get
            {
                return ResourceManager.GetString("MSG_SELECT1RECORD", resourceCulture);
            }
        }

        internal static string MSG_SELECTED_COL_GREATER_THAN_ZERO
        {
            get
            {
                return ResourceManager.GetString("MSG_SELECTED_COL_GREATER_THAN_ZERO", resourceCulture);
            }
        }

        internal static string MSG_SEPECIAL_CHAR_VAL_1
        {
            get
            {
                return ResourceManager.GetString("MSG_SEPECIAL_CHAR_VAL_1", resourceCulture);
            }
        }

        internal static string MSG_SEPECIAL_CHAR_VAL_2
        {
            get
            {
                return ResourceManager.GetString("MSG_SEPECIAL_CHAR_VAL_2", resourceCulture);
            }
        }

        internal static string MSG_SERVER_BLANK
        {
            get
            {
                return ResourceManager.GetString("MSG_SERVER_BLANK", resourceCulture);
            }
        }

        internal static string MSG_SERVER_TEST_CONN_SUCCESS
        {
            get
            {
                return ResourceManager.GetString("MSG_SERVER_TEST_CONN_SUCCESS", resourceCulture);
            }
        }

        internal static string MSG_SERVER_WRONG
        {
            get
            {
                return ResourceManager.GetString("MSG_SERVER_WRONG", resourceCulture);
            }
        }

        internal static string MSG_SHIPDATE
        {
            get
            {
                return ResourceManager.GetString("MSG_SHIPDATE", resourceCulture);
            }
        }

        internal static string MSG_SHIPPEDTO
        {
            get
            {
                return ResourceManager.GetString("MSG_SHIPPEDTO", resourceCulture);
            }
        }

        internal static string MSG_SHIPPING_DELETE
        {
            get
            {
                return ResourceManager.GetString("MSG_SHIPPING_DELETE", resourceCulture);
            }
        }

        internal static string MSG_SHIPPING_DELETE1
        {
            get
            {
                return ResourceManager.GetString("MSG_SHIPPING_DELETE1", resourceCulture);
            }
        }

        internal static string MSG_SHIPPING_DELETE11
        {
            get
            {
                return ResourceManager.GetString("MSG_SHIPPING_DELETE11", resourceCulture);
            }
        }

        internal static string MSG_SHIPPING_SAVE
        {
            get
            {
                return ResourceManager.GetString("MSG_SHIPPING_SAVE", resourceCulture);
            }
        }

        internal static string MSG_SMTP_EMAIL_SEND
        {
            get
            {
                return ResourceManager.GetString("MSG_SMTP_EMAIL_SEND", resourceCulture);
            }
        }

        internal static string MSG_SMTPSERVERDETAILS
        {
            get
            {
                return ResourceManager.GetString("MSG_SMTPSERVERDETAILS", resourceCulture);
            }
        }

        internal static string MSG_SQLSERVICE_CLOSE
        {
            get
            {
                return ResourceManager.GetString("MSG_SQLSERVICE_CLOSE", resourceCulture);
            }
        }

        internal static string MSG_STOCK_ADJUSMENT
        {
            get
            {
                return ResourceManager.GetString("MSG_STOCK_ADJUSMENT", resourceCulture);
            }
        }

        internal static string MSG_STORE_CHANGE
        {
            get
            {
                return ResourceManager.GetString("MSG_STORE_CHANGE", resourceCulture);
            }
        }

        internal static string MSG_STORE_SNAPSHOT_REPORT
        {
            get
            {
                return ResourceManager.GetString("MSG_STORE_SNAPSHOT_REPORT", resourceCulture);
            }
        }

        internal static string MSG_STOREID_CANNOT_ZERO
        {
            get
            {
                return ResourceManager.GetString("MSG_STOREID_CANNOT_ZERO", resourceCulture);
            }
        }

        internal static string MSG_SUCCESS
        {
            get
            {
                return ResourceManager.GetString("MSG_SUCCESS", resourceCulture);
            }
        }

        internal static string MSG_SUMMARY
        {
            get
            {
                return ResourceManager.GetString("MSG_SUMMARY", resourceCulture);
            }
        }

        internal static string MSG_SUPPLIERNAME_BLANK
        {
            get
            {
                return ResourceManager.GetString("MSG_SUPPLIERNAME_BLANK", resourceCulture);
            }
        }

        internal static string MSG_TABLES_UPDATED_SUCCESSFULLY
        {
            get
            {
                return ResourceManager.GetString("MSG_TABLES_UPDATED_SUCCESSFULLY", resourceCulture);
            }
        }

        internal static string MSG_TARE_CANNOT_DELETED
        {
            get
            {
                return ResourceManager.GetString("MSG_TARE_CANNOT_DELETED", resourceCulture);
            }
        }

        internal static string MSG_TASKPADNAME_NOTBLANK
        {
            get
            {
                return ResourceManager.GetString("MSG_TASKPADNAME_NOTBLANK", resourceCulture);
            }
        }

        internal static string MSG_TASKPADNAME_UNIQUE
        {
            get
            {
                return ResourceManager.GetString("MSG_TASKPADNAME_UNIQUE", resourceCulture);
            }
        }

        internal static string MSG_TAXID
        {
            get
            {
                return ResourceManager.GetString("MSG_TAXID", resourceCulture);
            }
        }

        internal static string MSG_TENDER_ACTIVETENDER
        {
            get
            {
                return ResourceManager.GetString("MSG_TENDER_ACTIVETENDER", resourceCulture);
            }
        }

        internal static string MSG_TENDER_CODENOTBLANK
        {
            get
            {
                return ResourceManager.GetString("MSG_TENDER_CODENOTBLANK", resourceCulture);
            }
        }

        internal static string MSG_TENDER_DESNOTBLANK
        {
            get
            {
                return ResourceManager.GetString("MSG_TENDER_DESNOTBLANK", resourceCulture);
            }
        }

        internal static string MSG_TENDER_INACTIVETENDER
        {
            get
            {
                return ResourceManager.GetString("MSG_TENDER_INACTIVETENDER", resourceCulture);
            }
        }

        internal static string MSG_TENDER_UNIQUEDATA
        {
            get
            {
                return ResourceManager.GetString("MSG_TENDER_UNIQUEDATA", resourceCulture);
            }
        }

        internal static string MSG_TENDER_VIAEDC
        {
            get
            {
                return ResourceManager.GetString("MSG_TENDER_VIAEDC", resourceCulture);
            }
        }

        internal static string MSG_THIS_POS_STATION_RESTARTED
        {
            get
            {
                return ResourceManager.GetString("MSG_THIS_POS_STATION_RESTARTED", resourceCulture);
            }
        }

        internal static string MSG_TILL_ANALYSIS_REPORT
        {
            get
            {
                return ResourceManager.GetString("MSG_TILL_ANALYSIS_REPORT", resourceCulture);
            }
        }

        internal static string MSG_TITLE_BACKUP_DATABASE
        {
            get
            {
                return ResourceManager.GetString("MSG_TITLE_BACKUP_DATABASE", resourceCulture);
            }
        }

        internal static string MSG_TITLE_CREATE_DATABASE
        {
            get
            {
                return ResourceManager.GetString("MSG_TITLE_CREATE_DATABASE", resourceCulture);
            }
        }

        internal static string MSG_TITLE_DATABASE_REINDEX
        {
            get
            {
                return ResourceManager.GetString("MSG_TITLE_DATABASE_REINDEX", resourceCulture);
            }
        }

        internal static string MSG_TITLE_DELETE_AUDIT_LOG
        {
            get
            {
                return ResourceManager.GetString("MSG_TITLE_DELETE_AUDIT_LOG", resourceCulture);
            }
        }

        internal static string MSG_TITLE_DELETE_TRANS
        {
            get
            {
                return ResourceManager.GetString("MSG_TITLE_DELETE_TRANS", resourceCulture);
            }
        }

        internal static string MSG_TITLE_FIX
        {
            get
            {
                return ResourceManager.GetString("MSG_TITLE_FIX", resourceCulture);
            }
        }

        internal static string MSG_TITLE_RESTORE_DATABASE
        {
            get
            {
                return ResourceManager.GetString("MSG_TITLE_RESTORE_DATABASE", resourceCulture);
            }
        }

        internal static string MSG_TITLE_SOA
        {
            get
            {
                return ResourceManager.GetString("MSG_TITLE_SOA", resourceCulture);
            }
        }

        internal static string MSG_TITLE_STORE_ADMIN
        {
            get
            {
                return ResourceManager.GetString("MSG_TITLE_STORE_ADMIN", resourceCulture);
            }
        }

        internal static string MSG_TOTAL
        {
            get
            {
                return ResourceManager.GetString("MSG_TOTAL", resourceCulture);
            }
        }

        internal static string MSG_TOTAL_COST
        {
            get
            {
                return ResourceManager.GetString("MSG_TOTAL_COST", resourceCulture);
            }
        }

        internal static string MSG_TOTAL_QUANTITY_SOLD
        {
            get
            {
                return ResourceManager.GetString("MSG_TOTAL_QUANTITY_SOLD", resourceCulture);
            }
        }

        internal static string MSG_TOTAL_SALES
        {
            get
            {
                return ResourceManager.GetString("MSG_TOTAL_SALES", resourceCulture);
            }
        }

        internal static string MSG_TOTALOVERALL
        {
            get
            {
                return ResourceManager.GetString("MSG_TOTALOVERALL", resourceCulture);
            }
        }

        internal static string MSG_TOTALSAVING
        {
            get
            {
                return ResourceManager.GetString("MSG_TOTALSAVING", resourceCulture);
            }
        }

        internal static string MSG_TOTALVISITS
        {
            get
            {
                return ResourceManager.GetString("MSG_TOTALVISITS", resourceCulture);
            }
        }

        internal static string MSG_TRACKINGNO
        {
            get
            {
                return ResourceManager.GetString("MSG_TRACKINGNO", resourceCulture);
            }
        }

        internal static string MSG_TRANSACTIONCOMPLETED
        {
            get
            {
                return ResourceManager.GetString("MSG_TRANSACTIONCOMPLETED", resourceCulture);
            }
        }

        internal static string MSG_TRANSACTIONDATE
        {
            get
            {
                return ResourceManager.GetString("MSG_TRANSACTIONDATE", resourceCulture);
            }
        }

        internal static string MSG_TRIAL_EXPIRED
        {
            get
            {
                return ResourceManager.GetString("MSG_TRIAL_EXPIRED", resourceCulture);
            }
        }

        internal static string MSG_TRIAL_PERIOD_EXPIRED
        {
            get
            {
                return ResourceManager.GetString("MSG_TRIAL_PERIOD_EXPIRED", resourceCulture);
            }
        }

        internal static string MSG_UNABLE_TO_CONNECT_TO_CENTRAL_SERVICE
        {
            get
            {
                return ResourceManager.GetString("MSG_UNABLE_TO_CONNECT_TO_CENTRAL_SERVICE", resourceCulture);
            }
        }

        internal static string MSG_UPDATE_FOR_ALL_TRANS
        {
            get
            {
                return ResourceManager.GetString("MSG_UPDATE_FOR_ALL_TRANS", resourceCulture);
            }
        }

        internal static string MSG_UPDATE_MATRIXCOMPONENT
        {
            get
            {
                return ResourceManager.GetString("MSG_UPDATE_MATRIXCOMPONENT", resourceCulture);
            }
        }

        internal static string MSG_UPDATE_STOCK
        {
            get
            {
                return ResourceManager.GetString("MSG_UPDATE_STOCK", resourceCulture);
            }
        }

        internal static string MSG_USERID_DUPLICATE
        {
            get
            {
                return ResourceManager.GetString("MSG_USERID_DUPLICATE", resourceCulture);
            }
        }

        internal static string MSG_VAL_DUPLICATE
        {
            get
            {
                return ResourceManager.GetString("MSG_VAL_DUPLICATE", resourceCulture);
            }
        }

        internal static string MSG_VAL_DUPLICATE1
        {
            get
            {
                return ResourceManager.GetString("MSG_VAL_DUPLICATE1", resourceCulture);
            }
        }

        internal static string MSG_VAL_DUPLICATE2
        {
            get
            {
                return ResourceManager.GetString("MSG_VAL_DUPLICATE2", resourceCulture);
            }
        }

        internal static string MSG_VAL_DUPLICATE3
        {
            get
            {
                return ResourceManager.GetString("MSG_VAL_DUPLICATE3", resourceCulture);
            }
        }

        internal static string MSG_VAL_INVALID
        {
            get
            {
                return ResourceManager.GetString("MSG_VAL_INVALID", resourceCulture);
            }
        }

        internal static string MSG_VAL_INVALID0
        {
            get
            {
                return ResourceManager.GetString("MSG_VAL_INVALID0", resourceCulture);
            }
        }

        internal static string MSG_VAL_INVALID1
        {
            get
            {
                return ResourceManager.GetString("MSG_VAL_INVALID1", resourceCulture);
            }
        }

        internal static string MSG_VAL_INVALID2
        {
            get
            {
                return ResourceManager.GetString("MSG_VAL_INVALID2", resourceCulture);
            }
        }

        internal static string MSG_VAL_INVALID3
        {
            get
            {
                return ResourceManager.GetString("MSG_VAL_INVALID3", resourceCulture);
            }
        }

        internal static string MSG_VAL_MUSTBE
        {
            get
            {
                return ResourceManager.GetString("MSG_VAL_MUSTBE", resourceCulture);
            }
        }

        internal static string MSG_VAL_MUSTBE1
        {
            get
            {
                return ResourceManager.GetString("MSG_VAL_MUSTBE1", resourceCulture);
            }
        }

        internal static string MSG_VAL_MUSTBE2
        {
            get
            {
                return ResourceManager.GetString("MSG_VAL_MUSTBE2", resourceCulture);
            }
        }

        internal static string MSG_VAL_MUSTBE3
        {
            get
            {
                return ResourceManager.GetString("MSG_VAL_MUSTBE3", resourceCulture);
            }
        }

        internal static string MSG_VAL_MUSTLESS
        {
            get
            {
                return ResourceManager.GetString("MSG_VAL_MUSTLESS", resourceCulture);
            }
        }

        internal static string MSG_VAL_MUSTMORE
        {
            get
            {
                return ResourceManager.GetString("MSG_VAL_MUSTMORE", resourceCulture);
            }
        }

        internal static string MSG_VAL_MUSTNOT
        {
            get
            {
                return ResourceManager.GetString("MSG_VAL_MUSTNOT", resourceCulture);
            }
        }

        internal static string MSG_VAL_MUSTNOT2
        {
            get
            {
                return ResourceManager.GetString("MSG_VAL_MUSTNOT2", resourceCulture);
            }
        }

        internal static string MSG_VAL_MUSTNOT3
        {
            get
            {
                return ResourceManager.GetString("MSG_VAL_MUSTNOT3", resourceCulture);
            }
        }

        internal static string MSG_VALIDATE_SERVER_PORT
        {
            get
            {
                return ResourceManager.GetString("MSG_VALIDATE_SERVER_PORT", resourceCulture);
            }
        }

        internal static string MSG_VALIDCURRENCY
        {
            get
            {
                return ResourceManager.GetString("MSG_VALIDCURRENCY", resourceCulture);
            }
        }

        internal static string MSG_VALIDEMAIL
        {
            get
            {
                return ResourceManager.GetString("MSG_VALIDEMAIL", resourceCulture);
            }
        }

        internal static string MSG_VALIDRESOURCE_ASSEMBLY
        {
            get
            {
                return ResourceManager.GetString("MSG_VALIDRESOURCE_ASSEMBLY", resourceCulture);
            }
        }

        internal static string MSG_VOUCHERID
        {
            get
            {
                return ResourceManager.GetString("MSG_VOUCHERID", resourceCulture);
            }
        }

        internal static string MSG_VOUCHERNUMBER
        {
            get
            {
                return ResourceManager.GetString("MSG_VOUCHERNUMBER", resourceCulture);
            }
        }

        internal static string MSG_WARN_CLOS_BATCH1
        {
            get
            {
                return ResourceManager.GetString("MSG_WARN_CLOS_BATCH1", resourceCulture);
            }
        }

        internal static string MSG_WARN_CLOS_BATCH2
        {
            get
            {
                return ResourceManager.GetString("MSG_WARN_CLOS_BATCH2", resourceCulture);
            }
        }

        internal static string MSG_WARN_COMM_BATCH1
        {
            get
            {
                return ResourceManager.GetString("MSG_WARN_COMM_BATCH1", resourceCulture);
            }
        }

        internal static string MSG_WARN_COMM_BATCH2
        {
            get
            {
                return ResourceManager.GetString("MSG_WARN_COMM_BATCH2", resourceCulture);
            }
        }

        internal static string MSG_WARN_NOT_SYNCH
        {
            get
            {
                return ResourceManager.GetString("MSG_WARN_NOT_SYNCH", resourceCulture);
            }
        }

        internal static string MSG_WARN_OPEN_BATCH1
        {
            get
            {
                return ResourceManager.GetString("MSG_WARN_OPEN_BATCH1", resourceCulture);
            }
        }

        internal static string MSG_WARN_OPEN_BATCH2
        {
            get
            {
                return ResourceManager.GetString("MSG_WARN_OPEN_BATCH2", resourceCulture);
            }
        }

        internal static string MSG_WARN_OPEN_BATCH3
        {
            get
            {
                return ResourceManager.GetString("MSG_WARN_OPEN_BATCH3", resourceCulture);
            }
        }

        internal static string MSG_WHILE_ATTEMPTING_TOREAD_FILE
        {
            get
            {
                return ResourceManager.GetString("MSG_WHILE_ATTEMPTING_TOREAD_FILE", resourceCulture);
            }
        }

        internal static string MSG_WIZ_ITEM_DUPLICATE
        {
            get
            {
                return ResourceManager.GetString("MSG_WIZ_ITEM_DUPLICATE", resourceCulture);
            }
        }

        internal static string MSG_WIZARD_ITEM_DUPLICATE
        {
            get
            {
                return ResourceManager.GetString("MSG_WIZARD_ITEM_DUPLICATE", resourceCulture);
            }
        }

        internal static string MSG_WIZARDSELECTLABELFORMAT
        {
            get
            {
                return ResourceManager.GetString("MSG_WIZARDSELECTLABELFORMAT", resourceCulture);
            }
        }

        internal static string MSG_WRONG_STORE
        {
            get
            {
                return ResourceManager.GetString("MSG_WRONG_STORE", resourceCulture);
            }
        }

        internal static string MSG_WS_ERROR
        {
            get
            {
                return ResourceManager.GetString("MSG_WS_ERROR", resourceCulture);
            }
        }

        internal static string MSG_XML_DOCUMENT
        {
            get
            {
                return ResourceManager.GetString("MSG_XML_DOCUMENT", resourceCulture);
            }
        }

        internal static string MSGALLOWEXPCHANGE
        {
            get
            {
                return ResourceManager.GetString("MSGALLOWEXPCHANGE", resourceCulture);
            }
        }

        internal static string MSGDISPLABELPREVIEW
        {
            get
            {
                return ResourceManager.GetString("MSGDISPLABELPREVIEW", resourceCulture);
            }
        }

        internal static string MSGDISPLAYSCANSCREEN
        {
            get
            {
                return ResourceManager.GetString("MSGDISPLAYSCANSCREEN", resourceCulture);
            }
        }

        internal static string MSGFILLINGREASONCODE
        {
            get
            {
                return ResourceManager.GetString("MSGFILLINGREASONCODE", resourceCulture);
            }
        }

        internal static string MSGSTOPEXPITEMSALE
        {
            get
            {
                return ResourceManager.GetString("MSGSTOPEXPITEMSALE", resourceCulture);
            }
        }

        internal static string MSGWARNEXPITEM
        {
            get
            {
                return ResourceManager.GetString("MSGWARNEXPITEM", resourceCulture);
            }
        }

        internal static System.Drawing.Icon Multi_License_Module_1_64
        {
            get
            {
                object obj = ResourceManager.GetObject("Multi_License_Module_1_64", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon multiStore_2_4A11
        {
            get
            {
                object obj = ResourceManager.GetObject("multiStore_2_4A11", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
    }
}
