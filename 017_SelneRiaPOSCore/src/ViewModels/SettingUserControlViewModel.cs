/*
 * Builds an editable tree for choosing which extension implements each contract interface, and
 * stores the choice in RHSettings.ExtensionMap as JSON. The constructor reads the saved map, makes
 * sure the extension folder exists and builds the tree. The tree has three role roots, one node
 * for each interface in the SelneRia.POS.Core.Shared assembly that carries InterfaceMetadata, and
 * under each node a CheckBox or RadioButton for every matching MEF export in the DLLs below
 * ExtensionPath. Saved choices are pre-checked as the tree is built. OnSave walks the same tree
 * and serializes the checked items, and choosing a new folder rebuilds the tree.
 */
using Newtonsoft.Json;
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Commands;
using SelneRia.POS.Core.Shared.Helpers;
using SelneRia.POS.Core.Shared.MetaData;
using SelneRia.POS.Core.Shared.Service.Logging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Button = System.Windows.Controls.Button;
using CheckBox = System.Windows.Controls.CheckBox;

namespace SelneRia.POS.Core.ViewModels
{
    public class SettingUserControlViewModel : BaseViewModel
    {
        public ObservableCollection<RadTreeViewItem> InterfaceRadTreeViewItems { get; set; }
        /// <summary>
        /// Keys are interface GUIDs in the default Guid string form. Values are the chosen
        /// extensions' GUID tags joined with ", ". The map is read only in the constructor.
        /// </summary>
        private Dictionary<string, string> extensionMapDictionary = new Dictionary<string, string>();
        private string _extensionFolder;
        RelayCommand saveCommand;
        RelayCommand selectExtensionFolderCommand;
        /// <summary>
        /// Becomes false when a mandatory interface has no extension. No code in this class sets it
        /// back, so a rebuild after choosing another folder keeps Save disabled.
        /// </summary>
        private bool _isExecuteSave = true;
        public SettingUserControlViewModel()
        {
            if (!string.IsNullOrEmpty(RHSettings.ExtensionMap))
            {
                extensionMapDictionary = JsonConvert.DeserializeObject<Dictionary<string, string>>(RHSettings.ExtensionMap);
            }
            // Creating the folder up front keeps Directory.GetFiles in AddFileToDirectoryCatalog
            // from throwing on a missing path.
            if (!Directory.Exists(RHSettings.ExtensionPath))
            {
                Directory.CreateDirectory(RHSettings.ExtensionPath);
            }
            LoadInterfaceToTreeView();
        }
        public ICommand SaveCommand
        {
            get
            {
                if (saveCommand == null)
                {
                    saveCommand = new RelayCommand(OnSave, CanExecuteSave);
                }
                return saveCommand;
            }
        }
        public ICommand SelectExtensionFolderCommand
        {
            get
            {
                if (selectExtensionFolderCommand == null)
                {
                    selectExtensionFolderCommand = new RelayCommand(OnOpenExtensionFolder, CanExecuteOpenFolder);
                }
                return selectExtensionFolderCommand;
            }
        }

        bool CanExecuteSave(object parameter)
        {
            return _isExecuteSave;
        }
        bool CanExecuteOpenFolder(object parameter)
        {
            return true;
        }
        /// <summary>
        /// Reads three levels: role roots, interface nodes tagged with the interface GUID, and
        /// their CheckBox or RadioButton children tagged with extension GUIDs. Example: an
        /// interface node tagged G with checked children X and Y yields the entry G → "X, Y".
        /// </summary>
        public void OnSave(object parameter)
        {
            Dictionary<string, string> extensionDictionary = new Dictionary<string, string>();
            foreach (RadTreeViewItem item in this.InterfaceRadTreeViewItems)
            {
                if (item.HasItems)
                {
                    foreach (RadTreeViewItem subItem in item.Items)
                    {
                        if (subItem.HasItems)
                        {
                            string selectdExtensionNames = "";
                            foreach (var internalItem in subItem.Items)
                            {
                                // Both control types are handled because each interface gets only
                                // one kind, chosen by IsMultiInstance.
                                if (internalItem is CheckBox && (internalItem as CheckBox).IsChecked.HasValue && (internalItem as CheckBox).IsChecked.Value)
                                {
                                    selectdExtensionNames += string.IsNullOrEmpty(selectdExtensionNames) ? (internalItem as CheckBox).Tag : ", " + (internalItem as CheckBox).Tag;
                                }
                                if (internalItem is System.Windows.Controls.RadioButton && (internalItem as System.Windows.Controls.RadioButton).IsChecked.HasValue && (internalItem as System.Windows.Controls.RadioButton).IsChecked.Value)
                                {
                                    selectdExtensionNames += string.IsNullOrEmpty(selectdExtensionNames) ? (internalItem as System.Windows.Controls.RadioButton).Tag : ", " + (internalItem as System.Windows.Controls.RadioButton).Tag;
                                }
                            }
                            if (!string.IsNullOrEmpty(selectdExtensionNames))
                            {
                                // Interfaces with no checked child get no entry.
                                extensionDictionary.Add(subItem.Tag.ToString(), selectdExtensionNames);
                            }
                        }
                    }
                }
            }
            // If nothing is checked anywhere, the stored map is left as it was rather than
            // cleared.
            if (extensionDictionary.Any())
            {
                RHSettings.ExtensionMap = JsonConvert.SerializeObject(extensionDictionary);
            }
        }

