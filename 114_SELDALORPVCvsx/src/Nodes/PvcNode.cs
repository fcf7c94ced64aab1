using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.IO;
using System.ComponentModel;
using Microsoft.Win32;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using EnvDTE;
using EnvDTE80;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Fieldbus.Aam;
using System.Threading;
using SELDALOR.PVC.Globalization;
using System.ComponentModel.Design;
using JALROTIX.PVcPrjOrgPackage.Interfaces;


namespace SELDALOR.PVC.vsx.Nodes {
    /// <summary>
    /// Tree node for one operator-panel application; it also stands in as the device configuration
    /// and device info, so most interface members return fixed or empty values.
    /// </summary>
    public class PvcNode : AcfTreeNode, ISerializable, IAcfConfiguration, IAcfDeviceNode, IAcfDeviceInfo {
        private int m_nWindowID = 0;    // Window id for pvc screen designer 
        private string m_Name = string.Empty;
        private string m_CatalogName = string.Empty;
        private string m_sFilePath = string.Empty;
        private string  m_ProjectPath = string.Empty;
        private string m_UniqueID = string.Empty;
        private string m_Comment = string.Empty;

        /// <summary>
        /// Install location is read from the machine hive, while the project folder is written to
        /// and read from the user hive under the same subpath.
        /// </summary>
        private const string RegPath = @"HKEY_LOCAL_MACHINE\SOFTWARE\AB\MVR\ApplicationConfigInfo";
        private const string RegPath64 = @"HKEY_CURRENT_USER\SOFTWARE\AB\MVR\ApplicationConfigInfo";

        public PvcNode() {
            m_CatalogName = string.Empty;
            // Reads the registry, so a panel product without the help start page yields an empty
            // project path.
            m_ProjectPath = GetProjectPath();
        }

        //
        // Implement ZalveLia.Acf.Control.Network.IAcfDeviceInfo, the controller for the Device Catalog
        //
        public object SyncRoot {
            get { return null; }  // not used
        }
        public IAcfDeviceInfo Info {
            get { return this; }
            set { }
        }
        public int Alignment {
            get { return 0; }
            set { }   // not used
        }
        public System.Windows.Media.Imaging.BitmapSource Image {
            get { return null; }    // not used
        }
        public bool IsBigEndian {
            get { return false; }
            set { }   // not used
        }
        public override string Caption {
            get { return Name; }
        }

        public override string UniqueId{
            get { return m_UniqueID; }
        } 


        public void SetUniqueID(string id) {
            m_UniqueID = id;
        }


        public int WindowID {
            get { return m_nWindowID; }
            set { m_nWindowID = value; }
        }

        public string CatalogName {
            get { return m_CatalogName; }
            set { m_CatalogName = value; }
        }
        public string PVcProjectPath {
            get { return m_ProjectPath; }
            set { m_ProjectPath = value; }
        }
       
       // Path to the help file for the PVc program.  If null PV was not installed as part of RSLogix. We assume this constant is stable across versions.
        public static string PVcInstalledPath {
            get {
                string path = null;
                object installLocation = Registry.GetValue(RegPath, "InstallLocation", null);
                if (installLocation != null) {
                    path = installLocation.ToString() + @"\www\Start.htm";
                    if (!File.Exists(path)) {
                        return null;
                    }
                }
                return path;
            }
        }

        public override object GetPropertyObject() {
            IPVcPrjOrgService pvcPrjOrgService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;  //lint !e930 (Info -- Cast from pointer to void pointer)
            if (pvcPrjOrgService == null) {
                return null;
            }
            // When an application is open its live info overrides the stored properties, so the
            // grid shows current name, platform, startup screen, validity and version.
            if (pvcPrjOrgService.IsApplicationOpen() == true) {
                ApplicationInfo appInfo = null;
                pvcPrjOrgService.GetCurrentApplicationInfo(out appInfo);
                if(Selection.Node.Nodes != null)
                {
                    // A node with no children gets the stored properties unchanged, even while an
                    // application is open.
                    if(Selection.Node.Nodes.Count == 0)
                    {
                        return Selection.Tag as PvcNodeProperties;
                    }
                }
                if (appInfo != null) {
                    PvcNodeProperties proper = Selection.Tag as PvcNodeProperties;
                    if (proper != null) {
                        proper.Name = appInfo.Name;
                        proper.Path = appInfo.Path;
                        proper.CatalogName = appInfo.PlatformDisplayName; 
                        proper.StartupScreen = appInfo.StartupScreen;
                        proper.Validity = appInfo.Validity;
                        proper.Version = appInfo.Version;
                        return proper;
                    }
                }
            }
            return Selection.Tag as PvcNodeProperties;
        }


