/*
 * Drives a controller change: the open solution, built for the connected controller, is rebuilt as
 * a new solution for a chosen target controller. Construction captures the source solution path,
 * its project list, the connected controller's product ID, the upgrade targets and a free target
 * project name, all while the source solution is still open. ChangeController then runs a fixed
 * sequence: add warnings, back up memory usage and configuration, close the source, create an
 * empty target solution, re-include each project and restore memory usage. Controller projects are
 * recreated through the bridge manager after their spy lists and revisions are copied, and other
 * projects are copied as folders. Progress, warnings and success or failure counts go to the
 * Controller Change output pane.
 */
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using SELDALOR.CCWShellUtilities;
using SELDALOR.Micro800.Globalization;
using SELDALOR.Micro800Controller;
using SELDALOR.ShellInterop;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;
using System.Xml;
using System.Xml.Linq;

namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{

    /// <summary>
    /// View model for the controller change dialog; it derives from DependencyObject so the target
    /// controller image can be a bindable dependency property.
    /// </summary>
    public class ControllerMorphingViewModel : DependencyObject
    {
        const string CONTROLLER = "Controller";
        const string ACFPROJ = ".acfproj";
        const string IDFPROJECT = "IDFProject";
        const string LIBRARYIDF = "Library.idf";
        const string IUUX = ".iuux";
        const string SPYLISTPERSISTENCE = "SpyListPersistence";
        const string SPYLISTVARSXML = "SpyListVars_*.xml";
        const string VARIABLE = "Variable";
        const string FULLNAME = "FullName";
        const string REVISIONS = "Revisions";
        const string Micro810 = "Micro810";
        const string Micro820 = "Micro820";
        /// <summary>
        /// Matches each "Controller.Micro&lt;digits&gt;.Micro&lt;digits&gt;." prefix anywhere in a
        /// spy list variable name, so "Controller.Micro850.Micro850.Tag1" can be rewritten for
        /// another controller type.
        /// </summary>
        private static Regex SpyListVarRgx = new Regex("Controller\\.Micro\\d+\\.Micro\\d+\\.");
        /// <summary>
        /// Registered with a null default, so no target image is shown until one is set.
        /// </summary>
        public static readonly DependencyProperty TargetControllerImageProperty = DependencyProperty.Register("TargetControllerImage", typeof(Image), typeof(ControllerMorphingViewModel), new UIPropertyMetadata(null));

        SELDALOR.Micro800Controller.ConnectedController _connectedControllerInstance;
        private string _currentController;
        private List<CIPProduct> _targetControllers;
        /// <summary>
        /// Stays null until ChangeController stores the caller's warning list; PopulateWarnings
        /// skips null.
        /// </summary>
        private List<OutputMessage> Warnings = null;
        /// <summary>
        /// Snapshot of the source solution's projects, taken at construction because the source
        /// solution is closed before the projects are re-included.
        /// </summary>
        private List<string> ProjectList;

        /// <summary>
        /// Product ID of the connected controller, used as the "from" side of the controller type
        /// message in the log.
        /// </summary>
        CIPProductID sourceProductID;
        /// <summary>
        /// Filled by BackupMemoryUsage before the source solution closes and written back by
        /// RestoreMemoryUsage after the target projects exist.
        /// </summary>
        private MemoryUsage _backupMemoryUsage;
        /// <summary>
        /// Set by IncludeNonControllerProject when a project is skipped as unsupported; reset at
        /// the start of each CopyAndIncludeProjects run.
        /// </summary>
        private bool _anyUnsupportedDevices = false;

        /// <summary>
        /// Resolves the connected controller singleton on first use and reuses it afterwards.
        /// </summary>
        private SELDALOR.Micro800Controller.ConnectedController ConnectedControllerInstance
        {
            get
            {
                if (_connectedControllerInstance == null)
                {
                    _connectedControllerInstance = SELDALOR.Micro800Controller.ConnectedController.Instance;
                }

                return _connectedControllerInstance;
            }
        }

        public string CurrentController
        {
            get
            {
                return _currentController;
            }
            set
            {
                _currentController = value;
            }
        }

        public List<CIPProduct> TargetControllers
        {
            get
            {
                return _targetControllers;
            }
            set
            {
                _targetControllers = value;
            }
        }

        public Image SourecControlImage
        {
            get 
            {
                // Reads the controller presenter's current image on every get; no copy is kept
                // here.
                return ControllerPresenter.Instance.ControllerImageProp.GetCurrValue(); 
            }
        }

        public string CurrentFirmwareVersion
        {
            get 
            {
                // Only the major firmware revision of the current controller is exposed, as text.
                return SuperTDB.Instance.FWOSRevision.MajorRev.ToString();
            }
        }

        public string ControllerName
        {
            get 
            {
                return ControllerPresenter.Instance.UserDefinedNameProp.GetCurrValue();
            }
        }


        private string _currentProjectName = string.Empty;
        public string CurrentProjectName
        {
            get 
            {
                // Cached after the first non-empty read, so the name keeps the source solution's
                // name even after the solution is switched.
                if (string.IsNullOrEmpty(_currentProjectName))
                {
                    _currentProjectName = GetSolutionName();
                }
                return _currentProjectName;
            }
        }

        public string CurrentProjectPath
        {
            get 
            {
                // Not cached: after CreateEmptySolution this returns the new target solution's
                // path.
                return GetSolutionPath();
            }
        }

        private string targetControllerName = string.Empty;
        public string TargetControllerName
        {
            get
            {
                return targetControllerName;
            }
            set
            {
                targetControllerName = value;
            }
        }

        string targetProjectName = string.Empty;

        public string TargetProjectName
        {
            get
            {
                return targetProjectName;
            }
            set
            {
                targetProjectName = value;
            }
        }

        /// <summary>
        /// Source solution path captured before any switch; CopySpyList, CopyRevisions and
        /// IncludeNonControllerProject read source folders relative to it.
        /// </summary>
        string SourceProjectPath = string.Empty;

        public ControllerMorphingViewModel()
        {
            // InitializeData must run first, while the source solution is open, because the
            // proposed target name is derived from the current solution path.
            InitializeData();
            SourceProjectPath = SolutionItemsUtil.GetSolutionPath();
            ControllerChangeOutput.Instance.SetSourceProjectPath(SourceProjectPath);
            ProjectList = SolutionItemsUtil.GetProjectList();
            ProjectSuccessCount = 0;

        }

        private int ProjectSuccessCount { get; set; }

        private int ProjectFailedCount { get; set; }

        public string WarningTextMessage
        {
            get
            {
                // A non-empty result from the unsupported device check adds a second warning line
                // under the caption.
                if (!string.IsNullOrEmpty(SolutionItemsUtil.CheckForUnsupportedDevices()))
                {
                    return PresentationAndUIRes.ControllerChangeWarningCaption + Environment.NewLine + PresentationAndUIRes.ControllerChangeUnsupportedDevicesWarning;
                }
                return PresentationAndUIRes.ControllerChangeWarningCaption;
            }
        }

        public Image TargetControllerImage
        {
            get
            {
                return (Image)GetValue(TargetControllerImageProperty);
            }
            set
            {
                this.SetValue(TargetControllerImageProperty, value);
            }
        }

        /// <summary>
        /// Converts each target product ID from the TDB provider into a CIPProduct carrying the
        /// same vendor, device type, product code, revision and name.
        /// </summary>
        private List<CIPProduct> GetTargetControllerListForUpgrade()
        {
            return TDBInfoProvider.Instance.GetTargetControllers().ConvertAll(
                delegate(CIPProductID x)
                    {
                        return new CIPProduct(
                        x.VendorID,
                        x.DeviceType,
                        x.ProductCode,
                        x.Revision,
                        x.Name);
                    }
                );
        }

        private void InitializeData()
        {
            CurrentController = ConnectedControllerInstance.ProductID.DisplayName;
            sourceProductID = ConnectedControllerInstance.ProductID;
            TargetControllers = GetTargetControllerListForUpgrade();
            // The proposed name can still be overwritten through the TargetProjectName setter
            // before ChangeController runs.
            TargetProjectName = SetTargetProjectName();
        }

        private void CloseSolution()
        {
            // The path is logged before closing because afterwards GetSolutionPath no longer
            // refers to the source solution.
            StatusBarUtility.OutputToStatusBar(PresentationAndUIRes.ControllerChangeLogCloseProjectStatus +
                SolutionItemsUtil.GetSolutionPath() + PresentationAndUIRes.ControllerChangeLogStatusSymbol);

            SolutionItemsUtil.CloseSolution();
        }

        private void CreateEmptySolution()
        {
            // Uses TargetProjectName, so the name must be final before ChangeController reaches
            // this step.
            SolutionItemsUtil.CreateEmptySolution(TargetProjectName);
        }

        private void CopyAndIncludeProjects(CIPProductID targetController)
        {
            // Only names containing ".acfproj" are processed; each goes through IncludeProject,
            // which catches its own errors so one failing project does not stop the rest.
            _anyUnsupportedDevices = false;

            if (ProjectList != null && ProjectList.Count > 0)
            {
                foreach (string projectName in ProjectList)
                {
                    if (projectName.Contains(ACFPROJ))
                    {
                        IncludeProject(projectName, targetController);
                    }
                }
            }

            // One warning is written no matter how many projects were skipped as unsupported.
            if (_anyUnsupportedDevices)
            {
                List<OutputMessage> outputMsgs = new List<OutputMessage>()
                {
                    new OutputMessage(PresentationAndUIRes.ControllerChangeDeviceNotSupportedMessage, MessageType.Warning)
                };
                ControllerChangeOutput.Instance.WriteToOutputWindowPane(outputMsgs, false, string.Empty);
            }
            // Reports the totals after the loop; skipped projects count as neither success nor
            // failure.
            ControllerChangeOutput.Instance.SetProjectCount(ProjectSuccessCount, ProjectFailedCount);
        }

        private string GetSolutionPath()
        {
            return SolutionItemsUtil.GetSolutionPath();
        }

        private string GetSolutionName()
        {
            // Drops the folder and extension, so a solution file "Plant.sln" yields "Plant".
            string solutionName = System.IO.Path.GetFileNameWithoutExtension(SolutionItemsUtil.GetSolutionPath());
            return solutionName;
        }

        /// <summary>
        /// This method will determine NextAvailable ProjectName
        /// </summary>
        private string SetTargetProjectName()
        {
            // Asks the generator for the next free name based on the current project name and
            // solution path.
            return ProjectNameGenerator.NextAvailableProjectName(CurrentProjectName, SolutionItemsUtil.GetSolutionPath());
        }

        public void ShowHelp()
        {
            Utility.DisplayF1HelpTopic("Controller_Change");
        }

        public string GetControllertype(string ControllerName)
        {
            return CCWUtilities.ControllerType.GetControllerType(ControllerName);
        }

        /// <summary>
        /// Backs up configuration keyed by TargetControllerName, which the caller must set
        /// beforehand; ChangeController does not set it.
        /// </summary>
        private void BackupConfiguration()
        {
            // Backup the configuration for the target controller
            ControllerChangeManager.Instance.BackupConfiguration(TargetControllerName);
        }

        private void PrintHeaderMessage(CIPProductID targetControllerType)
        {
            // Write configuration change info into Controller Change pane
            ControllerChangeOutput.Instance.WriteHeaderToOutputWindowPane(TargetProjectName);
        }

        private string GetControllerNameWithVersion(CIPProductID ControllerProductID)
        {
            // Firmware revision is read from a TDB lookup by the product's unique key, so the log
            // shows e.g. the display name followed by the formatted major revision.
            ControllerTDBInfo ctlrTDBInfo = new ControllerTDBInfo(ControllerProductID.UniqueKey);
            return ControllerProductID.DisplayName + " " + string.Format(PresentationAndUIRes.ControllerChangeControllerVersionText, ctlrTDBInfo.FWOSRevision.MajorRev.ToString());
        }

        private void IncludeProject(string projectName, CIPProductID targetController)
        {
            try
            {
                bool projectImported;
                // Only a name ending in "Controller.acfproj" is treated as the controller project;
                // every other .acfproj is copied as a plain folder.
                if (projectName.EndsWith(CONTROLLER + ACFPROJ))
                {
                    projectImported = IncludeControllerProject(projectName, targetController);
                }
                else
                {
                    projectImported = IncludeNonControllerProject(projectName);
                }

                // A false result means the project was skipped on purpose and is not counted.
                if (projectImported)
                {
                    ProjectSuccessCount++;
                }
            }
            catch (Exception ex)
            {
                // Any exception from either path is logged with its message and counted as a
                // failure, and the loop in CopyAndIncludeProjects continues.
                List<OutputMessage> outputMsgs = new List<OutputMessage>()
                {
                    new OutputMessage(PresentationAndUIRes.ControllerChangeLogImportingProjectFailedText + Environment.NewLine, MessageType.Error),
                    new OutputMessage(ex.Message + Environment.NewLine, MessageType.Error)
                };
                ControllerChangeOutput.Instance.WriteToOutputWindowPane(outputMsgs, false, string.Empty);
                ProjectFailedCount++;
            }
        }

        private bool IncludeControllerProject(string projectName, CIPProductID targetController)
        {
            // Logs the project being imported and the source and target controller names with
            // firmware versions before any change is made.
            List<OutputMessage> outputMsgs = new List<OutputMessage>()
            {
                new OutputMessage(Environment.NewLine + string.Format(PresentationAndUIRes.ControllerChangeLogImportingProjectText, projectName) + Environment.NewLine, MessageType.Information)
            };
            outputMsgs.Add(new OutputMessage(string.Format(PresentationAndUIRes.ControllerChangeLogControllerTypeMessage,
                GetControllerNameWithVersion(sourceProductID), GetControllerNameWithVersion(targetController)) + Environment.NewLine, MessageType.Information));
            ControllerChangeOutput.Instance.WriteToOutputWindowPane(outputMsgs, false, string.Empty);

            // Spy lists and revisions are copied into the new solution folder before the
            // controller project is created, with spy list names rewritten for the target
            // controller type.
            CopySpyList(CCWUtilities.ControllerType.GetControllerType(targetController.Name));
            CopyRevisions();

            // Create a controller project and configure controller
            CCWSingleton.Instance.GetCCWBridgeManager().Commit(CCWBridgeManagerConstants.CreateProject, targetController);

            // Populate warnings for Controller Change
            PopulateWarnings();

            // Convert the configuration
            ControllerChangeManager.Instance.ConvertConfiguration();

            // Always reports success; errors thrown by the steps above reach the catch in
            // IncludeProject instead.
            return true;
        }

        private bool IncludeNonControllerProject(string projectName)
        {
            // Both folders are taken from the project's relative path: with projectName
            // "Pv\\Pv.acfproj" the source is the "Pv" folder beside the old solution and the
            // destination is the "Pv" folder in the new solution directory.
            string srcPrjDir = Path.GetDirectoryName(Path.Combine(Path.GetDirectoryName(SourceProjectPath), projectName));
            string destPrjDir = Path.GetDirectoryName(Path.Combine(SolutionItemsUtil.GetSolutionDirectory(), projectName));

            //do not migrate if neither of them is supported.
            if ((!SolutionItemsUtil.IsDeviceSupported(Path.GetFileNameWithoutExtension(projectName))) && (!SolutionItemsUtil.IsTrendSupported()))
            {
                _anyUnsupportedDevices = true;
                return false;
            }

            // IDF projects whose library lists no .iuux file are skipped without a warning.
            if (IsEmptyIDFProject(srcPrjDir))
            {
                return false;
            }

            List<OutputMessage> outputMsgs = new List<OutputMessage>()
            {
                new OutputMessage(Environment.NewLine + string.Format(PresentationAndUIRes.ControllerChangeLogImportingProjectText, projectName) + Environment.NewLine, MessageType.Information)
            };
            ControllerChangeOutput.Instance.WriteToOutputWindowPane(outputMsgs, false, string.Empty);

            Utilities.IO.DirectoryCopy(srcPrjDir, destPrjDir, true);

            // Only the first .acfproj at the top of the copied folder is added to the solution.
            string[] prjList = Directory.GetFiles(destPrjDir, "*.acfproj", SearchOption.TopDirectoryOnly);

            if (null != prjList && prjList.Length != 0)
            {
                SolutionItemsUtil.AddProjectToSolution(prjList[0]);
            }

            outputMsgs = new List<OutputMessage>()
            {
                new OutputMessage(PresentationAndUIRes.ControllerChangeLogImportingProjectSuccessText+Environment.NewLine, MessageType.Information)
            };

            ControllerChangeOutput.Instance.WriteToOutputWindowPane(outputMsgs, false, string.Empty);

            return true;
        }

        private void CopySpyList(string controllerType)
        {
            // Source is beside the old solution and destination is in the new solution directory,
            // so this depends on CreateEmptySolution having already switched solutions.
            string srcSpyListDir = Path.Combine(Path.GetDirectoryName(SourceProjectPath), SPYLISTPERSISTENCE);
            string destSpyListDir = Path.Combine(SolutionItemsUtil.GetSolutionDirectory(), SPYLISTPERSISTENCE);
            if (!Directory.Exists(srcSpyListDir))
            {
                return;
            }
            // The whole folder is copied first; only the copies in the destination are then
            // edited.
            Utilities.IO.DirectoryCopy(srcSpyListDir, destSpyListDir, true);
            string[] variableFilePaths = Directory.GetFiles(destSpyListDir, SPYLISTVARSXML, SearchOption.TopDirectoryOnly);
            if (null == variableFilePaths || variableFilePaths.Length == 0)
            {
                return;
            }
            foreach (string varFile in variableFilePaths)
            {
                XDocument doc;
                // DTD processing is ignored and no external resolver is used while reading each
                // spy list file.
                XmlReaderSettings readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
                using (XmlReader reader = XmlReader.Create(varFile, readerSettings))
                {
                    doc = XDocument.Load(reader);
                }
                // Each Variable element is read for its FullName child; a Variable without one
                // throws, which IncludeProject catches and counts as a failed project.
                foreach (XElement ele in doc.Root.Elements(VARIABLE))
                {
                    string fullName = ele.Element(FULLNAME).Value;
                    // Replace any controllerType with the target controllerType
                    string newFullName = SpyListVarRgx.Replace(fullName, CONTROLLER + "." + controllerType + "." + controllerType + ".");
                    ele.Element(FULLNAME).Value = newFullName;
                }
                // Each file is saved back in place after all its variables are rewritten.
                doc.Save(varFile);
            }
        }

        /// <summary>
        /// Revisions are copied unchanged when the folder exists; a missing folder is silently
        /// skipped.
        /// </summary>
        private void CopyRevisions()
        {
            string srcRevsDir = Path.Combine(Path.GetDirectoryName(SourceProjectPath), REVISIONS);
            string destRevsDir = Path.Combine(SolutionItemsUtil.GetSolutionDirectory(), REVISIONS);
            if (!Directory.Exists(srcRevsDir))
            {
                return;
            }
            Utilities.IO.DirectoryCopy(srcRevsDir, destRevsDir, true);
        }
        private void PopulateWarnings()
        { 
            //copy list of warnings to Controller Change output 
            if (null != Warnings)
            {
                // Hands over the list stored by ChangeController, including any data protection
                // warning added there.
                ControllerChangeOutput.Instance.PopulateWarningList(Warnings);
            }
        }

        public bool HasWritePermission()
        {
            return !Permission.HasWritePermissions();
        }

        public bool IsDefaultPathOnNetwork()
        {
            return Permission.IsDefaultPathOnNetwork();
        }

        public string GetDefaultNewProjectFolder()
        {
            return AppRegUtils.DefaultNewProjectFolder;
        }

        private void BackupMemoryUsage()
        {
            // Memory usage is calculated from the source project state before the solution is
            // closed.
            _backupMemoryUsage = Micro800Utility.CalcMicro800MemoryUsage();
        }

        private void RestoreMemoryUsage(CIPProductID targetController)
        {
            // Without a target there is nothing to restore, so the stored usage stays unapplied.
            if (targetController == null)
                return;

            // Restores the saved usage, then may lower the saved run mode change reserved size for
            // the target, then applies that reserved space.
            Micro800Utility.SetMicro800MemoryUsage(_backupMemoryUsage);
            UpdateMicro800RmcReservedSpace(targetController);
            Micro800Utility.SetMicro800RMCReservedSpace(_backupMemoryUsage);

            // This is to prevent preparing memory again incase of F5. We can't avoid this other wise.
            CCWSingleton.Instance.GetCCWBridgeManagerServer().SetValue(CCWBridgeManagerConstants.CCWPostCompile, null);
        }

        private void UpdateMicro800RmcReservedSpace(CIPProductID targetController)
        {
            if (targetController == null)
                return;

            // When the target reports reduced RMC reserved data, the backed-up reserved size is
            // overwritten with a fixed 8192 before it is applied.
            if (Micro800Utility.IsRmcReservedDataReduced(targetController.Name))
            {
                _backupMemoryUsage.RunModeChangeReservedSpaceSize = 8192;
            }
        }

        /// <summary>
        /// Step order matters: backups read the source solution before it is closed, the header is
        /// written before projects are logged, and memory usage is restored only after the target
        /// projects exist.
        /// </summary>
        public void ChangeController(CIPProductID targetController, List<OutputMessage> WarningList)
        {
            // May append a data protection warning to the caller's list before it is stored for
            // PopulateWarnings.
            CheckAdditionalFeatures(targetController, ref WarningList);
            Warnings = WarningList;

            BackupMemoryUsage();

            BackupConfiguration();

            CloseSolution();

            PrintHeaderMessage(targetController);

            CreateEmptySolution();

            CopyAndIncludeProjects(targetController);

            RestoreMemoryUsage(targetController);

            ControllerChangeOutput.Instance.WriteFooterToOutputWindowPane();
        }

        /// <summary>
        /// Adds a warning only when the connected controller is a Micro830, Micro850 or Micro870
        /// and the target type is exactly "Micro810"; every other pair adds nothing.
        /// </summary>
        private void CheckAdditionalFeatures(CIPProductID targetController, ref List<OutputMessage> warningList)
        {
            //Additional Features in Micro 830, Micro 850 and Micro 870 which are not in Micro 810.
            //1) Data protection support
            //Data protection warning
            if (SuperTDB.Instance.IsMicro830 || SuperTDB.Instance.IsMicro850 || SuperTDB.Instance.IsMicro870)
            {
                if (CCWUtilities.ControllerType.GetControllerType(targetController.Name).Equals(Micro810))
                {
                    warningList.Add(
                        new OutputMessage(PresentationAndUIRes.ControllerChangeDataProtectionFeatureWarning,
                            MessageType.Warning));
                }
            }
        }

        /// <summary>
        /// An IDFProject without an iuux file in its library is empty and is not migrated.
        /// </summary>
        private bool IsEmptyIDFProject(string PrjDir)
        {
            // A folder without IDFProject.acfproj at its top level is not an IDF project and
            // returns false, so it is copied as usual.
            string[] prjList = Directory.GetFiles(PrjDir, IDFPROJECT + ACFPROJ, SearchOption.TopDirectoryOnly);

            if (null != prjList && prjList.Length != 0)
            {
                prjList = Directory.GetFiles(PrjDir, LIBRARYIDF, SearchOption.TopDirectoryOnly);

                if (null != prjList && prjList.Length != 0)
                {
                    // Scans Library.idf line by line; one line ending in ".iuux" makes the project
                    // non-empty, and a missing Library.idf counts as empty.
                    string[] lines = File.ReadAllLines(prjList[0]);
                    foreach (string file in lines)
                    {
                        if (file.EndsWith(IUUX))
                        {
                            return false;
                        }
                    }
                    return true;
                }
                else
                {
                    return true;
                }

            }

            return false;
        }
    }
}
