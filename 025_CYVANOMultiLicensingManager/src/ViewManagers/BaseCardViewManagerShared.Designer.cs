using MELDADEX.APP.Forms.Helper;
using Infragistics.Win.UltraWinToolbars;

namespace CYVANO.MultiLicensingManager.ViewManagers
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Infragistics.Win;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Win.UltraWinToolbars;
    using Extensions;
    using IoC;
    using Appearance = Infragistics.Win.Appearance;

    public class BaseCardViewManagerShared : WinBase.IViewManager<Form>
    {
        protected Form _form;
        private UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _frmBase_Toolbars_Dock_Area_Bottom;
        protected UltraToolbarsManager _ultraTB;
        private UltraButton _cmdCancel;
        private ErrorProvider _errPRV;
        private ButtonTool _refreshButton;
        private ButtonTool _copyButton;
        private ButtonTool _newButton;
        private ButtonTool _editButton;
        private ButtonTool _deleteButton;
        private Dictionary<string, Tuple<object, bool>> _propertyValueHolder;
        public Func<bool> CanClose { get; set; }
        public UltraToolbarsManager ToolBar
        {
            get { return _ultraTB; }
        }

        public ChangeTrackingHelper changeTracking { get; private set; }

        public void Initialize(Form form, System.ComponentModel.IContainer container)
        {
            _form = form;

            _cmdCancel = new UltraButton();
            _frmBase_Toolbars_Dock_Area_Left = new UltraToolbarsDockArea();
            _ultraTB = new UltraToolbarsManager(container);
            _frmBase_Toolbars_Dock_Area_Right = new UltraToolbarsDockArea();
            _frmBase_Toolbars_Dock_Area_Bottom = new UltraToolbarsDockArea();
            _frmBase_Toolbars_Dock_Area_Top = new UltraToolbarsDockArea();
            _errPRV = new ErrorProvider(container);
            ((System.ComponentModel.ISupportInitialize)(_ultraTB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_errPRV)).BeginInit();
            form.SuspendLayout();
            // 
            // cmdCancel
            // 
            _cmdCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            _cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            _cmdCancel.Enabled = false;
            _cmdCancel.Location = new System.Drawing.Point(12, 40);
            _cmdCancel.Name = "cmdCancel";
            _cmdCancel.Size = new System.Drawing.Size(72, 23);
            _cmdCancel.TabIndex = 4;
            _cmdCancel.Text = "Cancel";
            _cmdCancel.Visible = false;
            // 
            // _frmBase_Toolbars_Dock_Area_Left
            // 
            _frmBase_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            _frmBase_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            _frmBase_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            _frmBase_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            _frmBase_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 8;
            _frmBase_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 151);
            _frmBase_Toolbars_Dock_Area_Left.Name = "_frmBase_Toolbars_Dock_Area_Left";
            _frmBase_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(8, 112);
            _frmBase_Toolbars_Dock_Area_Left.ToolbarsManager = _ultraTB;
            // 
            // _ultraTB
            // 
            _ultraTB.DesignerFlags = 1;
            _ultraTB.DockWithinContainer = form;
            _ultraTB.Office2007UICompatibility = false;
            // 
            // _ultraTB - AppMenu
            // 
            _ultraTB.Ribbon.ApplicationMenu.FooterToolbar.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            new Infragistics.Win.UltraWinToolbars.ButtonTool("CLOSE")});
            _ultraTB.Ribbon.ApplicationMenu.ToolAreaLeft.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            new Infragistics.Win.UltraWinToolbars.ButtonTool("SAVE1") { InstanceProps = { PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large } },
            new Infragistics.Win.UltraWinToolbars.ButtonTool("SAVE2"),
            new Infragistics.Win.UltraWinToolbars.ButtonTool("SAVE3")});
            _ultraTB.Ribbon.ApplicationMenu2010.ContentArea.Settings.Appearance = new Appearance() { Image = "SelneRia_Large 32.ico" };

            _ultraTB.Ribbon.ApplicationMenu2010.HeaderAppearance = new Appearance() { Image = "SelneRia_Large 32.ico" };
            // 
            // _ultraTB - Ribbon
            // 
            _ultraTB.Ribbon.NonInheritedRibbonTabs.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonTab[] {
            new Infragistics.Win.UltraWinToolbars.RibbonTab("HOME", "Home")});
            _ultraTB.Ribbon.NonInheritedRibbonTabs[0].Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            new Infragistics.Win.UltraWinToolbars.RibbonGroup("SAVE", "Save", new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            new Infragistics.Win.UltraWinToolbars.ButtonTool("SAVE1") { InstanceProps = { PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large } },
            new Infragistics.Win.UltraWinToolbars.ButtonTool("SAVE3") { InstanceProps = { PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large } },
            new Infragistics.Win.UltraWinToolbars.ButtonTool("SAVE2") { InstanceProps = { PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large } },
            (_refreshButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh") { InstanceProps = { IsFirstInGroup = true, PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large } }),
            }),
            new Infragistics.Win.UltraWinToolbars.RibbonGroup("DATAOPT", "Data Operations", new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            (_newButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("CREATE") { InstanceProps = { PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large } }),
            (_editButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("AMEND") { InstanceProps = { PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large } }),
            (_deleteButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("DELETE"){ InstanceProps = { PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large } }),
            (_copyButton = new Infragistics.Win.UltraWinToolbars.ButtonTool("COPY") { InstanceProps = { PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large } }),
            }) { Visible = false },
            new Infragistics.Win.UltraWinToolbars.RibbonGroup("NAV", "Navigate", new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            new Infragistics.Win.UltraWinToolbars.ButtonTool("FIRST") { InstanceProps = { MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large, PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal} },
            new Infragistics.Win.UltraWinToolbars.ButtonTool("PREV") { InstanceProps = { MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large } },
            new Infragistics.Win.UltraWinToolbars.ButtonTool("NEXT") { InstanceProps = { MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large } },
            new Infragistics.Win.UltraWinToolbars.ButtonTool("LAST") { InstanceProps = { MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large } },
            }) { Visible = false },
            new Infragistics.Win.UltraWinToolbars.RibbonGroup("EXIT", "", new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            new Infragistics.Win.UltraWinToolbars.ButtonTool("CLOSE") { InstanceProps = { PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large } }})});
            _ultraTB.Ribbon.NonInheritedRibbonTabs[0].GroupSettings.CaptionAppearance = new Appearance() {  };
            _ultraTB.Ribbon.Visible = true;
            // 
            // _ultraTB
            // 
            _ultraTB.ShowFullMenusDelay = 500;
            _ultraTB.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2013;
            _ultraTB.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            new Infragistics.Win.UltraWinToolbars.ButtonTool("CLOSE")
            {
                SharedPropsInternal =
                {
                    AppearancesLarge = { Appearance = new Appearance() { Image = CYVANO.MultiLicensingManager.Properties.Resource1.exit_10_4811 } },
                    AppearancesSmall = { Appearance = new Appearance() { Image = CYVANO.MultiLicensingManager.Properties.Resource1.exit_10_2411 } }, Caption = "Close", DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars
                }
            },
            new Infragistics.Win.UltraWinToolbars.ButtonTool("SAVE1")
            {
                SharedPropsInternal =
                {
                    AppearancesLarge = {Appearance = new Appearance() { Image = CYVANO.MultiLicensingManager.Properties.Resource1.Save___Close_8_48 }},
                    AppearancesSmall = { Appearance = new Appearance() { Image = CYVANO.MultiLicensingManager.Properties.Resource1.Save___Close_8_24 } }, Caption = "Save And Close"
                }
            },
            new Infragistics.Win.UltraWinToolbars.ButtonTool("SAVE2")
            {
                SharedPropsInternal =
                {
                    AppearancesLarge = {Appearance = new Appearance() { Image = CYVANO.MultiLicensingManager.Properties.Resource1.Save___New_2_48 }},
                    AppearancesSmall = { Appearance = new Appearance() { Image = CYVANO.MultiLicensingManager.Properties.Resource1.Save___New_2_24 } }, Caption = "Save And New"
                }
            },
            new Infragistics.Win.UltraWinToolbars.ButtonTool("SAVE3")
            {
                SharedPropsInternal =
                {
                    AppearancesLarge = {Appearance = new Appearance() { Image = CYVANO.MultiLicensingManager.Properties.Resource1.Save___Edit_5_48 }}, 
                    AppearancesSmall = { Appearance = new Appearance() { Image = CYVANO.MultiLicensingManager.Properties.Resource1.Save___Edit_5_24 } }, Caption = "Save And Edit"
                }
            },
            new Infragistics.Win.UltraWinToolbars.ButtonTool("FIRST")
            {
                SharedPropsInternal =
                {
                    AppearancesSmall = {Appearance = new Appearance() { Image = CYVANO.MultiLicensingManager.Properties.Resource1.FIRST_2_24 }}, 
                    Caption = "First"
                }
            },
            new Infragistics.Win.UltraWinToolbars.ButtonTool("PREV")
            {
                SharedPropsInternal =
                {
                   AppearancesSmall = {Appearance = new Appearance() { Image = CYVANO.MultiLicensingManager.Properties.Resource1.PREVIOUS_5_24 }},
                    Caption = "Prev"
                }
            },
            new Infragistics.Win.UltraWinToolbars.ButtonTool("NEXT")
            {
                SharedPropsInternal =
                {
                    AppearancesSmall = {Appearance = new Appearance() { Image = CYVANO.MultiLicensingManager.Properties.Resource1.NEXT_2_24 }},
                    Caption = "Next"
                }
            },
            new Infragistics.Win.UltraWinToolbars.ButtonTool("LAST")
            {
                SharedPropsInternal =
                {
                    AppearancesSmall = {Appearance = new Appearance() { Image = CYVANO.MultiLicensingManager.Properties.Resource1.LAST_3_24 }},
                    Caption = "Last"
                }
            },
            new ButtonTool ("Refresh")
            {
                SharedPropsInternal = {
                    AppearancesLarge = { Appearance = new Appearance() { Image = CYVANO.MultiLicensingManager.Properties.Resource1.Refresh_4_48 } },
                    AppearancesSmall = { Appearance = new Appearance() { Image = CYVANO.MultiLicensingManager.Properties.Resource1.Refresh_4_24 } }, Caption = "Refresh", 
                }  
            },
            new ButtonTool ("NEW")
            {
                SharedPropsInternal =
                {
                    AppearancesLarge = { Appearance = new Appearance() { Image = CYVANO.MultiLicensingManager.Properties.Resource1.Add_new_record_1_48 }}, 
                    AppearancesSmall = { Appearance = new Appearance() { Image = CYVANO.MultiLicensingManager.Properties.Resource1.Add_new_record_1_24 } }, Caption = "New", Visible = false
                }
            },
            new ButtonTool ("EDIT")
            {
                SharedPropsInternal =
                {
                    AppearancesLarge = { Appearance = new Appearance() { Image = CYVANO.MultiLicensingManager.Properties.Resource1.Edit_record_6_48 } },
                    AppearancesSmall = { Appearance = new Appearance() { Image = CYVANO.MultiLicensingManager.Properties.Resource1.Edit_record_6_24} }, Caption = "Edit", Visible = false
                }
            },
            new ButtonTool ("COPY")
            {
                SharedPropsInternal = {
                   AppearancesLarge = {Appearance = new Appearance() {  Image = CYVANO.MultiLicensingManager.Properties.Resource1.appearance27_Image } },
                   AppearancesSmall = { Appearance = new Appearance() { Image = CYVANO.MultiLicensingManager.Properties.Resource1.copy_record_2_24 } }, Caption = "Copy", Visible = false
                }
            },
            new ButtonTool ("DELETE")
            {
                SharedPropsInternal =
                {
                    AppearancesLarge = {Appearance = new Appearance() { Image = CYVANO.MultiLicensingManager.Properties.Resource1.delete__record_6_48} },
                    AppearancesSmall = { Appearance = new Appearance() { Image = CYVANO.MultiLicensingManager.Properties.Resource1.delete__record_6_24 } }, Caption = "Delete", Visible = false }
            }});
            _ultraTB.ToolClick += new ToolClickEventHandler(OnToolBarToolClick);
            _ultraTB.Ribbon.FileMenuStyle = Infragistics.Win.UltraWinToolbars.FileMenuStyle.Default;
            // 
            // _frmBase_Toolbars_Dock_Area_Right
            // 
            _frmBase_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            _frmBase_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            _frmBase_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            _frmBase_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            _frmBase_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 8;
            _frmBase_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(488, 151);
            _frmBase_Toolbars_Dock_Area_Right.Name = "_frmBase_Toolbars_Dock_Area_Right";
            _frmBase_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(8, 112);
            _frmBase_Toolbars_Dock_Area_Right.ToolbarsManager = _ultraTB;
            // 
            // _frmBase_Toolbars_Dock_Area_Bottom
            // 
            _frmBase_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            _frmBase_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            _frmBase_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            _frmBase_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            _frmBase_Toolbars_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            _frmBase_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 263);
            _frmBase_Toolbars_Dock_Area_Bottom.Name = "_frmBase_Toolbars_Dock_Area_Bottom";
            _frmBase_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(496, 8);
            _frmBase_Toolbars_Dock_Area_Bottom.ToolbarsManager = _ultraTB;
            // 
            // _frmBase_Toolbars_Dock_Area_Top
            // 
            _frmBase_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            _frmBase_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            _frmBase_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            _frmBase_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            _frmBase_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            _frmBase_Toolbars_Dock_Area_Top.Name = "_frmBase_Toolbars_Dock_Area_Top";
            _frmBase_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(496, 151);
            _frmBase_Toolbars_Dock_Area_Top.ToolbarsManager = _ultraTB;
            // 
            // _errPRV
            // 
            _errPRV.ContainerControl = form;
            // 
            // form
            // 
            form.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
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
            ((System.ComponentModel.ISupportInitialize)(_ultraTB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_errPRV)).EndInit();
            form.ResumeLayout(false);
            form.Shown += (s, e) => {
                changeTracking = new ChangeTrackingHelper();
                Interfaces.IChangeTrackingManager manager = (Interfaces.IChangeTrackingManager)ServiceFactory.Default.Resolve(typeof(Interfaces.IChangeTrackingManager));
                changeTracking.Initialize(ToolBar, _form, manager.IsNew);
            };
        }
        private void OnToolBarToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            if (e.Tool.Key.IsOneOfToolbarOpertions("SAVE1", "SAVE3", "SAVE2"))
            {
                this.InitializeBeforeSave();
            }

            if (e.Tool.Key == "CLOSE")
            {
                if (CanClose == null || CanClose())
                {
                    _form.Close();
                }
            }
        }

        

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
                }
            }
        }

        public void InitializeBeforeSave()
        {
            _form.ActiveControl = null;
        }
    }
}
