using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Windows;
using EnvDTE;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.MLConverter.CAMCCW;
using ZalveLia.MLConverter.Globalization;
using ZalveLia.MLConverter.Mapping;
using ZalveLia.DotNet.Util;
using ZalveLia.Acf.Core.Rights;
using Microsoft.Build.Framework;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using SELDALOR.AutomationInterface.Types.DeviceInfo;
using Process = System.Diagnostics.Process;
namespace ZalveLia.MLConverter.Vsx
{
    /// <summary>
    /// This is the class that implements the package exposed by this assembly.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The minimum requirement for a class to be considered a valid package for Visual Studio
    /// is to implement the IVsPackage interface and register itself with the shell.
    /// This package uses the helper classes defined inside the Managed Package Framework (MPF)
    /// to do it: it derives from the Package class that provides the implementation of the
    /// IVsPackage interface and uses the registration attributes defined in the framework to
    /// register itself and its components with the shell.
    /// </para>
    /// <para>
    /// The package is PackageRegistration attributed by specifying a localized string for the package name.
    /// This is done by specifying a number in the Resource/Strings.resx resource file.
    /// An InstalledProductRegistration attribute is used to register the information needed to show this package
    /// in the Help/About dialog of Visual Studio.
    /// </para>
    /// </remarks>
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)]
    [ProvideMenuResource("Menus.ctmenu", 3)]
    [ProvideService(typeof(SCCWProject))]
    [ProvideService(typeof(SGuidService))]
    [ProvideService(typeof(log4net.ILog))]
    [ProvideService(typeof(IReportGenerator))]
    [Guid("ba1a161b-28a3-47bf-b14e-2ab8db122021")]
    [ProvideAutoLoad(UIContextGuids80.SolutionExists)]
    [SuppressMessage("Microsoft.Design", "CA1001:Types that own disposable fields should be disposable",
        Justification =
            "The Package base class is not IDisposable but it implements a Close() method that is called by VS to release ressources through a virtual Dispose(bool) method. This is a strange implementation that is not compliant with guidelines but we have to live with it. We could mark this class IDisposable but it would give a wrong message that we somehow need to call Dispose() which is not the case.")]
    public sealed partial class MlConverterPackage : Package
    {
        #region Const
        /// <summary>
        /// Resolved against the folder of the executing assembly and normalized by
        /// Path.GetFullPath, so the rules file sits in a sibling folder of the assembly folder, not
        /// inside it.
        /// </summary>
        private const string InstructionMappingFilename = @"..\MicroLogix to Micro800 Conversion\InstructionMappingRules.xml";
        #endregion

        #region Fields

        /// <summary>
        /// Held in a field so the build events object stays referenced while its BuildBegin handler
        /// is attached.
        /// </summary>
        BuildEvents buildEvents;
        /// <summary>
        /// Set only by ProcessCommandLine; when non-null, ShowMlConverter converts without the
        /// dialog and then resets it to null.
        /// </summary>
        ConverterInfo cmdLineConverterInfo;
        InstructionMapping instructionMapping;
        string instructionMappingFullPath;
        OleMenuCommand showMlConverterMenuCommand;
        ConverterPackageSolutionListener solutionListener;

        #endregion

        #region Constructors, Destructor

        /// <summary>
        /// Default constructor of the package.
        /// Inside this method you can place any initialization code that does not require
        /// any Visual Studio service because at this point the package object is created but
        /// not sited yet inside Visual Studio environment. The place to do all the other
        /// initialization is the Initialize method.
        /// </summary>
        public MlConverterPackage()
        {
            // Done in the constructor so the singleton points at this package before any code that
            // calls GetService or shows a shell message box.
            Singleton<ServiceProviderContainer>.Instance.ServiceProvider = this;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the instruction mapping object.
        /// </summary>
        InstructionMapping InstructionMapping {
            get {
                // Loaded lazily on first use and cached; a null result from Load is not cached, so
                // the next access loads again.
                return instructionMapping ?? (instructionMapping = InstructionMapping.Load(InstructionMappingFullPath));
            }
        }

        /// <summary>
        /// Gets the full path of the instruction mapping file.
        /// </summary>
        string InstructionMappingFullPath {
            get {
                // Computed once; later calls reuse the cached path even if the assembly location
                // were to change.
                return instructionMappingFullPath ??
                       (instructionMappingFullPath = InitInstructionMappingFullPath());
            }
        }

        #endregion

        #region Class Methods

        /// <summary>
        /// Find if a CCW version is superior or equal to the supported one.
        /// </summary>
        /// <returns>True if the process should continue.</returns>
        bool ContinueAfterCheckingCcwVersion()
        {
            bool continueConversion;
            string CcwVersion = Singleton<CcwVersion>.Instance.CurrentCcwVersion;

            // Without a dot the whole version string is taken as the major part, e.g. "12" gives
            // 12 and "12.0.3" also gives 12.
            string CcwMajor = CcwVersion;
            if (!String.IsNullOrEmpty(CcwVersion)) {
                int Index = CcwVersion.IndexOf('.');
                if (Index >= 0) {
                    CcwMajor = CcwVersion.Substring(0, Index);
                }
            }

            int SupportedCcwMajor;
            int CurrentCcwMajor;
            // Fails when the version string is null, empty or non-numeric before the first dot;
            // that is reported as unsupported and always stops, whatever the setting says.
            if (!Int32.TryParse("12", out SupportedCcwMajor) || !Int32.TryParse(CcwMajor, out CurrentCcwMajor)) {
                MessageBox.Show(ConversionReportResource.UnsupportedCCWVersion);
                return false;
            }

            // If Current CCW version is superior or equal to the supported one.
            if (CurrentCcwMajor >= SupportedCcwMajor) {
                continueConversion = true;
            } else {
                // An older major version still shows the message box, but conversion continues
                // only if the setting allows it; the default is false.
                continueConversion = Singleton<Settings>.Instance.ContinueConversionOnIncompatibleCcwVersion;
                var title = String.Format(UIResources.IncompatibleCcwVersionTitle, "12");
                OLEMSGICON messageBoxImage = OLEMSGICON.OLEMSGICON_CRITICAL;
                OLEMSGBUTTON messageBoxButton = OLEMSGBUTTON.OLEMSGBUTTON_OK;
                OLEMSGDEFBUTTON messageBoxResultType = OLEMSGDEFBUTTON.OLEMSGDEFBUTTON_FIRST;
                VsShellUtilities.ShowMessageBox(Singleton<ServiceProviderContainer>.Instance.ServiceProvider,
                    UIResources.IncompatibleCcwVersion, title, messageBoxImage,
                    messageBoxButton, messageBoxResultType);
            }
            return continueConversion;
        }

        /// <summary>
        /// This function is the callback used to execute a command when the a menu item is clicked.
        /// See the Initialize method to see how the menu item is associated to this function using
        /// the OleMenuCommandService service and the MenuCommand class.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal void ShowMlConverter(object sender, EventArgs e)
        {
            // Runs before any UI is touched, so a refused version leaves no wait cursor and no
            // modeless state to undo.
            if (!ContinueAfterCheckingCcwVersion()) {
                return;
            }

            // Get the VS UI Shell service.
            var vsUiShell = GetGlobalService(typeof(SVsUIShell)) as IVsUIShell;
            if (vsUiShell != null) {
                // Set wait cursor.
                vsUiShell.SetWaitCursor();
            }

            MlConverterWindow catalogWindow = null;
            try {
                // The command-line path skips the dialog entirely; the info was already validated
                // by CommandLine.ProcessCommandLine.
                if (cmdLineConverterInfo != null) {
                    Log.GetLogger().Debug("ShowMlConverter() Start with command line arguments.");
                    ExecuteConversion(cmdLineConverterInfo);
                    Log.GetLogger().Debug("ShowMlConverter() End.");

                    // CCW process will close itself JUST after executing menu item(this free a lot of resources) but RA.ProjFile.DLL holds a file lock after our command line launch conversion, so defer the call to CommandExecute.
                    if (Singleton<Settings>.Instance.ExitAfterCmdLineConversion) {
                        // Close the CCW instance that lauched us.
                        var vsUiShell2 = GetGlobalService(typeof(SVsUIShell)) as IVsUIShell;
                        if (vsUiShell2 != null) {
                            // PostExecCommand takes its argument by ref as an object, so a
                            // one-element string array is passed instead of a literal.
                            object customIn = new[] { string.Empty };
                            // See http://msdn.microsoft.com/en-us/library/vsshellinterfaces12.ivsuishell.postexeccommand.aspx
                            Guid commandGroup; // guidStd97CmdGrp
                            unchecked {
                                commandGroup = new Guid((int) 0x5efc7975,
                                                        unchecked((short) 0x14bc),
                                                        0x11cf,
                                                        0x9b,
                                                        0x2b,
                                                        0x00,
                                                        0xaa,
                                                        0x00,
                                                        0x57,
                                                        0x38,
                                                        0x19);
                            }
                            const uint cmdidNewFile =
                                0x000000E5 // http://msdn.microsoft.com/en-us/library/ms843338.aspx cmdidNewFile
                                ;
                            const uint vsPersistSolutionOpt = 1;
                            uint commandId = cmdidNewFile;
                            // Posted rather than executed, so the command runs after this handler
                            // returns and the conversion has released its files.
                            vsUiShell2.PostExecCommand(ref commandGroup, commandId, vsPersistSolutionOpt,
                                                       ref customIn);
                        }
                    }
                } else {
                    Log.GetLogger().Debug("ShowMlConverter() Start.");

                    // Display the MlConverter window.
                    catalogWindow = new MlConverterWindow();
                    if (vsUiShell != null) {
                        // Disables the shell's modeless windows while the dialog is modal; the
                        // finally block turns them back on only when the window was created.
                        vsUiShell.EnableModeless(0);
                    }

                    bool? dialogResult = catalogWindow.ShowDialog();
                    const bool kTrue = true;
                    // dialogResult is nullable, so only an explicit true proceeds; false and null
                    // both count as cancel.
                    if (dialogResult == kTrue && dialogResult != null) {
                        var info = catalogWindow.DataContext as ConverterInfo;
                        if (info == null) {
                            // The dialog hands back its result through DataContext; any other type
                            // means the window and this code disagree.
                            throw new InvalidOperationException("Expecting ConverterInfo as DataContext.");
                        }

                        // Set wait cursor.
                        if (vsUiShell != null) {
                            // Set again because the wait cursor from the start of the method is
                            // lost while the dialog is shown.
                            vsUiShell.SetWaitCursor();
                        }
                        ExecuteConversion(info);

                        Log.GetLogger().Debug("ShowMlConverter() End.");
                    } else {
                        Log.GetLogger().Debug("ShowMlConverter() Cancelled.");
                    }
                }
            } catch (Exception ex) {
                // Every exception is swallowed here after it is logged and reported, so a failed
                // conversion never reaches the menu command dispatcher.
                Log.GetLogger().Fatal("UnExpected error occurred during Conversion.", ex);

                var acfShell = GetGlobalService(typeof(SAcfUIShell)) as IAcfUIShell;
                if (acfShell != null) {
                    acfShell.ReportError(Assembly.GetExecutingAssembly().GetName().Name, ex, GetType(),
                                         String.Empty);
                }

                // Closing the window can itself throw after a failure; that is ignored so the
                // finally block still runs.
                try {
                    if (catalogWindow != null) {
                        catalogWindow.Close();
                    }
                } catch {
                    // Ignore.
                }
            } finally {
                // Should reinit cmdLineConverterInfo to null because we some exceptions may have blocked all execution.
                cmdLineConverterInfo = null;

                // Restore VS UI.
                if (catalogWindow != null && vsUiShell != null) {
                    vsUiShell.EnableModeless(1);
                }
            }
        }

        /// <summary>
        /// Used for failures found before the converter runs; it still writes a conversion report
        /// so the user gets the same report as for conversion errors.
        /// </summary>
        void ErrorPreConversion(ConverterInfo info, string message)
        {
            Log.GetLogger().Info(message);

            // Add the error to the shell output and the error list.
            var error = new ReferenceDataErrorTask {
                ErrorCategory = TaskErrorCategory.Error,
                Text = message
            };
            Singleton<ShellOutput>.Instance.PrintToOutput(error.ToString(), false);
            Singleton<ShellOutput>.Instance.PrintToErrorList(error);

            ICCWSolution solutionHelper = (ICCWSolution)GetService(typeof(SCCWProject));
            if (solutionHelper == null)
            {
                throw new InvalidOperationException("Cannot obtain service SCCWProject.");
            }
            // Passing null asks for a folder with no name from the source project, so the report
            // is written even when the source path itself is the problem.
            DirectoryInfo directoryInfo = solutionHelper.MakeNewSolutionFolder(null);

            var conversionReportPath = Path.Combine(
                            solutionHelper.MakeNewConversionReportFolder(directoryInfo.FullName).FullName
                            , "ConversionReport.csv");

            var conversionReport = new ConversionReport {
                Parameters = conversionReportPath
            };

            var parameters = ProjectProperties.ConstructProperties(info.SlcSourceProjectFilePath, info.EasSourceProjectAddressDescriptionsFilePath, info.EicSourceProjectInstructionCommentsFilePath, info.ErpSourceProjectRungDescriptionFilePath, info.EsgSourceProjectSymbolGroupsFilePath);

            // The report expects a project-started entry followed by its errors, so both are sent
            // together in that order.
            var projectStartedEventArgs = new ProjectStartedEventArgs(ConversionReportResource.ConversionStarted, string.Empty, directoryInfo.Name, info.SlcSourceProjectFilePath, parameters, null);

            var buildErrorEventArgs = new BuildErrorEventArgs(
                                      // The subcategory of the warning or error.
                                      null,
                                      // The code of the warning or error.
                                      null,
                                      // File that the warning or error was in
                                      null,
                                      // Line number where the logical section starts
                                      // The column number where the logical section starts
                                      // Ending line number of a logical section.
                                      // Ending column number of a logical section.
                                      0, 0, 0, 0,
                                      message,
                                      // Not used.
                                      null,
                                      ConversionReportResource.ErrorBeforeConversion
                                      );

            // Only one error is reported; zero line and column values mean the error has no
            // position in a file.
            conversionReport.ConversionError(new List<BuildEventArgs> { projectStartedEventArgs, buildErrorEventArgs });

            // shows ErrorListProvider.
            var errorListProvider = Singleton<ErrorListHelper>.Instance.ErrorListProvider;
            errorListProvider.Show();
            errorListProvider.BringToFront();
            errorListProvider.ForceShowErrors();
        }

        /// <summary>
        /// Shows the error message box itself and returns true when conversion must not go on; the
        /// caller only checks the result.
        /// </summary>
        bool IsEstimatedPathTooLong(ConverterInfo info)
        {
            // We need to take the longuest pou name instead of program name because user can change path of SLC application (this would result inthis path: "<SLC_PLC_NAME>"\"Micro830\Micro830\<SLC_pou_name>.SLP" in ST6 application, which would be the longuest one anyway).
            var longuestPouName = InstructionMapping.LonguestPouName;
            const string kProposedProjectName = "LAD16_1234567890.ACFMLGE";
            if (kProposedProjectName.Length > longuestPouName.Length) {
                longuestPouName = kProposedProjectName;
            }

            var solutionHelper = (ICCWSolution)GetService(typeof(SCCWProject));
            if (solutionHelper == null)
            {
                throw new InvalidOperationException("Cannot obtain service SCCWProject.");
            }

            var solutionPath = solutionHelper.FindANewSolutionFolder(
                Path.GetFileNameWithoutExtension(info.SlcSourceProjectFilePath)
                );
            // Mirrors the folder layout the converted project will have under the new solution
            // folder.
            var insideProjectDirectory = Path.Combine("Controller", "Controller", "Micro830", "Micro830");
            string fullProjectDirectory = Path.Combine(solutionPath, insideProjectDirectory);
            string fullPathForLongestFilename = Path.Combine(fullProjectDirectory, longuestPouName);
            string fullSolutionPath = Path.Combine(solutionPath, Path.ChangeExtension(Path.GetFileNameWithoutExtension(info.SlcSourceProjectFilePath), solutionHelper.SolutionFileExtention));

            // Any one of the three being too long refuses the conversion.
            bool result = FileSystemHelper.IsFullnameTooLong(fullPathForLongestFilename)
                          || FileSystemHelper.IsDirnameTooLong(fullProjectDirectory)
                          || FileSystemHelper.IsFullnameTooLong(fullSolutionPath);
            if (result) {
                // Only used to tell the user the longest source file name that would fit.
                int maxLengthOfFileName = ComputeMaxSlcLength(solutionHelper, insideProjectDirectory, longuestPouName);

                var message = string.Format(UIResources.CreatingSolutionError, fullSolutionPath,
                    new PathTooLongException().Message);

                VsShellUtilities.ShowMessageBox(Singleton<ServiceProviderContainer>.Instance.ServiceProvider, message, string.Format(UIResources.InputFileResultInPathTooLong, maxLengthOfFileName), OLEMSGICON.OLEMSGICON_CRITICAL, OLEMSGBUTTON.OLEMSGBUTTON_OK, OLEMSGDEFBUTTON.OLEMSGDEFBUTTON_FIRST);
            }
            return result;
        }

        /// <summary>
        /// Returns the largest source name length that keeps all three derived paths within
        /// maxPath, never below 0.
        /// </summary>
        static int ComputeMaxSlcLength(ICCWSolution solutionHelper, string insideProjectDirectory, string longuestPouName)
        {
            // Get the minimum of possible lengths.
            int insideProjectDirectoryIndex = 0;
            int longuestPouNameIndex = 1;
            int solutionPathIndex = 2;
            // 248 is the Windows limit for a directory name, used here for files too.
            const int maxPath = 248;

            int[] possibleLengths = new int[3];
            int defaultSolutionFolderLength = solutionHelper.CcwDefaultNewSolutionFolder.Length;
            int solutionFileExtensionLength = solutionHelper.SolutionFileExtention.Length;
            // Counts the two separators added around the source name.
            int pathDifferenceWithDirname = @"\\".Length;

            // We take the most restricted solution path length of the three below:
            // Restricting the ... \Controller\Controller\Micro830\Micro830\program.ST file's full name path.
            possibleLengths[insideProjectDirectoryIndex] = maxPath - defaultSolutionFolderLength
                                              - insideProjectDirectory.Length - longuestPouName.Length
                                              - pathDifferenceWithDirname;
            // Restricting the ... \Controller\Controller\Micro830\Micro830\ file's dirname path.
            possibleLengths[longuestPouNameIndex] = maxPath - defaultSolutionFolderLength
                                         - insideProjectDirectory.Length
                                         - pathDifferenceWithDirname;
            // Resctrting the "\Workspace\xxx.acd" file's full name path.
            possibleLengths[solutionPathIndex] = (maxPath - defaultSolutionFolderLength - solutionFileExtensionLength - (pathDifferenceWithDirname + 1))/2;
            int maxLengthOfFileName = Math.Min(Math.Min(possibleLengths[insideProjectDirectoryIndex], possibleLengths[longuestPouNameIndex]), possibleLengths[solutionPathIndex]);
            // Clamped to zero when the fixed parts alone already pass the limit.
            if (maxLengthOfFileName < 0) {
                maxLengthOfFileName = 0;
            }
            return maxLengthOfFileName;
        }

        string InitInstructionMappingFullPath()  {
            var executingAssemblyFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // GetDirectoryName returns null for a root or an empty location, which would make the
            // combined path relative.
            if (String.IsNullOrEmpty(executingAssemblyFolder)) {
                throw new InvalidOperationException(
                    "Cannot obtain folder of Assembly.GetExecutingAssembly().Location: " + Assembly.GetExecutingAssembly().Location);
            }
            return Path.GetFullPath(Path.Combine(executingAssemblyFolder,
                           InstructionMappingFilename));
        }

        /// <summary>
        /// Runs the MLConverter conversion.
        /// </summary>
        /// <param name="info">Should not be null.</param>
        void ExecuteConversion(ConverterInfo info)
        {
            // Looked up before the path check so a missing service fails fast with a clear
            // message.
            var solutionHelper = (ICCWSolution)GetService(typeof(SCCWProject));
            if (solutionHelper == null)
            {
                throw new InvalidOperationException("Cannot obtain service SCCWProject.");
            }

            if (!IsEstimatedPathTooLong(info))
            {
                DirectoryInfo destinationDirectory = null;
                DirectoryInfo conversionReportDirectory = null;
                try
                {
                    destinationDirectory = solutionHelper.MakeNewSolutionFolder(
                                                    CCWProject.ValidFileName(Path.GetFileNameWithoutExtension(info.SlcSourceProjectFilePath)));
                    conversionReportDirectory = solutionHelper.MakeNewConversionReportFolder(destinationDirectory.FullName);
                }
                catch (Exception ex) {
                    // Only file-system and argument errors are turned into a user report; the
                    // folders then stay null and the checks below throw.
                    if (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException) {
                        ErrorPreConversion(info, ex.Message);
                    } else
                        throw;
                }

                // Reached after ErrorPreConversion too, so a folder-creation failure is reported
                // to the user and then also raised to ShowMlConverter.
                if (destinationDirectory == null || !destinationDirectory.Exists) {
                    throw new InvalidOperationException("Cannot create a Solution directory.");
                }

                if (conversionReportDirectory == null || !conversionReportDirectory.Exists) {
                    throw new InvalidOperationException("Cannot create a Conversion Report directory.");
                }

                MlConverter logic = null;
                try {
                    // The cast to IDeviceData throws InvalidCastException if the catalog item has
                    // other controller data; that is not one of the exceptions handled below.
                    logic = new MlConverter(new MlConverterParameter(destinationDirectory.FullName,
                                      info.SlcSourceProjectFilePath,
                                      info.EasSourceProjectAddressDescriptionsFilePath,
                                      info.EicSourceProjectInstructionCommentsFilePath,
                                      info.ErpSourceProjectRungDescriptionFilePath,
                                      info.EsgSourceProjectSymbolGroupsFilePath,
                                      ((IDeviceData)info.CatalogItem.ControllerData).CatalogId,
                                      info.ConcatenateDescriptionToComment,
                                      info.Encoding,
                                      Singleton<Settings>.Instance.ConvertDataFilesToSimpleDataTypeVariables,
                                      Singleton<Settings>.Instance.CleanUpTemporyFilesAfterConversion,
                                      Singleton<Settings>.Instance.ShowNumberOfExpectedTokens,
                                      conversionReportDirectory.FullName,
                                      InstructionMappingFullPath,
                                      Singleton<CcwVersion>.Instance.CurrentCcwVersion,
                                      Singleton<Settings>.Instance.ImportAllUdfbIntoConvertedProject,
                                      Singleton<Settings>.Instance.ConversionReportMessagesUsage), new ConversionLoader());
                }
                catch (Exception ex) {
                    // A bad parameter leaves logic null, so no conversion runs after the error is
                    // reported.
                    if (ex is ArgumentException || ex is NotSupportedException) {
                        ErrorPreConversion(info, ex.Message);
                    } else
                        throw;
                }

                if (logic != null) {
                    // Execute the conversion.
                    logic.Convert();
                }
            }
        }

        /// <summary>
        /// With Conditional("DEBUG"), calls to this method are dropped from release builds, so the
        /// mapping files are refreshed only in debug builds.
        /// </summary>
        [Conditional("DEBUG")]
        void UpdateInstructionMappingFileIfRequired_DEBUGONLY()
        {
            UpdateInstructionMappingFileIfRequired();
        }

        void UpdateInstructionMappingFileIfRequired()
        {
            try {
                UpdateMappingFileIfRequired(InstructionMappingFullPath);
            } catch (Exception ex) {
                // A failed refresh is shown in the output and error list but never stops loading.
                if (ex is ArgumentException || ex is PathTooLongException || ex is DirectoryNotFoundException ||
                    ex is IOException || ex is UnauthorizedAccessException || ex is NotSupportedException ||
                    ex is SecurityException) {
                    var error = new ReferenceDataErrorTask {
                        ErrorCategory = TaskErrorCategory.Error,
                        Text = ex.Message
                    };
                    Singleton<ShellOutput>.Instance.PrintToOutput(error.ToString(), false);
                    Singleton<ShellOutput>.Instance.PrintToErrorList(error);
                } else
                    throw;
            }
        }

        /// <summary>
        /// The rules file and its companion files are rewritten when the file is missing,
        /// unreadable, or older than the embedded copy.
        /// </summary>
        static void UpdateMappingFileIfRequired(string instructionMappingFile)
        {
            bool copyResourceFile = false;
            if (File.Exists(instructionMappingFile)) {
                try {
                    InstructionMapping localMapping = InstructionMapping.Load(instructionMappingFile);
                    if (localMapping == null) {
                        Log.GetLogger().Warn("instructionMapping is null. Using Default Mapping File.");
                        copyResourceFile = true;
                    } else {
                        InstructionMapping defaultMapping =
                            InstructionMapping.Load(new StringReader(Resource.instructionmappingrules));
                        if (defaultMapping == null) {
                            Log.GetLogger().Warn("defaultMapping is null. Using Default Mapping File.");
                            copyResourceFile = true;
                        } else {
                            // Version throws on a null or badly formed mappingVersion; the catch
                            // below treats that like a bad file and copies the default.
                            var localVersion = new Version(localMapping.MappingVersion);
                            var defaultVersion = new Version(defaultMapping.MappingVersion);
                            // Only a strictly newer embedded version replaces the file; an equal
                            // or newer local file is kept, so local edits survive.
                            if (defaultVersion.CompareTo(localVersion) > 0) {
                                Log.GetLogger().Warn("Using Default Mapping File because its version is newer.");
                                copyResourceFile = true;
                            }
                        }
                    }
                } catch (Exception ex) {
                    if (ex is ArgumentException || ex is NotSupportedException || ex is SecurityException ||
                        ex is FileNotFoundException || ex is IOException ||
                        ex is InvalidOperationException || ex is NullReferenceException) {
                        Log.GetLogger().Warn("Using Default Mapping File.", ex);
                        copyResourceFile = true;
                    } else
                        throw;
                }
            } else {
                Log.GetLogger().Warn("Using Default Mapping File.");
                copyResourceFile = true;
            }

            if (copyResourceFile) {
                // Use default mapping instead.
                CopyMappingFile(instructionMappingFile);
            }
        }

        static void WriteResourceToFile(Assembly targetAssembly, string resourceName, string filepath)
        {
            // Get the resource and write it to the file.
            using (Stream stream = targetAssembly.GetManifestResourceStream(resourceName)) {
                if (stream == null) {
                    throw new ArgumentException("Cannot find embedded resource '" + resourceName + "'", "resourceName");
                }

                // Stream.Read may return fewer bytes than asked; the buffer is sized from the
                // stream length and written whole.
                byte[] buffer = new byte[stream.Length];
                stream.Read(buffer, 0, buffer.Length);
                // FileMode.Create truncates an existing file, so a longer old file leaves no
                // trailing bytes.
                using (var sw = new BinaryWriter(File.Open(filepath, FileMode.Create))) {
                    sw.Write(buffer);
                }
            }
        }

        /// <summary>
        /// Copies all resources to the filepath of the instruction mapping rules file (which contains filenames).
        /// </summary>
        /// <param name="instructionMappingFile">The instruction mapping file. Useful to know the directory we want to replace.</param>
        public static void CopyMappingFile(string instructionMappingFile)
        {
            // Writes every embedded .xml and .isaxml resource; existing files of the same names
            // are overwritten.
            Assembly targetAssembly = Assembly.GetExecutingAssembly();
            string directory = Path.GetDirectoryName(instructionMappingFile);
            if (String.IsNullOrEmpty(directory)) {
                throw new ArgumentException("Cannot obtain folder name.", "instructionMappingFile");
            }
            EnsureDirectoryExists(directory);
            foreach (string resourceName in Assembly.GetExecutingAssembly().GetManifestResourceNames()) {
                string extension = Path.GetExtension(resourceName);
                if (String.Compare(extension, ".xml", StringComparison.CurrentCultureIgnoreCase) == 0 ||
                    String.Compare(extension, ".isaxml", StringComparison.CurrentCultureIgnoreCase) == 0) {
                    // Handle specific case:
                    const string instructionMappingRulesFilename = "ZalveLia.MLConverter.Vsx.InstructionMappingDefinitions.instructionmappingrules.xml";
                    // The main rules file goes to the exact computed path, whatever its resource
                    // name says.
                    if (String.Compare(resourceName, instructionMappingRulesFilename, StringComparison.CurrentCultureIgnoreCase) == 0) {
                        // We already have computed where should be instructionmappingrules.xml.
                        WriteResourceToFile(targetAssembly, resourceName, instructionMappingFile);
                    } else {
                        // Generic case:
                        string resourceDirectory = directory;

                        // Remove the filenameheader (ZalveLia.MLConverter.Vsx.InstructionMappingDefinitions ) of the resource file to keep just the filename. (Useful only for the general case.)
                        string resourceFilename = resourceName;
                        // Dots after this prefix encode subfolders. For example,
                        // "…InstructionMappingDefinitions.a.b.c.xml" becomes folder a\b and file
                        // c.xml.
                        string filenamePrefix = "ZalveLia.MLConverter.Vsx.InstructionMappingDefinitions.";
                        if (resourceFilename.Contains(filenamePrefix)) {
                            resourceFilename = resourceFilename.Replace(filenamePrefix, String.Empty);
                        }

                        // Remove the extension.
                        string filepath = Path.GetFileNameWithoutExtension(resourceFilename);

                        // Split the filepath by '.' to obtain directory parts and files names.
                        string[] parts = filepath.Split('.');

                        for (int i = 0; i < parts.Length; ++i) {
                            if (i == (parts.Length - 1)) {
                                // It is the filename. Add back the extension.
                                resourceFilename = parts[i];
                                resourceFilename = Path.ChangeExtension(resourceFilename, extension);
                            } else {
                                string directoryName = parts[i];
                                // Handle directory with first character = '_':
                                if (directoryName.First() == '_') {
                                    directoryName = directoryName.Remove(0, 1);
                                }
                                resourceDirectory = Path.Combine(resourceDirectory, directoryName);
                            }
                        }

                        // Create directory if needed.
                        EnsureDirectoryExists(resourceDirectory);

                        if (resourceFilename != null) {
                            WriteResourceToFile(targetAssembly, resourceName,
                                Path.Combine(resourceDirectory, resourceFilename));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// New folders get a read-and-execute rule for Everyone; folders that already exist keep
        /// their rights unchanged.
        /// </summary>
        static void EnsureDirectoryExists(string directory)
        {
            if (!Directory.Exists(directory)) {
                Directory.CreateDirectory(directory);
                // Fix that Thread 1: System.UnauthorizedAccessException Exception : Access to the path "...\Logs" is denied.
                // // http://stackoverflow.com/questions/220766/manage-access-for-folders-and-its-sub-folders-by-groups-using-application
                // // http://support.microsoft.com/kb/317577
                DirectorySecurity securityAccessRule = Directory.GetAccessControl(directory);
                var accessRule = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                securityAccessRule.AddAccessRule(new FileSystemAccessRule(accessRule,
                    FileSystemRights.ReadAndExecute,
                    AccessControlType.Allow));
                Directory.SetAccessControl(directory, securityAccessRule);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Called before query status.
        /// </summary>
        void BeforeQueryStatus(object sender, EventArgs e)
        {
            // Get the sender of the event.
            var command = sender as OleMenuCommand;
            if (command == null) {
                return;
            }

            // Always show the command.
            command.Visible = true;

            // The command is always enabled.
            // But it will be disabled during CCW build, debug or download.
            command.Enabled = !SolutionItemsUtil.IsBuildingContext() && !SolutionItemsUtil.IsDebugging()
                              && !SolutionItemsUtil.IsDownloading();
        }

        void BuildEventsOnBuildBegin(vsBuildScope scope, vsBuildAction action)
        {
            // Clears the previous conversion errors from the error list so they do not mix with
            // build errors.
            Singleton<ErrorListHelper>.Instance.ErrorListProvider.Tasks.Clear();
        }

        #endregion

        #region Command Line

        /// <summary>
        /// Only stores the parsed info and posts the convert command; the conversion itself runs
        /// later through ShowMlConverter.
        /// </summary>
        void ProcessCommandLine()
        {
            var args = RetreiveCommandLine();
            if ((args != null) && (args.Any())) {
                // Check for correctness of command line parameters.
                try {
                    cmdLineConverterInfo = CommandLine.ProcessCommandLine(args);
                } catch (ArgumentException ex) {
                    // The arguments are joined with commas and used as the source name, so the
                    // report shows what was passed.
                    var argumentString = args.Aggregate(String.Empty, (current, arg) => current + arg + ", ");
                    argumentString = argumentString.TrimEnd(new[] { ',', ' ' });

                    var info = new ConverterInfo {
                        SourceProjectFileName = argumentString
                    };

                    ErrorPreConversion(info, ex.Message);
                }

                if (cmdLineConverterInfo != null) {
                    var vsUiShell = GetGlobalService(typeof(SVsUIShell)) as IVsUIShell;
                    if (vsUiShell == null) {
                        throw new InvalidOperationException("SVsUIShell service is unavailable.");
                    }
                    object customIn = new[] { string.Empty };
                    // See http://msdn.microsoft.com/en-us/library/vsshellinterfaces12.ivsuishell.postexeccommand.aspx
                    // See http://msdn.microsoft.com/en-us/library/ms849599.aspx
                    Guid commandGroup ;
                    unchecked {
                        commandGroup = new Guid((int) 0xbc411627, unchecked((short) 0x8899), 0x49cf, 0xb7, 0x24, 0xf5,
                                                0x70, 0xe9, 0xd2, 0xc6, 0xe5);
                    }
                    const uint cmdidVSConvertMicroLogix = 0x0101; // cmdidVSConvertMicroLogix
                    const uint vsPersistSolutionOpt = 1;
                    uint commandId = cmdidVSConvertMicroLogix;
                    // Posted so that it runs once the shell is ready, not during package load.
                    vsUiShell.PostExecCommand(ref commandGroup, commandId, vsPersistSolutionOpt,
                                              ref customIn);
                }
            }
        }

        string[] RetreiveCommandLine()
        {
            string[] args = null;
            var appCommandLine = GetService(typeof(SVsAppCommandLine)) as IVsAppCommandLine;
            if (appCommandLine == null) {
                throw new InvalidOperationException(
                    "Cannot start automatic conversion based on command line because cannot obtain service SVsAppCommandLine.");
            }
            int isPresent;
            string optionValue;
            appCommandLine.GetOption("MicroLogixConv", out isPresent, out optionValue);
            // GetOption sets isPresent to 1 when the switch is on the command line; otherwise null
            // is returned and no conversion starts.
            if (isPresent == 1) {
                args = ParseArguments(optionValue);
            }
            return args;
        }

        static string[] ParseArguments(string commandLine)
        {
            string[] parameters;
            // An empty switch value gives an empty array, which the caller treats like no switch
            // at all.
            if (String.IsNullOrEmpty(commandLine)) {
                parameters = new string[] { };
            } else {
                var parser = new CommanlineOptionsParser();
                parser.Parse(commandLine);
                parameters = parser.Parameters;
            }
            return parameters;
        }

        #endregion
    }
}
