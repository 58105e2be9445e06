using System;
using System.ComponentModel;

using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Enumerations;
using SelneRia.POS.Core.Shared.MetaData;

namespace SelneRia.POS.Core.Shared.Contracts.Models
{
    /// <summary>
    /// This is the session-level security contract: it holds the cashier references and the login,
    /// password, permission and shutdown calls. Security_ValidatePassword returns true, false or
    /// null, each with a different meaning, and null means a wrong password. Callers must test all
    /// three values rather than treat the result as a plain bool.
    /// </summary>
    [InterfaceMetadata("ISecurity", "ISecurity", "E0DFF09A-8E79-40BF-BDD3-10D05B4F8DB5", true, false, "Model")]
    public interface ISecurity : IModel, INotifyPropertyChanged, SelneRia.POS.Core.Shared.Services.IService
    {
        #region Properties

        /// <summary>
        /// Cashier and CurrentCashier are separate properties of the same type, and the contract
        /// does not say they refer to the same object. The permission and shutdown calls take an
        /// optional currentCashier that defaults to null. Check which of the two the calling flow
        /// relies on.
        /// </summary>
        ICashier Cashier { get; set; }
        bool PasswordEncrypted { get; set; }
        bool IsShowing { get; set; }
        bool IsPromptedForSelectCustomerAlready { get; set; }
        ICashier CurrentCashier { get; set; }

        // required for InvokeCashierOverride
        ICashier PreviousCashier { get; set; }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Checks the user with an empty password.
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        bool? Security_CheckUserWithEmptyPassword(string userName);

        /// <summary>
        /// Returns whether or not the cashier has expired.
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        bool Security_CheckIfPasswordRequiresChange(string userName);

        /// <summary>
        /// 	<para>
        /// Cashier_CreateNewPassword() is called after the user has changed their password while logging in.
        /// </para>
        /// </summary>
        /// <param name="number"></param>
        /// <param name="newPassword"></param>
        /// <returns></returns>
        bool Cashier_CreateNewPassword(string number, string newPassword, out string reason);

        /// <summary>
        /// This method will not update old password
        /// </summary>        
        /// <param name="number">Cashier number (username)</param>
        /// <param name="newPassword">New password</param>
        /// <returns>if Cashier already exist, returns false</returns>
        bool Cashier_CreateNewCashierExt(string number, string newPassword, out string reason);

        /// <summary>
        /// 	<para>
        /// This method checks that the password for changing the cashier's password is valid.
        /// </para>
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="newPassword"></param>
        /// <returns></returns>
        bool Security_ValidateNewPassword(string userName, string newPassword, out string reason);

        /// <summary>
        /// The Security_ValidatePassword method logs the cashier into the POS system.
        /// </summary>
        /// <param name="number"></param>
        /// <param name="password"></param>
        /// <param name="isUpdateCashier">false- do not update the Cashier object in the session; 
        /// true - Update the cashier object in session even if the validation fails.</param>
        /// <returns>
        /// 	<para>
        /// returns true if validation succeeds out of the box.
        /// </para>
        /// 	<para>
        /// if returns false check value of POSSession.Cashier.PasswordLifeTime for the reason.
        /// </para>
        /// 	<para>
        /// if returns null - wrong password
        /// </para>
        /// </returns>
        bool? Security_ValidatePassword(string number, string password, bool isUpdateCashier);

        /// <summary>
        /// This method will fetch Cashier based on cashierNumber
        /// </summary>
        /// <param name="number">Cashier Number</param>
        /// <returns></returns>
        ICashier Security_GetCashierByCashierNumber(string number);

        /// <summary>
        /// Check whether the current user have access to the function by checking the cashier group
        /// </summary>
        /// <param name="action">User privilege to the action</param>
        /// <returns>If user have the acces return ture, false otherwise.</returns>
        bool Security_GetPermissionByUserPrivileges(UserPrivilegesEnum action, ICashier currentCashier = null);