        public void OnOpenExtensionFolder(object parameter)
        {
            var dialog = new FolderBrowserDialog();
            // Cancelling the dialog changes nothing. After a new path is chosen, the rebuilt tree
            // is pre-checked from the map read in the constructor, not from a save made since.
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                RHSettings.ExtensionPath = dialog.SelectedPath;
                LoadInterfaceToTreeView();
            }
        }

        private void LoadInterfaceToTreeView()
        {
            RadTreeViewItem HeadItem1 = new RadTreeViewItem() { Header = "Models" };
            RadTreeViewItem HeadItem2 = new RadTreeViewItem() { Header = "ViewModels" };
            RadTreeViewItem HeadItem3 = new RadTreeViewItem() { Header = "Views" };
            // Reusing the existing collection lets a view bound to this plain auto-property see
            // the rebuild through collection events.
            if (InterfaceRadTreeViewItems == null)
                InterfaceRadTreeViewItems = new ObservableCollection<RadTreeViewItem>();
            else
                InterfaceRadTreeViewItems.Clear();
            InterfaceRadTreeViewItems.Add(HeadItem1);
            InterfaceRadTreeViewItems.Add(HeadItem2);
            InterfaceRadTreeViewItems.Add(HeadItem3);
            LoadInterface(HeadItem1, HeadItem2, HeadItem3);
        }