        /// <summary>
        /// Subscribes once per init; Delete detaches the same save handlers, so they stay paired.
        /// </summary>
        public override void PostInit() {
            base.PostInit();
            (Selection.Tag as PvcNodeProperties).PropertyChanged += PvcPropertyChanged; 

            IAcfDocument doc = Selection.Library as IAcfDocument;
            if (doc != null) {    
                ((IAcfNotifyDocumentChange)doc).DocumentSaving += OnDocumentSaving;
                ((IAcfNotifyDocumentChange)doc).DocumentSaved += OnDocumentSaved;
            }
        }



        public void OpenProject() {
            PvcNodeType nodeTypeParent = NodeType as PvcNodeType;
            if (nodeTypeParent == null) {
                return;
            }
            nodeTypeParent.EnsurePvcApplicationLoaded(this, true);
        }



        /// <summary>
        /// Event that handles the property changed
        /// </summary>
        private void PvcPropertyChanged(object sender, PropertyChangedEventArgs e) {
            // A rename changes the caption, so the tree row is refreshed before listeners hear of
            // it.
            if (e.PropertyName == "Name") {
                Refresh();
            }
            NotifyPropertyChanged(e.PropertyName);
        }



        /// <summary>
        /// Notify the property changed
        /// </summary>
        public void NotifyPropertyChanged(string info) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }


        /// <summary>
        /// Saving only records the target path; the file is written after the save completes, in
        /// OnDocumentSaved.
        /// </summary>
        public void OnDocumentSaving(object sender, AcfDocumentSavingEventArgs e) {
            m_sFilePath = e.Moniker;
        }

        /// <summary>
        /// Rewrites the library file with one "name;catalog;projectPath" line per panel node, e.g.
        /// "Line1;2711R-T7T;C:\Proj". Any failure is swallowed, so a save never reports an error
        /// from here.
        /// </summary>
        public void OnDocumentSaved(object sender, AcfDocumentSavedEventArgs e) {
            try {
                StreamWriter sw = new StreamWriter(m_sFilePath, false);
                PvcLibrary library = sender as PvcLibrary;
                if (library != null) {
                    foreach (IAcfConfiguration config in library.Configurations) {
                        PvcNode pvcNode = config as PvcNode;
                        if (pvcNode != null) {
                            sw.WriteLine(pvcNode.Name + ";" + pvcNode.CatalogName + ";" + pvcNode.PVcProjectPath);
                        }
                    }
                }
                sw.Close();
            }
            catch (Exception) {
            }
        }


        /// <summary>
        /// Returns false and writes nothing when the panel product is absent; the user key is
        /// created first so SetValue has a parent.
        /// </summary>
        public static bool SetProjectPath(string path) {
            if (PVcInstalledPath != null)   {
                const string regPath64 = @"SOFTWARE\AB\MVR\ApplicationConfigInfo";
                RegistryKey regSubKey = Registry.CurrentUser.OpenSubKey(regPath64); //lint !e730 (Info -- Boolean argument to function)
                if (regSubKey == null) {
                    Registry.CurrentUser.CreateSubKey(regPath64);
                }
                Registry.SetValue(RegPath64, "CCWProjectFolder", path, RegistryValueKind.String); //lint !e534 (Warning -- Ignoring return value of function)
                return true;
            } 
            return false;
        }



        /// <summary>
        /// Empty, never null, when the product is absent or no folder was stored.
        /// </summary>
        public static string GetProjectPath() {
            if (PVcInstalledPath != null) {
                object installLocation = Registry.GetValue(RegPath64, "CCWProjectFolder", null);
                if (installLocation != null)  {
                    return installLocation.ToString();
                }            
            } 
            return String.Empty;
        }





        public override bool CanDeleteItem() { return true; }

