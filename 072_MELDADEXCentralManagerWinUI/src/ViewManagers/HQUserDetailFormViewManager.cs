/*
 * Builds the HQ user detail card in code and also acts as the view model the controller reads and
 * writes. The account, name, e-mail and password properties pass through to text editors, the role
 * property passes through to a combo box, and the privilege mask is packed from, and unpacked
 * into, check boxes by bit position. Initialize must run first, because it creates every control
 * those properties touch. SetContext must come before the form loads, because the Load handler
 * passes the stored context to the controller's InitializeAsync. Toolbar clicks become save and
 * navigation calls on the controller, and role or administrator box changes are checked with
 * ValidateAdminPrivileges, which can undo them.
 */
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Forms.Helper;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.UiControllers;
using MELDADEX.Central.Manager.ViewModels;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.Manager.WinUI.Forms;
using MELDADEX.Central.Models;
using MELDADEX.Central.WinUI.Shared.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace MELDADEX.Central.Manager.WinUI.ViewManagers
{
    /// <summary>
    /// One instance does both jobs: it builds the form through IViewManager and is the object the
    /// controller fills and reads through IHQUserDetailViewModel.
    /// </summary>
    public class HQUserDetailFormViewManager : IViewManager<HQUserDetailForm>, IHQUserDetailViewModel
    {
        private readonly HQUsersDetailController _controller;
        private readonly BaseCardViewManager _cardViewManager;

        /// <summary>
        /// ORed into every mask built from the check boxes, so its bits are present whatever boxes
        /// are ticked.
        /// </summary>
        private const int DefaultPrivileges = 2096896;
        /// <summary>
        /// Serves as both the bit position and the array slot of the administrator box, and is the
        /// "6" suffix in the box name that AdminCheckBox_CheckedChanged matches.
        /// </summary>
        private const int AdminPrivilegeIndex = 6;
        /// <summary>
        /// Combo value that forces the administrator box on and disables the other boxes.
        /// </summary>
        private const int AdminUserRoleId = -91933321;

        private HQUserDetailForm _form;
        private DetailContext _context;

        private UltraTextEditor txtUserID;
        private UltraTextEditor txtName;
        private UltraTextEditor txtEmail;
        private UltraTextEditor txtPassword;
        private int userPrivileges;

        /// <summary>
        /// Indexed by bit position rather than by row, and only the dictionary keys get a box in
        /// Initialize. Slots 4 and 5 stay null, so loops over the array must skip nulls.
        /// </summary>
        private UltraCheckEditor[] _checkEditorPrivilges = new UltraCheckEditor[7];

        /// <summary>
        /// Each key is a bit position in the privilege mask and the value is the box caption. The
        /// keys decide which bits are read and written and which array slots receive a box.
        /// </summary>
        private readonly Dictionary<int, string> privileges = new Dictionary<int, string>()
        {
            {0,CentralResource.LBL_APPROVE_WORKSHEET},
            {1,CentralResource.MNU_ACKNOWLEDGEWORKSHEETS},
            {2,CentralResource.LBL_CREATE_WORKSHEET},
            {3,CentralResource.LBL_DELETE_WORKSHEET},
            {AdminPrivilegeIndex,CentralResource.LBL_ADMINISTRATOR_PRIVILEGES}
        };

        private UltraComboEditor cmbUserRoles;
        private List<UltraCheckEditor> privilegeCheckBoxes = new List<UltraCheckEditor>();
        public HQUserDetailFormViewManager(BaseCardViewManager cardViewManager, HQUsersDetailController controller)
        {
            _cardViewManager = cardViewManager;
            this._controller = controller;
        }

        /// <summary>
        /// This and the next three properties go straight to the editors, so using them before
        /// Initialize creates the editors throws a NullReferenceException.
        /// </summary>
        public string Account
        {
            get
            {
                return this.txtUserID.Text;
            }
            set
            {
                this.txtUserID.Text = value;
            }
        }
        public string Name
        {
            get
            {
                return this.txtName.Text;
            }
            set
            {
                this.txtName.Text = value;
            }

        }
        public string Email
        {
            get
            {
                return this.txtEmail.Text;
            }
            set
            {
                this.txtEmail.Text = value;
            }

        }
        public string Password
        {
            get
            {
                return this.txtPassword.Text;
            }
            set
            {
                this.txtPassword.Text = value;
            }

        }

        /// <summary>
        /// Reading has side effects: the getter rebuilds the mask from the boxes and stores it
        /// through the setter, which ticks the boxes again from that mask.
        /// </summary>
        public int UserPrivileges
        {
            get
            {
                GetUserPrivileges();
                return this.userPrivileges;
            }
            set
            {
                // The checkboxes are always rewritten, so a reload discards unsaved ticks.
                userPrivileges = value;
                SetUserPrivileges(value);
            }
        }

        /// <summary>
        /// The setter puts an entry with ID 0 and the name "NONE" in front, and the getter returns
        /// the list with that entry. For example, two roles give three items, with NONE first.
        /// </summary>
        public IdAndName[] UserRoles
        {
            get
            {
                return (IdAndName[])cmbUserRoles.DataSource;
            }
            set
            {
                this.cmbUserRoles.DataSource = new[] { new IdAndName(0, "NONE") }.Concat(value).ToArray();
            }
        }

        public int UserRoleID
        {
            get
            {
                // A value of 0 means the prepended NONE entry is selected.
                return this.cmbUserRoles.GetValue<int>();
            }
            set
            {
                // The handler is detached so that a programmatic selection skips the validation
                // and warning in CmbUserRoles_ValueChanged.
                this.cmbUserRoles.ValueChanged -= CmbUserRoles_ValueChanged;
                this.cmbUserRoles.SetValue(value);
                this.cmbUserRoles.ValueChanged += CmbUserRoles_ValueChanged;

                // The other privilege boxes are editable unless the role is administrator.
                foreach (var chk in this._checkEditorPrivilges)
                {
                    if (chk != null && chk != this._checkEditorPrivilges[AdminPrivilegeIndex])
                    {
                        chk.Enabled = value != AdminUserRoleId;
                    }
                }

                // The administrator box is editable only when no role is chosen. With any role,
                // its state follows the role: it is ticked only for AdminUserRoleId.
                if (value == 0)
                {
                    _checkEditorPrivilges[AdminPrivilegeIndex].Enabled = true;
                }
                else
                {
                    // The handler is detached so that unticking the box here does not run the
                    // validation in AdminCheckBox_CheckedChanged.
                    _checkEditorPrivilges[AdminPrivilegeIndex].CheckedChanged -= AdminCheckBox_CheckedChanged;
                    this._checkEditorPrivilges[AdminPrivilegeIndex].Enabled = false;
                    this._checkEditorPrivilges[AdminPrivilegeIndex].Checked = (value == AdminUserRoleId);
                    _checkEditorPrivilges[AdminPrivilegeIndex].CheckedChanged += AdminCheckBox_CheckedChanged;
                }
            }
        }

        /// <summary>
        /// Returns this so the call can be chained after construction, and it must happen before
        /// the form's Load event.
        /// </summary>
        public HQUserDetailFormViewManager SetContext(DetailContext context)
        {
            _context = context;
            return this;
        }

        public void Initialize(HQUserDetailForm form, IContainer container)
        {
            _form = form;
            this._cardViewManager.Initialize(form, container);

            UltraPanel panelmain = new UltraPanel();

            this.txtUserID = new UltraTextEditor();
            this.txtName = new UltraTextEditor();
            this.txtEmail = new UltraTextEditor();
            this.txtPassword = new UltraTextEditor();

            // Layout is suspended on the form and panel while every child is added, and resumed at
            // the end of the method.
            form.SuspendLayout();
            panelmain.ClientArea.SuspendLayout();
            panelmain.SuspendLayout();

            // The shared card toolbar is locked in place: no customizing, docking other than the
            // top, floating or hiding. Its tool clicks are routed to OnToolBarToolClick.
            this._cardViewManager.ToolBar.BeginInit();
            this._cardViewManager.ToolBar.Ribbon.ApplicationMenu2010.HeaderAppearance = new Infragistics.Win.Appearance() { Image = @"SelneRia_Large 32.ico" };
            this._cardViewManager.ToolBar.Ribbon.Visible = true;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            this._cardViewManager.ToolBar.ToolClick += OnToolBarToolClick;
            this._cardViewManager.ToolBar.EndInit();

            UltraGroupBox group1 = new UltraGroupBox();
            panelmain.ClientArea.Controls.Add(group1);
            group1.SuspendLayout();

            // Each row moves down by controlHeight + labelSpace = 27 pixels. The compound
            // assignment inside each label's Location advances controlTop before the matching
            // editor reuses it, giving rows at 27, 54, 81 and 108.
            int controlHeight = 21, controlTop = 27, labelSpace = 6;
            group1.Controls.Add(this.txtUserID);
            group1.Controls.Add(this.txtName);
            group1.Controls.Add(this.txtEmail);
            group1.Controls.Add(this.txtPassword);

            group1.Controls.Add(new UltraLabel { Location = new Point(6, controlTop), Size = new Size(81, controlHeight), Text = AppResource.LBL_USER_ID + ":" });
            this.txtUserID.BeginInit();
            this.txtUserID.Location = new Point(102, controlTop);
            this.txtUserID.Name = "txtUserID";
            this.txtUserID.Size = new Size(260, controlHeight);
            this.txtUserID.TabIndex = 1;
            this.txtUserID.MaxLength = 30;
            this.txtUserID.EndInit();

            group1.Controls.Add(new UltraLabel { Location = new Point(6, controlTop += (controlHeight + labelSpace)), Size = new Size(81, controlHeight), Text = AppResource.FRM_SELECT_NAME + ":" });
            this.txtName.BeginInit();
            this.txtName.Location = new Point(102, controlTop);
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(260, controlHeight);
            this.txtName.TabIndex = 2;
            this.txtName.MaxLength = 50;
            this.txtName.EndInit();

            group1.Controls.Add(new UltraLabel { Location = new Point(6, controlTop += (controlHeight + labelSpace)), Size = new Size(81, controlHeight), Text = AppResource.COL_EMAIL + ":" });
            this.txtEmail.BeginInit();
            this.txtEmail.Location = new Point(102, controlTop);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new Size(260, controlHeight);
            this.txtEmail.TabIndex = 3;
            this.txtEmail.Leave += this.txtEmail_Leave;
            this.txtEmail.ButtonsRight.Add(new Infragistics.Win.UltraWinEditors.EditorButton());
            this.txtEmail.EndInit();

            group1.Controls.Add(new UltraLabel { Location = new Point(6, controlTop += (controlHeight + labelSpace)), Size = new Size(81, controlHeight), Text = AppResource.COL_PASSWORD + ":" });
            this.txtPassword.BeginInit();
            this.txtPassword.Location = new Point(102, controlTop);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new Size(260, controlHeight);
            this.txtPassword.TabIndex = 4;
            this.txtPassword.EndInit();

            group1.Location = new Point(2, 2);
            // The final step brings controlTop to 135. Group1 therefore ends at 137, and group2
            // starts at 141.
            group1.Size = new Size(368, (controlTop += (controlHeight + labelSpace)));
            group1.Text = AppResource.LBL_USERPROPERTIES;
            group1.ResumeLayout(false);

            UltraGroupBox group2 = new UltraGroupBox();
            panelmain.ClientArea.Controls.Add(group2);
            group2.SuspendLayout();
            group2.Location = new Point(2, controlTop + labelSpace);
            group2.Size = new Size(368, (controlHeight + labelSpace) * (privileges.Count + 60));

            UltraLabel ulRoles = new UltraLabel();
            ulRoles.Text = AppResource.LBL_USERROLES + ":";
            ulRoles.AutoSize = true;
            ulRoles.Location = new Point(6, 22);
            group2.Controls.Add(ulRoles);

            // The DropDownList style limits the choice to the bound roles. ValueMember "ID" is
            // what UserRoleID reads and writes.
            cmbUserRoles = new UltraComboEditor();
            this.cmbUserRoles.BeginInit();
            this.cmbUserRoles.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cmbUserRoles.Location = new Point(100, 22);
            this.cmbUserRoles.Name = "ultraComboEditor1";
            this.cmbUserRoles.Size = new Size(260, 21);
            this.cmbUserRoles.TabIndex = 0;
            this.cmbUserRoles.DisplayMember = "Name";
            this.cmbUserRoles.ValueMember = "ID";
            this.cmbUserRoles.ValueChanged += CmbUserRoles_ValueChanged;
            this.cmbUserRoles.EndInit();
            group2.Controls.Add(this.cmbUserRoles);

            // The check box rows restart at 20, so the first box lands at 47, below the role combo
            // at 22.
            controlTop = 20;

            //create multiple checkboxes
            this.privilegeCheckBoxes.Clear();

            // Each box is placed 27 pixels below the previous one in the dictionary's enumeration
            // order: 47, 74, 101, 128 and 155.
            foreach (var privilege in this.privileges)
            {
                // The name is "CheckBox" plus the bit, for example "CheckBox6", which the
                // administrator handler compares after lowercasing.
                this._checkEditorPrivilges[privilege.Key] = new UltraCheckEditor()
                {
                    Location = new Point(6, controlTop += (controlHeight + labelSpace)),
                    Size = new Size(340, controlHeight),
                    Text = privilege.Value,
                    Name = "CheckBox" + privilege.Key.ToString()
                };

                //checkbox for Administrator privilege should trigger checked change event
                if (privilege.Key == AdminPrivilegeIndex)
                {
                    this._checkEditorPrivilges[privilege.Key].CheckedChanged += AdminCheckBox_CheckedChanged;
                }
                group2.Controls.Add(this._checkEditorPrivilges[privilege.Key]);
            }

            group2.Text = AppResource.MNU_SECURITY;
            group2.ResumeLayout(false);
            panelmain.Location = new Point(8, 160);
            panelmain.Name = "ultraPanel1";
            panelmain.Size = new System.Drawing.Size(372, 390);
            form.Controls.Add(panelmain);
            form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            form.AutoScaleMode = AutoScaleMode.Font;
            form.ClientSize = new Size(389, 562);
            form.Name = "frmHQUser";
            form.StartPosition = FormStartPosition.CenterScreen;
            form.FormBorderStyle = FormBorderStyle.FixedSingle;
            // Loading the data waits for the Load event, so SetContext must already have supplied
            // _context by then.
            form.Load += OnFormLoadAsync;
            form.Icon = global::MELDADEX.Central.Manager.WinUI.Properties.Resources.Customer_Form_Icon;

            panelmain.ClientArea.ResumeLayout(false);
            panelmain.ResumeLayout(false);
            form.ResumeLayout(false);
        }

        /// <summary>
        /// Runs when the user picks a role. Only a non-administrator choice is validated. Reading
        /// this.UserPrivileges as the argument packs the current boxes, and rewrites them, before
        /// the controller decides.
        /// </summary>
        private async void CmbUserRoles_ValueChanged(object sender, EventArgs e)
        {
            var roleId = this.cmbUserRoles.GetValue<int>();
            
            if (roleId != AdminUserRoleId && !await this._controller.ValidateAdminPrivileges(this.UserPrivileges))
            {
                // On rejection, the selection goes back to the administrator role without
                // re-entering this handler, and a warning is shown.
                this.cmbUserRoles.ValueChanged -= CmbUserRoles_ValueChanged;
                this.cmbUserRoles.SetValue(AdminUserRoleId);
                this.cmbUserRoles.ValueChanged += CmbUserRoles_ValueChanged;
                MessageBox.Show(CentralResource.MSG_LASTUSER_WITH_ADMINISTRATIVRRIGHTS, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // The value is read again because the selection may have just been reverted.
            roleId = this.cmbUserRoles.GetValue<int>();
            // Every existing box is enabled unless the role is administrator, and all are ticked
            // when it is. The -=/+= pair attaches AdminCheckBox_CheckedChanged to each box, at
            // most once, not only to the administrator box.
            this._checkEditorPrivilges.ToList().ForEach(chk =>
            {
                if (chk != null)
                {
                    chk.Enabled = !(roleId == AdminUserRoleId);

                    chk.CheckedChanged -= AdminCheckBox_CheckedChanged;
                    if (roleId == AdminUserRoleId)
                    {
                        chk.Checked = true;
                    }
                    chk.CheckedChanged += AdminCheckBox_CheckedChanged;
                }
            });

            // The same administrator box rule as in the UserRoleID setter.
            if (roleId == 0)
            {
                _checkEditorPrivilges[AdminPrivilegeIndex].Enabled = true;
            }
            else
            {
                _checkEditorPrivilges[AdminPrivilegeIndex].CheckedChanged -= AdminCheckBox_CheckedChanged;
                this._checkEditorPrivilges[AdminPrivilegeIndex].Enabled = false;
                this._checkEditorPrivilges[AdminPrivilegeIndex].Checked = (roleId == AdminUserRoleId);
                _checkEditorPrivilges[AdminPrivilegeIndex].CheckedChanged += AdminCheckBox_CheckedChanged;
            }
        }

        /// <summary>
        /// This is async void, so the title is set only after the controller has finished filling
        /// the view.
        /// </summary>
        private async void OnFormLoadAsync(object sender, EventArgs e)
        {
            await this._controller.InitializeAsync(this, _context);
            _form.Text = AppResource.REC_USER_TITLE1;
        }

        private async void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            string error;
            // Keys not listed here are ignored.
            switch (e.Tool.Key)
            {
                case "SAVE1":
                    // TrySaveOrGetErrorMessageAsync returns null on success. Any other string is
                    // shown as an error, and the form stays open.
                    if ((error = await _controller.TrySaveOrGetErrorMessageAsync()) != null)
                    {
                        this._cardViewManager.changeTracking.RefreshSaveButtons(null, null);
                        MessageBox.Show(error, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    }
                    _form.Close();
                    break;
                case "SAVE2":
                    if ((error = await _controller.TrySaveOrGetErrorMessageAsync()) != null)
                    {
                        // This branch passes true as the second argument, where SAVE1 and SAVE3
                        // pass null.
                        this._cardViewManager.changeTracking.RefreshSaveButtons(null, true);
                        MessageBox.Show(error, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    }
                    // After a successful save, the change cache is cleared and the form is
                    // reinitialized with context ID 0.
                    this._cardViewManager.changeTracking.ResetCache();
                    this._context.ID = 0;
                    await this._controller.InitializeAsync(this, _context);
                    break;
                case "SAVE3":
                    if ((error = await _controller.TrySaveOrGetErrorMessageAsync()) != null)
                    {
                        this._cardViewManager.changeTracking.RefreshSaveButtons(null, null);
                        MessageBox.Show(error, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    }
                    // Unlike SAVE2, the context ID is kept, so the same context is reloaded after
                    // the cache is cleared.
                    this._cardViewManager.changeTracking.ResetCache();
                    await this._controller.InitializeAsync(this, _context);
                    break;
                case "Refresh":
                    await this._controller.RefreshDataAsync();
                    break;
                case "PREV":
                    await this._controller.PrevAsync();
                    break;
                case "NEXT":
                    await this._controller.NextAsync();
                    break;
                case "FIRST":
                    await this._controller.FirstAsync();
                    break;
                case "LAST":
                    await this._controller.LastAsync();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// A box is ticked exactly when its bit is set. For example, 0x45 sets bits 0, 2 and 6, so
        /// the approve, create and administrator boxes are ticked and the others are cleared. Bits
        /// without a box are ignored.
        /// </summary>
        private void SetUserPrivileges(int privileges)
        {
            foreach (KeyValuePair<int, string> privilege in this.privileges)
            {
                _checkEditorPrivilges[privilege.Key].Checked = (((privileges >> privilege.Key) & 0x1) == 0x1);
            }

        }
        /// <summary>
        /// Each ticked box ORs in 1 &lt;&lt; key on top of DefaultPrivileges. An unticked box
        /// clears nothing, so bits already in DefaultPrivileges stay set. For example, ticking
        /// boxes 0 and 6 gives DefaultPrivileges | 0x41.
        /// </summary>
        private void GetUserPrivileges()
        {
            int m_permission = DefaultPrivileges;

            foreach (KeyValuePair<int, string> privilege in this.privileges)
            {
                if (_checkEditorPrivilges[privilege.Key].Checked)
                {
                    m_permission |= (1 << privilege.Key);
                }
            }
            // This goes through the setter, which caches the mask and rewrites the boxes with it.
            UserPrivileges = m_permission;
        }

        /// <summary>
        /// Acts only when the administrator box is unticked. The name check is needed because
        /// CmbUserRoles_ValueChanged also attaches this handler to the other boxes.
        /// </summary>
        private async void AdminCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            var checkbox = sender as UltraCheckEditor;
            if (checkbox == null) return;

            if (!checkbox.Checked && checkbox.Name.ToLower() == "checkbox" + AdminPrivilegeIndex)
            {
                // When the controller rejects the change, the box is ticked again. That raises
                // this event once more, but the box is then checked, so the second call returns
                // without looping.
                if (!await this._controller.ValidateAdminPrivileges(null))
                {
                    checkbox.Checked = true;
                    MessageBox.Show(CentralResource.MSG_LASTUSER_WITH_ADMINISTRATIVRRIGHTS, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void txtEmail_Leave(object sender, EventArgs e)
        {
            try
            {
                // Convert.ToString turns a null Value into "", so an empty box skips validation.
                // An invalid address shows a warning through IsValidEmail and sends the focus back
                // to the box.
                if ((Convert.ToString(txtEmail.Value) != "") && (!IsValidEmail(txtEmail.Text)))
                {
                    txtEmail.Focus();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Shows the warning itself when the address fails, so callers only need to react to false.
        /// </summary>
        private bool IsValidEmail(string inputEmail)
        {
            // Valid Email
            if (ValidateEmailAddress(inputEmail))
            {
                return true;
            }
            else
            {
                MessageBox.Show(AppResource.MSG_VALIDEMAIL, CentralResource.LBL_CENTRAL_OPR_MANAGER, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        private bool ValidateEmailAddress(string inputEmail)
        {
            const string strRegex = @"^([a-zA-Z0-9_\-\.\+\']+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
            Regex re = new Regex(strRegex);
            return re.IsMatch(inputEmail);
        }

    }
}
