/*
 * Builds and runs a WinForms card form for editing a password policy: expiry and reminder days,
 * password history count, account lockout attempts and period, and complexity rules for minimum
 * length and required character counts. Initialize creates the Infragistics editors and hooks the
 * shared card toolbar and the form's Load event. On load, the controller is initialised with this
 * object as its view model. The isCentralUser flag then picks one of two configuration models,
 * which is copied into the editors. Each editor has a Validating handler for its own range, and
 * CheckValidation re-checks every enabled rule on save. FillObject copies the editors back into a
 * model before each toolbar command, and the controller saves it.
 */
namespace MELDADEX.Central.Manager.WinUI.ViewManagers {
    using Infragistics.Win;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Win.UltraWinTabControl;
    using Infragistics.Win.UltraWinToolbars;
    using MELDADEX.APP.Forms.Helper;
    using MELDADEX.APP.Resources;
    using MELDADEX.Central.Manager.UiControllers;
    using MELDADEX.Central.Manager.ViewModels;
    using MELDADEX.Central.Manager.WinBase;
    using MELDADEX.Central.Manager.WinUI.Forms;
    using MELDADEX.Central.Manager.WinUI.Properties;
    using MELDADEX.Central.Models.Configuration;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Serves as the view manager that builds the form and also as the view model the controller
    /// talks to. The isCentralUser flag decides whether CentralConfigurationModel or
    /// ConfigurationModel is used during load, fill and save.
    /// </summary>
    public sealed class PasswordPolicyFormViewManager : IViewManager<PasswordPolicyForm>, IPasswordPolicyViewModel {
        #region IPasswordPolicyViewModel
        /// <summary>
        /// Backing field that the form logic reads directly. Assign through IsCentralUser so the
        /// controller receives the same value.
        /// </summary>
        private bool isCentralUser;
        public bool IsCentralUser {
            get => this.isCentralUser;
            // Copies each new value onto the controller when one is present. The controller comes
            // from the constructor, so the null check only matters if null was passed there.
            set {
                this.isCentralUser = value;
                if (this._controller != null) {
                    this._controller.IsCentralUser = value;
                }
            }
        }

        #endregion
        /// <summary>
        /// Any Validating handler that rejects a value sets this to true. Each save branch clears
        /// it before CheckValidation and saves only if it is still false afterwards.
        /// </summary>
        private bool _hasValidationError;
        /// <summary>
        /// Shared card shell that owns the toolbar and change tracking. Initialize hands it the
        /// form before the toolbar is configured.
        /// </summary>
        private readonly BaseCardViewManager _cardViewManager;
        /// <summary>
        /// Supplies the configuration models and performs initialisation, saving, refresh and
        /// record navigation.
        /// </summary>
        private readonly PasswordPolicyController _controller;
        /// <summary>
        /// Set in Initialize. CloseView, the Load handler and AssignLabel all use it, so Initialize
        /// must run first.
        /// </summary>
        private PasswordPolicyForm _form;
        private UltraTabControl ultraTC;
        private IContainer components;
        private UltraGroupBox grpPasswordExpiration;
        private UltraNumericEditor txtShowReminder;
        private UltraNumericEditor txtPasswordMaxAge;
        private UltraLabel lblShowReminder;
        private UltraLabel lblPasswordMaxAge;
        private UltraCheckEditor chkPasswordExpiryPeriodically;
        private UltraGroupBox grpPasswordHistory;
        private UltraNumericEditor txtPasswordNum;
        private UltraLabel lblPasswordNum;
        private UltraGroupBox grpAccountLockout;
        private UltraNumericEditor txtLockOutPeriod;
        private UltraNumericEditor txtFailLogonAttempts;
        private UltraCheckEditor chkAccountLockOut;
        private UltraLabel lblLockOutPeriod;
        private UltraLabel lblFailLogonAttempts;
        private UltraGroupBox grpPasswordComplexity;
        private UltraNumericEditor txtMinPassLength;
        private UltraCheckEditor chkEnforcePassComplexity;
        private UltraLabel lblMinPassLength;
        private UltraLabel lblRequ_SpecialCharacter;
        private UltraLabel lblRequ_NumericDigit;
        private UltraNumericEditor txtRequ_UpperCaseLetter;
        private UltraLabel lblRequ_UpperCaseLetter;
        private UltraNumericEditor txtRequ_SpecialCharacter;
        private UltraNumericEditor txtRequ_NumericDigit;
        /// <summary>
        /// Store-side model. It is taken from the controller on load and then overwritten field by
        /// field in FillObject, without being replaced.
        /// </summary>
        private ConfigurationModel _configuration;
        /// <summary>
        /// Central-side model. It is taken from the controller on load, replaced by a new instance
        /// on every FillObject call, and handed back to the controller on SAVE1.
        /// </summary>
        private CentralConfigurationModel _centralConfiguration;
        /// <summary>
        /// Maximum password age is 2 to 999 days. The reminder is 1 to 998 days, which matches the
        /// separate rule that the reminder must be strictly below the age: an age of 2 leaves only
        /// a reminder of 1.
        /// </summary>
        private const int Min_PasswordAge = 2;
        private const int Max_PasswordAge = 999;
        private const int Min_ShowReminder = 1;
        private const int Max_ShowReminder = 998;
        /// <summary>
        /// Failed logon attempts range from 1 to 5. The lockout period ranges from 1 to 1440
        /// minutes, which is 24 hours.
        /// </summary>
        private const int Min_FailLogonAttempts = 1;
        private const int Max_FailLogonAttempts = 5;
        private const int Min_LockOutPeriod_Min = 1;
        private const int Max_LockOutPeriod_Min = 1440;
        /// <summary>
        /// Minimum password length is 4 to 12. Each of the three required-character counts is 0 to
        /// 3, so together they reach at most 9.
        /// </summary>
        private const int Min_PasswordLength = 4;
        private const int Max_PasswordLength = 12;
        private const int Min_letterschars = 0;
        private const int Max_letterschars = 3;
        /// <summary>
        /// Number of saved passwords, from 0 to 100. Zero is accepted.
        /// </summary>
        private const int Min_NoOfPassSave = 0;
        private const int Max_NoOfPassSave = 100;
        /// <summary>
        /// Sum of the uppercase, digit and special-character counts, written by
        /// Calculate_Password_length. The minimum-length checks use it as an extra lower bound.
        /// While it is 0 or under 4, only the plain 4 to 12 range applies.
        /// </summary>
        private int PasswordLength;
        /// <summary>
        /// Stores the card shell and controller only. The controls are built later, in Initialize.
        /// </summary>
        public PasswordPolicyFormViewManager(BaseCardViewManager cardViewManager, PasswordPolicyController controller) {
            this._cardViewManager = cardViewManager;
            this._controller = controller;
        }

        public void CloseView() {
            // Requires Initialize to have set _form.
            this._form.Close();
        }