        /// <summary>
        /// Order matters: the designer is closed, the project is removed and the solution saved
        /// before folders and chart files are deleted and references cleared.
        /// </summary>
        public override void Delete() {
            ToolWindowPane toolWindow = null;
            PvcLibrary library = Selection.CamProject as PvcLibrary;
            // A window id of 0 means the screen designer was never opened, so there is nothing to
            // close.
            if(m_nWindowID != 0) {
                toolWindow = PvcVsxPackage.PvcPackage.FindToolWindow(typeof(PanelViewComponentWindow), m_nWindowID, true);
                if (toolWindow != null && toolWindow.Frame != null && library != null) {
                    library.Close();
                }            
            }
            DTE dte80 = (DTE)GetService(typeof(DTE)); //lint !e530 (Info -- 'variable' may not have been initialized)
            foreach (Project prj in dte80.Solution.Projects) {
	            // Projects are matched by name only; the first match is removed and the loop ends.
	            if (prj.Name == ((IAcfNamedPart)Selection.Project).Name) {
                    //lint -e631 (Warning -- Excepting a non-const character array as a literal exposes the program to buffer overruns)
                    try {
                        dte80.Solution.Remove(prj); // remove the project
                        // The library file is emptied rather than deleted.
                        StreamWriter sw = new StreamWriter(library.Moniker, false);
                        sw.Write("");
                        sw.Close();
                    }
                    catch (Exception) {
                        throw;
                    }
                    string filename = dte80.Solution.FullName;
                    if (!string.IsNullOrEmpty(filename)) {
                        // Saving keeps the solution file from still listing the removed project.
                        dte80.Solution.SaveAs(filename);
                    }

                    FileInfo fi = new FileInfo(prj.FullName);  // delete the folder.
                    // When the project file is already gone its folder is left alone.
                    if (!fi.Exists) {
                        break;    
                    }
            
                    // just in case that the folder is not deleted correctly
                    System.Threading.Thread.Sleep(500);
                    // Deletes the whole project folder recursively.
                    fi.Directory.Delete(true);
                    break;
                }
            }
                //lint -e614 -e612
            if (library != null) {
                if(library.PvcNode != null) {
                    if(library.PvcNode.m_ProjectPath != string.Empty) {
                        if(Directory.Exists(library.PvcNode.m_ProjectPath)) {
                            // Removes the .cha files left in the panel project folder.
                            foreach(string path in Directory.GetFiles(library.PvcNode.m_ProjectPath, "*.cha")) {
                                FileInfo fileInfo = new FileInfo(path);
                                fileInfo.Delete();
                            }
                        }
                    }
                }
                library.PvcTagNode = null;
                library.PvcRecipeNode = null;
                library.PvcAlarmNode = null;
                library.PvcScreenNode = null;
                library.PvcScreensNode = null;
                library.PvcNode = null;  // break the cyclic reference
            }

            // Detaches the save handlers added in PostInit and tells the service the panel context
            // has ended.
            if (Selection != null) { // If project is loaded
                IAcfNotifyDocumentChange doc = (IAcfNotifyDocumentChange)(Selection.Library as IAcfDocument);
                doc.DocumentSaving -= OnDocumentSaving;
                doc.DocumentSaved -= OnDocumentSaved;

                IPVcPrjOrgService pvcPrjOrgService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;  //lint !e930
                if (pvcPrjOrgService != null) {
                    pvcPrjOrgService.SetPVcContext(false);
                    pvcPrjOrgService.CloseApplication();
                }
            }
        }

        public override void Select() {
            ToolWindowPane toolWindow = null;
            // Brings the open screen designer forward; a non-positive id means none was opened.
            if(WindowID >0) {
                toolWindow = PvcVsxPackage.PvcPackage.FindToolWindow(typeof(PanelViewComponentWindow), WindowID, false);
                if (toolWindow != null) {
                    ErrorHandler.ThrowOnFailure(((IVsWindowFrame)toolWindow.Frame).Show());
                }
            }
            base.Select();
        }
        public override void SetEditLabel(string label) {
            IPVcPrjOrgService pvcPrjOrgService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;  //lint !e930
            if (pvcPrjOrgService == null) {
                return;
            }
            if (!pvcPrjOrgService.IsApplicationOpen()) {
                VSMessageBox.Show(ShellAndIFRes.PvcAppRenameMessage);
                return;
            }
            // Names are trimmed before validation, so surrounding spaces never reach the service.
            label = label.Trim();
            if (IsValidAppName(label) == false) {
                VSMessageBox.Show(ShellAndIFRes.PvcInvalidAppNameMessage);
                return;
            }
                            
            // The name is applied before asking the service to rename; after a successful rename,
            // names longer than 50 characters are cut to 50.
            Name = label;
            if (pvcPrjOrgService.RenameApplication(m_Name)) {
                string name = Name;
                if (label.Length > 50) {
                    name = label.Substring(0, 50);
                }
                Name = name;
            }
        }