        public void LoadInterface(RadTreeViewItem rootModel, RadTreeViewItem rootViewModel, RadTreeViewItem rootView)
        {
            var commnad = Assembly.Load("SelneRia.POS.Core.Shared").GetTypes().Where(x => x.IsInterface);
            bool isAnyExistExtension = false;
            foreach (var item in commnad.ToList())
            {
                // Interfaces whose names contain "metadata", in any letter case, are skipped.
                if (item.Name.ToLower().Contains("metadata"))
                {
                    continue;
                }
                var attributes = item.GetCustomAttributes(true);
                // Only interfaces carrying InterfaceMetadata reach the tree.
                if (attributes.Any())
                {
                    var interfaceMetaData = item.GetCustomAttributes(typeof(InterfaceMetadata), true);
                    if (interfaceMetaData.Any())
                    {
                        bool isMultipInstance = ((InterfaceMetadata)interfaceMetaData[0]).IsMultiInstance;
                        bool isManadatory = ((InterfaceMetadata)interfaceMetaData[0]).IsManadatory;
                        string Role = ((InterfaceMetadata)interfaceMetaData[0]).Role;
                        // Each interface is checked for extensions of its own.
                        isAnyExistExtension = false;

                        // The roles "Model" and "ViewModel" pick their roots; any other role,
                        // including null, goes under Views.
                        if (Role == "Model")
                        {
                            // OnSave uses the interface GUID in Tag as the map key, and
                            // SetSelectedExtension looks up the same value.
                            RadTreeViewItem Ite = new RadTreeViewItem() { Header = item.Name, Tag = item.GUID };
                            rootModel.Items.Add(Ite);
                            isAnyExistExtension = AddFileToDirectoryCatalog(item, Ite, isMultipInstance, isAnyExistExtension);
                        }
                        else if (Role == "ViewModel")
                        {
                            RadTreeViewItem Ite = new RadTreeViewItem() { Header = item.Name, Tag = item.GUID };
                            rootViewModel.Items.Add(Ite);
                            isAnyExistExtension = AddFileToDirectoryCatalog(item, Ite, isMultipInstance, isAnyExistExtension);
                        }
                        else
                        {
                            RadTreeViewItem Ite = new RadTreeViewItem() { Header = item.Name, Tag = item.GUID };
                            rootView.Items.Add(Ite);
                            isAnyExistExtension = AddFileToDirectoryCatalog(item, Ite, isMultipInstance, isAnyExistExtension);
                        }
                        // Example: a mandatory interface with no matching export in any DLL logs
                        // an error and disables Save. An optional interface without extensions
                        // just shows an empty node.
                        if (isManadatory && !isAnyExistExtension)
                        {
                            Logger.WriteError("Not all mandatory extensions found.");
                            _isExecuteSave = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Scans every DLL under ExtensionPath, subfolders included, once for each interface,
        /// opening a one-file DirectoryCatalog for every DLL. The flag passed in comes back true if
        /// any file had a matching export.
        /// </summary>
        private bool AddFileToDirectoryCatalog(Type interf, RadTreeViewItem itemModel, bool isMultiInstance, bool isAnyExistExtension)
        {
            var files = Directory.GetFiles(RHSettings.ExtensionPath, "*.dll", SearchOption.AllDirectories);
            foreach (var file in files)
            {
                string fileName = Path.GetFileName(file);
                DirectoryCatalog catalog = new DirectoryCatalog(Path.GetDirectoryName(file), fileName);
                GetExtensionDetails(interf.Name, interf.GUID, catalog, itemModel, isMultiInstance, ref isAnyExistExtension);
            }
            return isAnyExistExtension;
        }
        private void GetExtensionDetails(string interfaceName, Guid interfaceGuid, DirectoryCatalog catalog, RadTreeViewItem category, bool isMultiInstance, ref bool isAnyExistExtension)
        {

            foreach (var part in catalog.Parts)
            {
                foreach (var export in part.ExportDefinitions)
                {
                    // An export matches when its type identity, the full name of the exported
                    // interface, ends in this interface's name after the namespace, so exports of
                    // IItemExtFactory are not listed under IItemExt. An export without GUID or
                    // Description metadata throws KeyNotFoundException here, which ends the whole
                    // tree load.
                    if (export.Metadata["ExportTypeIdentity"].ToString().EndsWith("." + interfaceName))
                    {
                        // Multi-instance interfaces get CheckBoxes so several extensions can be
                        // picked. The others get RadioButtons sharing the interface name as
                        // GroupName, so checking one unchecks the rest.
                        if (isMultiInstance)
                        {
                            CheckBox chk = new CheckBox
                            {
                                Tag = export.Metadata["GUID"].ToString(),
                                Content = export.Metadata["Description"].ToString()
                            };
                            SetSelectedExtension(chk.Tag.ToString(), chk, interfaceGuid.ToString(), isMultiInstance);
                            category.Items.Add(chk);
                            isAnyExistExtension = true;
                        }
                        else
                        {
                            System.Windows.Controls.RadioButton chk = new System.Windows.Controls.RadioButton
                            {
                                Tag = export.Metadata["GUID"].ToString(),
                                Content = export.Metadata["Description"].ToString(),
                                GroupName = interfaceName,
                                IsChecked = false
                            };
                            SetSelectedExtension(chk.Tag.ToString(), chk, interfaceGuid.ToString(), isMultiInstance);
                            category.Items.Add(chk);
                            isAnyExistExtension = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The interfaceName parameter receives the interface GUID string, which matches the keys
        /// OnSave writes. The match is a substring test on the comma-joined list, so a control is
        /// checked when its GUID tag appears anywhere in the saved value.
        /// </summary>
        void SetSelectedExtension(string extensionName, object extension, string interfaceName, bool isMultipleInstance)
        {
            if (extensionMapDictionary.ContainsKey(interfaceName))
            {
                string settingValue = extensionMapDictionary[interfaceName];
                // An empty saved value leaves every choice for that interface unchecked.
                if (!string.IsNullOrEmpty(settingValue))
                {
                    if (isMultipleInstance)
                    {
                        CheckBox chk = extension as CheckBox;
                        if (chk != null && settingValue.Contains(extensionName))
                        {
                            chk.IsChecked = true;
                        }
                    }
                    else
                    {
                        System.Windows.Controls.RadioButton chk = extension as System.Windows.Controls.RadioButton;
                        if (chk != null && settingValue.Contains(extensionName))
                        {
                            chk.IsChecked = true;
                        }
                    }
                }
            }
        }
    }
}
