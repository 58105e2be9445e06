/*
 * Provides the base for record-editing card dialogs. It has a ribbon with save, new, copy,
 * refresh, navigation and close tools, plus the flow that opens, saves, navigates and closes a
 * single record. A caller builds the form with a module context, calls Init, may set RecordList or
 * RecordOwner, then calls OpenRecord or OpenCurrent; these check access, call OpenForm and
 * InitRecord, and hide editing tools for view-only users. Derived forms override virtual hooks
 * such as SaveRecord, HasChanges, RecordID and BlockRecord. SaveRecordBase wraps the save with
 * grid commit, extended-property save and owner sync, and CheckChanges decides whether unsaved
 * edits are saved, dropped or block leaving. The _action and _actionID fields hold the current
 * mode and record, which Refresh and navigation reuse.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.Misc;

using MELDADEX.APP.Core;
using MELDADEX.APP.Core.Shared;
using MELDADEX.APP.Forms;
using MELDADEX.APP.Forms.Helper;
using MELDADEX.APP.Forms.Common;
using MELDADEX.APP.Resources;
using MELDADEX.APP.Core.Shared.Contracts;
using MELDADEX.APP.DB;
using MELDADEX.APP.BO;


using MELDADEX.Entities.ExtendedProperties;

using MELDADEX.APP.Common;
namespace MELDADEX.APP.Forms
{
    public class frmBaseCard : frmBase
    {
        /// <summary>
        /// Created either when the form is shown or by InitRecord when extended properties exist;
        /// it stays null for view-only users and before either point, so ChangeTrackHelper can
        /// return null.
        /// </summary>
        private ChangeTrackingHelper changetracking;

        public MELDADEX.APP.Forms.Helper.ChangeTrackingHelper ChangeTrackHelper
        {
            get { return this.changetracking; }
        }

        /// <summary>
        /// Right key passed to CheckHasViewOnlyAccess; the base returns an empty string and derived
        /// cards override it to name their own right.
        /// </summary>
        protected virtual string GetManagerRightKey
        {
            get { return ""; }
        }

        /// <summary>
        /// Only builds the controls: the button fields, lookup rule and change-tracking hook set by
        /// the context constructor stay unassigned here.
        /// </summary>
        public frmBaseCard()
        {
            InitializeComponent();
        }
        
        public frmBaseCard(IModuleContext ctx)
            : base(ctx)
        {
            InitializeComponent();

            ToolBar.CreationFilter = (IUIElementCreationFilter)(new MELDADEX.APP.Forms.Common.HideFileMenuCreationFilter());

            _lookupRule = ctx.LookupRule;

            // Each lookup uses the key under which InitializeComponent registered the tool, so the
            // TOOL_ constants and the designer must stay in step.
            UltraToolbarsManager bar = this.ultraTB;
            this.btnRefresh = (ButtonTool)bar.Tools[TOOL_Refresh];
            this.btnRecSave1 = (ButtonTool)bar.Tools[TOOL_RecSave1];
            this.btnRecSave2 = (ButtonTool)bar.Tools[TOOL_RecSave2];
            this.btnRecSave3 = (ButtonTool)bar.Tools[TOOL_RecSave3];
            this.btnRecNew = (ButtonTool)bar.Tools[TOOL_RecNew];
            this.btnRecCopy = (ButtonTool)bar.Tools[TOOL_RecCopy];
            this.btnRecPrint = (ButtonTool)bar.Tools[TOOL_RecPrint];
            this.btnNavFirst = (ButtonTool)bar.Tools[TOOL_NavFirst];
            this.btnNavPrev = (ButtonTool)bar.Tools[TOOL_NavPrev];
            this.btnNavNext = (ButtonTool)bar.Tools[TOOL_NavNext];
            this.btnNavLast = (ButtonTool)bar.Tools[TOOL_NavLast];
            this.btnClose = (ButtonTool)bar.Tools[TOOL_Close];

            // Resource captions overwrite the English captions set in the designer.
            this.btnRefresh.SharedProps.Caption = AppResource.LBL_REFRESH;
            this.btnRecSave1.SharedProps.Caption = AppResource.TOOL_BTN_SAVE1;
            this.btnRecSave2.SharedProps.Caption = AppResource.TOOL_BTN_SAVE2;
            this.btnRecSave3.SharedProps.Caption = AppResource.TOOL_BTN_SAVE3;
            this.btnRecNew.SharedProps.Caption = AppResource.LBL_NEW;
            this.btnRecCopy.SharedProps.Caption = AppResource.BTN_COPY;
            this.btnRecPrint.SharedProps.Caption = AppResource.ATN_Print;
            this.btnNavFirst.SharedProps.Caption = AppResource.TOOL_BTN_FIRST;
            this.btnNavPrev.SharedProps.Caption = AppResource.TOOL_BTN_PREV;
            this.btnNavNext.SharedProps.Caption = AppResource.TOOL_BTN_NEXT;
            this.btnNavLast.SharedProps.Caption = AppResource.TOOL_BTN_LAST;
            this.btnClose.SharedProps.Caption = AppResource.CMD_CLOSE;

            // The same tab and group keys ("HOME", "SAVE", "NAV", "DATAOPT") are used again by
            // InitRecord, OnFormLoadFinished and InitCentralMode.
            this.ultraTB.Ribbon.Tabs["HOME"].Caption = AppResource.LBL_HOME;
            this.ultraTB.Ribbon.Tabs["HOME"].Groups["SAVE"].Caption = AppResource.TOOL_RIBBON_SAVE;
            this.ultraTB.Ribbon.Tabs["HOME"].Groups["NAV"].Caption = AppResource.TOOL_RIBBON_NAV;
            this.ultraTB.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Caption = AppResource.LBL_DATA_OPT;

            // Change tracking is set up only when there is no access manager, or when the user is
            // neither view-only overall nor view-only for GetManagerRightKey. It is deferred to
            // Shown, so the Add flag reflects _action when the form first appears, not at
            // construction.
            if (this.AccessManager == null || (this.AccessManager != null && !this.AccessManager.HasViewOnlyAccess
                && !this.AccessManager.CheckHasViewOnlyAccess(GetManagerRightKey)))
            {
                this.Shown += (s, e) =>
                    {
                        changetracking = new ChangeTrackingHelper();
                        changetracking.Initialize(ToolBar, this, _action == CardFormAction.Add);
                    };
            }
        }

        #region ToolBar

        /// <summary>
        /// Keys used by ToolBarMain and ToolBarMenu to look up toolbars in ultraTB.
        /// </summary>
        private const string MAIN_MENU = "MainMenu";
        private const string MAIN_TOOL = "MainToolbar";

        /// <summary>
        /// Tool keys shared by the designer, the constructor lookups and the ToolbarClicked switch.
        /// </summary>
        public const string TOOL_Refresh = "REFRESH";
        public const string TOOL_Close = "CLOSE";
        public const string TOOL_RecSave1 = "SAVE1";
        public const string TOOL_RecSave2 = "SAVE2";
        public const string TOOL_RecSave3 = "SAVE3";
        public const string TOOL_RecNew = "NEW";
        public const string TOOL_RecCopy = "COPY";
        public const string TOOL_RecPrint = "PRINT";
        public const string TOOL_NavFirst = "FIRST";
        public const string TOOL_NavPrev = "PREV";
        public const string TOOL_NavNext = "NEXT";
        public const string TOOL_NavLast = "LAST";
        public const string TOOL_NavCurrent = "CURRENT";

        private void ToolBar_BeforeToolActivate(object sender, CancelableToolEventArgs e)
        {

            switch (e.Tool.Key)
            {
                case TOOL_RecSave1:
                case TOOL_RecSave2:
                case TOOL_RecSave3:
                case "ACCOUNT_REGISTER":
                case "ACCOUNT_LEDGER":
                case "ACCOUNT":
                case "MENU_FORMULA":
                    break;
            }
        }

        /// <summary>
        /// _action and _actionID hold the mode and ID of the last InitRecord call, and Refresh
        /// reloads with exactly these. _inited blocks OpenRecord until Init succeeds. _loparam is
        /// passed unchanged to the list's Navigate and the owner's SynchRecord.
        /// </summary>
        private CardFormAction _action;
        private int _actionID;
        private bool _inited;
        protected IParentForm _loform;
        protected IParentList _lolist;
        protected int _loparam;

        /// <summary>
        /// Mode limits what OpenRecord accepts: Add-mode forms refuse View and Edit, and Edit-mode
        /// forms refuse Add. DirectUpdate hides the save tools in Edit and skips the save prompt.
        /// SigleRecord hides Save And New.
        /// </summary>
        protected CardFormMode Mode;
        protected bool DirectUpdate;
        protected bool SigleRecord;

        protected ButtonTool btnRefresh;
        protected ButtonTool btnRecSave1;
        protected ButtonTool btnRecSave2;
        protected ButtonTool btnRecSave3;
        protected ButtonTool btnRecNew;
        protected ButtonTool btnRecCopy;
        protected ButtonTool btnRecPrint;
        protected ButtonTool btnNavFirst;
        protected ButtonTool btnNavPrev;
        protected ButtonTool btnNavNext;
        protected ButtonTool btnNavLast;
        protected ButtonTool btnNavCurrent;
        protected ButtonTool btnClose;

        /// <summary>
        /// When a derived form sets extendedObject, InitRecord builds extPropertiesHelper for the
        /// loaded ID and SaveRecordBase validates and saves through it, so the helper must exist
        /// before a save.
        /// </summary>
        protected EntityExtendedProperties extendedObject;
        private UIHelper extPropertiesHelper;

        #region Handle Exceptions

        /// <summary>
        /// Runs on every close, including those started by DialogResult assignments in
        /// ToolbarClicked and by Escape. A CancelException leaves e.Cancel untouched, so the close
        /// goes ahead.
        /// </summary>
        private void frmBaseCard_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // A false result keeps the form open. If CheckChanges throws a validation or other
                // error (a failed save), the message is shown and the form stays open too.
                if (!CheckChanges(CardFormCheckChangeMode.Exit))
                {
                    e.Cancel = true;
                }
            }
            catch (CancelException)
            {
            }
            catch (ValidationException ex)
            {
                e.Cancel = true;
                Dialog.HandleValidation(ex.Message);
            }
            catch (Exception x)
            {
                e.Cancel = true;
                Dialog.HandleError(this, x);
            }
        }

        /// <summary>
        /// Wraps ToolbarClicked so that nothing escapes the event: a CancelException aborts the
        /// action silently, validation failures show a validation message and any other exception
        /// goes to Dialog.HandleError.
        /// </summary>
        private void ultraTB_ToolClick(object sender, ToolClickEventArgs e)
        {
            try
            {
                ToolbarClicked(e);
            }
            catch (CancelException)
            {
            }
            catch (ValidationException ex)
            {
                Dialog.HandleValidation(ex.Message);
            }
            catch (Exception x)
            {
                Dialog.HandleError(this, x);
            }
        }

        /// <summary>
        /// Same wrapping for tool value changes, routed to the ToolbarValueChanged hook.
        /// </summary>
        private void ultraTB_ToolValueChanged(object sender, ToolEventArgs e)
        {
            try
            {
                ToolbarValueChanged(e);
            }
            catch (CancelException)
            {
            }
            catch (ValidationException ex)
            {
                Dialog.HandleValidation(ex.Message);
            }
            catch (Exception x)
            {
                Dialog.HandleError(this, x);
            }
        }

        /// <summary>
        /// This wrapper has no ValidationException branch, so validation errors reach the generic
        /// error handler.
        /// </summary>
        private void ultraTB_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
        {
            try
            {
                BeforeToolDropdown(e);
            }
            catch (CancelException)
            {
            }
            catch (Exception x)
            {
                Dialog.HandleError(this, x);
            }
        }

        #endregion

        //===================================================================    

        protected UltraToolbarsManager ToolBar
        {
            get { return this.ultraTB; }
        }

        protected UltraToolbar ToolBarMain
        {
            get { return this.ultraTB.Toolbars[MAIN_TOOL]; }
        }

        protected UltraToolbar ToolBarMenu
        {
            get { return this.ultraTB.Toolbars[MAIN_MENU]; }
        }

        #endregion

        //===================================================================    
        //  Shortcuts
        //===================================================================    

        protected ErrorProvider ErrPRV
        {
            get { return errPRV; }
        }

        /// <summary>
        /// True when viewing or when the derived BlockRecord reports a blocked record; CheckChanges
        /// then lets the form leave without validating.
        /// </summary>
        protected bool ReadOnly
        {
            get { return ((_action == CardFormAction.View) || (BlockRecord)); }
        }

        //===================================================================    

        protected CardFormAction Action
        {
            get { return _action; }
        }

        #region  Record Methodology

        //===================================================================    
        //  Methodology
        //===================================================================    

        protected virtual int RecordID
        {
            // Defaults to 0. Derived cards return the loaded record's key, which Save And Edit,
            // Copy, the navigation fallback and the CheckChanges reload all use.
            get { return 0; }
        }

        /// <summary>
        /// ID passed to the owner's SynchRecord and stamped on the extended properties; it defaults
        /// to RecordID.
        /// </summary>
        protected virtual int ParentRecordID
        {
            get { return this.RecordID; }
        }

        /// <summary>
        /// Grants every access by default; OpenRecord and InitRecord consult it for View, Edit and
        /// Add.
        /// </summary>
        protected virtual bool AccessOK(AccessTokenType access)
        {
            return true;
        }

        protected virtual bool HasChanges
        {
            get { return false; }
        }

        protected virtual bool BlockRecord
        {
            get { return false; }
        }

        /// <summary>
        /// No skips the exit prompt, Update saves without asking, and any other value shows the
        /// Yes/No/Cancel prompt.
        /// </summary>
        protected virtual CardFormExitCheckMode ExitCheckMode
        {
            get { return CardFormExitCheckMode.Yes; }
        }

        //===================================================================    

        protected bool IsRecordOwner(Type t)
        {
            // Compares exact types, so an owner of a derived type does not match; returns false
            // when no owner is set.
            if (this._loform == null)
            {
                return false;
            }

            return this._loform.GetType().Equals(t);
        }

        /// <summary>
        /// aici se poate gestiona obiectul parinte pentru
        /// a trimite un raspuns pentru sincronizarea datelor
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IParentForm RecordOwner
        {
            get { return this._loform; }
            set
            {
                // Setting the owner clears the list, so setting RecordOwner after RecordList
                // removes navigation; set RecordList last if both are wanted.
                this._loform = value;
                this._lolist = null;
            }
        }

        /// <summary>
        /// aici se poate gestiona obiectul lista ce initializeaza fereastra
        /// pentru a apela navigarea intre elementele listei
        /// sau informarile in cazul adaugarii/modificarii/stergeri unui element
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IParentList RecordList
        {
            get { return this._lolist; }
            set
            {
                // The list also becomes the owner, so saves sync back to it.
                this._loform = value;
                this._lolist = value;
            }
        }

        /// <summary>
        /// Assigning DialogResult on a form shown with ShowDialog closes it and raises FormClosing,
        /// where CheckChanges runs again. Abort is used when a follow-up InitRecord returns false;
        /// the base InitRecord always returns true, so only overrides can trigger it.
        /// </summary>
        protected virtual void ToolbarClicked(ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case TOOL_RecSave1:
                    // Save And Close validates, saves and closes with OK.
                    if (ValidateRecord() && SaveRecordBase(0))
                    {
                        DialogResult = DialogResult.OK;
                    }
                    break;
                case TOOL_RecSave2:
                    // Save And New: after a successful save, loads a blank Add record with ID 0.
                    if (ValidateRecord() && SaveRecordBase(0) && !InitRecord(CardFormAction.Add, 0))
                    {
                        DialogResult = DialogResult.Abort;
                    }
                    break;
                case TOOL_RecSave3:
                    // Save And Edit: after saving, reloads the same record in Edit by RecordID.
                    if (ValidateRecord() && SaveRecordBase(0) && !InitRecord(CardFormAction.Edit, this.RecordID))
                    {
                        DialogResult = DialogResult.Abort;
                    }
                    break;

                case TOOL_RecNew:
                    // Validates and opens a blank Add record without saving the current one.
                    if (ValidateRecord() && !InitRecord(CardFormAction.Add, 0))
                    {
                        DialogResult = DialogResult.Abort;
                    }
                    break;
                case TOOL_RecCopy:
                    // Keeps the Add action but passes the current RecordID instead of 0, so the
                    // new record is initialized with the source record's ID.
                    if (ValidateRecord() && !InitRecord(CardFormAction.Add, this.RecordID))
                    {
                        DialogResult = DialogResult.Abort;
                    }
                    break;

                case TOOL_Refresh:
                    // Reloads using the stored _action and _actionID.
                    if (!InitRecord(_action, _actionID))
                    {
                        DialogResult = DialogResult.Abort;
                    }
                    break;

                case TOOL_NavFirst:
                    // Navigation codes passed as-is to IParentList.Navigate: 1 first, 2 previous,
                    // 3 next, 4 last, 0 current.
                    NavigateList(1);
                    break;
                case TOOL_NavPrev:
                    NavigateList(2);
                    break;
                case TOOL_NavNext:
                    NavigateList(3);
                    break;
                case TOOL_NavLast:
                    NavigateList(4);
                    break;
                case TOOL_NavCurrent:
                    NavigateList(0);
                    break;

                case TOOL_Close:
                    // Under DirectUpdate in Edit, a failed validation leaves DialogResult
                    // unchanged and the form stays open.
                    if (this.DirectUpdate && this.Action == CardFormAction.Edit)
                    {
                        if (this.ValidateRecord())
                            this.DialogResult = DialogResult.Cancel;
                    }
                    else
                    {
                        this.DialogResult = DialogResult.Cancel;
                    }
                    break;

            }
        }

        /// <summary>
        /// Static, so one manager is cached for all card forms in the process. A null lookup result
        /// is retried on the next access.
        /// </summary>
        static MELDADEX.APP.BO.ContextAccessManager _accessMgr;
        protected MELDADEX.APP.BO.ContextAccessManager AccessManager
        {
            get
            {
                if (_accessMgr == null)
                    _accessMgr = ServiceProvider.Instance.GetObject(typeof(MELDADEX.APP.BO.ContextAccessManager)) as MELDADEX.APP.BO.ContextAccessManager;
                return _accessMgr;
            }
        }

        protected virtual void ToolbarValueChanged(ToolEventArgs e)
        {
        }

        protected virtual void BeforeToolDropdown(BeforeToolDropdownEventArgs e)
        {
        }


        /// <summary>
        /// True means the caller may go on, whether closing or navigating. Checks run in order:
        /// read-only passes without validation, a validation failure stops, Add and View pass,
        /// DirectUpdate passes, and no changes passes. Only an edited record with changes reaches
        /// the prompt.
        /// </summary>
        protected bool CheckChanges(CardFormCheckChangeMode mode)
        {
            //fara drepturi de modificare
            if (this.ReadOnly)
            {
                return true;
            }

            if (!ValidateRecord())
            {
                return false;
            }

            if (this.Action != CardFormAction.Edit)
            {
                return true;
            }

            //actualizare directa
            if (this.DirectUpdate)
            {
                return true;
            }

            //nici nu ai modificat
            if (!this.HasChanges)
            {
                return true;
            }

            System.Windows.Forms.DialogResult dr = System.Windows.Forms.DialogResult.None;
            // Only Edit reaches this point, so ExitCheckMode.Update always means an automatic Yes.
            if (mode == CardFormCheckChangeMode.Exit)
            {
                if (this.ExitCheckMode == CardFormExitCheckMode.No)
                    return true;

                if (this.ExitCheckMode == CardFormExitCheckMode.Update && this.Action == CardFormAction.Edit)
                    dr = System.Windows.Forms.DialogResult.Yes;
                else
                    dr = MessageBox.Show(MELDADEX.APP.Common.ResAppText.QuestionSave(), AppResource.STORE_OPR_MANAGER, mode == CardFormCheckChangeMode.Exit ? MessageBoxButtons.YesNoCancel : MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            }
            else
            {
                // Outside Exit mode the prompt has only Yes and No.
                dr = MessageBox.Show(MELDADEX.APP.Common.ResAppText.QuestionSave(), AppResource.STORE_OPR_MANAGER, mode == CardFormCheckChangeMode.Exit ? MessageBoxButtons.YesNoCancel : MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            }
            //intrebam daca doreste sa salveze modificarile
            switch (dr)
            {
                // In Exit mode a successful save is followed by a reload in Edit, and a failed
                // reload aborts the form. In other modes the method returns true after the save
                // without reloading.
                case DialogResult.Yes:
                    //salveaza modificarile
                    if (SaveRecordBase(0))
                    {
                        if (mode == CardFormCheckChangeMode.Exit && !InitRecord(CardFormAction.Edit, this.RecordID))
                        {
                            DialogResult = DialogResult.Abort;
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                    break;

                case DialogResult.No:
                    //nu vrea sa salveze modificarile
                    //daca dorim sa iesim - vom iesi aici
                    return mode == CardFormCheckChangeMode.Exit;

                case DialogResult.Cancel:
                    //nu vrea sa faca nimic - se va ramane in formularul curent
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Does nothing without a list. Example: Next on record 42 where Navigate returns 0 falls
        /// back to 42 and reloads it; Current returning 0 stops here.
        /// </summary>
        protected void NavigateList(int action)
        {
            if (_lolist == null)
                return;

            // Current (0) skips the change check. Other moves may save or prompt first, and stop
            // if CheckChanges returns false.
            if (action != 0 && !CheckChanges(CardFormCheckChangeMode.Exit))
            {
                return;
            }

            int cod = 0;
            try
            {
                // A Navigate error is shown and leaves cod at 0, which the fallback below then
                // handles.
                cod = _lolist.Navigate(action, this.RecordID, _loparam);
            }
            catch (Exception ex)
            {
                Dialog.HandleError(this, ex);
            }
            if (cod == 0 && action != 0)
            {
                cod = this.RecordID;
            }
            if (cod == 0)
            {
                return;
            }

            // Stays in View when viewing; otherwise opens the target in Edit, even if the form was
            // in Add.
            if (!InitRecord(_action == CardFormAction.View ? CardFormAction.View : CardFormAction.Edit, cod))
            {
                DialogResult = DialogResult.Abort;
            }
        }

        #endregion

        #region Form Methodology

        /// <summary>
        /// Must be called before OpenRecord. It throws when there is no context or FormID is 0, and
        /// sets _inited only after InitForm returns.
        /// </summary>
        public void Init()
        {
            if (_ctx == null || FormID == 0)
            { throw new Exception(MELDADEX.APP.Resources.ResAppText.Text("ERR_INVALID_FORM", this.Name)); }

            InitForm();

            _inited = true;
        }

        protected virtual void InitForm()
        {

        }

        protected virtual void OpenForm(CardFormAction action)
        {
        }

        /// <summary>
        /// apeleaza OpenRecord avand la baza lista atasata
        /// </summary>
        public bool OpenCurrent(CardFormAction action)
        {
            if (this._lolist == null)
                return false;

            // Asks the list for its current item, with action 0 and ID 0; a result of 0 means
            // there is nothing to open.
            int id = 0;
            id = _lolist.Navigate(0, 0, _loparam);
            if (id == 0)
            {
                return false;
            }

            return OpenRecord(action, id);
        }

        private void InitCentralMode()
        {
            // Azure SQL is left untouched. On the central database, a form whose lowercased Name
            // contains "cashier", "numberseries" or "customfields" gets false. For example,
            // "frmNumberSeriesCard" matches "numberseries", so the SAVE group gets false.
            if (MELDADEX.APP.Core.Shared.AppSettings.Database.DatabaseType == Core.Shared.Contracts.DatabaseType.AzureSQL)
                return;

            string[] entities = new string[] { "cashier", "numberseries", "customfields" };
            if (MELDADEX.APP.Core.Shared.AppSettings.Database.DatabaseType == Core.Shared.Contracts.DatabaseType.MELDADEXCentralDB)
            {
                bool noEdit = entities.Any(entity => this.Name.ToLower().Contains(entity));
                this.ultraTB.Ribbon.Tabs["HOME"].Groups["SAVE"].SetToolbarAccessibilityMELDEZOMode(!noEdit);
            }
        }

        /// <summary>
        /// este entry-point initial al ferestrei - se apeleaza din afara pentru a initializa fereastra
        /// </summary>
        public bool OpenRecord(CardFormAction action, int ID)
        {
            // Returns false until Init has run.
            if (!_inited)
            { return false; }

            bool ret = false;
            try
            {
                switch (action)
                {
                    case CardFormAction.View:
                        //Mod creare nu au acces la VIEW
                        if (this.Mode == CardFormMode.Add)
                            return false;
                        if (!AccessOK(AccessTokenType.View))
                            return false;
                        break;
                    case CardFormAction.Edit:
                        if (this.Mode == CardFormMode.Add)
                            return false;
                        // Without Edit access, the record opens in View if View access exists;
                        // otherwise opening fails.
                        if (!AccessOK(AccessTokenType.Edit))
                        {
                            //nu are acces la edit - incearca cel putin sa deschida in vizualizare
                            if (!AccessOK(AccessTokenType.View))
                                return false;
                            else
                                action = CardFormAction.View;
                        }
                        break;
                    case CardFormAction.Add:
                        if (this.Mode == CardFormMode.Edit)
                            return false;
                        if (!AccessOK(AccessTokenType.Add))
                            return false;
                        break;
                }

                //Open form
                OpenForm(action);

                //open record
                ret = InitRecord(action, ID);
                // These run after InitRecord so their changes to the SAVE group override the
                // visibility set there. They also run when InitRecord returned false.
                InitCentralMode();
                OnFormLoadFinished();
            }
            catch (Exception ex)
            {
                // Errors are shown, and ret keeps its value at that point: false if the failure
                // came before InitRecord finished.
                Dialog.HandleError(this, ex);
            }

            return ret;
        }

        protected virtual void OnFormLoadFinished()
        {
            // For view-only users, hides the SAVE and DATAOPT groups and makes the form read-only,
            // whatever InitRecord made visible.
            if (this.AccessManager != null)
            {
                if (this.AccessManager.HasViewOnlyAccess || this.AccessManager.CheckHasViewOnlyAccess(GetManagerRightKey))
                {
                    this.ultraTB.Ribbon.Tabs["HOME"].Groups["SAVE"].Visible = false;
                    this.ultraTB.Ribbon.Tabs["HOME"].Groups["DATAOPT"].Visible = false;
                    this.SetAsReadOnly();
                }
            }
        }

        /// <summary>
        /// Uses the current RecordID, not the stored _actionID, so a record saved from Add can be
        /// reloaded under its new key.
        /// </summary>
        protected bool ReInitRecord()
        {
            return InitRecord(_action, this.RecordID);
        }

        private int _actionRO = -1;
        /// <summary>
        /// _actionRO starts at -1, so the first call always runs InitMode. After that ro2 (0 for
        /// read-only, 1 for editable) calls InitMode only when the mode flips: View then Edit calls
        /// it twice, Edit then Edit once.
        /// </summary>
        protected virtual bool InitRecord(CardFormAction action, int ID)
        {
            //readonly mode
            bool ro = (action == CardFormAction.View || BlockRecord);
            int ro2 = ro ? 0 : 1;
            if (_actionRO != ro2)
            {
                InitMode(ro);
                _actionRO = ro2;
            }

            switch (action)
            {
                case CardFormAction.Edit:
                    // Example: with DirectUpdate true, Mode not Edit and Add access, all three
                    // save tools are hidden and New is shown. Without DirectUpdate or BlockRecord,
                    // the save tools show and New is hidden.
                    bool saveAndEdit = !(DirectUpdate || BlockRecord);
                    bool saveAndNew = Mode != CardFormMode.Edit && AccessOK(AccessTokenType.Add);

                    btnRefresh.SharedProps.Visible = false;
                    btnRecSave1.SharedProps.Visible = saveAndEdit;
                    btnRecSave2.SharedProps.Visible = saveAndEdit && saveAndNew && !SigleRecord;
                    btnRecSave3.SharedProps.Visible = saveAndEdit;
                    btnRecNew.SharedProps.Visible = !saveAndEdit && saveAndNew;
                    // Copy visibility changes only while the tool is enabled; a disabled Copy
                    // keeps its current visibility.
                    if (this.btnRecCopy.SharedProps.Enabled)
                        this.btnRecCopy.SharedProps.Visible = saveAndNew;
                    break;

                case CardFormAction.View:
                case CardFormAction.Add:
                    btnRefresh.SharedProps.Visible = false;
                    // Add shows Save And Close, Save And New unless SigleRecord, and Save And Edit
                    // unless the form is in Add mode. View hides all of them.
                    btnRecSave1.SharedProps.Visible = action == CardFormAction.Add;
                    btnRecSave2.SharedProps.Visible = action == CardFormAction.Add && !SigleRecord;
                    btnRecSave3.SharedProps.Visible = action == CardFormAction.Add && Mode != CardFormMode.Add;
                    btnRecNew.SharedProps.Visible = false;
                    btnRecCopy.SharedProps.Visible = false;
                    break;

            }

            // Navigation tools and the NAV group show only when a list is attached and the action
            // is not Add.
            bool nav = _lolist != null;
            bool add = action == CardFormAction.Add;
            btnNavFirst.SharedProps.Visible = (nav && !add);
            btnNavPrev.SharedProps.Visible = (nav && !add);
            btnNavNext.SharedProps.Visible = (nav && !add);
            btnNavLast.SharedProps.Visible = (nav && !add);
            this.ToolBar.Ribbon.Tabs["HOME"].Groups["NAV"].Visible = nav && !add;
            _action = action;
            _actionID = ID;

            //Load the extended properties
            if (this.extendedObject != null)
            {
                // Builds the helper for this ID from the context's database connection string and
                // loads the extended-properties tab. The change tracker is then reused if it
                // exists and reinitialized, unless the user is view-only.
                IDatabaseContext dbContext = this._ctx.Context as IDatabaseContext;
                this.extPropertiesHelper = new UIHelper(dbContext.Database.ConnectionString, this.extendedObject, this, ID);
                this.extPropertiesHelper.LoadExtendedPropertiesTab();

                if (this.AccessManager == null || (this.AccessManager != null && !this.AccessManager.HasViewOnlyAccess
                    && !this.AccessManager.CheckHasViewOnlyAccess(GetManagerRightKey)))
                {
                    if (this.changetracking == null)
                    {
                        this.changetracking = new ChangeTrackingHelper();
                    }
                    this.changetracking.Initialize(ToolBar, this, _action == CardFormAction.Add);
                }
            }

            return true;
        }


        protected virtual void InitMode(bool readOnly)
        {
            // In read-only mode the hidden cmdCancel, whose DialogResult is Cancel, becomes the
            // form's cancel button; editable mode has none.
            this.CancelButton = readOnly ? (IButtonControl)cmdCancel : null;
        }

        /// <summary>
        /// Order matters: grids leave edit mode so pending cell edits reach their data, extended
        /// properties are validated, then SaveRecord runs. On success, CommitRecord, the
        /// extended-property save and the owner sync follow. Exceptions from SaveRecord reach the
        /// caller.
        /// </summary>
        protected bool SaveRecordBase(Int32 action)
        {
            bool ret = false;

            try
            {
                //sync
                InitUltraGridBeforeSave();

                //validate extended properties aswell
                if (this.extendedObject != null && !this.extendedObject.Validate())
                    return false;

                //save
                if (SaveRecord(action))
                {
                    CommitRecord();
                    SaveExtendedProperties();
                    try
                    {
                        // Sync errors are shown but do not fail the save.
                        if (this._loform != null)
                            this._loform.SynchRecord(this.ParentRecordID, _loparam);
                    }
                    catch (Exception xc)
                    {
                        Dialog.HandleError(this, xc);
                    }
                    ret = true;
                }
            }
            finally
            {
                // ResetRecord always runs, on success, on a false return and when an exception
                // propagates.
                ResetRecord();
            }
            return ret;
        }

        /// <summary>
        /// Returns false by default, so a card that does not override it never saves.
        /// </summary>
        protected virtual bool SaveRecord(int action)
        {
            return false;
        }

        protected virtual bool ValidateRecord()
        {
            // Uses WinForms ContainerControl.Validate, which returns false when a Validating
            // handler cancels.
            return this.Validate();
        }

        protected virtual void ResetRecord()
        {
        }

        protected virtual void CommitRecord()
        {
        }

        #endregion

        #region Base Methodology

        protected override void FormLoaded()
        {
            if (_ctx != null)
            {
                // Restores the window position and size stored under FormKey, only when a context
                // exists.
                FormIniFile.RestoreLocationSize(this, _ctx.Settings, FormKey);
            }
        }

        protected override void FormUnloaded()
        {
            //salvam dimensiunea ferestrei
            if (_ctx != null)
            {
                // Stores the window position and size under FormKey for the next FormLoaded.
                FormIniFile.SaveLocationSize(this, _ctx.Settings, FormKey);
            }
        }

        #endregion

        #region Utilities

        protected string DefaultCaption(CardFormAction action, string caption, string code, string name)
        {
            // Example: caption "Customer", code "C01", name "Main Store" gives "Customer: C01 -
            // Main Store". In Add the caption is followed by the TXT_NEW resource text.
            if (action == CardFormAction.Add)
            {
                return string.Format("{0}: {1}", caption, MELDADEX.APP.Resources.ResAppText.Text("TXT_NEW"));
            }

            return string.Format("{0}: {1} - {2}", caption, code, name);
        }

        #endregion

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape closes through Close, so FormClosing and its change check still run;
            // returning true stops further key handling.
            if (keyData == Keys.Escape)
            {
                Close();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected void PerformFormattingOnExtendedProperties()
        {
            // Does nothing until InitRecord has built the helper.
            if (this.extendedObject != null && this.extPropertiesHelper != null)
                this.extPropertiesHelper.PerformFormattingOnExtendedProperties();
        }

        protected void SaveExtendedProperties()
        {
            if (this.extendedObject != null)
            {
                ITransactionContext transactionContext = this._ctx.Context;
                //Set the primary key on the ext.properties.
                this.extPropertiesHelper.recId = this.ParentRecordID;

                this.extPropertiesHelper.SaveExtendedProperties();
            }
        }

        protected void InitUltraGridBeforeSave()
        {
            // Walks every control on the form so that grids nested inside panels or tabs also end
            // their edit.
            foreach (Control ctl in this.Controls)
                UpdateExitEdit(ctl);
        }

        private void UpdateExitEdit(Control ctl)
        {
            // Recursion stops at a grid and does not descend into its children.
            UltraGrid g = ctl as UltraGrid;
            if (g != null)
            {
                g.PerformAction(UltraGridAction.ExitEditMode);
            }
            else
            {
                foreach (Control c2 in ctl.Controls)
                    UpdateExitEdit(c2);
            }
        }

        #region  Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the HOME ribbon with SAVE, DATAOPT, NAV, VIEW and EXIT groups, with DATAOPT and
        /// VIEW hidden at first. It registers the shared tools under the TOOL_ keys plus EDIT and
        /// DELETE, and wires the toolbar and FormClosing handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_Close);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_RecSave1);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_RecSave2);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_RecSave3);
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab1 = new Infragistics.Win.UltraWinToolbars.RibbonTab("HOME");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup1 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("SAVE");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_RecSave1);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_RecSave3);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_RecSave2);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_Refresh);
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup5 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("DATAOPT");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_RecNew);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EDIT");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DELETE");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_RecCopy);
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup6 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("NAV");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_NavFirst);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_NavPrev);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_NavNext);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_NavLast);
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup2 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("VIEW");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_RecPrint);
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup3 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("EXIT");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_Close);
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ultraTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_Close);
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ultraTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_RecSave1);
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ultraTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_RecSave2);
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ultraTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_RecSave3);
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ultraTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_NavFirst);
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ultraTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_NavPrev);
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ultraTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_NavNext);
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ultraTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_NavLast);
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ultraTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_Refresh);
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ultraTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_RecNew);
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ultraTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EDIT");
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ultraTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DELETE");
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ultraTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_RecCopy);
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ultraTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_RecPrint);
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBaseCard));
            this._frmBase_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraTB = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._frmBase_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmBase_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._frmBase_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.errPRV = new System.Windows.Forms.ErrorProvider(this.components);
            this.cmdCancel = new Infragistics.Win.Misc.UltraButton();
            this.pnlCard = new System.Windows.Forms.Panel();
            this.recSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errPRV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.recSource)).BeginInit();
            this.SuspendLayout();
            // 
            // _frmBase_Toolbars_Dock_Area_Left
            // 
            this._frmBase_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmBase_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmBase_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._frmBase_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmBase_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._frmBase_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 151);
            this._frmBase_Toolbars_Dock_Area_Left.Name = "_frmBase_Toolbars_Dock_Area_Left";
            this._frmBase_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(8, 200);
            this._frmBase_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraTB;
            // 
            // ultraTB
            // 
            this.ultraTB.DesignerFlags = 1;
            this.ultraTB.DockWithinContainer = this;
            this.ultraTB.DockWithinContainerBaseType = typeof(frmBase);
            this.ultraTB.Office2007UICompatibility = false;
            // 
            // ultraTB.Ribbon
            // 
            this.ultraTB.Ribbon.ApplicationMenu.FooterToolbar.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1});
            buttonTool2.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            this.ultraTB.Ribbon.ApplicationMenu.ToolAreaLeft.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool2,
            buttonTool3,
            buttonTool4});
            appearance1.Image = "SelneRia_Large 32.ico";
            this.ultraTB.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = appearance1;
            appearance2.Image = "SelneRia_Large 32.ico";
            this.ultraTB.Ribbon.ApplicationMenu2010.HeaderAppearance = appearance2;
            ribbonTab1.Caption = "Home";
            ribbonGroup1.Caption = "Save";
            buttonTool14.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool15.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool16.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool17.InstanceProps.IsFirstInGroup = true;
            buttonTool17.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool14,
            buttonTool15,
            buttonTool16,
            buttonTool17});
            ribbonGroup5.Caption = "Data Operations";
            buttonTool12.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool9.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool10.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool11.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup5.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool12,
            buttonTool9,
            buttonTool10,
            buttonTool11});
            ribbonGroup5.Visible = false;
            ribbonGroup6.Caption = "Navigate";
            buttonTool8.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool8.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
            buttonTool7.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool6.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool5.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup6.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool8,
            buttonTool7,
            buttonTool6,
            buttonTool5});
            ribbonGroup2.Caption = "";
            buttonTool13.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool13});
            ribbonGroup2.Visible = false;
            ribbonGroup3.Caption = "";
            buttonTool18.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup3.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool18});
            ribbonTab1.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup1,
            ribbonGroup5,
            ribbonGroup6,
            ribbonGroup2,
            ribbonGroup3});
            appearance3.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            ribbonTab1.GroupSettings.CaptionAppearance = appearance3;
            this.ultraTB.Ribbon.NonInheritedRibbonTabs.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonTab[] {
            ribbonTab1});
            this.ultraTB.Ribbon.Visible = true;
            this.ultraTB.ShowFullMenusDelay = 500;
            this.ultraTB.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2010;
            appearance14.Image = global::MELDADEX.APP.Forms.ImageAppCore.exit_10_48;
            ultraTool1.SharedPropsInternal.AppearancesLarge.Appearance = appearance14;
            appearance16.Image = global::MELDADEX.APP.Forms.ImageAppCore.exit_10_24;
            ultraTool1.SharedPropsInternal.AppearancesSmall.Appearance = appearance16;
            ultraTool1.SharedPropsInternal.Caption = "Close";
            ultraTool1.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance17.Image = ((object)(resources.GetObject("appearance6.Image")));
            ultraTool2.SharedPropsInternal.AppearancesLarge.Appearance = appearance17;
            ultraTool2.SharedPropsInternal.AppearancesSmall.Appearance = appearance17;
            ultraTool2.SharedPropsInternal.Caption = "Save And Close";
            appearance21.Image = ((object)(resources.GetObject("appearance7.Image")));
            ultraTool3.SharedPropsInternal.AppearancesLarge.Appearance = appearance21;
            ultraTool3.SharedPropsInternal.AppearancesSmall.Appearance = appearance21;
            ultraTool3.SharedPropsInternal.Caption = "Save And New";
            appearance25.Image = ((object)(resources.GetObject("appearance8.Image")));
            ultraTool4.SharedPropsInternal.AppearancesLarge.Appearance = appearance25;
            ultraTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance25;
            ultraTool4.SharedPropsInternal.Caption = "Save And Edit";
            appearance26.Image = ((object)(resources.GetObject("appearance9.Image")));
            ultraTool5.SharedPropsInternal.AppearancesSmall.Appearance = appearance26;
            ultraTool5.SharedPropsInternal.Caption = "First";
            appearance27.Image = ((object)(resources.GetObject("appearance10.Image")));
            ultraTool6.SharedPropsInternal.AppearancesSmall.Appearance = appearance27;
            ultraTool6.SharedPropsInternal.Caption = "Prev";
            appearance28.Image = ((object)(resources.GetObject("appearance11.Image")));
            ultraTool7.SharedPropsInternal.AppearancesSmall.Appearance = appearance28;
            ultraTool7.SharedPropsInternal.Caption = "Next";
            appearance30.Image = ((object)(resources.GetObject("appearance12.Image")));
            ultraTool8.SharedPropsInternal.AppearancesSmall.Appearance = appearance30;
            ultraTool8.SharedPropsInternal.Caption = "Last";
            appearance31.Image = ((object)(resources.GetObject("appearance13.Image")));
            ultraTool9.SharedPropsInternal.AppearancesLarge.Appearance = appearance31;
            appearance32.Image = ((object)(resources.GetObject("appearance14.Image")));
            ultraTool9.SharedPropsInternal.AppearancesSmall.Appearance = appearance32;
            ultraTool9.SharedPropsInternal.Caption = "Refresh";
            appearance33.Image = ((object)(resources.GetObject("appearance15.Image")));
            ultraTool10.SharedPropsInternal.AppearancesLarge.Appearance = appearance33;
            appearance34.Image = ((object)(resources.GetObject("appearance16.Image")));
            ultraTool10.SharedPropsInternal.AppearancesSmall.Appearance = appearance34;
            ultraTool10.SharedPropsInternal.Caption = "New";
            ultraTool10.SharedPropsInternal.Visible = false;
            appearance35.Image = ((object)(resources.GetObject("appearance17.Image")));
            ultraTool11.SharedPropsInternal.AppearancesLarge.Appearance = appearance35;
            appearance36.Image = ((object)(resources.GetObject("appearance18.Image")));
            ultraTool11.SharedPropsInternal.AppearancesSmall.Appearance = appearance36;
            ultraTool11.SharedPropsInternal.Caption = "Edit";
            ultraTool11.SharedPropsInternal.Visible = false;
            appearance37.Image = ((object)(resources.GetObject("appearance19.Image")));
            ultraTool12.SharedPropsInternal.AppearancesLarge.Appearance = appearance37;
            appearance38.Image = ((object)(resources.GetObject("appearance20.Image")));
            ultraTool12.SharedPropsInternal.AppearancesSmall.Appearance = appearance38;
            ultraTool12.SharedPropsInternal.Caption = "Delete";
            ultraTool12.SharedPropsInternal.Visible = false;
            appearance39.Image = ((object)(resources.GetObject("appearance21.Image")));
            ultraTool13.SharedPropsInternal.AppearancesLarge.Appearance = appearance39;
            appearance40.Image = ((object)(resources.GetObject("appearance22.Image")));
            ultraTool13.SharedPropsInternal.AppearancesSmall.Appearance = appearance40;
            ultraTool13.SharedPropsInternal.Caption = "Copy";
            ultraTool13.SharedPropsInternal.Visible = false;
            appearance41.Image = global::MELDADEX.APP.Forms.ImageAppCore.Print_Statement_5_48;
            ultraTool14.SharedPropsInternal.AppearancesLarge.Appearance = appearance41;
            appearance42.Image = global::MELDADEX.APP.Forms.ImageAppCore.Print_Statement_5_24;
            ultraTool14.SharedPropsInternal.AppearancesSmall.Appearance = appearance42;
            ultraTool14.SharedPropsInternal.Caption = "Print";
            this.ultraTB.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ultraTool1,
            ultraTool2,
            ultraTool3,
            ultraTool4,
            ultraTool5,
            ultraTool6,
            ultraTool7,
            ultraTool8,
            ultraTool9,
            ultraTool10,
            ultraTool11,
            ultraTool12,
            ultraTool13,
            ultraTool14});
            this.ultraTB.BeforeToolDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventHandler(this.ultraTB_BeforeToolDropdown);
            this.ultraTB.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraTB_ToolClick);
            this.ultraTB.ToolValueChanged += new Infragistics.Win.UltraWinToolbars.ToolEventHandler(this.ultraTB_ToolValueChanged);
            // 
            // _frmBase_Toolbars_Dock_Area_Right
            // 
            this._frmBase_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmBase_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmBase_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._frmBase_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmBase_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._frmBase_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(925, 151);
            this._frmBase_Toolbars_Dock_Area_Right.Name = "_frmBase_Toolbars_Dock_Area_Right";
            this._frmBase_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(8, 200);
            this._frmBase_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraTB;
            // 
            // _frmBase_Toolbars_Dock_Area_Top
            // 
            this._frmBase_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmBase_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmBase_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._frmBase_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmBase_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._frmBase_Toolbars_Dock_Area_Top.Name = "_frmBase_Toolbars_Dock_Area_Top";
            this._frmBase_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(933, 151);
            this._frmBase_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraTB;
            // 
            // _frmBase_Toolbars_Dock_Area_Bottom
            // 
            this._frmBase_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._frmBase_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._frmBase_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._frmBase_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._frmBase_Toolbars_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._frmBase_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 351);
            this._frmBase_Toolbars_Dock_Area_Bottom.Name = "_frmBase_Toolbars_Dock_Area_Bottom";
            this._frmBase_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(933, 8);
            this._frmBase_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraTB;
            // 
            // errPRV
            // 
            this.errPRV.ContainerControl = this;
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Enabled = false;
            this.cmdCancel.Location = new System.Drawing.Point(12, 33);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 0;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.Visible = false;
            // 
            // pnlCard
            // 
            this.pnlCard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCard.Location = new System.Drawing.Point(8, 151);
            this.pnlCard.Name = "pnlCard";
            this.pnlCard.Size = new System.Drawing.Size(917, 200);
            this.pnlCard.TabIndex = 0;
            // 
            // frmBaseCard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(933, 359);
            this.Controls.Add(this.pnlCard);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this._frmBase_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._frmBase_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._frmBase_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._frmBase_Toolbars_Dock_Area_Top);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBaseCard";
            this.Text = "Card";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmBaseCard_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errPRV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.recSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region  Ultra Rightclick Menu Designer and Container Declarations

        /// <summary>
        /// Toolbar manager behind ToolBar, ToolBarMain and ToolBarMenu; every tool lookup goes
        /// through it.
        /// </summary>
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraTB;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Bottom;
        private System.Windows.Forms.ErrorProvider errPRV;
        private Infragistics.Win.Misc.UltraButton cmdCancel;
        /// <summary>
        /// Fill-docked panel below the ribbon, exposed to derived cards.
        /// </summary>
        protected System.Windows.Forms.Panel pnlCard;
        protected System.Windows.Forms.BindingSource recSource;

        #endregion
    }
}