        /// <summary>
        /// Return the id where the actual session is running
        /// </summary>
        /// <returns>Register ID </returns>
        int Security_GetRegisterID();

        /// <summary>
        /// Set the isLocked value to the selected cashier and save that value in database
        /// </summary>
        /// <param name="cashier">cahier whose locked value is to be updated</param>
        /// true if cashier is locked, false if cashier is unlocked
        void Security_UpdateCashier(bool valid, ICashier cashier);

        /// <summary>
        /// The cashier comes first and the flag second, the reverse of Security_UpdateCashier(bool,
        /// ICashier) above. Because the types differ, swapping the arguments in either call fails
        /// to compile rather than silently passing the wrong value.
        /// </summary>
        void Security_UpdateCashier_SetPasswordResetFlag(ICashier cashier, bool value);

        /// <summary>
        /// 	<para>
        /// Calling the security_ResetIdleTimeOut() method resets the idle timeout.
        /// </para>
        /// </summary>
        void Security_ResetIdleTimeOut();

        /// <summary>
        /// 	<para>
        /// The Security_InvokeLoginDialog() method pulls up the login dialog box.  The optional flag allows the login dialog to be closed without logging if needed.
        /// </para>
        /// </summary>
        /// <param name="canClose">if true then allow to close login window. False - do not allow.</param>
        void Security_InvokeLoginDialog(bool canClose = true);

        /// <summary>
        /// showSwitchMessage defaults to true, so a bare call passes true, and callers must pass
        /// false explicitly to change that. C# substitutes the default value into each call site at
        /// compile time.
        /// </summary>
        void Security_InvokeLicenseDialog(bool showSwitchMessage = true);

        /// <summary>
        /// 	<para>
        /// The Security_CashierOverride_InvokeLoginDialog() method pulls up the login dialog box for a cashier override.
        /// </para>
        /// </summary>
        void Security_CashierOverride_InvokeLoginDialog();

        /// <summary>
        /// 	<para>
        /// Call the security_StopIdleTimer() method to stop the idle timer from running.  The idle timer will not shut down when it is stopped.
        /// </para>
        /// </summary>
        void Security_StopIdleTimer();

        /// <summary>
        /// 	<para>
        /// The Security_ShutDown() method is called to shutdown the POS application.
        /// </para>
        /// </summary>
        /// <param name="bForce"></param>
        void Security_ShutDown(bool bForce = false, ICashier currentCashier = null);

        /// <summary>
        /// This takes the cashier's numeric ID, not the string Number used by the login and
        /// password methods. Passing a value parsed from that string looks up a different key.
        /// </summary>
        bool Security_CheckIfExistsCashierExternalByCashierID(int id);

        /// <summary>
        /// 	<para>
        /// The Security_SetCashierForTransaction() method sets a cashier that will handle the current transaction.
        /// </para>
        /// </summary>
        /// <param name="cashier">An object of ICashier type.</param>
        void Security_SetCashierForTransaction(ICashier cashier);

        /// <summary>
        /// 	<para>
        /// The Security_Logout() method logs a cashier out of the POS system.
        /// </para>
        /// </summary>
        void Security_Logout();

        /// <summary>
        /// 	<para>
        /// The Security_CashierOverride_LogOff() method is called to logoff from the current cashier from a supervisors authorization.
        /// </para>
        /// </summary>
        void Security_CashierOverride_LogOff();

        /// <summary>
        /// 	<para>
        /// The Security_GetExpriedDays() method is called to get the number of expired days for a cashier.
        /// </para>
        /// </summary>
        /// <param name="cashier">Cashier to be checked.</param>
        TimeSpan Security_GetExpriedDays(ICashier cashier);

        /// <summary>
        /// check whether the current Cashier has access to the loyalty program
        /// </summary>
        /// <param name="id">Cashier id</param>
        /// <returns></returns>
        bool Security_CheckAllowedToAccessTheLoyaltyProgramByCashierID(int id);

        #endregion Methods
    }
}
