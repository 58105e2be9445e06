/*
 * Checks whether the product described by Global.ApplicationSession is licensed and exposes the
 * result as read-only properties. IsValidLicense drives the check through AkControlKey. For
 * machine-specific keys, AkControlKey reads the stored product key from the database and has
 * ValidateProductKeyMachine check it with a late-bound COM object. For other keys it passes the
 * connection string to KeyManager, which fills in expiry, version, options and status by
 * reference. The session must hold the product number, secret code and key mode before the check
 * runs.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace MELDADEX.ProdLicense.Rules
{
	public class LicenseManagement
	{
		
		/// <summary>
		/// This is the same shared instance that every call to Session.Create returns.
		/// </summary>
		private Session mObjSession;
		private bool mRegistered;
		/// <summary>
		/// This is the sentinel for "no expiry date": ExpiryDate and DaysRemaining compare
		/// mExpiryDate against it.
		/// </summary>
		public DateTime cMinDate;
		private DateTime mExpiryDate;
		private byte mVersion ;
		private byte mOptions ;
        private EnumLicenseMode mLicenseMode;				
		private Int32 mFailReason;
		private string mCode;
		private const string EVALUATION_MODE = "Evaluation";
		private const string REGISTERED_MODE = "Registered";
		private const string UNREGISTERED_MODE = "Unregistered";
        private System.Version oObjAppSysLock;

        public LicenseManagement()
		{
			
			DateTime dtMaxDate = DateTime.MaxValue;
			
            mExpiryDate = TimeZoneInfo.ConvertTimeToUtc(DateTime.Parse(dtMaxDate.ToLongDateString()));

            mVersion = 15;
            mOptions = 255;
            cMinDate = DateTime.MinValue;
            oObjAppSysLock = null;
            mObjSession = Session.Create();

            // These values are the state before any check: unregistered, expiry equal to cMinDate
            // so ExpiryDate returns null, version 1, and every option bit set (255).
            mRegistered = false;
            mExpiryDate = cMinDate;
            mVersion = 1;
            mOptions = 255;
            mLicenseMode = EnumLicenseMode.LicenseModeUnregistered;
            mFailReason = 0;
        }
				
		public DateTime? ExpiryDate
		{
			get
			{
				DateTime? returnValue = null;
				
				// This returns null only while the expiry still equals the sentinel. AkControlKey
				// sets a real date as soon as it runs.
				if (mExpiryDate.Equals(cMinDate))
				{
					returnValue = null;
				}
				else
				{
					returnValue = mExpiryDate;
				}
				return returnValue;
			}
		}
		public bool Registered
		{
			get
			{
				return mRegistered;
			}				
		}
		public byte Version
		{
			get
			{
				return mVersion;
			}
			
		}
		public byte Options
		{
			get
			{
				return mOptions;
			}			
		}

        public EnumLicenseMode LicenseMode
		{
			get
			{
				return mLicenseMode;
			}			
		}
				
		public string LicenseModeDescription
		{
			get
			{
				string strReturn;				
				EnumLicenseMode enumLicenseMode = mLicenseMode;
				// Any enum value other than the three listed gives an empty string.
				switch (enumLicenseMode)
				{					
                    case EnumLicenseMode.LicenseModeRegistered:
						strReturn = REGISTERED_MODE;
						break;
                    case EnumLicenseMode.LicenseModeUnregistered:
						strReturn = UNREGISTERED_MODE;
						break;
                    case EnumLicenseMode.LicenseModeEvaluation:
						strReturn = EVALUATION_MODE;
						break;
					default:
						strReturn = "";
						break;
				}	
			
				return strReturn;
			}			
		}
				
		public string DaysRemaining
		{
			get
			{
				TimeSpan span;
				string daysRemaining;

				if (((DateTime)mExpiryDate).Equals(cMinDate))
				{
					daysRemaining = "";
				}
				else
				{
					DateTime dtDateNow = DateTime.Now;
													
					// The expiry is subtracted from now, so a future expiry gives a negative span.
					// Formatting the date to text and parsing it back uses the current culture and
					// drops fractions of a second.
					span = ((DateTime)dtDateNow).Subtract (System.Convert.ToDateTime (((DateTime)mExpiryDate).ToString()));

					// Hours is only the hour part of the span (0 to 23, negative when the span is
					// negative). For example, now 10 Jan 12:00 minus expiry 1 Jan 06:00 is 9 days
					// 6 hours, which gives "9". An expiry of 20 Jan 00:00 gives -12 hours and so
					// "", and an exact whole-day span also gives "".
					bool hourExsits = span.Hours > 0;
					if (hourExsits)
					{
						Int32 days = span.Days;
						daysRemaining = days.ToString();
					}
					else
						daysRemaining = "";
				}

				return daysRemaining;
			}			
		}
		public Int32 FailReason
		{
			get
			{
				return mFailReason;
			}			
		}
		public string Code
		{
			get
			{
				return mCode;
			}			
		}
		
		/// <summary>
		/// Runs the key check and returns whether the product is registered. The machine-specific
		/// path returns directly with the result of ValidateProductKeyMachine, which leaves
		/// Global.mRegistered, mFailReason and mLicenseMode unchanged. Only the KeyManager path
		/// updates those and switches the mode to registered on success. Database, COM and
		/// KeyManager exceptions are rethrown to the caller.
		/// </summary>
		private bool AkControlKey()
		{
			Int32 readStatus = 255;
			LicRequest newRecord;
            bool result;
            
            KeyManager objKeyManager = new KeyManager();
            objKeyManager.SoftwareKey = Global.ApplicationSession.SecretCode;

            objKeyManager.SoftwareID = Global.ApplicationSession.ProductNumber;

			readStatus = 255;
			// The expiry starts at a far-future date and is passed by reference to
			// KeyManager.Validate, which may replace it. The machine path leaves it at this value.
			mExpiryDate = new DateTime(9999, 12, 31);

            try
            {

                if (Global.ApplicationSession.keySpecific == KeySpecific.MachineSpecific)
                {

                    using (SqlConnection connection = new SqlConnection(Global.ApplicationSession.Database.ConnectionString))
                    {

                        connection.Open();
                        // Reads the stored key for the session's product number over a connection
                        // that is opened just for this call and disposed when the method returns.
                        string prodKey = Global.ApplicationSession.Command.GetProductKey(connection,Convert.ToInt32(Global.ApplicationSession.ProductNumber));
                        return ValidateProductKeyMachine(prodKey);

                    }

                }
                else
                    mRegistered = objKeyManager.Validate(Global.ApplicationSession.Database.ConnectionString, ref mExpiryDate, ref mVersion, ref mOptions, ref readStatus);

                Global.mRegistered = mRegistered;

                newRecord = new LicRequest();
                newRecord.Status = mRegistered.ToString();
                newRecord.Token = Global.Token;
                newRecord.Options = mOptions;
                newRecord.ExpDate = TimeZoneInfo.ConvertTimeToUtc(mExpiryDate).ToString();
                mFailReason = readStatus;

            }
            catch (Exception)
            {
                throw;
            }

            result = mRegistered;
			if(result) mLicenseMode = EnumLicenseMode.LicenseModeRegistered;
			return result;
		}

        /// <summary>
        /// Creates a COM key object from its ProgID and drives it by reflection. It sets the secret
        /// code, this machine's ID and the stored product key, then reads a property whose
        /// arguments are the expiry, version and options. The result is converted to bool and
        /// stored in mRegistered.
        /// </summary>
        private bool ValidateProductKeyMachine(string prodKey)
        {

            Type objType;
            Object obj;
            object[] param;
            Object returnValue;
            bool result;

            DateTime dtExpire = new DateTime(9999, 12, 31);

            
            objType = Type.GetTypeFromProgID("softlock12.Key");
            // If the ProgID is not registered, GetTypeFromProgID returns null and CreateInstance
            // throws.
            obj = Activator.CreateInstance(objType);

            param = new object[3];
            // The array holds boxed copies, so any values the COM property writes back stay in
            // param and never reach mExpiryDate, mVersion or mOptions.
            param[0] = dtExpire;
            param[1] = mVersion;
            param[2] = mOptions;

            objType.InvokeMember("SecretCode", System.Reflection.BindingFlags.SetProperty, null, obj, new object[] { Global.ApplicationSession.SecretCode });
            objType.InvokeMember("SoftwareCode", System.Reflection.BindingFlags.SetProperty, null, obj, new object[] { MachineIdentifier.GetMachineID() });

            objType.InvokeMember("LiberationKey", System.Reflection.BindingFlags.SetProperty, null, obj, new object[] { prodKey });
            // The property name comes from REGISTERED_MODE ("Registered"), so changing that
            // constant changes which COM member is read.
            returnValue = objType.InvokeMember(REGISTERED_MODE, System.Reflection.BindingFlags.GetProperty, null, obj, param);
            mRegistered = Convert.ToBoolean(returnValue);
            
            result = mRegistered;
            return result;

        }
		
		
		/// <summary>
		/// Runs the key check and reports true when the product is registered or the mode is
		/// evaluation. Exceptions from the check propagate to the caller.
		/// </summary>
		public bool IsValidLicense()
		{	
			AkControlKey();
			// This class only ever sets the mode to unregistered or registered, so here the result
			// follows mRegistered.
			bool result = mRegistered || EnumLicenseMode.LicenseModeEvaluation.Equals(mLicenseMode);

            if (result)
                return true;

			if (result && (TimeZoneInfo.ConvertTimeToUtc( DateTime.Now	) > mExpiryDate))
			  result = false;
			
            if (result && mVersion != 0 && Global.ApplicationSession.AppVersion > mVersion)
				result = false;
			
			return result;			
		}			
	}
}