        /// <summary>
        /// Handler for the form's Load event, attached in Initialize. It awaits the controller
        /// before any configuration is read or any editor event is hooked.
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e) {
            // Initialises the controller with this object as its view model before isCentralUser
            // is read. Any value the controller assigns through IsCentralUser during this call is
            // therefore in place for the branch below.
            await this._controller.InitializeAsync(this);
            // Central and store users each read their own model. If that model is missing, the
            // same error is shown and the form closes before handlers are hooked or values loaded.
            if (this.isCentralUser) {
                this._centralConfiguration = this._controller.CentralConfiguration;
                if (this._centralConfiguration == null) {
                    MessageBox.Show(CentralResource.MSG_THERE_IS_NO_CONFIGURATION_FOR_HQ, CentralResource.LBL_CENTRAL_OPR_MANAGER,
                              MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.CloseView();
                    return;
                }
            } else {
                this._configuration = this._controller.Configuration;
                if (this._configuration == null) {
                    MessageBox.Show(CentralResource.MSG_THERE_IS_NO_CONFIGURATION_FOR_HQ, CentralResource.LBL_CENTRAL_OPR_MANAGER,
                              MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.CloseView();
                    return;
                }
            }

            // Of the listed tools, only the first save button and Close stay visible. Record
            // navigation, the other save variants and refresh are hidden on this form.
            this._cardViewManager.ToolBar.Tools["FIRST"].SharedProps.Visible = false;
            this._cardViewManager.ToolBar.Tools["PREV"].SharedProps.Visible = false;
            this._cardViewManager.ToolBar.Tools["NEXT"].SharedProps.Visible = false;
            this._cardViewManager.ToolBar.Tools["LAST"].SharedProps.Visible = false;
            this._cardViewManager.ToolBar.Tools["SAVE1"].SharedProps.Visible = true;
            this._cardViewManager.ToolBar.Tools["SAVE2"].SharedProps.Visible = false;
            this._cardViewManager.ToolBar.Tools["SAVE3"].SharedProps.Visible = false;
            this._cardViewManager.ToolBar.Tools["REFRESH"].SharedProps.Visible = false;
            // Captions come from AppResource, so the shared toolbar shows localised text for the
            // two visible commands.
            this._cardViewManager.ToolBar.Tools["SAVE1"].SharedProps.Caption = AppResource.TOOL_BTN_SAVE1;
            this._cardViewManager.ToolBar.Tools["CLOSE"].SharedProps.Caption = AppResource.CMD_CLOSE;
            // The checkbox handlers are subscribed before InitRecord and LoadPasswordPolicy.
            // Loading a true flag then raises CheckedChanged and enables that group's editors. A
            // flag loaded as false raises nothing, leaving the group disabled by InitRecord.
            this.chkPasswordExpiryPeriodically.CheckedChanged += new EventHandler(this.chkPasswordExpiryPeriodically_CheckedChanged);
            this.chkAccountLockOut.CheckedChanged += new EventHandler(this.chkAccountLockOut_CheckedChanged);
            this.chkEnforcePassComplexity.CheckedChanged += new EventHandler(this.chkEnforcePassComplexity_CheckedChanged);
            // Each editor gets its own range check on Validating. CausesValidation is set so that
            // moving focus between these editors runs the checks.
            this.txtPasswordMaxAge.Validating += new CancelEventHandler(this.txtPasswordMaxAge_Validating);
            this.txtPasswordMaxAge.CausesValidation = true;
            this.txtShowReminder.Validating += new CancelEventHandler(this.txtShowReminder_Validating);
            this.txtShowReminder.CausesValidation = true;
            this.txtFailLogonAttempts.Validating += new CancelEventHandler(this.txtFailLogonAttempts_Validating);
            this.txtFailLogonAttempts.CausesValidation = true;
            this.txtLockOutPeriod.Validating += new CancelEventHandler(this.txtLockOutPeriod_Validating);
            this.txtLockOutPeriod.CausesValidation = true;
            this.txtMinPassLength.Validating += new CancelEventHandler(this.txtMinPassLength_Validating);
            this.txtMinPassLength.CausesValidation = true;
            this.txtRequ_UpperCaseLetter.Validating += new CancelEventHandler(this.txtRequ_UpperCaseLetter_Validating);
            this.txtRequ_UpperCaseLetter.CausesValidation = true;
            this.txtRequ_NumericDigit.Validating += new CancelEventHandler(this.txtRequ_NumericDigit_Validating);
            this.txtRequ_NumericDigit.CausesValidation = true;
            this.txtRequ_SpecialCharacter.Validating += new CancelEventHandler(this.txtRequ_SpecialCharacter_Validating);
            this.txtRequ_SpecialCharacter.CausesValidation = true;
            this.txtPasswordNum.Validating += new CancelEventHandler(this.txtPasswordNum_Validating);
            this.txtPasswordNum.CausesValidation = true;
            // Sets the form title and labels and disables the optional groups. It must come before
            // loading so the loaded checkbox states decide what ends up enabled.
            this.InitRecord();
            // Copies the chosen model into the editors. The returned bool is always true and is
            // discarded.
            _ = this.LoadPasswordPolicy();
        }

        /// <summary>
        /// Re-runs the per-field rules on save in a fixed order: expiry, history, lockout,
        /// complexity. A group is checked only when its checkbox is ticked, except history, which
        /// has no checkbox. The first failure shows its message, focuses the offending editor and
        /// returns false, so the user sees one problem at a time.
        /// </summary>
        private bool CheckValidation() {
            // Expiry rules apply only while periodic expiry is ticked: a maximum age of 2 to 999
            // days, then a reminder of 1 to 998 days that is also strictly less than that age.
            if (this.chkPasswordExpiryPeriodically.Checked) {
                //Check For Valid Password Age
                if (Convert.ToInt32(this.txtPasswordMaxAge.Value) < Min_PasswordAge || Convert.ToInt32(this.txtPasswordMaxAge.Value) > Max_PasswordAge) {
                    if (Convert.ToInt32(this.txtPasswordMaxAge.Value) < Min_PasswordAge || Convert.ToInt32(this.txtPasswordMaxAge.Value) > Max_PasswordAge) {
                        // The field's CausesValidation is switched off while the message box takes
                        // focus and restored before focus returns. This keeps validation events
                        // from firing partway through this check. The same pattern repeats for
                        // every rule below.
                        this.txtPasswordMaxAge.CausesValidation = false;
                        Dialog.HandleValidation(string.Format(AppResource.MSG_PASSWORD_AGE_LIMIT, Min_PasswordAge, Max_PasswordAge));
                        this.txtPasswordMaxAge.CausesValidation = true;
                        // Focus goes back to the rejected editor so the user can correct it at
                        // once.
                        _ = this.txtPasswordMaxAge.Focus();
                        return false;
                    }
                }
                // Example: maximum age 30 with reminder 30 passes the range test but fails the
                // next test, because 30 >= 30. A reminder of 29 passes both.
                if (Convert.ToInt32(this.txtShowReminder.Value) < Min_ShowReminder ||
                     Convert.ToInt32(this.txtShowReminder.Value) > Max_ShowReminder) { //Check For Valid Show Reminder
                    this.txtShowReminder.CausesValidation = false;
                    Dialog.HandleValidation(string.Format(AppResource.MSG_PASSWORD_REMINDER_LIMIT, Min_ShowReminder, Max_ShowReminder));
                    this.txtShowReminder.CausesValidation = true;
                    _ = this.txtShowReminder.Focus();
                    return false;
                } else if (Convert.ToInt32(this.txtShowReminder.Value) >= Convert.ToInt32(this.txtPasswordMaxAge.Value)) {
                    //Check For Valid Show Reminder
                    this.txtShowReminder.CausesValidation = false;
                    // The reminder-versus-age message has no placeholders, unlike the range
                    // messages, which receive their bounds through string.Format.
                    Dialog.HandleValidation(AppResource.MSG_REMINDERPERIOD_MAXAGE_VAL);
                    this.txtShowReminder.CausesValidation = true;
                    _ = this.txtShowReminder.Focus();
                    return false;
                }
            }
            // Password history has no enabling checkbox, so it is checked on every save. The
            // message passes a literal 0, the same value as Min_NoOfPassSave.
            if (Convert.ToInt32(this.txtPasswordNum.Value) < Min_NoOfPassSave || Convert.ToInt32(this.txtPasswordNum.Value) > Max_NoOfPassSave) {
                //Check For Valid No Of Password
                this.txtPasswordNum.CausesValidation = false;
                Dialog.HandleValidation(string.Format(AppResource.MSG_NOPASSWORDSAVE, 0, Max_NoOfPassSave));
                this.txtPasswordNum.CausesValidation = true;
                _ = this.txtPasswordNum.Focus();
                return false;
            }

            //Check For Valid Account Lockout Policy
            if (this.chkAccountLockOut.Checked) {
                // Lockout rules apply only while lockout is ticked: 1 to 5 failed attempts, then a
                // period of 1 to 1440 minutes.
                if (Convert.ToInt32(this.txtFailLogonAttempts.Value) < Min_FailLogonAttempts ||
                    Convert.ToInt32(this.txtFailLogonAttempts.Value) > Max_FailLogonAttempts) { //Check For Valid Fail Logon Attemps
                    this.txtFailLogonAttempts.CausesValidation = false;
                    Dialog.HandleValidation(string.Format(AppResource.MSG_LOGON_ATTEMPTS, Min_FailLogonAttempts, Max_FailLogonAttempts));
                    this.txtFailLogonAttempts.CausesValidation = true;
                    _ = this.txtFailLogonAttempts.Focus();
                    return false;
                }
                if (Convert.ToInt32(this.txtLockOutPeriod.Value) < Min_LockOutPeriod_Min ||
                    Convert.ToInt32(this.txtLockOutPeriod.Value) > Max_LockOutPeriod_Min) { //Check For Valid Lock Out Period
                    this.txtLockOutPeriod.CausesValidation = false;
                    Dialog.HandleValidation(string.Format(AppResource.MSG_LOCKOUT_PERIOD, Min_LockOutPeriod_Min, Max_LockOutPeriod_Min));
                    this.txtLockOutPeriod.CausesValidation = true;
                    _ = this.txtLockOutPeriod.Focus();
                    return false;
                }
            }

            //Check For Valid Password Complexity
            if (this.chkEnforcePassComplexity.Checked) {
                // Fails when the length is outside 4 to 12 or below PasswordLength. Example: with
                // PasswordLength 6, an entry of 5 fails and the message shows 6 to 12. With
                // PasswordLength 0, an entry of 3 fails and the message shows 4 to 12.
                if (Convert.ToInt32(this.txtMinPassLength.Value) < Min_PasswordLength || Convert.ToInt32(this.txtMinPassLength.Value) > Max_PasswordLength ||
                     Convert.ToInt32(this.txtMinPassLength.Value) < this.PasswordLength) {
                    //Check For Valid Minimum Password Length
                    if (this.PasswordLength == 0 || this.PasswordLength < Min_PasswordLength) {
                        // Branch for PasswordLength 0 or under 4: the message uses the fixed 4 to
                        // 12 range. The editor is then set to 4 before it regains focus.
                        this.txtMinPassLength.CausesValidation = false;
                        Dialog.HandleValidation(string.Format(AppResource.MSG_PASS_LIMIT, Min_PasswordLength, Max_PasswordLength));
                        this.txtMinPassLength.CausesValidation = true;
                        this.txtMinPassLength.Value = Min_PasswordLength;
                        _ = this.txtMinPassLength.Focus();
                        return false;
                    } else {
                        // Branch for PasswordLength 4 or more: that sum becomes the lower bound
                        // shown in the message. As in the other branch, the editor is set to
                        // Min_PasswordLength.
                        this.txtMinPassLength.CausesValidation = false;
                        Dialog.HandleValidation(string.Format(AppResource.MSG_PASS_LIMIT, this.PasswordLength, Max_PasswordLength));
                        this.txtMinPassLength.CausesValidation = true;
                        this.txtMinPassLength.Value = Min_PasswordLength;
                        _ = this.txtMinPassLength.Focus();
                        return false;
                    }
                }
                // Each required count must be 0 to 3. The three checks run in the order uppercase,
                // digit, special, and their messages pass a literal 0 equal to Min_letterschars.
                if (Convert.ToInt32(this.txtRequ_UpperCaseLetter.Value) < Min_letterschars ||
                    Convert.ToInt32(this.txtRequ_UpperCaseLetter.Value) > Max_letterschars) { //Check For Valid Upper Case Letter
                    this.txtRequ_UpperCaseLetter.CausesValidation = false;
                    Dialog.HandleValidation(string.Format(AppResource.MSG_REQUIRED_UPPERCASELETTERNO, 0, Max_letterschars));
                    this.txtRequ_UpperCaseLetter.CausesValidation = true;
                    _ = this.txtRequ_UpperCaseLetter.Focus();
                    return false;
                }
                if (Convert.ToInt32(this.txtRequ_NumericDigit.Value) < Min_letterschars ||
                    Convert.ToInt32(this.txtRequ_NumericDigit.Value) > Max_letterschars) { //Check For Valid Numeric Digit
                    this.txtRequ_NumericDigit.CausesValidation = false;
                    Dialog.HandleValidation(string.Format(AppResource.MSG_REQUIRED_NUMRICDIGIT, 0, Max_letterschars));
                    this.txtRequ_NumericDigit.CausesValidation = true;
                    _ = this.txtRequ_NumericDigit.Focus();
                    return false;
                }
                if (Convert.ToInt32(this.txtRequ_SpecialCharacter.Value) < Min_letterschars ||
                    Convert.ToInt32(this.txtRequ_SpecialCharacter.Value) > Max_letterschars) { //Check For Valid Special Character
                    this.txtRequ_SpecialCharacter.CausesValidation = false;
                    Dialog.HandleValidation(string.Format(AppResource.MSG_REQUIRED_SPECIALCHARACTER, 0, Max_letterschars));
                    this.txtRequ_SpecialCharacter.CausesValidation = true;
                    _ = this.txtRequ_SpecialCharacter.Focus();
                    return false;
                } else if (Convert.ToInt32(this.txtRequ_UpperCaseLetter.Value) + Convert.ToInt32(this.txtRequ_NumericDigit.Value) +
                    Convert.ToInt32(this.txtRequ_SpecialCharacter.Value) >= Convert.ToInt32(this.txtMinPassLength.Value)) {
                    // Reached only when all three counts are in range. Together they must be
                    // strictly less than the minimum length. Example: 2 uppercase, 1 digit and 1
                    // special sum to 4, so a minimum length of 4 fails and 5 passes. Validation is
                    // paused on all three editors, and focus goes to the uppercase one.
                    this.txtRequ_UpperCaseLetter.CausesValidation = false;
                    this.txtRequ_NumericDigit.CausesValidation = false;
                    this.txtRequ_SpecialCharacter.CausesValidation = false;
                    Dialog.HandleValidation(AppResource.MSG_Check_SUMOF_UPPERCASE_NUMERIC_SPECIAL_CHARACTERS);
                    this.txtRequ_UpperCaseLetter.CausesValidation = true;
                    this.txtRequ_NumericDigit.CausesValidation = true;
                    this.txtRequ_SpecialCharacter.CausesValidation = true;
                    _ = this.txtRequ_UpperCaseLetter.Focus();
                    return false;
                }
            }
            // Every enabled rule passed. The caller still consults _hasValidationError before
            // saving.
            return true;
        }

        /// <summary>
        /// Handles every tool on the shared card toolbar. FillObject runs first for every key, so
        /// the model mirrors the editors even for commands that do not save. For central users this
        /// builds a new CentralConfigurationModel on each click.
        /// </summary>
        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e) {
            this.FillObject();
            switch (e.Tool.Key) {
                // SAVE1 validates, saves, and closes the form on success. If the controller
                // returns an error message, the save buttons are refreshed and the form stays
                // open.
                case "SAVE1":
                    // Cleared before CheckValidation, so only a Validating rejection during this
                    // click can block the save.
                    this._hasValidationError = false;
                    if (!this.CheckValidation())
                        return;
                    if (!this._hasValidationError) {
                        if (this.isCentralUser) {
                            // FillObject replaced _centralConfiguration, so the new model is
                            // handed to the controller before saving. The store branch instead
                            // relies on _configuration being the object read from the controller
                            // at load, filled in place.
                            this._controller.CentralConfiguration = this._centralConfiguration;
                            // A null result means the save went through. Any other value is the
                            // text shown to the user.
                            string errorMessage = await this._controller.TrySaveOrGetErrorMessageAsync();
                            if (errorMessage != null) {
                                this._cardViewManager.changeTracking.RefreshSaveButtons();
                                _ = MessageBox.Show(errorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        } else {
                            string errorMessage = await this._controller.TrySaveOrGetErrorMessageAsync();
                            if (errorMessage != null) {
                                this._cardViewManager.changeTracking.RefreshSaveButtons();
                                _ = MessageBox.Show(errorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }
                        // Closing happens only after a successful save, whichever user type is
                        // active.
                        this._form.Close();
                        return;
                    }
                    break;

                //Save and New
                case "SAVE2":
                    // SAVE2 and SAVE3 are ignored for central users. For store users they validate
                    // and save, then keep the form open, reset the change-tracking cache and
                    // re-initialise the controller. They differ only in SAVE2 passing
                    // explicitValue: true when refreshing the save buttons after a failed save.
                    if (this.isCentralUser) {
                        return;
                    }
                    this._hasValidationError = false;
                    if (!this.CheckValidation())
                        return;
                    if (!this._hasValidationError) {
                        string errorMessage = await this._controller.TrySaveOrGetErrorMessageAsync();
                        if (errorMessage != null) {
                            this._cardViewManager.changeTracking.RefreshSaveButtons(explicitValue: true);
                            _ = MessageBox.Show(errorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        // The cache is cleared first, then the controller is re-initialised with
                        // this view model, all while the form stays open.
                        this._cardViewManager.changeTracking.ResetCache();
                        await this._controller.InitializeAsync(this);
                        return;
                    }
                    break;

                case "SAVE3":
                    if (this.isCentralUser) {
                        return;
                    }
                    this._hasValidationError = false;
                    if (!this.CheckValidation())
                        return;
                    if (!this._hasValidationError) {
                        string errorMessage = await this._controller.TrySaveOrGetErrorMessageAsync();
                        if (errorMessage != null) {
                            this._cardViewManager.changeTracking.RefreshSaveButtons();
                            _ = MessageBox.Show(errorMessage, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        this._cardViewManager.changeTracking.ResetCache();
                        await this._controller.InitializeAsync(this);
                        return;
                    }
                    break;

                // Refresh and the four navigation keys are ignored for central users. For store
                // users they are forwarded to the matching controller call.
                case "Refresh":
                    if (this.isCentralUser) {
                        return;
                    }
                    await this._controller.RefreshDataAsync();
                    break;
                //Move Previous
                case "PREV":
                    if (this.isCentralUser) {
                        return;
                    }
                    await this._controller.PrevAsync();
                    break;

                //Move Next
                case "NEXT":
                    if (this.isCentralUser) {
                        return;
                    }
                    await this._controller.NextAsync();
                    break;

                //Move First
                case "FIRST":
                    if (this.isCentralUser) {
                        return;
                    }
                    await this._controller.FirstAsync();
                    break;

                //Move Last
                case "LAST":
                    if (this.isCentralUser) {
                        return;
                    }
                    await this._controller.LastAsync();
                    break;

                // Any other key does nothing here beyond the FillObject call at the top.
                default:
                    break;
            }
        }

        /// <summary>
        /// Must run before the form loads. It stores the form, lets the card view manager set up
        /// the shared toolbar on it, builds the group boxes and editors in designer style, and
        /// subscribes the ToolClick and Load handlers.
        /// </summary>
        public void Initialize(PasswordPolicyForm form, IContainer container) {
            this._form = form;
            // Card initialisation comes first because the toolbar configured below belongs to the
            // card view manager.
            this._cardViewManager.Initialize(this._form, container);
            // Two separate Appearance objects hold the same icon, one for the application menu
            // content area and one for its header.
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.ultraTC = new UltraTabControl();
            this.grpPasswordExpiration = new UltraGroupBox();
            this.txtShowReminder = new UltraNumericEditor();
            this.txtPasswordMaxAge = new UltraNumericEditor();
            this.lblShowReminder = new UltraLabel();
            this.lblPasswordMaxAge = new UltraLabel();
            this.chkPasswordExpiryPeriodically = new UltraCheckEditor();
            this.grpPasswordHistory = new UltraGroupBox();
            this.txtPasswordNum = new UltraNumericEditor();
            this.lblPasswordNum = new UltraLabel();
            this.grpAccountLockout = new UltraGroupBox();
            this.txtLockOutPeriod = new UltraNumericEditor();
            this.txtFailLogonAttempts = new UltraNumericEditor();
            this.chkAccountLockOut = new UltraCheckEditor();
            this.lblLockOutPeriod = new UltraLabel();
            this.lblFailLogonAttempts = new UltraLabel();
            this.grpPasswordComplexity = new UltraGroupBox();
            this.txtRequ_SpecialCharacter = new UltraNumericEditor();
            this.txtRequ_NumericDigit = new UltraNumericEditor();
            this.lblRequ_SpecialCharacter = new UltraLabel();
            this.lblRequ_NumericDigit = new UltraLabel();
            this.txtRequ_UpperCaseLetter = new UltraNumericEditor();
            this.lblRequ_UpperCaseLetter = new UltraLabel();
            this.txtMinPassLength = new UltraNumericEditor();
            this.chkEnforcePassComplexity = new UltraCheckEditor();
            this.lblMinPassLength = new UltraLabel();
            ((ISupportInitialize)this.grpPasswordExpiration).BeginInit();
            // Each control is placed in BeginInit, with layout suspended, while its properties are
            // set. The matching EndInit, ResumeLayout and PerformLayout calls at the end apply
            // everything in one pass.
            this.grpPasswordExpiration.SuspendLayout();
            ((ISupportInitialize)this.txtShowReminder).BeginInit();
            ((ISupportInitialize)this.txtPasswordMaxAge).BeginInit();
            ((ISupportInitialize)this.chkPasswordExpiryPeriodically).BeginInit();
            ((ISupportInitialize)this.grpPasswordHistory).BeginInit();
            this.grpPasswordHistory.SuspendLayout();
            ((ISupportInitialize)this.txtPasswordNum).BeginInit();
            ((ISupportInitialize)this.grpAccountLockout).BeginInit();
            this.grpAccountLockout.SuspendLayout();
            ((ISupportInitialize)this.txtLockOutPeriod).BeginInit();
            ((ISupportInitialize)this.txtFailLogonAttempts).BeginInit();
            ((ISupportInitialize)this.chkAccountLockOut).BeginInit();
            ((ISupportInitialize)this.grpPasswordComplexity).BeginInit();
            this.grpPasswordComplexity.SuspendLayout();
            ((ISupportInitialize)this.txtRequ_SpecialCharacter).BeginInit();
            ((ISupportInitialize)this.txtRequ_NumericDigit).BeginInit();
            ((ISupportInitialize)this.txtRequ_UpperCaseLetter).BeginInit();
            ((ISupportInitialize)this.txtMinPassLength).BeginInit();
            ((ISupportInitialize)this.chkEnforcePassComplexity).BeginInit();
            ((ISupportInitialize)this._cardViewManager.ToolBar).BeginInit();
            ((ISupportInitialize)this.ultraTC).BeginInit();
            this.ultraTC.SuspendLayout();
            this._form.SuspendLayout();
            this._cardViewManager.ToolBar.MenuSettings.ForceSerialization = true;
            appearance1.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance1;
            appearance2.Image = "SelneRia_Large 32.ico";
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance2;
            this._cardViewManager.ToolBar.Ribbon.Visible = true;
            // The ribbon is shown, but the toolbar cannot be customised, docked at the bottom or
            // sides, floated or hidden.
            this._cardViewManager.ToolBar.ToolbarSettings.AllowCustomize = DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockBottom = DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockLeft = DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockRight = DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowFloating = DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowHiding = DefaultableBoolean.False;
            // Every tool click on the shared toolbar, whatever its key, is routed to
            // OnToolBarToolClick.
            this._cardViewManager.ToolBar.ToolClick += new ToolClickEventHandler(this.OnToolBarToolClick);
            // grpPasswordExpiration
            this.grpPasswordExpiration.Controls.Add(this.txtShowReminder);
            this.grpPasswordExpiration.Controls.Add(this.txtPasswordMaxAge);
            this.grpPasswordExpiration.Controls.Add(this.lblShowReminder);
            this.grpPasswordExpiration.Controls.Add(this.lblPasswordMaxAge);
            this.grpPasswordExpiration.Controls.Add(this.chkPasswordExpiryPeriodically);
            // Group and label texts set here are defaults. AssignLabel replaces them with resource
            // strings during load.
            this.grpPasswordExpiration.Location = new System.Drawing.Point(16, 159);
            this.grpPasswordExpiration.Name = "grpPasswordExpiration";
            this.grpPasswordExpiration.Size = new System.Drawing.Size(401, 98);
            this.grpPasswordExpiration.TabIndex = 9;
            this.grpPasswordExpiration.Text = "Password Expiration";
            // txtShowReminder
            this.txtShowReminder.Location = new System.Drawing.Point(306, 69);
            this.txtShowReminder.Name = "txtShowReminder";
            // A blank prompt character keeps an empty numeric editor free of placeholder marks.
            // Every numeric editor below uses the same setting.
            this.txtShowReminder.PromptChar = ' ';
            this.txtShowReminder.Size = new System.Drawing.Size(60, 21);
            this.txtShowReminder.TabIndex = 2;
            // txtPasswordMaxAge
            this.txtPasswordMaxAge.Location = new System.Drawing.Point(306, 43);
            this.txtPasswordMaxAge.Name = "txtPasswordMaxAge";
            this.txtPasswordMaxAge.PromptChar = ' ';
            this.txtPasswordMaxAge.Size = new System.Drawing.Size(60, 21);
            this.txtPasswordMaxAge.TabIndex = 1;
            // lblShowReminder
            this.lblShowReminder.Location = new System.Drawing.Point(23, 69);
            this.lblShowReminder.Name = "lblShowReminder";
            this.lblShowReminder.Size = new System.Drawing.Size(277, 23);
            this.lblShowReminder.TabIndex = 2;
            this.lblShowReminder.Text = "Show reminder ( days before )";
            // lblPasswordMaxAge
            this.lblPasswordMaxAge.Location = new System.Drawing.Point(23, 43);
            this.lblPasswordMaxAge.Name = "lblPasswordMaxAge";
            this.lblPasswordMaxAge.Size = new System.Drawing.Size(277, 23);
            this.lblPasswordMaxAge.TabIndex = 1;
            this.lblPasswordMaxAge.Text = "Maximum age of password (days)";
            // chkPasswordExpiryPeriodically
            this.chkPasswordExpiryPeriodically.Location = new System.Drawing.Point(7, 20);
            this.chkPasswordExpiryPeriodically.Name = "chkPasswordExpiryPeriodically";
            this.chkPasswordExpiryPeriodically.Size = new System.Drawing.Size(293, 20);
            this.chkPasswordExpiryPeriodically.TabIndex = 0;
            this.chkPasswordExpiryPeriodically.Text = "Password expire periodically";
            // grpPasswordHistory
            this.grpPasswordHistory.Controls.Add(this.txtPasswordNum);
            this.grpPasswordHistory.Controls.Add(this.lblPasswordNum);
            this.grpPasswordHistory.Location = new System.Drawing.Point(16, 262);
            this.grpPasswordHistory.Name = "grpPasswordHistory";
            this.grpPasswordHistory.Size = new System.Drawing.Size(401, 61);
            this.grpPasswordHistory.TabIndex = 10;
            this.grpPasswordHistory.Text = "Password history to prevent reuse";
            // txtPasswordNum
            this.txtPasswordNum.Location = new System.Drawing.Point(306, 27);
            this.txtPasswordNum.Name = "txtPasswordNum";
            this.txtPasswordNum.PromptChar = ' ';
            this.txtPasswordNum.Size = new System.Drawing.Size(60, 21);
            this.txtPasswordNum.TabIndex = 0;
            // lblPasswordNum
            this.lblPasswordNum.Location = new System.Drawing.Point(23, 27);
            this.lblPasswordNum.Name = "lblPasswordNum";
            this.lblPasswordNum.Size = new System.Drawing.Size(277, 23);
            this.lblPasswordNum.TabIndex = 0;
            this.lblPasswordNum.Text = "Number of password to save";
            // grpAccountLockout
            this.grpAccountLockout.Controls.Add(this.txtLockOutPeriod);
            this.grpAccountLockout.Controls.Add(this.txtFailLogonAttempts);
            this.grpAccountLockout.Controls.Add(this.chkAccountLockOut);
            this.grpAccountLockout.Controls.Add(this.lblLockOutPeriod);
            this.grpAccountLockout.Controls.Add(this.lblFailLogonAttempts);
            this.grpAccountLockout.Location = new System.Drawing.Point(16, 328);
            this.grpAccountLockout.Name = "grpAccountLockout";
            this.grpAccountLockout.Size = new System.Drawing.Size(401, 97);
            this.grpAccountLockout.TabIndex = 11;
            this.grpAccountLockout.Text = "Account lockout";
            // txtLockOutPeriod
            this.txtLockOutPeriod.Location = new System.Drawing.Point(306, 71);
            this.txtLockOutPeriod.Name = "txtLockOutPeriod";
            this.txtLockOutPeriod.PromptChar = ' ';
            this.txtLockOutPeriod.Size = new System.Drawing.Size(60, 21);
            this.txtLockOutPeriod.TabIndex = 2;
            // txtFailLogonAttempts
            this.txtFailLogonAttempts.Location = new System.Drawing.Point(306, 45);
            this.txtFailLogonAttempts.Name = "txtFailLogonAttempts";
            this.txtFailLogonAttempts.PromptChar = ' ';
            this.txtFailLogonAttempts.Size = new System.Drawing.Size(60, 21);
            this.txtFailLogonAttempts.TabIndex = 1;
            // chkAccountLockOut
            this.chkAccountLockOut.Location = new System.Drawing.Point(7, 19);
            this.chkAccountLockOut.Name = "chkAccountLockOut";
            this.chkAccountLockOut.Size = new System.Drawing.Size(213, 20);
            this.chkAccountLockOut.TabIndex = 0;
            this.chkAccountLockOut.Text = "Use account lockout";
            // lblLockOutPeriod
            this.lblLockOutPeriod.Location = new System.Drawing.Point(23, 71);
            this.lblLockOutPeriod.Name = "lblLockOutPeriod";
            this.lblLockOutPeriod.Size = new System.Drawing.Size(277, 20);
            this.lblLockOutPeriod.TabIndex = 1;
            this.lblLockOutPeriod.Text = "Lockout period (minutes)";
            // lblFailLogonAttempts
            this.lblFailLogonAttempts.Location = new System.Drawing.Point(23, 45);
            this.lblFailLogonAttempts.Name = "lblFailLogonAttempts";
            this.lblFailLogonAttempts.Size = new System.Drawing.Size(277, 20);
            this.lblFailLogonAttempts.TabIndex = 0;
            this.lblFailLogonAttempts.Text = "Fail logon attempts allowed";
            // grpPasswordComplexity
            this.grpPasswordComplexity.Controls.Add(this.txtRequ_SpecialCharacter);
            this.grpPasswordComplexity.Controls.Add(this.txtRequ_NumericDigit);
            this.grpPasswordComplexity.Controls.Add(this.lblRequ_SpecialCharacter);
            this.grpPasswordComplexity.Controls.Add(this.lblRequ_NumericDigit);
            this.grpPasswordComplexity.Controls.Add(this.txtRequ_UpperCaseLetter);
            this.grpPasswordComplexity.Controls.Add(this.lblRequ_UpperCaseLetter);
            this.grpPasswordComplexity.Controls.Add(this.txtMinPassLength);
            this.grpPasswordComplexity.Controls.Add(this.chkEnforcePassComplexity);
            this.grpPasswordComplexity.Controls.Add(this.lblMinPassLength);
            this.grpPasswordComplexity.Location = new System.Drawing.Point(16, 430);
            this.grpPasswordComplexity.Name = "grpPasswordComplexity";
            this.grpPasswordComplexity.Size = new System.Drawing.Size(401, 149);
            this.grpPasswordComplexity.TabIndex = 12;
            this.grpPasswordComplexity.Text = "Password complexity";
            // txtRequ_SpecialCharacter
            this.txtRequ_SpecialCharacter.Location = new System.Drawing.Point(306, 123);
            this.txtRequ_SpecialCharacter.Name = "txtRequ_SpecialCharacter";
            this.txtRequ_SpecialCharacter.PromptChar = ' ';
            this.txtRequ_SpecialCharacter.Size = new System.Drawing.Size(60, 21);
            this.txtRequ_SpecialCharacter.TabIndex = 4;
            // txtRequ_NumericDigit
            this.txtRequ_NumericDigit.Location = new System.Drawing.Point(306, 98);
            this.txtRequ_NumericDigit.Name = "txtRequ_NumericDigit";
            this.txtRequ_NumericDigit.PromptChar = ' ';
            this.txtRequ_NumericDigit.Size = new System.Drawing.Size(60, 21);
            this.txtRequ_NumericDigit.TabIndex = 3;
            // lblRequ_SpecialCharacter
            this.lblRequ_SpecialCharacter.Location = new System.Drawing.Point(23, 122);
            this.lblRequ_SpecialCharacter.Name = "lblRequ_SpecialCharacter";
            this.lblRequ_SpecialCharacter.Size = new System.Drawing.Size(277, 23);
            this.lblRequ_SpecialCharacter.TabIndex = 9;
            this.lblRequ_SpecialCharacter.Text = "Required special character";
            // lblRequ_NumericDigit
            this.lblRequ_NumericDigit.Location = new System.Drawing.Point(23, 97);
            this.lblRequ_NumericDigit.Name = "lblRequ_NumericDigit";
            this.lblRequ_NumericDigit.Size = new System.Drawing.Size(277, 23);
            this.lblRequ_NumericDigit.TabIndex = 8;
            this.lblRequ_NumericDigit.Text = "Required numeric digit";
            // txtRequ_UpperCaseLetter
            this.txtRequ_UpperCaseLetter.Location = new System.Drawing.Point(306, 73);
            this.txtRequ_UpperCaseLetter.Name = "txtRequ_UpperCaseLetter";
            this.txtRequ_UpperCaseLetter.PromptChar = ' ';
            this.txtRequ_UpperCaseLetter.Size = new System.Drawing.Size(60, 21);
            this.txtRequ_UpperCaseLetter.TabIndex = 2;
            // lblRequ_UpperCaseLetter
            this.lblRequ_UpperCaseLetter.Location = new System.Drawing.Point(23, 71);
            this.lblRequ_UpperCaseLetter.Name = "lblRequ_UpperCaseLetter";
            this.lblRequ_UpperCaseLetter.Size = new System.Drawing.Size(277, 23);
            this.lblRequ_UpperCaseLetter.TabIndex = 6;
            this.lblRequ_UpperCaseLetter.Text = "Required uppercase letter";
            // txtMinPassLength
            this.txtMinPassLength.Location = new System.Drawing.Point(306, 47);
            this.txtMinPassLength.Name = "txtMinPassLength";
            this.txtMinPassLength.PromptChar = ' ';
            this.txtMinPassLength.Size = new System.Drawing.Size(60, 21);
            this.txtMinPassLength.TabIndex = 1;
            // chkEnforcePassComplexity
            this.chkEnforcePassComplexity.Location = new System.Drawing.Point(7, 20);
            this.chkEnforcePassComplexity.Name = "chkEnforcePassComplexity";
            this.chkEnforcePassComplexity.Size = new System.Drawing.Size(293, 20);
            this.chkEnforcePassComplexity.TabIndex = 0;
            this.chkEnforcePassComplexity.Text = "Enforce password complexity";
            // lblMinPassLength
            this.lblMinPassLength.Location = new System.Drawing.Point(23, 47);
            this.lblMinPassLength.Name = "lblMinPassLength";
            this.lblMinPassLength.Size = new System.Drawing.Size(277, 23);
            this.lblMinPassLength.TabIndex = 0;
            this.lblMinPassLength.Text = "Minimum password length";
            // form
            this._form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this._form.AutoScaleMode = AutoScaleMode.Font;
            this._form.ClientSize = new System.Drawing.Size(434, 596);
            this._form.Controls.Add(this.grpAccountLockout);
            this._form.Controls.Add(this.grpPasswordComplexity);
            this._form.Controls.Add(this.grpPasswordExpiration);
            this._form.Controls.Add(this.grpPasswordHistory);
            this._form.FormBorderStyle = FormBorderStyle.FixedSingle;
            this._form.Icon = Resources.PasswordPolicy_3_16;
            this._form.Name = "frmPasswordPolicySettingCard";
            this._form.Text = "Password Policy Setting";
            // Each SetChildIndex call with 0 moves that group to the front of the z-order. After
            // the four calls the order is lockout, complexity, expiration, history.
            this._form.Controls.SetChildIndex(this.grpPasswordHistory, 0);
            this._form.Controls.SetChildIndex(this.grpPasswordExpiration, 0);
            this._form.Controls.SetChildIndex(this.grpPasswordComplexity, 0);
            this._form.Controls.SetChildIndex(this.grpAccountLockout, 0);
            // The Load handler is attached only after all editors exist, because OnFormLoadAsync
            // hooks their events and fills their values.
            this._form.Load += new EventHandler(this.OnFormLoadAsync);
            ((ISupportInitialize)this._cardViewManager.ToolBar).EndInit();
            ((ISupportInitialize)this.grpPasswordExpiration).EndInit();
            this.grpPasswordExpiration.ResumeLayout(false);
            this.grpPasswordExpiration.PerformLayout();
            ((ISupportInitialize)this.txtShowReminder).EndInit();
            ((ISupportInitialize)this.txtPasswordMaxAge).EndInit();
            ((ISupportInitialize)this.chkPasswordExpiryPeriodically).EndInit();
            ((ISupportInitialize)this.grpPasswordHistory).EndInit();
            this.grpPasswordHistory.ResumeLayout(false);
            this.grpPasswordHistory.PerformLayout();
            ((ISupportInitialize)this.txtPasswordNum).EndInit();
            ((ISupportInitialize)this.grpAccountLockout).EndInit();
            this.grpAccountLockout.ResumeLayout(false);
            this.grpAccountLockout.PerformLayout();
            ((ISupportInitialize)this.txtLockOutPeriod).EndInit();
            ((ISupportInitialize)this.txtFailLogonAttempts).EndInit();
            ((ISupportInitialize)this.chkAccountLockOut).EndInit();
            ((ISupportInitialize)this.grpPasswordComplexity).EndInit();
            this.grpPasswordComplexity.ResumeLayout(false);
            this.grpPasswordComplexity.PerformLayout();
            ((ISupportInitialize)this.txtRequ_SpecialCharacter).EndInit();
            ((ISupportInitialize)this.txtRequ_NumericDigit).EndInit();
            ((ISupportInitialize)this.txtRequ_UpperCaseLetter).EndInit();
            ((ISupportInitialize)this.txtMinPassLength).EndInit();
            ((ISupportInitialize)this.chkEnforcePassComplexity).EndInit();
            // The tab control and the form resume layout last, after all child groups have been
            // laid out.
            this.ultraTC.ResumeLayout(false);
            this._form.ResumeLayout(false);
        }

        //txtPasswordNum Validating
        private void txtPasswordNum_Validating(object sender, CancelEventArgs e) {
            // The Validating handlers share one pattern. On an out-of-range value they show the
            // message, set e.Cancel so focus cannot leave, refocus the editor and set
            // _hasValidationError so a following save is blocked. This one accepts 0 to 100 saved
            // passwords.
            if (Convert.ToInt32(this.txtPasswordNum.Value) < Min_NoOfPassSave || Convert.ToInt32(this.txtPasswordNum.Value) > Max_NoOfPassSave) {
                Dialog.HandleValidation(string.Format(AppResource.MSG_NOPASSWORDSAVE, 0, Max_NoOfPassSave));
                e.Cancel = true;
                _ = this.txtPasswordNum.Focus();
                this._hasValidationError = true;
            }
        }

        //txtRequ_SpecialCharacter Validating
        private void txtRequ_SpecialCharacter_Validating(object sender, CancelEventArgs e) {
            // Rejects a special-character count outside 0 to 3, for example 4.
            if (Convert.ToInt32(this.txtRequ_SpecialCharacter.Value) < Min_letterschars ||
               Convert.ToInt32(this.txtRequ_SpecialCharacter.Value) > Max_letterschars) { //Check For Valid Special Character
                Dialog.HandleValidation(string.Format(AppResource.MSG_REQUIRED_SPECIALCHARACTER, 0, Max_letterschars));
                e.Cancel = true;
                _ = this.txtRequ_SpecialCharacter.Focus();
                this._hasValidationError = true;
            }
        }

        //txtRequ_NumericDigit Validating
        private void txtRequ_NumericDigit_Validating(object sender, CancelEventArgs e) {
            // Rejects a digit count outside 0 to 3.
            if (Convert.ToInt32(this.txtRequ_NumericDigit.Value) < Min_letterschars ||
               Convert.ToInt32(this.txtRequ_NumericDigit.Value) > Max_letterschars) { //Check For Valid Numeric Digit
                Dialog.HandleValidation(string.Format(AppResource.MSG_REQUIRED_NUMRICDIGIT, 0, Max_letterschars));
                e.Cancel = true;
                _ = this.txtRequ_NumericDigit.Focus();
                this._hasValidationError = true;
            }
        }

        //txtRequ_UpperCaseLetter Validating
        private void txtRequ_UpperCaseLetter_Validating(object sender, CancelEventArgs e) {
            // Rejects an uppercase count outside 0 to 3.
            if (Convert.ToInt32(this.txtRequ_UpperCaseLetter.Value) < Min_letterschars ||
               Convert.ToInt32(this.txtRequ_UpperCaseLetter.Value) > Max_letterschars) { //Check For Valid Upper Case Letter
                Dialog.HandleValidation(string.Format(AppResource.MSG_REQUIRED_UPPERCASELETTERNO, 0, Max_letterschars));
                e.Cancel = true;
                _ = this.txtRequ_UpperCaseLetter.Focus();
                this._hasValidationError = true;
            }
        }

        //txtPasswordMaxAge Validating
        private void txtPasswordMaxAge_Validating(object sender, CancelEventArgs e) {
            // Rejects a maximum age outside 2 to 999 days, for example 1 or 1000.
            if (Convert.ToInt32(this.txtPasswordMaxAge.Value) < Min_PasswordAge ||
                Convert.ToInt32(this.txtPasswordMaxAge.Value) > Max_PasswordAge) {
                if (Convert.ToInt32(this.txtPasswordMaxAge.Value) < Min_PasswordAge ||
                    Convert.ToInt32(this.txtPasswordMaxAge.Value) > Max_PasswordAge) {
                    Dialog.HandleValidation(string.Format(AppResource.MSG_PASSWORD_AGE_LIMIT, Min_PasswordAge, Max_PasswordAge));
                    e.Cancel = true;
                    _ = this.txtPasswordMaxAge.Focus();
                    this._hasValidationError = true;
                }
            }
        }

        //txtShowReminder Validating
        private void txtShowReminder_Validating(object sender, CancelEventArgs e) {
            // The reminder must be 1 to 998 and strictly less than the current maximum age. With a
            // maximum age of 2, only 1 is accepted.
            if (Convert.ToInt32(this.txtShowReminder.Value) < Min_ShowReminder ||
                Convert.ToInt32(this.txtShowReminder.Value) > Max_ShowReminder) { //Check For Valid Show Reminder
                Dialog.HandleValidation(string.Format(AppResource.MSG_PASSWORD_REMINDER_LIMIT, Min_ShowReminder, Max_ShowReminder));
                e.Cancel = true;
                _ = this.txtShowReminder.Focus();
                this._hasValidationError = true;
            } else if (Convert.ToInt32(this.txtShowReminder.Value) >= Convert.ToInt32(this.txtPasswordMaxAge.Value)) { //Check For Valid Show Reminder
                // Uses the current age editor value, so the reminder check depends on the age
                // entered before it.
                Dialog.HandleValidation(AppResource.MSG_REMINDERPERIOD_MAXAGE_VAL);
                e.Cancel = true;
                _ = this.txtShowReminder.Focus();
                this._hasValidationError = true;
            }
        }

        //txtFailLogonAttempts Validating
        private void txtFailLogonAttempts_Validating(object sender, CancelEventArgs e) {
            // Rejects failed-attempt counts outside 1 to 5.
            if (Convert.ToInt32(this.txtFailLogonAttempts.Value) < Min_FailLogonAttempts ||
                Convert.ToInt32(this.txtFailLogonAttempts.Value) > Max_FailLogonAttempts) { //Check For Valid Fail Logon Attemps
                Dialog.HandleValidation(string.Format(AppResource.MSG_LOGON_ATTEMPTS, Min_FailLogonAttempts, Max_FailLogonAttempts));
                e.Cancel = true;
                _ = this.txtFailLogonAttempts.Focus();
                this._hasValidationError = true;
            }
        }

        //txtLockOutPeriod Validating
        private void txtLockOutPeriod_Validating(object sender, CancelEventArgs e) {
            // Rejects lockout periods outside 1 to 1440 minutes.
            if (Convert.ToInt32(this.txtLockOutPeriod.Value) < Min_LockOutPeriod_Min ||
                Convert.ToInt32(this.txtLockOutPeriod.Value) > Max_LockOutPeriod_Min) { //Check For Valid Lock Out Period
                Dialog.HandleValidation
                    (string.Format(AppResource.MSG_LOCKOUT_PERIOD, Min_LockOutPeriod_Min, Max_LockOutPeriod_Min));
                e.Cancel = true;
                _ = this.txtLockOutPeriod.Focus();
                this._hasValidationError = true;
            }
        }

        //txtMinPassLength Validating
        private void txtMinPassLength_Validating(object sender, CancelEventArgs e) {
            // Uses the same bounds as the save check: 4 to 12, and not below PasswordLength. Both
            // branches reset the value to 4, cancel the focus change and set _hasValidationError.
            if (Convert.ToInt32(this.txtMinPassLength.Value) < Min_PasswordLength ||
                Convert.ToInt32(this.txtMinPassLength.Value) > Max_PasswordLength ||
                Convert.ToInt32(this.txtMinPassLength.Value) < this.PasswordLength) {
                // The bound shown in the message is the fixed minimum when PasswordLength is 0 or
                // under 4, and otherwise PasswordLength itself.
                if (this.PasswordLength == 0 || this.PasswordLength < Min_PasswordLength) {
                    Dialog.HandleValidation(string.Format(AppResource.MSG_PASS_LIMIT, Min_PasswordLength, Max_PasswordLength));
                    this.txtMinPassLength.Value = Min_PasswordLength;
                    e.Cancel = true;
                    this._hasValidationError = true;
                } else {
                    Dialog.HandleValidation(string.Format(AppResource.MSG_PASS_LIMIT, this.PasswordLength, Max_PasswordLength));
                    e.Cancel = true;
                    this.txtMinPassLength.Value = Min_PasswordLength;
                    _ = this.txtMinPassLength.Focus();
                    this._hasValidationError = true;
                }
            }
        }

        //TextBox Validation
        private void txtRequ_SpecialCharacter_ValueChanged(object sender, EventArgs e) {
            // These ValueChanged handlers only show a message and refocus on an out-of-range
            // count. An in-range count instead recalculates PasswordLength, which may raise the
            // minimum-length editor.
            if (Convert.ToInt32(this.txtRequ_SpecialCharacter.Value) < Min_letterschars ||
               Convert.ToInt32(this.txtRequ_SpecialCharacter.Value) > Max_letterschars) { //Check For Valid Special Character
                Dialog.HandleValidation(string.Format(AppResource.MSG_REQUIRED_SPECIALCHARACTER, 0, Max_letterschars));
                _ = this.txtRequ_SpecialCharacter.Focus();
            } else {
                this.Calculate_Password_length();
            }
        }

        /// <summary>
        /// Same as the special-character handler, applied to the digit count.
        /// </summary>
        private void txtRequ_NumericDigit_ValueChanged(object sender, EventArgs e) {
            if (Convert.ToInt32(this.txtRequ_NumericDigit.Value) < Min_letterschars ||
                Convert.ToInt32(this.txtRequ_NumericDigit.Value) > Max_letterschars) { //Check For Valid Numeric digit
                Dialog.HandleValidation(string.Format(AppResource.MSG_REQUIRED_NUMRICDIGIT, 0, Max_letterschars));
                _ = this.txtRequ_NumericDigit.Focus();
            } else {
                this.Calculate_Password_length();
            }
        }

        /// <summary>
        /// Same as the special-character handler, applied to the uppercase count.
        /// </summary>
        private void txtRequ_UpperCaseLetter_ValueChanged(object sender, EventArgs e) {
            if (Convert.ToInt32(this.txtRequ_UpperCaseLetter.Value) < Min_letterschars ||
                Convert.ToInt32(this.txtRequ_UpperCaseLetter.Value) > Max_letterschars) { //Check For Valid upper case letter
                Dialog.HandleValidation(string.Format(AppResource.MSG_REQUIRED_UPPERCASELETTERNO, 0, Max_letterschars));
                _ = this.txtRequ_UpperCaseLetter.Focus();
            } else {
                this.Calculate_Password_length();
            }
        }

        //Check Box Events
        private void chkEnforcePassComplexity_CheckedChanged(object sender, EventArgs e) {
            // Each checkbox handler enables or disables its group's editors to match the new
            // checked state. These editors are also the ones CheckValidation skips while the box
            // is clear.
            this.EnableDisable_PasswordComplexity(this.chkEnforcePassComplexity.Checked);
        }

        private void chkAccountLockOut_CheckedChanged(object sender, EventArgs e) {
            this.EnableDisable_AccountLockOut(this.chkAccountLockOut.Checked);
        }

        private void chkPasswordExpiryPeriodically_CheckedChanged(object sender, EventArgs e) {
            this.EnableDisable_PasswordExpiration(this.chkPasswordExpiryPeriodically.Checked);
        }

        //User Defined Methods
        private void EnableDisable_PasswordExpiration(bool _EnbDisb) {
            // Enables or disables both expiry editors together.
            this.txtPasswordMaxAge.Enabled = _EnbDisb;
            this.txtShowReminder.Enabled = _EnbDisb;
        }

        private void EnableDisable_PasswordHistory(bool _EnbDisb) {
            // Called only with true in InitRecord, so the history editor stays enabled.
            this.txtPasswordNum.Enabled = _EnbDisb;
        }

        /// <summary>
        /// Enables or disables the attempts and period editors together.
        /// </summary>
        private void EnableDisable_AccountLockOut(bool _EnbDisb) {
            this.txtFailLogonAttempts.Enabled = _EnbDisb;
            this.txtLockOutPeriod.Enabled = _EnbDisb;
        }

        /// <summary>
        /// Enables or disables all four complexity editors together.
        /// </summary>
        private void EnableDisable_PasswordComplexity(bool _EnbDisb) {
            this.txtMinPassLength.Enabled = _EnbDisb;
            this.txtRequ_UpperCaseLetter.Enabled = _EnbDisb;
            this.txtRequ_NumericDigit.Enabled = _EnbDisb;
            this.txtRequ_SpecialCharacter.Enabled = _EnbDisb;
        }

        /// <summary>
        /// Sums the three required counts into PasswordLength and adjusts the minimum-length
        /// editor. A sum below 4 sets it to 4. A larger entered minimum is kept. Otherwise the
        /// minimum is raised to the sum. Example: 2+1+1 = 4 with a minimum of 8 keeps 8; the same
        /// sum with a minimum of 4 sets 4; 1+1+0 = 2 sets 4.
        /// </summary>
        private void Calculate_Password_length() {
            this.PasswordLength = Convert.ToInt32(this.txtRequ_UpperCaseLetter.Value) + Convert.ToInt32(this.txtRequ_NumericDigit.Value) +
                                       Convert.ToInt32(this.txtRequ_SpecialCharacter.Value);
            if (this.PasswordLength < Min_PasswordLength) {
                this.txtMinPassLength.Value = Min_PasswordLength;
            } else if (Convert.ToInt32(this.txtMinPassLength.Value) > this.PasswordLength) {
                this.txtMinPassLength.Value = this.txtMinPassLength.Value;
            } else {
                this.txtMinPassLength.Value = this.PasswordLength;
            }
            // Focus moves to the minimum-length editor only when the sum is under 4 while all
            // three counts are non-zero. That is possible only when each count is 1 and the sum is
            // 3.
            if (this.PasswordLength < Min_PasswordLength && Convert.ToInt32(this.txtRequ_UpperCaseLetter.Value) != 0 &&
                 Convert.ToInt32(this.txtRequ_NumericDigit.Value) != 0 && Convert.ToInt32(this.txtRequ_SpecialCharacter.Value) != 0) {
                _ = this.txtMinPassLength.Focus();
            }
        }

        /// <summary>
        /// The history editor is enabled, while the expiry, lockout and complexity editors start
        /// disabled until their checkboxes are set during load. Any exception is thrown again to
        /// the Load handler.
        /// </summary>
        private bool InitRecord() {
            try {
                this.AssignLabel();
                this.EnableDisable_PasswordExpiration(false);
                this.EnableDisable_PasswordHistory(true);
                this.EnableDisable_AccountLockOut(false);
                this.EnableDisable_PasswordComplexity(false);
                return true;
            } catch (Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// The form title depends on isCentralUser, so this must run after the controller
        /// initialisation in OnFormLoadAsync. All other texts come from AppResource.
        /// </summary>
        private void AssignLabel() {
            if (this.isCentralUser) {
                this._form.Text = CentralResource.LBL_CENTRAL_USER_PASSWORD_POLICY_SETTING;
            } else {
                this._form.Text = AppResource.LBL_PASSWORD_POLICY_SETTING;
            }
            this.grpPasswordExpiration.Text = AppResource.LBL_PASS_EXPIRATION;
            this.grpPasswordHistory.Text = AppResource.LBL_PASSHISTORY_PREVENTREUSE;
            this.grpAccountLockout.Text = AppResource.LBL_ACCOUNTLOCKOUT;
            this.grpPasswordComplexity.Text = AppResource.LBL_PASS_COMPLEXITY;
            this.chkPasswordExpiryPeriodically.Text = AppResource.LBL_PASS_EXPIRE_PERIODICALLY;
            this.lblPasswordMaxAge.Text = AppResource.LBL_PASS_MAX_AGE;
            this.lblShowReminder.Text = AppResource.LBL_SHOWREMINDER;
            this.lblPasswordNum.Text = AppResource.LBL_NUMBEROFPASS_SAVE;
            this.chkAccountLockOut.Text = AppResource.LBL_USE_ACCOUNTLOCKOUT;
            this.lblFailLogonAttempts.Text = AppResource.LBL_LOGONATTEMPT_FAIL;
            this.lblLockOutPeriod.Text = AppResource.LBL_LOCKOUT_PERIOD;
            this.chkEnforcePassComplexity.Text = AppResource.LBL_PASSWORD_COMPLEXITY;
            this.lblMinPassLength.Text = AppResource.LBL_PASS_MAXLENGTH;
            this.lblRequ_UpperCaseLetter.Text = AppResource.LBL_REQUIRED_UPPERCASELETTER;
            this.lblRequ_NumericDigit.Text = AppResource.LBL_REQUIRED_NUMDIGIT;
            this.lblRequ_SpecialCharacter.Text = AppResource.LBL_REQUIRED_SPECIALCHAR;
        }

        /// <summary>
        /// Writes each field of the central model into its editor, with numbers passed as strings.
        /// Each checkbox is set before its editors' values, and setting one to true raises
        /// CheckedChanged, which enables that group.
        /// </summary>
        private void LoadCentralUserPasswordPolicy() {
            if (this._centralConfiguration.PasswordExpireCheck) {
                this.chkPasswordExpiryPeriodically.Checked = true;
            } else {
                this.chkPasswordExpiryPeriodically.Checked = false;
            }
            // Values are written without range checks. Out-of-range stored numbers show as they
            // are, and the Validating or save checks catch them later.
            this.txtPasswordMaxAge.Value = this._centralConfiguration.PasswordWillExpire.ToString();
            this.txtShowReminder.Value = this._centralConfiguration.ReminderPeriod.ToString();
            this.txtPasswordNum.Value = this._centralConfiguration.KeepPasswordHistory.ToString();
            if (this._centralConfiguration.AccountLockedCheck) {
                this.chkAccountLockOut.Checked = true;
            } else {
                this.chkAccountLockOut.Checked = false;
            }
            this.txtFailLogonAttempts.Value = this._centralConfiguration.LockOutAttempts.ToString();
            this.txtLockOutPeriod.Value = this._centralConfiguration.LockOutPeriod.ToString();
            if (this._centralConfiguration.ComplexityRequired) {
                this.chkEnforcePassComplexity.Checked = true;
            } else {
                this.chkEnforcePassComplexity.Checked = false;
            }
            this.txtRequ_UpperCaseLetter.Value = this._centralConfiguration.NoOfUpperCase.ToString();
            this.txtRequ_NumericDigit.Value = this._centralConfiguration.NoOfNumeric.ToString();
            this.txtRequ_SpecialCharacter.Value = this._centralConfiguration.NoOfSpecialChar.ToString();


            // A stored length of 0 or less shows as 4, the smallest accepted minimum length.
            if (Convert.ToInt32(this._centralConfiguration.PasswordLength) <= 0) {
                this.txtMinPassLength.Value = 4;
            } else {
                this.txtMinPassLength.Value = this._centralConfiguration.PasswordLength.ToString();
            }
        }

        /// <summary>
        /// Mirrors LoadCentralUserPasswordPolicy field for field, reading from the store
        /// ConfigurationModel instead.
        /// </summary>
        private void LoadStoreUserPasswordPolicy() {
            if (this._configuration.PasswordExpireCheck) {
                this.chkPasswordExpiryPeriodically.Checked = true;
            } else {
                this.chkPasswordExpiryPeriodically.Checked = false;
            }
            this.txtPasswordMaxAge.Value = this._configuration.PasswordWillExpire.ToString();
            this.txtShowReminder.Value = this._configuration.ReminderPeriod.ToString();
            this.txtPasswordNum.Value = this._configuration.KeepPasswordHistory.ToString();
            if (this._configuration.AccountLockedCheck) {
                this.chkAccountLockOut.Checked = true;
            } else {
                this.chkAccountLockOut.Checked = false;
            }
            this.txtFailLogonAttempts.Value = this._configuration.LockOutAttempts.ToString();
            this.txtLockOutPeriod.Value = this._configuration.LockOutPeriod.ToString();
            if (this._configuration.ComplexityRequired) {
                this.chkEnforcePassComplexity.Checked = true;
            } else {
                this.chkEnforcePassComplexity.Checked = false;
            }
            this.txtRequ_UpperCaseLetter.Value = this._configuration.NoOfUpperCase.ToString();
            this.txtRequ_NumericDigit.Value = this._configuration.NoOfNumeric.ToString();
            this.txtRequ_SpecialCharacter.Value = this._configuration.NoOfSpecialChar.ToString();


            // As in the central loader, a stored length of 0 or less is shown as 4.
            if (Convert.ToInt32(this._configuration.PasswordLength) <= 0) {
                this.txtMinPassLength.Value = 4;
            } else {
                this.txtMinPassLength.Value = this._configuration.PasswordLength.ToString();
            }
        }

        /// <summary>
        /// Picks the loader by isCentralUser. Any exception from either loader is caught and
        /// discarded, and the method returns true in every case.
        /// </summary>
        public bool LoadPasswordPolicy() {
            try {
                if (this.isCentralUser) {
                    this.LoadCentralUserPasswordPolicy();
                } else {
                    this.LoadStoreUserPasswordPolicy();
                }
            } catch (Exception) {
            }
            return true;
        }

        /// <summary>
        /// Reads every editor back with Convert.ToInt32, along with the three checkbox states.
        /// Central users get a new CentralConfigurationModel on each call, replacing the loaded
        /// one. Store users have the loaded _configuration overwritten field by field. Values are
        /// copied even for disabled groups, so unticked sections keep whatever numbers their
        /// editors hold.
        /// </summary>
        private void FillObject() {
            if (this.isCentralUser) {
                this._centralConfiguration = new CentralConfigurationModel();
                this._centralConfiguration.PasswordExpireCheck = this.chkPasswordExpiryPeriodically.Checked;
                this._centralConfiguration.PasswordWillExpire = Convert.ToInt32(this.txtPasswordMaxAge.Value);
                this._centralConfiguration.ReminderPeriod = Convert.ToInt32(this.txtShowReminder.Value);
                this._centralConfiguration.KeepPasswordHistory = Convert.ToInt32(this.txtPasswordNum.Value);
                this._centralConfiguration.AccountLockedCheck = this.chkAccountLockOut.Checked;
                this._centralConfiguration.LockOutAttempts = Convert.ToInt32(this.txtFailLogonAttempts.Value);
                this._centralConfiguration.LockOutPeriod = Convert.ToInt32(this.txtLockOutPeriod.Value);
                this._centralConfiguration.ComplexityRequired = this.chkEnforcePassComplexity.Checked;
                this._centralConfiguration.PasswordLength = Convert.ToInt32(this.txtMinPassLength.Value);
                this._centralConfiguration.NoOfUpperCase = Convert.ToInt32(this.txtRequ_UpperCaseLetter.Value);
                this._centralConfiguration.NoOfNumeric = Convert.ToInt32(this.txtRequ_NumericDigit.Value);
                this._centralConfiguration.NoOfSpecialChar = Convert.ToInt32(this.txtRequ_SpecialCharacter.Value);
            } else {
                // Writes into the object read from the controller at load instead of creating a
                // new one, so no hand-back to the controller follows on save.
                this._configuration.PasswordExpireCheck = this.chkPasswordExpiryPeriodically.Checked;
                this._configuration.PasswordWillExpire = Convert.ToInt32(this.txtPasswordMaxAge.Value);
                this._configuration.ReminderPeriod = Convert.ToInt32(this.txtShowReminder.Value);
                this._configuration.KeepPasswordHistory = Convert.ToInt32(this.txtPasswordNum.Value);
                this._configuration.AccountLockedCheck = this.chkAccountLockOut.Checked;
                this._configuration.LockOutAttempts = Convert.ToInt32(this.txtFailLogonAttempts.Value);
                this._configuration.LockOutPeriod = Convert.ToInt32(this.txtLockOutPeriod.Value);
                this._configuration.ComplexityRequired = this.chkEnforcePassComplexity.Checked;
                this._configuration.PasswordLength = Convert.ToInt32(this.txtMinPassLength.Value);
                this._configuration.NoOfUpperCase = Convert.ToInt32(this.txtRequ_UpperCaseLetter.Value);
                this._configuration.NoOfNumeric = Convert.ToInt32(this.txtRequ_NumericDigit.Value);
                this._configuration.NoOfSpecialChar = Convert.ToInt32(this.txtRequ_SpecialCharacter.Value);
            }
        }

    }
}