        public override string GetEditLabel() {
            return Name;
        }

        /// <summary>
        /// Accepts only letters, digits, spaces, underscores and hyphens, and rejects the empty
        /// string.
        /// </summary>
        public static bool IsValidAppName(string appName) {
            bool isValid = true;
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("^[ a-zA-Z0-9_-]*$");
            if (regex.IsMatch(appName) == false) {
                isValid = false;
            }
            if (appName == string.Empty) {
                isValid = false;
            }
            return isValid;
        }


        //
        // This is the overloaded ImageIndex property, to return the correct icon for the PVC device being shown in this node.
        //

        public override int ImageIndex {
            // Provides images for the tree view
            get {
                // The default icon stays when the service is missing or the catalog name matches
                // no known model.
                Guid guidIcon = VSCT.GuidPvcNode;  //PVC NOT OPEN and Model UNKNOWN.
                IPVcPrjOrgService pvcPrjOrgService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;  //lint !e930
                if (pvcPrjOrgService != null) {
                    if (pvcPrjOrgService.IsApplicationOpen()) {
                        ApplicationInfo appInfo;
                        pvcPrjOrgService.GetCurrentApplicationInfo(out appInfo);
                        guidIcon = GetPVcNodeGuid(appInfo.PlatformDisplayName);                      
                    } else {
                        PvcNodeProperties proper = Selection.Tag as PvcNodeProperties;
                        if (proper != null) {
                            guidIcon = GetPVcNodeGuid(proper.CatalogName);
                        }
                    }
                }
                return GetImageIndex(guidIcon);
            }
        }

        /// <summary>
        /// Fixed identity values for the device catalog.
        /// </summary>
        public static ushort GetVendorId() {
            return 1;
        }

        public static ushort GetProductType() {
            return 24;     // Data display device (http://www.odva.org/Default.aspx?TabId=535&language=en-US&ptid=17&tabid1=27&ttl=ODVA_Device_Types)
        }

        /// <summary>
        /// Only the three 2711R models have product codes; any other name throws, so call
        /// SupportsCIP first.
        /// </summary>
        public static ushort GetProductCode(string catalogName) {
            switch (catalogName) {
                case "2711R-T4T": return 148;
                case "2711R-T7T": return 149;
                case "2711R-T10T": return 150;
                default: throw new Exception(string.Format("{0} is not a CIP device", catalogName));
            }
        }

        /// <summary>
        /// Must list the same models as GetProductCode.
        /// </summary>
        public static bool SupportsCIP(string catalogName) {
            switch (catalogName) {
                case "2711R-T4T": 
                case "2711R-T7T": 
                case "2711R-T10T": return true;
                default: return false;
            }
        }

        /// <summary>
        /// Unknown catalog names fall back to the default icon, as does 2711C-T10C.
        /// </summary>
        private static Guid GetPVcNodeGuid(string catalogName) {
            Guid guidIcon = VSCT.GuidPvcNode;
            switch (catalogName) {
                case "2711R-T10T"        : guidIcon = VSCT.GuidPvcRNode_T10T;   break;
                case "2711R-T7T"        : guidIcon = VSCT.GuidPvcRNode_T7T;   break;
                case "2711R-T4T"        : guidIcon = VSCT.GuidPvcRNode_T4T;   break;

                case "2711C-T10C"       : guidIcon = VSCT.GuidPvcNode;          break;
                case "2711C-T6C"        :
                case "2711C-T6M"        :
                case "2711C-T6T"        : guidIcon = VSCT.GuidPvcNode_T6;       break;
                case "2711C-T4T"        : guidIcon = VSCT.GuidPvcNode_T4T;      break;

                case "2711C-T3M"        : guidIcon = VSCT.GuidPvcNode_T3M;      break;
                case "2711C-K3M"        : guidIcon = VSCT.GuidPvcNode_K3M;      break;
                case "2711C-K2M"        : guidIcon = VSCT.GuidPvcNode_K2M;      break;
                case "2711C-F2M"        : guidIcon = VSCT.GuidPvcNode_F2M;      break;
                case "UNSUPPORTED"       : guidIcon = VSCT.GuidPvcNodeUnsupported;      break;
            }
            return guidIcon;
        }

