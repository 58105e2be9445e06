/*
 * Builds a ribbon-style card form around a form passed in by the caller, and reacts to clicks on
 * its toolbar buttons. Initialize must run first. It stores the form, creates a toolbars manager
 * with four dock areas, an error provider and a hidden cancel button, and fills a Home tab with
 * save, data-option, navigation and exit groups. It also routes every tool click to
 * OnToolBarToolClick. When the form is first shown, a ChangeTrackingHelper is built from the
 * toolbar, the form and the IsNew flag of a change-tracking manager resolved at that moment. Save
 * clicks run InitializeBeforeSave while IsOnSaving is raised, Close clicks consult CanClose, and
 * HideButtons can hide individual group entries afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using MELDADEX.APP.Forms.Helper;
using MELDADEX.APP.Resources;
using MELDADEX.Central.Manager.Interfaces;
using MELDADEX.Central.Manager.IoC;
using MELDADEX.Central.Manager.WinBase;
using MELDADEX.Central.WinUI.Shared.Extensions;
using MELDADEX.Central.WinUI.Shared.Properties;

namespace MELDADEX.Central.WinUI.Shared.ViewManager
{
    /// <summary>
    /// Implements IViewManager&lt;Form&gt; by adding its toolbar and controls to an existing form
    /// instead of deriving from Form. The same form instance is passed to Initialize and kept for
    /// the click and Shown handlers.
    /// </summary>
    public class BaseCardViewManagerShared : IViewManager<Form>
    {
        #region Declaration

        /// <summary>
        /// Set by Initialize and read by OnToolBarToolClick, the Shown handler and
        /// InitializeBeforeSave. It is null until Initialize has run, so those members rely on that
        /// call order.
        /// </summary>
        protected Form _form;

        /// <summary>
        /// One dock area per form edge. Each is bound to _ultraTB and added to the form's controls,
        /// so the toolbars manager has a docking surface on every side of the form.
        /// </summary>
        private UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Bottom;

        /// <summary>
        /// The _ultra tb
        /// </summary>
        protected UltraToolbarsManager _ultraTB;

        /// <summary>
        /// The _CMD cancel
        /// </summary>
        private UltraButton _cmdCancel;

        /// <summary>
        /// Created in the caller's container and attached to the form in Initialize. No member of
        /// this class sets an error on it.
        /// </summary>
        private ErrorProvider _errPRV;

        /// <summary>
        /// Optional veto on closing. A CLOSE click closes the form when this is null or returns
        /// true, and leaves the form open when it returns false.
        /// </summary>
        public Func<bool> CanClose { get; set; }

        /// <summary>
        /// This field and the tool fields below hold the instances placed inside the ribbon groups,
        /// not the same-keyed root tools in _ultraTB.Tools. HideButtons therefore changes only
        /// these group placements.
        /// </summary>
        private ButtonTool _refreshButton;

        private ButtonTool _copyButton;

        private ButtonTool _newButton;

        private ButtonTool _editButton;

        private ButtonTool _deleteButton;
        #endregion
        #region Public Declaration
        /// <summary>
        /// Gets the tool bar.
        /// </summary>
        /// <value>
        /// The tool bar.
        /// </value>
        public UltraToolbarsManager ToolBar => _ultraTB;

        /// <summary>
        /// Null until the form raises Shown, because it is only created in the Shown handler. Code
        /// that reads it earlier, for example during the form's Load, which WinForms raises before
        /// Shown, gets null.
        /// </summary>
        public ChangeTrackingHelper changeTracking { get; private set; }

        /// <summary>
        /// True only while OnToolBarToolClick runs InitializeBeforeSave for a save key. Handlers
        /// fired by the focus change in that method can check it to tell that a save click is in
        /// progress.
        /// </summary>
        public bool IsOnSaving { get; internal set; }
        #endregion
        #region Methods

        /// <summary>
        /// Initializes the specified form.
        /// </summary>
        /// <param name="form">The form.</param>
        /// <param name="container">The container.</param>
        public void Initialize(Form form, IContainer container)
        {
            // Stored before anything else because the ToolClick and Shown handlers wired below
            // read _form, not the parameter.
            _form = form;

            // A separate ButtonTool object is made for each place a key appears: application menu,
            // ribbon group and root tool collection. Placements take their caption, images and
            // shared visibility from the root tool with the same key, which is registered in
            // _ultraTB.Tools further down.
            var footerCloseTool = new ButtonTool("CLOSE");
            var menuSave1Tool = new ButtonTool("SAVE1");
            var menuSave2Tool = new ButtonTool("SAVE2");
            var menuSave3Tool = new ButtonTool("SAVE3");
            var menuContentAppearance = new Infragistics.Win.Appearance();
            var menuHeaderAppearance = new Infragistics.Win.Appearance();
            var homeTab = new RibbonTab("HOME");
            var saveGroup = new RibbonGroup("SAVE");
            var groupSave1Tool = new ButtonTool("SAVE1");
            var groupSave3Tool = new ButtonTool("SAVE3");
            var groupSave2Tool = new ButtonTool("SAVE2");
            // Group placements that HideButtons must reach later are kept in fields; the rest stay
            // local variables.
            _refreshButton = new ButtonTool("Refresh");
            var dataOptionsGroup = new RibbonGroup("DATAOPT");
            _newButton = new ButtonTool("NEW");
            _editButton = new ButtonTool("EDIT");
            _deleteButton = new ButtonTool("DELETE");
            _copyButton = new ButtonTool("COPY");
            var navigateGroup = new RibbonGroup("NAV");
            var groupFirstTool = new ButtonTool("FIRST");
            var groupPrevTool = new ButtonTool("PREV");
            var groupNextTool = new ButtonTool("NEXT");
            var groupLastTool = new ButtonTool("LAST");
            var exitGroup = new RibbonGroup("EXIT");
            var groupCloseTool = new ButtonTool("CLOSE");
            var groupCaptionAppearance = new Infragistics.Win.Appearance();
            var closeTool = new ButtonTool("CLOSE");
            var closeLargeAppearance = new Infragistics.Win.Appearance();
            var closeSmallAppearance = new Infragistics.Win.Appearance();
            var save1Tool = new ButtonTool("SAVE1");
            var save1LargeAppearance = new Infragistics.Win.Appearance();
            var save1SmallAppearance = new Infragistics.Win.Appearance();
            var save2Tool = new ButtonTool("SAVE2");
            var save2LargeAppearance = new Infragistics.Win.Appearance();
            var save2SmallAppearance = new Infragistics.Win.Appearance();
            var save3Tool = new ButtonTool("SAVE3");
            var save3LargeAppearance = new Infragistics.Win.Appearance();
            var save3SmallAppearance = new Infragistics.Win.Appearance();
            var firstTool = new ButtonTool("FIRST");
            var firstSmallAppearance = new Infragistics.Win.Appearance();
            var prevTool = new ButtonTool("PREV");
            var prevSmallAppearance = new Infragistics.Win.Appearance();
            var nextTool = new ButtonTool("NEXT");
            var nextSmallAppearance = new Infragistics.Win.Appearance();
            var lastTool = new ButtonTool("LAST");
            var lastSmallAppearance = new Infragistics.Win.Appearance();
            var refreshTool = new ButtonTool("Refresh");
            var refreshLargeAppearance = new Infragistics.Win.Appearance();
            var refreshSmallAppearance = new Infragistics.Win.Appearance();
            var newTool = new ButtonTool("NEW");
            var newLargeAppearance = new Infragistics.Win.Appearance();
            var newSmallAppearance = new Infragistics.Win.Appearance();
            var editTool = new ButtonTool("EDIT");
            var editLargeAppearance = new Infragistics.Win.Appearance();
            var editSmallAppearance = new Infragistics.Win.Appearance();
            var deleteTool = new ButtonTool("DELETE");
            var deleteLargeAppearance = new Infragistics.Win.Appearance();
            var deleteSmallAppearance = new Infragistics.Win.Appearance();
            var copyTool = new ButtonTool("COPY");
            var copyLargeAppearance = new Infragistics.Win.Appearance();
            var copySmallAppearance = new Infragistics.Win.Appearance();

            _cmdCancel = new UltraButton();
            _frmBase_Toolbars_Dock_Area_Left = new UltraToolbarsDockArea();
            // The manager and the error provider are created with the caller's container, so their
            // disposal follows that container's.
            _ultraTB = new UltraToolbarsManager(container);
            _frmBase_Toolbars_Dock_Area_Right = new UltraToolbarsDockArea();
            _frmBase_Toolbars_Dock_Area_Bottom = new UltraToolbarsDockArea();
            _frmBase_Toolbars_Dock_Area_Top = new UltraToolbarsDockArea();
            _errPRV = new ErrorProvider(container);
            ((ISupportInitialize)_ultraTB).BeginInit();
            ((ISupportInitialize)_errPRV).BeginInit();
            // Layout is suspended here, and BeginInit is called just above on the manager and
            // error provider, so the many assignments below apply as one batch. EndInit and
            // ResumeLayout at the end close these brackets and must stay paired with them.
            form.SuspendLayout();

            // cmdCancel
            _cmdCancel.ButtonStyle = UIElementButtonStyle.Office2007RibbonButton;
            // A button with DialogResult Cancel closes a modally shown form with that result. This
            // one is created disabled and invisible, so the user cannot press it as set up here.
            _cmdCancel.DialogResult = DialogResult.Cancel;
            _cmdCancel.Enabled = false;
            _cmdCancel.Location = new Point(12, 40);
            _cmdCancel.Name = "cmdCancel";
            _cmdCancel.Size = new Size(72, 23);
            _cmdCancel.TabIndex = 4;
            _cmdCancel.Text = "Cancel";
            _cmdCancel.Visible = false;

            // _frmBase_Toolbars_Dock_Area_Left
            _frmBase_Toolbars_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
            _frmBase_Toolbars_Dock_Area_Left.BackColor = Color.FromArgb(191, 219, 255);
            _frmBase_Toolbars_Dock_Area_Left.DockedPosition = DockedPosition.Left;
            _frmBase_Toolbars_Dock_Area_Left.ForeColor = SystemColors.ControlText;
            _frmBase_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 8;
            // The left area sits under the 151-pixel-high top area. It starts at y=151 and is 112
            // high, so it ends at 263, where the bottom area starts. The right area's x of 488 is
            // the 496 width minus its own width of 8. These are only starting positions.
            _frmBase_Toolbars_Dock_Area_Left.Location = new Point(0, 151);
            _frmBase_Toolbars_Dock_Area_Left.Name = "_frmBase_Toolbars_Dock_Area_Left";
            _frmBase_Toolbars_Dock_Area_Left.Size = new Size(8, 112);
            _frmBase_Toolbars_Dock_Area_Left.ToolbarsManager = _ultraTB;

            // ultraTB
            _ultraTB.DesignerFlags = 1;
            // Docking within the passed form lets the manager use the dock areas added to that
            // same form below.
            _ultraTB.DockWithinContainer = form;
            _ultraTB.Office2007UICompatibility = false;
            // The application-menu footer CLOSE raises the same key as the exit-group CLOSE
            // button, so both pass through the CanClose check.
            _ultraTB.Ribbon.ApplicationMenu.FooterToolbar.NonInheritedTools.AddRange(new ToolBase[] { footerCloseTool });
            menuSave1Tool.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            // The application menu repeats the three save keys, so a save click there takes the
            // same path as the ribbon save buttons.
            _ultraTB.Ribbon.ApplicationMenu.ToolAreaLeft.NonInheritedTools.AddRange(new ToolBase[] { menuSave1Tool, menuSave2Tool, menuSave3Tool });
            menuContentAppearance.Image = "SelneRia_Large 32.ico";
            _ultraTB.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = menuContentAppearance;
            menuHeaderAppearance.Image = "SelneRia_Large 32.ico";
            _ultraTB.Ribbon.ApplicationMenu2010.HeaderAppearance = menuHeaderAppearance;
            homeTab.Caption = "Home";
            saveGroup.Caption = AppResource.TOOL_RIBBON_SAVE;
            groupSave1Tool.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            groupSave3Tool.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            groupSave2Tool.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            // Refresh starts a new separated section inside the save group. It is hidden at
            // instance level from the start, and HideButtons can also hide it through
            // customization.
            _refreshButton.InstanceProps.IsFirstInGroup = true;
            _refreshButton.InstanceProps.Visible = DefaultableBoolean.False;
            _refreshButton.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            // The display order inside the group is SAVE1, SAVE3, SAVE2, then Refresh.
            saveGroup.Tools.AddRange(new ToolBase[] { groupSave1Tool, groupSave3Tool, groupSave2Tool, _refreshButton });
            dataOptionsGroup.Caption = AppResource.LBL_DATA_OPT;
            _newButton.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            _editButton.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            _deleteButton.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            _copyButton.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            dataOptionsGroup.Tools.AddRange(new ToolBase[] { _newButton, _editButton, _deleteButton, _copyButton });
            // The data-option and navigation groups start hidden, so their tools stay out of view
            // until a caller shows the group. The NEW, EDIT, DELETE and COPY root tools are also
            // hidden through their shared Visible further down.
            dataOptionsGroup.Visible = false;
            navigateGroup.Visible = false;
            navigateGroup.Caption = "Navigate";
            // The navigation placements ask for a minimum size of Large, so the ribbon does not
            // shrink them when the group runs short of space.
            groupFirstTool.InstanceProps.MinimumSizeOnRibbon = RibbonToolSize.Large;
            groupFirstTool.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Normal;
            groupPrevTool.InstanceProps.MinimumSizeOnRibbon = RibbonToolSize.Large;
            groupNextTool.InstanceProps.MinimumSizeOnRibbon = RibbonToolSize.Large;
            groupLastTool.InstanceProps.MinimumSizeOnRibbon = RibbonToolSize.Large;
            navigateGroup.Tools.AddRange(new ToolBase[] { groupFirstTool, groupPrevTool, groupNextTool, groupLastTool });
            exitGroup.Caption = "";
            groupCloseTool.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
            exitGroup.Tools.AddRange(new ToolBase[] { groupCloseTool });
            // The group order on the Home tab is save, data options, navigation, exit.
            homeTab.Groups.AddRange(new RibbonGroup[] { saveGroup, dataOptionsGroup, navigateGroup, exitGroup });
            homeTab.GroupSettings.CaptionAppearance = groupCaptionAppearance;
            _ultraTB.Ribbon.NonInheritedRibbonTabs.AddRange(new RibbonTab[] { homeTab });
            _ultraTB.Ribbon.Visible = true;
            // The delay is in milliseconds, so full menus appear half a second after a menu opens.
            _ultraTB.ShowFullMenusDelay = 500;
            _ultraTB.Style = ToolbarStyle.Office2013;

            // Root tools get large images from resources ending in _48 and small images from
            // resources ending in _24. The navigation tools set only small images.
            closeLargeAppearance.Image = Resources.exit_10_48;
            closeTool.SharedPropsInternal.AppearancesLarge.Appearance = closeLargeAppearance;
            closeSmallAppearance.Image = Resources.exit_10_24;
            closeTool.SharedPropsInternal.AppearancesSmall.Appearance = closeSmallAppearance;
            closeTool.SharedPropsInternal.Caption = AppResource.BTN_CLOSE;
            // Only CLOSE sets ImageAndText explicitly; the other tools keep the manager's default
            // display style.
            closeTool.SharedPropsInternal.DisplayStyle = ToolDisplayStyle.ImageAndText;

            save1LargeAppearance.Image = Resources.Save___Close_8_48;
            save1Tool.SharedPropsInternal.AppearancesLarge.Appearance = save1LargeAppearance;
            save1SmallAppearance.Image = Resources.Save___Close_8_24;
            save1Tool.SharedPropsInternal.AppearancesSmall.Appearance = save1SmallAppearance;
            save1Tool.SharedPropsInternal.Caption = AppResource.TOOL_BTN_SAVE1;

            save2LargeAppearance.Image = Resources.Save___New_2_48;
            save2Tool.SharedPropsInternal.AppearancesLarge.Appearance = save2LargeAppearance;
            save2SmallAppearance.Image = Resources.Save___New_2_24;
            save2Tool.SharedPropsInternal.AppearancesSmall.Appearance = save2SmallAppearance;
            save2Tool.SharedPropsInternal.Caption = AppResource.TOOL_BTN_SAVE2;

            save3LargeAppearance.Image = Resources.Save___Edit_5_48;
            save3Tool.SharedPropsInternal.AppearancesLarge.Appearance = save3LargeAppearance;
            save3SmallAppearance.Image = Resources.Save___Edit_5_24;
            save3Tool.SharedPropsInternal.AppearancesSmall.Appearance = save3SmallAppearance;
            save3Tool.SharedPropsInternal.Caption = AppResource.TOOL_BTN_SAVE3;

            firstSmallAppearance.Image = Resources.FIRST_2_24;
            firstTool.SharedPropsInternal.AppearancesSmall.Appearance = firstSmallAppearance;
            firstTool.SharedPropsInternal.Caption = AppResource.TOOL_BTN_FIRST;

            prevSmallAppearance.Image = Resources.PREVIOUS_5_24;
            prevTool.SharedPropsInternal.AppearancesSmall.Appearance = prevSmallAppearance;
            prevTool.SharedPropsInternal.Caption = AppResource.TOOL_BTN_PREV;

            nextSmallAppearance.Image = Resources.NEXT_2_24;
            nextTool.SharedPropsInternal.AppearancesSmall.Appearance = nextSmallAppearance;
            nextTool.SharedPropsInternal.Caption = AppResource.TOOL_BTN_NEXT;

            lastSmallAppearance.Image = Resources.LAST_3_24;
            lastTool.SharedPropsInternal.AppearancesSmall.Appearance = lastSmallAppearance;
            lastTool.SharedPropsInternal.Caption = AppResource.TOOL_BTN_LAST;

            refreshLargeAppearance.Image = Resources.Refresh_4_48;
            refreshTool.SharedPropsInternal.AppearancesLarge.Appearance = refreshLargeAppearance;
            refreshSmallAppearance.Image = Resources.Refresh_4_24;
            refreshTool.SharedPropsInternal.AppearancesSmall.Appearance = refreshSmallAppearance;
            refreshTool.SharedPropsInternal.Caption = AppResource.LBL_REFRESH;

            newLargeAppearance.Image = Resources.Add_new_record_1_48;
            newTool.SharedPropsInternal.AppearancesLarge.Appearance = newLargeAppearance;
            newSmallAppearance.Image = Resources.Add_new_record_1_24;
            newTool.SharedPropsInternal.AppearancesSmall.Appearance = newSmallAppearance;
            newTool.SharedPropsInternal.Caption = AppResource.LBL_NEW;
            // Hiding through shared properties affects every placement of the NEW key. It differs
            // from the per-instance CustomizedVisible that HideButtons sets.
            newTool.SharedPropsInternal.Visible = false;

            editLargeAppearance.Image = Resources.Edit_record_6_48;
            editTool.SharedPropsInternal.AppearancesLarge.Appearance = editLargeAppearance;
            editSmallAppearance.Image = Resources.Edit_record_6_24;
            editTool.SharedPropsInternal.AppearancesSmall.Appearance = editSmallAppearance;
            editTool.SharedPropsInternal.Caption = AppResource.ATN_Edit;
            editTool.SharedPropsInternal.Visible = false;

            deleteLargeAppearance.Image = Resources.delete__record_6_48;
            deleteTool.SharedPropsInternal.AppearancesLarge.Appearance = deleteLargeAppearance;
            deleteSmallAppearance.Image = Resources.delete__record_6_24;
            deleteTool.SharedPropsInternal.AppearancesSmall.Appearance = deleteSmallAppearance;
            deleteTool.SharedPropsInternal.Caption = AppResource.ATN_Delete;
            deleteTool.SharedPropsInternal.Visible = false;

            copyLargeAppearance.Image = Resources.appearance27_Image;
            copyTool.SharedPropsInternal.AppearancesLarge.Appearance = copyLargeAppearance;
            copySmallAppearance.Image = Resources.copy_record_2_24;
            copyTool.SharedPropsInternal.AppearancesSmall.Appearance = copySmallAppearance;
            copyTool.SharedPropsInternal.Caption = AppResource.BTN_COPY;
            copyTool.SharedPropsInternal.Visible = false;

            // Registers the root tools that the menu and group placements above are matched to by
            // key.
            _ultraTB.Tools.AddRange(new ToolBase[] { closeTool, save1Tool, save2Tool, save3Tool, firstTool, prevTool, nextTool, lastTool, refreshTool, newTool, editTool, copyTool, deleteTool });
            // A single handler serves all tools. It acts only on the three save keys and CLOSE and
            // ignores every other key, including NEW, EDIT, DELETE, COPY, Refresh and the
            // navigation keys.
            _ultraTB.ToolClick += OnToolBarToolClick;
            _ultraTB.Ribbon.FileMenuStyle = FileMenuStyle.ApplicationMenu;

            // _frmBase_Toolbars_Dock_Area_Right
            _frmBase_Toolbars_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
            _frmBase_Toolbars_Dock_Area_Right.BackColor = Color.FromArgb(191, 219, 255);
            _frmBase_Toolbars_Dock_Area_Right.DockedPosition = DockedPosition.Right;
            _frmBase_Toolbars_Dock_Area_Right.ForeColor = SystemColors.ControlText;
            _frmBase_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 8;
            _frmBase_Toolbars_Dock_Area_Right.Location = new Point(488, 151);
            _frmBase_Toolbars_Dock_Area_Right.Name = "_frmBase_Toolbars_Dock_Area_Right";
            _frmBase_Toolbars_Dock_Area_Right.Size = new Size(8, 112);
            _frmBase_Toolbars_Dock_Area_Right.ToolbarsManager = _ultraTB;

            // _frmBase_Toolbars_Dock_Area_Bottom
            _frmBase_Toolbars_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
            _frmBase_Toolbars_Dock_Area_Bottom.BackColor = Color.FromArgb(191, 219, 255);
            _frmBase_Toolbars_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
            _frmBase_Toolbars_Dock_Area_Bottom.ForeColor = SystemColors.ControlText;
            _frmBase_Toolbars_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            _frmBase_Toolbars_Dock_Area_Bottom.Location = new Point(0, 263);
            _frmBase_Toolbars_Dock_Area_Bottom.Name = "_frmBase_Toolbars_Dock_Area_Bottom";
            _frmBase_Toolbars_Dock_Area_Bottom.Size = new Size(496, 8);
            _frmBase_Toolbars_Dock_Area_Bottom.ToolbarsManager = _ultraTB;

            // _frmBase_Toolbars_Dock_Area_Top
            _frmBase_Toolbars_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
            _frmBase_Toolbars_Dock_Area_Top.BackColor = Color.FromArgb(191, 219, 255);
            _frmBase_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
            _frmBase_Toolbars_Dock_Area_Top.ForeColor = SystemColors.ControlText;
            _frmBase_Toolbars_Dock_Area_Top.Location = new Point(0, 0);
            _frmBase_Toolbars_Dock_Area_Top.Name = "_frmBase_Toolbars_Dock_Area_Top";
            _frmBase_Toolbars_Dock_Area_Top.Size = new Size(496, 151);
            _frmBase_Toolbars_Dock_Area_Top.ToolbarsManager = _ultraTB;

            // errPRV
            _errPRV.ContainerControl = form;

            // form
            form.AutoScaleDimensions = new SizeF(6f, 13f);
            // The dock areas and the hidden cancel button become child controls of the caller's
            // form.
            form.Controls.Add(_cmdCancel);
            form.Controls.Add(_frmBase_Toolbars_Dock_Area_Left);
            form.Controls.Add(_frmBase_Toolbars_Dock_Area_Right);
            form.Controls.Add(_frmBase_Toolbars_Dock_Area_Bottom);
            form.Controls.Add(_frmBase_Toolbars_Dock_Area_Top);
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.Name = "frmBaseCard";
            form.Text = "Card";
            ((ISupportInitialize)_ultraTB).EndInit();
            ((ISupportInitialize)_errPRV).EndInit();
            // Passing false lifts the layout suspension without forcing an immediate layout pass;
            // the form lays out on its next layout event.
            form.ResumeLayout(false);

            // WinForms raises Shown only the first time a form is displayed, so change tracking is
            // set up once, after Load has finished. The lambda stays subscribed for the life of
            // the form.
            form.Shown += (s, e) => {
                changeTracking = new ChangeTrackingHelper();

                // The manager is resolved from ServiceFactory.Default when the form is shown, not
                // during Initialize. Its IsNew value tells the helper whether the card is new. If
                // the resolved object is not an IChangeTrackingManager the cast throws, and a null
                // result fails when IsNew is read.
                var chMnger = (IChangeTrackingManager)ServiceFactory.Default.Resolve(typeof(IChangeTrackingManager));
                changeTracking.Initialize(ToolBar, _form, chMnger.IsNew);
            };
        }

        /// <summary>
        /// Handles the ToolClick event of the UltraToolbarsManager control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ToolClickEventArgs"/> instance containing the event data.</param>
        private void OnToolBarToolClick(object sender, ToolClickEventArgs e)
        {
            // Save keys are matched through IsOneOfToolbarOpertions. No saving happens in this
            // handler; it only moves focus off the active control while IsOnSaving is true.
            if (e.Tool.Key.IsOneOfToolbarOpertions("SAVE1", "SAVE3", "SAVE2"))
            {
                IsOnSaving = true;
                InitializeBeforeSave();
                IsOnSaving = false;
            }

            // Compared with ==, so the match is ordinal and case-sensitive. This check does not
            // depend on the save branch above, and no key satisfies both.
            if (e.Tool.Key == "CLOSE")
            {
                // With CanClose unset the form closes at once. With CanClose set it closes only
                // when the delegate returns true; a false result makes the click do nothing.
                if (CanClose == null || CanClose())
                    _form.Close();
            }
        }

        /// <summary>
        /// Sets CustomizedVisible to False on the matching group placement for each value passed.
        /// Values without a case fall to default and are ignored, and duplicates repeat the same
        /// assignment. An empty call changes nothing, while a null array throws when foreach reads
        /// it. A matched value throws before Initialize because the fields are still null.
        /// </summary>
        public void HideButtons(params ToolbarButton[] buttons)
        {
            foreach (var button in buttons)
            {
                switch (button)
                {
                    case ToolbarButton.New:
                        _newButton.CustomizedVisible = DefaultableBoolean.False;
                        break;
                    case ToolbarButton.Edit:
                        _editButton.CustomizedVisible = DefaultableBoolean.False;
                        break;
                    case ToolbarButton.Delete:
                        _deleteButton.CustomizedVisible = DefaultableBoolean.False;
                        break;
                    case ToolbarButton.Copy:
                        _copyButton.CustomizedVisible = DefaultableBoolean.False;
                        break;
                    case ToolbarButton.Refresh:
                        _refreshButton.CustomizedVisible = DefaultableBoolean.False;
                        break;
                    default:
                        break;
                }
            }
        }
        private Dictionary<string, Tuple<object, bool>> _propertyValueHolder;


        public void InitializeBeforeSave()
        {
            // Clearing ActiveControl takes focus off the current editor. WinForms then raises its
            // Leave event and, depending on the form's AutoValidate setting, its validation
            // events, giving bound editors a chance to push pending input before save code reads
            // the form.
            _form.ActiveControl = null;
        }
        #endregion
    }
}
