using System.Globalization;
using System.Resources;
using System.Diagnostics;
using System.ComponentModel;


[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
[DebuggerNonUserCodeAttribute()]
internal class AppResources
{
    private static ResourceManager resourceMan;
    
    private static CultureInfo resourceCulture;

    internal AppResources()
    {
    }

    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    internal static ResourceManager ResourceManager
    {
        get
        {
            if ((object.ReferenceEquals(resourceMan, null)))
            {
                ResourceManager temp = new ResourceManager("MELDADEX.ProdLicense.Rules.AppResource", typeof(AppResources).Assembly);
                resourceMan = temp;
            }
            return resourceMan;
        }
    }
    
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    internal static CultureInfo Culture
    {
        get
        {
            return resourceCulture;
        }
        set
        {
            resourceCulture = value;
        }
    }
    
    internal static string CmdActivate
    {
        get
        {
            return ResourceManager.GetString("CMD_ACTIVATE", resourceCulture);
        }
    }
    
    internal static string CmdClose
    {
        get
        {
            return ResourceManager.GetString("CMD_CLOSE", resourceCulture);
        }
    }
    
    internal static string CmdConfirm
    {
        get
        {
            return ResourceManager.GetString("CMD_CONFIRM", resourceCulture);
        }
    }
    
    internal static string CmdRegister
    {
        get
        {
            return ResourceManager.GetString("CMD_REGISTER", resourceCulture);
        }
    }
    
    internal static string CmdRenew
    {
        get
        {
            return ResourceManager.GetString("CMD_RENEW", resourceCulture);
        }
    }
    
    internal static string CustCantBlank
    {
        get
        {
            return ResourceManager.GetString("CUST_CANT_BLANK", resourceCulture);
        }
    }
    
    internal static string FrmCustRegProduct
    {
        get
        {
            return ResourceManager.GetString("FRM_CUST_REG_PRODUCT", resourceCulture);
        }
    }
    
    internal static string LblAddress
    {
        get
        {
            return ResourceManager.GetString("LBL_ADDRESS", resourceCulture);
        }
    }
    
    internal static string LblAvailableToRedeem
    {
        get
        {
            return ResourceManager.GetString("LBL_AVAILABLE_TO_REDEEM", resourceCulture);
        }
    }
    
    internal static string LblCityState
    {
        get
        {
            return ResourceManager.GetString("LBL_CITY_STATE", resourceCulture);
        }
    }
    
    internal static string LblContanctToReseller
    {
        get
        {
            return ResourceManager.GetString("LBL_CONTANCT_TO_RESELLER", resourceCulture);
        }
    }
    
    internal static string LblCustNo
    {
        get
        {
            return ResourceManager.GetString("LBL_CUST_NO", resourceCulture);
        }
    }
    
    internal static string LblEmailAddress
    {
        get
        {
            return ResourceManager.GetString("LBL_EMAIL_ADDRESS", resourceCulture);
        }
    }
    
    internal static string LblEnterStoreDetails
    {
        get
        {
            return ResourceManager.GetString("LBL_ENTER_STORE_DETAILS", resourceCulture);
        }
    }
    
    internal static string LblExpired
    {
        get
        {
            return ResourceManager.GetString("LBL_EXPIRED", resourceCulture);
        }
    }
    
    internal static string LblExpireOn
    {
        get
        {
            return ResourceManager.GetString("LBL_EXPIREON", resourceCulture);
        }
    }
    
    internal static string LblKeyRegisteredSuccessfully
    {
        get
        {
            return ResourceManager.GetString("LBL_KEY_REGISTERED_SUCCESSFULLY", resourceCulture);
        }
    }
    
    internal static string LblLicSubscription
    {
        get
        {
            return ResourceManager.GetString("LBL_LIC_SUBSCRIPTION", resourceCulture);
        }
    }
    
    internal static string LblNotReachServer
    {
        get
        {
            return ResourceManager.GetString("LBL_NOT_REACH_SERVER", resourceCulture);
        }
    }
    
    internal static string LblPhoneFax
    {
        get
        {
            return ResourceManager.GetString("LBL_PHONE_FAX", resourceCulture);
        }
    }
    
    internal static string LblProduct
    {
        get
        {
            return ResourceManager.GetString("LBL_PRODUCT", resourceCulture);
        }
    }
    
    internal static string LblProductCentralStore
    {
        get
        {
            return ResourceManager.GetString("LBL_PRODUCT_CENTRAL_STORE", resourceCulture);
        }
    }
    
    internal static string LblProductCentralUser
    {
        get
        {
            return ResourceManager.GetString("LBL_PRODUCT_CENTRAL_USER", resourceCulture);
        }
    }
    
    internal static string LblProductManager
    {
        get
        {
            return ResourceManager.GetString("LBL_PRODUCT_MANAGER", resourceCulture);
        }
    }
    
    internal static string LblProductPos
    {
        get
        {
            return ResourceManager.GetString("LBL_PRODUCT_POS", resourceCulture);
        }
    }
    
    internal static string LblQtyToRedeem
    {
        get
        {
            return ResourceManager.GetString("LBL_QTY_TO_REDEEM", resourceCulture);
        }
    }
    
    internal static string LblMeldadexLicensing
    {
        get
        {
            return ResourceManager.GetString("LBL_MELDADEX_LICENSING", resourceCulture);
        }
    }
    
    internal static string LblMeldadexLicensingServer
    {
        get
        {
            return ResourceManager.GetString("LBL_MELDADEX_LICENSING_SERVER", resourceCulture);
        }
    }
    
    internal static string LblSelectTerminals
    {
        get
        {
            return ResourceManager.GetString("LBL_SELECT_TERMINALS", resourceCulture);
        }
    }
    
    internal static string LblSetMax
    {
        get
        {
            return ResourceManager.GetString("LBL_SET_MAX", resourceCulture);
        }
    }
    
    internal static string LblStoreDetails
    {
        get
        {
            return ResourceManager.GetString("LBL_STORE_DETAILS", resourceCulture);
        }
    }
    
    internal static string LblStoreName
    {
        get
        {
            return ResourceManager.GetString("LBL_STORE_NAME", resourceCulture);
        }
    }
    
    internal static string LblSubscription
    {
        get
        {
            return ResourceManager.GetString("LBL_SUBSCRIPTION", resourceCulture);
        }
    }
    
    internal static string LblToken
    {
        get
        {
            return ResourceManager.GetString("LBL_TOKEN", resourceCulture);
        }
    }
    
    internal static string LblZipCountry
    {
        get
        {
            return ResourceManager.GetString("LBL_ZIP_COUNTRY", resourceCulture);
        }
    }
    
    internal static string MsgLicRegistered
    {
        get
        {
            return ResourceManager.GetString("MSG_LIC_REGISTERED", resourceCulture);
        }
    }
    
    internal static string MsgRegisteredSuccessfully
    {
        get
        {
            return ResourceManager.GetString("MSG_REGISTERED_SUCCESSFULLY", resourceCulture);
        }
    }
    
    internal static string MsgRetryOrContact
    {
        get
        {
            return ResourceManager.GetString("MSG_RETRY_OR_CONTACT", resourceCulture);
        }
    }
    
    internal static string TokenCantBlank
    {
        get
        {
            return ResourceManager.GetString("TOKEN_CANT_BLANK", resourceCulture);
        }
    }
    
    internal static string ValConfirmSeats
    {
        get
        {
            return ResourceManager.GetString("VAL_CONFIRM_SEATS", resourceCulture);
        }
    }
    
    internal static string ValEnterSeats
    {
        get
        {
            return ResourceManager.GetString("VAL_ENTER_SEATS", resourceCulture);
        }
    }
    
    internal static string ValEnterStoreDetails
    {
        get
        {
            return ResourceManager.GetString("VAL_ENTER_STORE_DETAILS", resourceCulture);
        }
    }
    
    internal static string ValInvalidCustNo
    {
        get
        {
            return ResourceManager.GetString("VAL_INVALID_CUST_NO", resourceCulture);
        }
    }
    
    internal static string ValInvalidEmail
    {
        get
        {
            return ResourceManager.GetString("VAL_INVALID_EMAIL", resourceCulture);
        }
    }
    
    internal static string ValInvalidTokenCustNo
    {
        get
        {
            return ResourceManager.GetString("VAL_INVALID_TOKEN_CUST_NO", resourceCulture);
        }
    }
    
    internal static string ValInvalidTokenLength
    {
        get
        {
            return ResourceManager.GetString("VAL_INVALID_TOKEN_LENGTH", resourceCulture);
        }
    }
    
    internal static string ValNumeric
    {
        get
        {
            return ResourceManager.GetString("VAL_NUMERIC", resourceCulture);
        }
    }
    
    internal static string ValNumericTerminals
    {
        get
        {
            return ResourceManager.GetString("VAL_NUMERIC_TERMINALS", resourceCulture);
        }
    }
    
    internal static string ValSeats
    {
        get
        {
            return ResourceManager.GetString("VAL_SEATS", resourceCulture);
        }
    }
}