        #region ISerializable 
        /// <summary> 
        /// Required method for ISerializable — when overriding GetObjectData, 
        /// most implementations will modify the info parameter by adding values 
        /// that were not specified by the .NET Framework. 
        /// </summary>
        /// <param name="info">The SerializationInfo to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context) {

        }

        #endregion



        #region IAcfSymbolicElement Members

        public IAcfSymbolicElementTable CreateSymbolicElementTable() {
            return null; // not used by PVC at this time
        }

        #endregion

        #region IAcfPart Members

        public string Description {
            get { return string.Empty; } // not used by PVC at this time
        }

        public override ZalveLia.Acf.Core.Authoring.IAcfDocument Document {
            get { return null; } // not used by PVC at this time
        }

        public IEnumerable<IAcfCollection> GetCollections() {
            // not used by PVC at this time
            return new List<IAcfCollection>();
        }

        public IEnumerable<T> GetCollectionsItems<T>() where T : IAcfElement {
            // not used by PVC at this time
            return new List<T>();
        }

        public IEnumerable<T> GetThreadElements<T>() where T : IAcfElement {
            // not used by PVC at this time
            return new List<T>();
        }

        public IAcfId Id {
            get { return null; } // not used by PVC at this time
        }

        public IAcfElement Parent {
            get { return null; } // not used by PVC at this time
            set { }  // not used by PVC at this time
        }

        public IAcfSymbolicElement ParentSymbolicElement {
            get { return null; } // not used by PVC at this time
        }

        public IAcfElement Root {
            get { return null; } // not used by PVC at this time
        }

        public AcfElementStatus Status {
            get { return AcfElementStatus.AvailableForEditing; } // not used by PVC at this time
        }

        public IAcfValidator Validator {
            get { return null; } // not used by PVC at this time
        }

        public string Comment {
            get { return m_Comment; }
            set { m_Comment = value; }
        }

        #endregion

        #region IAcfNotifyChange Members

        public event ListChangedEventHandler ListChanged {
            add { }
            remove { }
        }

        public void PostInitialize(IAcfElement owner, PropertyChangingEventHandler onPropertyChanging, PropertyChangedEventHandler onPropertyChanged, ListChangedEventHandler onListChanged) {
            // not used by PVC at this time
        }

        public event PropertyChangingEventHandler PropertyChanging {
            add { }
            remove { }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region IAcfViewpointProvider Members

        public object GetViewpoint(Guid viewpoint) {
            return null; // not used by PVC at this time
        }

        public bool HasViewpoint(Guid viewpoint) {
            return false; // not used by PVC at this time
        }

        #endregion

        #region IAcfNamedPart Members

        public string FullName {
            get { return Name; }  // not used by PVC at this time
        }

        /// <summary>
        /// Setting the name marks the library dirty and pushes the name into the properties object,
        /// which raises its own change event back through PvcPropertyChanged.
        /// </summary>
        public string Name {
            get { return m_Name; }
            set { 
                m_Name = value;
                (Selection.CamProject as PvcLibrary).IsDirty = true;
                (Selection.Tag as PvcNodeProperties).Name = m_Name;
                NotifyPropertyChanged("Name");
            }
        }

        #endregion

        #region IAcfScope Members

        public IAcfAccessPath CreateAccessPath() {
            return null; // not used by PVC at this time
        }

        public IAcfVariable CreateVariable() {
            return null; // not used by PVC at this time
        }

        public IAcfCollection<IAcfVariable> Variables {
            get { return null; } // not used by PVC at this time
        }

        public ZalveLia.Acf.IAcfCollection<ZalveLia.Acf.Core.Authoring.IAcfGroup> Groups
        {
            get { return null; } // not used by PVC at this time
        }

        public bool IsResourcesInitialized()
        {
            return false; // the resources are not kept: each read gives a new empty collection
        }

        #endregion



        #region IAcfPartFactory Members

        public IAcfPart CreatePart(Type objectType) {
            return null; // not used by PVC at this time
        }

        public bool IsAllowCreatePart(Type objectType) {
            return false; // not used by PVC at this time
        }

        #endregion

        #region IAcfResourceCollectionProvider Members

        public IAcfResource CreateResource() {
            return null; // not used by PVC at this time
        }

        public IAcfCollection<IAcfResource> Resources {
            get { return new AcfCollection<IAcfResource>(); } // not used by PVC at this time
        }

        #endregion

        #region IAcfVariableCollectionProvider Members

        public void ResetVariables() {
            // not used by PVC at this time
        }

        #endregion
      }
}
