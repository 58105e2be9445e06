/*
 * Holds state and small helpers that every form shares. The connection string is resolved from the
 * IoC container's factory on each read, and the logged-in user is kept in a static property. It
 * also builds order numbers from a mask of two-letter codes, tests whether a value parses as a
 * number, shows warning boxes and reads the decimal digit count from the culture.
 */
using MELDADEX.Central.Manager.Interfaces.Data;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.Services;
using MELDADEX.Central.Models.Security;
using System;
using System.Collections.Generic;
using MELDADEX.APP.Resources;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MELDADEX.Central.Manager.WinUI.Helper;

namespace MELDADEX.Central.Manager.WinUI.Helper
{
    /// <summary>
    /// Specifies the Global class for define global methods.
    /// </summary>
    public static class Global
    {
        #region Properites
        
        // Gets the connection string for connect database
        public static String ConnectionString
        {
            get
            {
                // Nothing is cached here: each read resolves the factory and asks it for the
                // string again.
                var connFactory = ServiceFactory
                    .Default
                    .Resolve<IConnectionStringFactory>();

                return connFactory.GetConnectionString();
            }
        }

        /// <summary>
        /// This is static and shared by all callers, and it stays null until it is assigned.
        /// </summary>
        public static HQUserModel LoggedUser { get; set; }

        #endregion

        /// <summary>
        /// GetNewMaskOrder 
        /// </summary>
        /// <param name="strMaskP"></param>
        /// <param name="strMaskSepP"></param>
        /// <param name="strc1"></param>
        /// <param name="strc2"></param>
        /// <param name="strc3"></param>
        /// <param name="SeqNumber"></param>
        /// <returns></returns>
        public static string GetNewMaskOrder(string strMaskP, string strMaskSepP, string strc1, string strc2, string strc3, long SeqNumber)
        {
            StringBuilder strRet = new StringBuilder();

            // Separators are stripped so the mask becomes a plain run of two-character codes, e.g.
            // "C1-SN" with "-" becomes "C1SN".
            if (strMaskSepP.Trim().Length > 0)
            {
                strMaskP = strMaskP.Replace(strMaskSepP, "");
            }

            while (strMaskP.Length > 0)
            {
                // The separator goes before each token except the first. An unknown code still
                // gets a separator once output exists, but it appends nothing itself.
                if (strMaskSepP.Trim().Length > 0 & strRet.Length > 0)
                {
                    strRet.Append(strMaskSepP);
                }


                // The mask must hold whole two-character codes, because a single leftover
                // character makes Substring throw. Tracing "C1SN" with separator "-", strc1 "AB"
                // and SeqNumber 42 gives "AB-00000042".
                switch (strMaskP.Substring(0, 2))
                {
                    case "C1":
                        strRet.Append(strc1);
                        break;
                    case "C2":
                        strRet.Append(strc2);
                        break;
                    case "C3":
                        strRet.Append(strc3);
                        break;
                    case "SN":
                        // The "00000000" custom format pads to at least eight digits, and longer
                        // numbers print in full.
                        strRet.Append(SeqNumber.ToString(new string(Convert.ToChar("0"), 8)));
                        break;
                    case "SI":
                        // This always writes "000".
                        strRet.Append(0.ToString(new string(Convert.ToChar("0"), 3)));
                        break;
                    case "DA":
                        // The date comes from local time at the moment of the call.
                        strRet.Append(DateTime.Now.ToString("ddMMyy"));
                        break;
                    case "TI":
                        strRet.Append(DateTime.Now.ToString("HHmmss"));
                        break;

                }
                strMaskP = strMaskP.Remove(0, 2);
            }


            return strRet.ToString();
        }

        /// <summary>
        /// IsNumeric 
        /// </summary>
        /// <param name="Expression"></param>
        /// <returns></returns>
        public static bool IsNumeric(System.Object Expression)
        {
            double retNum;

            // NumberStyles.Any with the invariant format accepts signs, thousands commas,
            // exponents and parentheses, so "(1,234.5)" passes. A null value converts to an empty
            // string and fails.
            bool isNum = Double.TryParse(Convert.ToString(Expression), System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out retNum);
            return isNum;
        }

        /// <summary>
        /// Handles the validation.
        /// </summary>
        /// <param name="msg">The MSG.</param>
        internal static void HandleValidation(object msg)
        {
            MessageBox.Show(msg.ToString(), CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Get Digits after decimal for Number or currency
        /// </summary>
        /// <param name="isNumber">true for Number and false for currency</param>
        /// <returns></returns>
        public static int NumberOfDigitsAfterDecimal(Boolean isNumber)
        {
            int digits = 2;
            try
            {
                // Clearing the cached data makes regional setting changes made while running get
                // read again.
                System.Threading.Thread.CurrentThread.CurrentCulture.ClearCachedData();
                // This thread is never started; only its CurrentCulture is read.
                System.Threading.Thread thread = new System.Threading.Thread(() => { });
                if (thread.CurrentCulture != null)
                {
                    if (isNumber)
                    {
                        digits = thread.CurrentCulture.NumberFormat.NumberDecimalDigits;
                    }

                    else
                    {
                        digits = thread.CurrentCulture.NumberFormat.CurrencyDecimalDigits;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // Any failure falls back to two digits.
                digits = 2;
            }
            return digits;
        }
    }
}
