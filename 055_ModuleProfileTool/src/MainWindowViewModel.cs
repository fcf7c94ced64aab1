/*
 * Backs the main window: it holds the installed module profiles in an observable list, tracks
 * whether the super-user view is shown, and imports, edits, views and deletes profiles.
 * Construction reads the working edition from the registry, then the saved view mode through
 * AppConfigOperator, then the module list from the installed profile folder. Adding, replacing,
 * deleting or importing a module sets IsWarningCaptionVisibility, which resizes the parent window,
 * so a window must be attached first. Importing extracts a package to a temp folder to identify
 * it, asks before replacing a matching installed profile, then extracts it to the installed folder
 * and reloads it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using ModuleProfileToolBase;
using ModuleProfileTool.Globalization;
using System.IO;
using System.Linq;
using ModuleProfilePackageOperator;
using System.Windows.Forms;

namespace ModuleProfileTool
{
    /// <summary>
    /// The logic enity behind the main window gui view.
    /// </summary>
    public class MainWindowViewModel : ObservableObject
    {

        private bool isEncompassPartnerEdition;
        private bool isSuperUserViewShown;
        private bool isWarningCaptionShown;
        /// <summary>
        /// Flipped by CreateCmd to open or close the module type popup.
        /// </summary>
        private bool _isModuleTypeListPopUp = false;
        /// <summary>
        /// Set by the window constructor or ParentWindow; dereferenced by
        /// IsWarningCaptionVisibility when it resizes the window.
        /// </summary>
        private Window mainWindow = null;
        private ObservableCollection<IGenericIOModule> moduleList = new ObservableCollection<IGenericIOModule>();
        private AppConfigOperator appConfigOperator = new AppConfigOperator();
        /// <summary>
        /// Holds the two localized captions for expansion IO and plug-in IO; the selection below
        /// starts on the expansion IO caption.
        /// </summary>
        private ObservableCollection<string> comboxSelectionList = new ObservableCollection<string>() { ModuleProfileTool.Globalization.ModuleProfileTool.MainWindowComboxSelectionExpansionIO, ModuleProfileTool.Globalization.ModuleProfileTool.MainWindowComboxSelectionPluginIO };
        private string comboxSelection = ModuleProfileTool.Globalization.ModuleProfileTool.MainWindowComboxSelectionExpansionIO;


        public MainWindowViewModel()
        {
            Initialize();
        }

        /// <summary>
        /// Initialize runs before mainWin is stored; it only reads the registry, the configuration
        /// and the module folder, so it does not need the window.
        /// </summary>
        public MainWindowViewModel(Window mainWin)
        {
            Initialize();
            mainWindow = mainWin;
        }

        /// <summary>
        /// Common IO Module Command
        /// </summary>
        public RelayCommand CreateCmd
        {
            // Each read of the property builds a new RelayCommand around CreateExecute.
            get { return new RelayCommand(this.CreateExecute); }
        }

        void CreateExecute()
        {
             // Goes through the property so the setter's change check and notification apply.
             IsModuleTypeListPopUp = !IsModuleTypeListPopUp;
        }

        /// <summary>
        /// Help Command
        /// </summary>
        public RelayCommand OpenHelpCommand
        {
            get { return new RelayCommand(this.OpenHelp); }
        }

        void OpenHelp()
        {
            // An empty tool path ends the command silently, with no message to the user.
            string toolPath = RegistryOperator.GetGenericModuleToolPath();
            if (string.IsNullOrWhiteSpace(toolPath))
            {
                return;
            }

            // The partner edition opens the developer-mode help file, and every other edition
            // opens the user-mode file; both are looked up in the tool folder.
            string helpFilePath = IsEncompassPartnerEdition
                                      ? Path.Combine(toolPath, "ModuleProfileToolDeveloperMode.chm")
                                      : Path.Combine(toolPath, "ModuleProfileToolUserMode.chm");
            if (!File.Exists(helpFilePath))
            {
                System.Windows.MessageBox.Show(ModuleProfileTool.Globalization.ModuleProfileTool.MainWindowHelpFileNotFoundMessage, "Module Profile Tool",
                                MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // Opens the compiled help file at the main-window topic, using a newly created,
            // never-shown Form as the owner.
            Help.ShowHelp(new Form(), helpFilePath, HelpNavigator.Topic, @"Main_Window_Help.htm");
        }

        /// <summary>
        /// Bound to the popup visibility property of common module button
        /// </summary>
        public bool IsModuleTypeListPopUp
        {
            get
            {
                return _isModuleTypeListPopUp;
            }

            set
            {
                // Assigning the current value again raises no notification.
                if (!_isModuleTypeListPopUp.Equals(value))
                {
                    _isModuleTypeListPopUp = value;
                    RaisePropertyChanged("IsModuleTypeListPopUp");
                }
            }
        }

        /// <summary>
        /// Parent Window reference
        /// </summary>
        public Window ParentWindow
        {
            get { return mainWindow; }
            set { mainWindow = value; }
        }

        /// <summary>
        /// Module Combox Selection
        /// </summary>
        public string ComboxSelection
        {
            get { return comboxSelection; }
            set
            {
                // Unlike IsModuleTypeListPopUp, this setter notifies even when the value has not
                // changed.
                comboxSelection = value;
                RaisePropertyChanged("ComboxSelection");
            }
        }

        /// <summary>
        /// Module Combox Selection List
        /// </summary>
        public ObservableCollection<string> ComboxSelectionList
        {
            get { return comboxSelectionList; }
        }


        /// <summary>
        /// A property decide whether the workin edtion is encompass
        /// </summary>
        public bool IsEncompassPartnerEdition
        {
            get { return isEncompassPartnerEdition; }
        }

        public bool IsSuperUserViewShown
        {
            get { return isSuperUserViewShown; }
            // The mode is persisted immediately: true is stored as "0" and false as "1", the
            // encoding that GetCurrentViewForSuperUser decodes on the next start.
            set
            {
                isSuperUserViewShown = value;
                appConfigOperator.SaveCurrentWorkingMode(isSuperUserViewShown
                                                             ? "0"
                                                             : "1");
                RaisePropertyChanged("IsSuperUserViewShown");
            }
        }

        public string ToolModeCaptionForSuperUser
        {
            get { return isSuperUserViewShown ? ModuleProfileTool.Globalization.ModuleProfileTool.MainWindowViewAsUserCaption : ModuleProfileTool.Globalization.ModuleProfileTool.MainWindowViewProfileDeveloperCaption; }
        }

        public bool IsWarningCaptionVisibility
        {
            get { return isWarningCaptionShown; }
            set
            {
                isWarningCaptionShown = value;

                // Only showing the caption changes the window; setting false leaves the height as
                // it is. When true, mainWindow must not be null.
                if (isWarningCaptionShown)
                {
                    this.mainWindow.Height = 585;
                }

                RaisePropertyChanged("IsWarningCaptionVisibility");
            }
        }

        /// <summary>
        /// The switch button's visibility depends only on the edition, not on the current view.
        /// </summary>
        public bool IsModeSwitchBtnVisibility
        {
            get { return isEncompassPartnerEdition; }
        }


        public ObservableCollection<IGenericIOModule> ModuleList
        {
            get { return moduleList; }
            set
            {
                moduleList = value;
                RaisePropertyChanged("ModuleList");
            }
        }

        //The following two properties are binding to the up,down panel visibility,in XAMAL,a converter is applied
        public bool IsSuperUserControlShown
        {
            // Outside the partner edition the super-user panel is always hidden and the normal
            // panel always shown; inside it both follow isSuperUserViewShown, so exactly one panel
            // is visible.
            get { return !isEncompassPartnerEdition ? false : isSuperUserViewShown; }
        }

        public bool IsNormalUserControlShown
        {
            get { return !isEncompassPartnerEdition ? true : !isSuperUserViewShown; }
        }

        public WorkingModeForSuperUser GetCurrentViewForSuperUser()
        {
            string currentWorkingMode = appConfigOperator.GetCurrentWorkingMode();

            // A missing entry, an unreadable configuration or a blank value defaults to the normal
            // view; only "0", compared ignoring case, selects the super-user view, so "1" or any
            // other text reads as normal.
            if (string.IsNullOrWhiteSpace(currentWorkingMode))
            {
                return WorkingModeForSuperUser.NormalUserView;
            }

            if (currentWorkingMode.Equals("0",StringComparison.OrdinalIgnoreCase))
            {
                return WorkingModeForSuperUser.SuperUserView;
            }

            return WorkingModeForSuperUser.NormalUserView;
        }

        /// <summary>
        /// Virtual, and called from the constructor through Initialize, so an override runs before
        /// a derived class's own constructor body.
        /// </summary>
        public virtual bool IsEncompassPartnerWorkingEdition()
        {
            return RegistryOperator.GetCurrentCCWWorkingEdition() == WorkingEdition.EncompassPartner;
        }

        public virtual bool IsSuperUserView()
        {
            return GetCurrentViewForSuperUser() == WorkingModeForSuperUser.SuperUserView;
        }

        public bool DeleteModuleItem(object obj)
        {
            // Anything that is not an IGenericIOModule, including null, is rejected with false.
            IGenericIOModule selectedModule = obj as IGenericIOModule;

            if (selectedModule == null)
            {
                return false;
            }

            if (moduleList == null || moduleList.Count <= 0)
            {
                return false;
            }
            
            // The entry leaves the list only after its profile directory was deleted, which keeps
            // the list matching the disk.
            if (FolderOperator.DeleteDirectory(selectedModule.ModuleProfilePath))
            {
                moduleList.Remove(selectedModule);
                this.IsWarningCaptionVisibility = true;
                RaisePropertyChanged("ModuleList");
                RaisePropertyChanged("IsWarningCaptionVisibility");
            }

            return true;
        }

        public AddDialogViewModel GetEditModelExpansionIOViewModel(object obj, MainWindowViewModel mainWindowVM)
        {
            // The runtime type picks the dialog: this method handles ModuleProfileDataModel and
            // returns null for plug-in models, which GetEditModelPluginIOViewModel handles
            // instead.
            ModuleProfileDataModel selectdModule = obj as ModuleProfileDataModel;

            if (selectdModule != null)
            {
                return new AddDialogViewModel(selectdModule, mainWindowVM);
            }

            return null;
        }

        public UPAddDialogViewModel GetEditModelPluginIOViewModel(object obj, MainWindowViewModel mainWindowVM)
        {          
            UPModuleProfileDataModel selectdModule = obj as UPModuleProfileDataModel;

            if (selectdModule != null)
            {
                return new UPAddDialogViewModel(selectdModule, mainWindowVM);
            }

            return null;
        }

        public ViewDialogViewModel GetViewModel(object obj)
        {
            // Viewing uses the same type split: this method accepts ModuleProfileDataModel only,
            // and GetUPModuleViewDialogViewModel accepts plug-in models; any other input returns
            // null.
            ModuleProfileDataModel selectdModule = obj as ModuleProfileDataModel;

            if (selectdModule != null)
            {
                return new ViewDialogViewModel(selectdModule);
            }

            return null;
        }

        public UPViewDialogViewModel GetUPModuleViewDialogViewModel(object obj)
        {
            UPModuleProfileDataModel selectedModule = obj as UPModuleProfileDataModel;

            if (selectedModule != null)
            {
                return new UPViewDialogViewModel(selectedModule);
            }

            return null;
        }

        public string GetSourceModulePath(object obj)
        {
            // Tries the expansion IO model first, then the plug-in model; any other object yields
            // an empty string.
            ModuleProfileDataModel selectdModule = obj as ModuleProfileDataModel;

            if (selectdModule != null)
            {
                return selectdModule.ModuleProfilePath;
            }

            UPModuleProfileDataModel selectedModule = obj as UPModuleProfileDataModel;
            if (selectedModule != null)
            {
                return selectedModule.ModuleProfilePath;

            }

            return string.Empty;
        }

        public string GetTargetModuleName(object obj)
        {
            ModuleProfileDataModel selectdModule = obj as ModuleProfileDataModel;

            if (selectdModule != null)
            {
                // Example: VendorName "V", CatalogName "Cat", ProductCode "12", ProductType "7"
                // and major revision "3" give "V Cat_1273.rampp". Plug-in modules use PhysicalId
                // instead, so PhysicalId "P1" gives "V Cat_P1.rampp".
                string revsion = selectdModule.GetModuleMajorRevision();
                return string.Format("{0} {1}_{2}{3}{4}.rampp", selectdModule.VendorName, selectdModule.CatalogName,
                                     selectdModule.ProductCode, selectdModule.ProductType, revsion);
            }

            UPModuleProfileDataModel selectedModule = obj as UPModuleProfileDataModel;
            if (selectedModule != null)
            {
                return string.Format("{0} {1}_{2}.rampp", selectedModule.VendorName, selectedModule.CatalogName, selectedModule.PhysicalId);
            }

            return string.Empty;
        }

        public void SwitchToolMode()
        {
            // Setting through the property persists the new mode. The panel, button and caption
            // properties are derived from that mode, so their notifications are raised here.
            IsSuperUserViewShown = !isSuperUserViewShown;
            RaisePropertyChanged("IsSuperUserControlShown");
            RaisePropertyChanged("IsNormalUserControlShown");
            RaisePropertyChanged("IsModeSwitchBtnVisibility");
            RaisePropertyChanged("ToolModeCaptionForSuperUser");
        }

        public void AddModuleList(IGenericIOModule createdModuleInfo)
        {
            // A module that equals an existing entry, as judged by its model's Equals, is dropped
            // silently, with no warning caption and no resize.
            if (IsCreatedModuleContainedInModuleList(createdModuleInfo))
            {
                return;
            }
            ModuleList.Add(createdModuleInfo);
            this.IsWarningCaptionVisibility = true;
            RaisePropertyChanged("ModuleList");
            RaisePropertyChanged("IsWarningCaptionVisibility");
        }

        private bool IsCreatedModuleContainedInModuleList(IGenericIOModule createdModuleInfo)
        {
            // Only models of the same type are compared, so an expansion IO module never matches a
            // plug-in module. Any other implementation of IGenericIOModule is always added.
            if (createdModuleInfo is ModuleProfileDataModel)
            {
                return HasSameExpansionIOInModuleList(createdModuleInfo);  
            }

            else if (createdModuleInfo is UPModuleProfileDataModel)
            {
                return HasSamePluginIOInModuleList(createdModuleInfo);  
            }

            return false;
        }

        private bool HasSameExpansionIOInModuleList(IGenericIOModule createdModuleInfo)
        {
            foreach (IGenericIOModule module in ModuleList)
            {
                if (module is ModuleProfileDataModel && (module as ModuleProfileDataModel).Equals(createdModuleInfo))
                {
                    return true;
                }
            }

            return false;
        }

        private bool HasSamePluginIOInModuleList(IGenericIOModule createdModuleInfo)
        {
            foreach (IGenericIOModule module in ModuleList)
            {
                if (module is UPModuleProfileDataModel && (module as UPModuleProfileDataModel).Equals(createdModuleInfo))
                {
                    return true;
                }
            }

            return false;
        }

        public void RefreshModuleList(IGenericIOModule oldModuleInfo, IGenericIOModule newModuleInfo)
        {
            int oldModuleIndx = -1;
            // Replacement keeps the old position: an entry at index 2 is removed, and the new one
            // is inserted back at index 2. If oldModuleInfo is null or not in the list, nothing
            // changes and newModuleInfo is not added.
            if (oldModuleInfo != null && ModuleList.Contains(oldModuleInfo))
            {
                oldModuleIndx = ModuleList.IndexOf(oldModuleInfo);
                ModuleList.Remove(oldModuleInfo);
            }

            if (oldModuleIndx == -1)
            {
                return;
            }

            ModuleList.Insert(oldModuleIndx, newModuleInfo);
            this.IsWarningCaptionVisibility = true;
            RaisePropertyChanged("ModuleList");
            RaisePropertyChanged("IsWarningCaptionVisibility");
        }

        public string ImportModuleProfile(string moduleProfileFullPath)
        {
            string genericModuleProfilePath = RegistryOperator.GetGenericModuleInstalledPath();
            // The package file name, without its extension, becomes the install subfolder:
            // "X.rampp" is installed under folder "X" in the generic profile path.
            string targetModuleFolderName = Path.GetFileNameWithoutExtension(moduleProfileFullPath);

            if (string.IsNullOrWhiteSpace(targetModuleFolderName))
            {
                return ModuleProfileTool.Globalization.ModuleProfileTool.MainWindowImportTargetFolderNameEmptyMessage;
            }

            genericModuleProfilePath = Path.Combine(genericModuleProfilePath, targetModuleFolderName);
            
            if (string.IsNullOrWhiteSpace(genericModuleProfilePath))
            {
                return ModuleProfileTool.Globalization.ModuleProfileTool.MainWindowImportTargetFolderNameEmptyMessage;
            }

            //Extra the moduleProfile to the temp folder to get its signature information
            IGenericIOModule tempModule = GetTempGenericModule(moduleProfileFullPath);

            //Fidn the existing module info with the same profile
            IGenericIOModule geniricModuleInModuleList = GetSameGenericModule(tempModule);

            bool canImport = true;

            //if same module is founded,check the profile version and remove the same module from uc  
            if (geniricModuleInModuleList != null)
            {

                // Differing and matching profile revisions get different prompts; in both cases
                // only a Yes answer lets the import continue.
                if (geniricModuleInModuleList.ProfileRevision != tempModule.ProfileRevision)
                {
                    canImport = HandleDifferentProfileVersionModule(geniricModuleInModuleList, tempModule);
                }

                else
                {
                    canImport = HandleSameProfileVerionModule(geniricModuleInModuleList);
                }

                //remove the same module from the installed path
                if (canImport && !string.IsNullOrWhiteSpace(geniricModuleInModuleList.ModuleProfilePath))
                {
                    // Recursively deletes the folder that holds the matched profile file before
                    // the new package is extracted. The old entry is still in ModuleList here;
                    // ReloadModuleList removes it when it finds the same module again.
                    Directory.Delete(Path.GetDirectoryName(geniricModuleInModuleList.ModuleProfilePath), true);
                }
 
            }

            if (canImport)
            {
                return ExtraFormalGenericModule(moduleProfileFullPath, genericModuleProfilePath);
            }

            // An empty string is returned both on success and when the user answers No; a
            // non-empty result is always a localized error message.
            return string.Empty;
        }

        private bool HandleDifferentProfileVersionModule(IGenericIOModule oldGenericModule, IGenericIOModule newGenericModule)
        {
            // The localized format receives the catalog name, the installed revision and the
            // package revision as arguments 0, 1 and 2.
            string promptMessage = string.Format(ModuleProfileTool.Globalization.ModuleProfileTool.ImportModuleDifferentProfileVersionMessage, 
                                                 oldGenericModule.CatalogName,
                                                 oldGenericModule.ProfileRevision,
                                                 newGenericModule.ProfileRevision);

            MessageBoxResult result = System.Windows.MessageBox.Show(promptMessage, "Module Profile Tool", MessageBoxButton.YesNo, MessageBoxImage.Warning);

            return result == MessageBoxResult.Yes;
        }

        private bool HandleSameProfileVerionModule(IGenericIOModule genericModule)
        {
            string promptMessage = string.Format(ModuleProfileTool.Globalization.ModuleProfileTool.ImportModuleProfileVersionSameMessage,
                                                 genericModule.CatalogName,
                                                 genericModule.ProfileRevision);
            MessageBoxResult result = System.Windows.MessageBox.Show(promptMessage, "Module Profile Tool", MessageBoxButton.YesNo, MessageBoxImage.Warning);

            return result == MessageBoxResult.Yes;
        }

        private IGenericIOModule GetSameGenericModule(IGenericIOModule genericModule)
        {
            if (genericModule == null)
            {
                return null;
            }

            // Walks the list in order and returns the first entry, of either model type, whose
            // Equals accepts the candidate.
            foreach (IGenericIOModule exitingModule in ModuleList)
            {
                if (exitingModule is ModuleProfileDataModel && (exitingModule as ModuleProfileDataModel).Equals(genericModule))
                {
                    return exitingModule;
                }

                if (exitingModule is UPModuleProfileDataModel && (exitingModule as UPModuleProfileDataModel).Equals(genericModule))
                {
                    return exitingModule;
                }
            }

            return null;
        }

        private IGenericIOModule GetTempGenericModule(string moduleProfileFullPath)
        {
            string moduleName = Path.GetFileNameWithoutExtension(moduleProfileFullPath);
            if (string.IsNullOrWhiteSpace(moduleName))
            {
                return null;
            }

            // Extracts into a folder named after the package inside the user's temp path; only the
            // first module parsed from that folder is used for matching.
            string tempModuleProfilePath = Path.Combine(Path.GetTempPath(), moduleName);
            if (string.IsNullOrWhiteSpace(tempModuleProfilePath))
            {
                return null;
            }

            ModuleProfilePackageExtraction extractor = new ModuleProfilePackageExtraction();

            if (!extractor.Extract(moduleProfileFullPath, tempModuleProfilePath))
            {
                return null;
            }

            List<IGenericIOModule> modulesList = ModuleInfoLoader.GetGenericModule(tempModuleProfilePath);

            if (modulesList.Count > 0)
            {
                return modulesList.FirstOrDefault();
            }

            return null;
        }

        private string ExtraFormalGenericModule(string moduleProfileFullPath, string targetModuleProfilePath)
        {
            //extract to the formal folder

            ModuleProfilePackageExtraction extractor = new ModuleProfilePackageExtraction();
            bool isExtracted = extractor.Extract(moduleProfileFullPath, targetModuleProfilePath);
            if (!isExtracted)
            {
                return ModuleProfileTool.Globalization.ModuleProfileTool.MainWindowImportModuleProfileFailedMessage;
            }

            // Success continues into ReloadModuleList, which parses the freshly extracted folder
            // into a list entry.
            return ReloadModuleList(targetModuleProfilePath);
        }

        //After the package is extracted to the target folder in installed path
        //reload the module list from target model profile folder path
        private string ReloadModuleList(string newModuleProfilePath)
        {
            List<IGenericIOModule> modulesList = ModuleInfoLoader.GetGenericModule(newModuleProfilePath);

            // A package that extracts but holds no recognizable profile XML is reported as a
            // package error, and its extracted files stay in the target folder.
            if (modulesList.Count <= 0)
            {
                return ModuleProfileTool.Globalization.ModuleProfileTool.MainWindowImportPackageErrorMessage;
            }

            IGenericIOModule newGeniricModule = modulesList.FirstOrDefault();

            //This process will never find the item Because the old module has been removed in ImportModuleProfile method,
            //it is just a protecting code
            IGenericIOModule olddGeniricModuleInModuleList = GetSameGenericModule(newGeniricModule);
            if (olddGeniricModuleInModuleList != null)
            {
                // Removes the entry for the module whose folder ImportModuleProfile deleted, so
                // the new entry replaces it instead of sitting beside it.
                ModuleList.Remove(olddGeniricModuleInModuleList);
            }

            // The new module is appended at the end of the list, not at the old entry's position.
            ModuleList.Add(newGeniricModule);
            this.IsWarningCaptionVisibility = true;
            RaisePropertyChanged("ModuleList");
            RaisePropertyChanged("IsWarningCaptionVisibility");
            return string.Empty;
        }

        private void Initialize()
        {
            // The edition is read before the view mode, because the panel properties combine both.
            isEncompassPartnerEdition = IsEncompassPartnerWorkingEdition();
            isSuperUserViewShown = IsSuperUserView();
            InitializeModuleList();
        }

        private void InitializeModuleList()
        {
            string genericModuleProfilePath = RegistryOperator.GetGenericModuleInstalledPath();
            // Assigning through the property replaces the collection and raises "ModuleList"; a
            // missing or empty install path yields an empty list.
            ModuleList = new ObservableCollection<IGenericIOModule>(ModuleInfoLoader.GetGenericModule(genericModuleProfilePath));
        }
    }
}
