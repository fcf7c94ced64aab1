using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Data;
using System.Windows.Input;
using EnvDTE;
using Microsoft.VisualStudio;
using SELDALOR.Core.Globalization;
using SELDALOR.Logger;
using SELDALOR.ShellInterop;
using SELDALOR.UI.Framework;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using VSShell = Microsoft.VisualStudio.Shell;
using WinForms = System.Windows.Forms;

namespace SELDALOR.QuickStart
{
    /// <summary>
    /// The value converter for getting the short file name from a full path.
    /// </summary>
    public class FullPathToSolutionNameConverter : IValueConverter
    {
        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">fullPath: The value produced by the binding source. It should be a full path.</param>
        /// <param name="targetType">Not used.</param>
        /// <param name="parameter">Not used.</param>
        /// <param name="culture">Not used.</param>
        /// <returns>The file name including the extension.
        /// Empty string if the value is null, not a string, is invalid or cannot be converted.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // A non-string value yields an empty name rather than calling ToString, so a bound
                // object of another type shows blank.
                return (null == value || value is string == false) ? string.Empty : System.IO.Path.GetFileName(value as string);
            }
            catch (Exception)
            {
                // Path.GetFileName throws on illegal path characters under this framework; the
                // binding gets an empty label instead of an exception.
                return string.Empty;
            }
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="value">Not used.</param>
        /// <param name="targetType">Not used.</param>
        /// <param name="parameter">Not used.</param>
        /// <param name="culture">Not used.</param>
        /// <returns>Not used.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Bindings using this converter must stay one-way.
            throw new System.NotSupportedException();
        }
    }

    /// <summary>
    /// The value converter for setting data context for quick tip descriptions per XPath for localization.
    /// </summary>
    public class XPathConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        /// <summary>
        /// Converts source values to target objects and binds them to the target Xml data items as per the given XPath.
        /// </summary>
        /// <param name="values">Length must be more than one.
        /// First is an enumerable collection of the source xml data items.
        /// Second represents XPath in the form of string.</param>
        /// <param name="targetType">Not used</param>
        /// <param name="parameter">Not used.</param>
        /// <param name="culture">Not used.</param>
        /// <returns>An enumerable data collection of target xml data items per the given XPath.
        /// Null if values are improper i.e. null or less than 2.
        /// Null if an exception is thrown.</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // A null values array throws here and is turned into null by the catch below.
                if (values.Length < 2)
                {
                    return null;
                }

                var enumerable = values[0] as System.Collections.IEnumerable;
                if (null == enumerable)
                {
                    return null;
                }

                var xPath = values[1] as string;
                if (null == xPath)
                {
                    return null;
                }

                // Every item is cast to XmlNode, so a non-XML item throws and the result becomes
                // null; the XPath runs against the whole owner document of the first item, not
                // against the items themselves.
                var xmlDocument = enumerable.Cast<System.Xml.XmlNode>()
                    .Where(node => node.OwnerDocument != null)
                    .Select(node => node.OwnerDocument)
                    .FirstOrDefault();
                // With an empty collection there is no document to query, so the result is null.
                return (null == xmlDocument) ? null : xmlDocument.SelectNodes(xPath);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="value">Not used.</param>
        /// <param name="targetTypes">Not used.</param>
        /// <param name="parameter">Not used.</param>
        /// <param name="culture">Not used.</param>
        /// <returns>Not used.</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }

        #endregion
    }

    /// <summary>
    /// The view model behind the start page.
    /// </summary>
    public class QuickStartViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// These command set GUIDs and ids must match the ones the target commands are registered
        /// under, or Raise fails and the error is only logged.
        /// </summary>
        private const string ProjectCommandSetGuid = "{a77689f4-8948-4aee-bda7-8ed6ec625fac}";
        private const int NewProjectCommandId = 256;
        private const int OpenProjectCommandId = 257;
        private const string DiscoverCommandSetGuid = "{fe3a5521-98ca-4440-9804-7fc796864c9b}";
        private const int DiscoverCommandId = 512;
        private const string QuickTipsXPathFormat = "//QuickTips[@lcid='{0}']";
        private const int DefaultLcid = 1033;
        private const string TrainingVideosLink = "http://www.automation-vendor.example/workbench/training-videos";
        private const string WelcomeCcwLink = "http://www.automation-vendor.example/workbench/welcome";

        /// <summary>
        /// Only cultures listed here get their own tips; any other UI culture falls back to
        /// DefaultLcid.
        /// </summary>
        private static readonly int[] SupportedLcids = { 1033, 1031, 3082, 1036, 1040, 2052, 1046 };

        private static CCWLogger logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private ICommand _createNewProjectCommand;
        private ICommand _openExistingProjectCommand;
        private ICommand _discoverDeviceCommand;
        private ICommand _openRecentProjectCommand;
        private ICommand _openTrainingVideosLinkCommand;
        private ICommand openWelcomeCcwLinkCommand;

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets the command that creates a new project.
        /// </summary>
        public ICommand CreateNewProjectCommand
        {
            get
            {
                if (null == _createNewProjectCommand)
                {
                    _createNewProjectCommand = new RelayCommand(CreateNewProject, CanExecute);
                }
                return _createNewProjectCommand;
            }
        }

        /// <summary>
        /// Gets the command that opens an existing project.
        /// </summary>
        public ICommand OpenExistingProjectCommand
        {
            get
            {
                if (null == _openExistingProjectCommand)
                {
                    _openExistingProjectCommand = new RelayCommand(OpenExistingProject, CanExecute);
                }
                return _openExistingProjectCommand;
            }
        }

        /// <summary>
        /// Gets the command that discovers devices online.
        /// </summary>
        public ICommand DiscoverDeviceCommand
        {
            get
            {
                if (null == _discoverDeviceCommand)
                {
                    _discoverDeviceCommand = new RelayCommand(DiscoverDevice, CanExecute);
                }
                return _discoverDeviceCommand;
            }
        }

        /// <summary>
        /// Gets the command that opens a recent project; the parameter is the solution path.
        /// </summary>
        public ICommand OpenRecentProjectCommand
        {
            get
            {
                if (null == _openRecentProjectCommand)
                {
                    _openRecentProjectCommand = new RelayCommand(OpenRecentProject, CanExecute);
                }
                return _openRecentProjectCommand;
            }
        }

        /// <summary>
        /// Gets the command that opens the training videos link.
        /// </summary>
        public ICommand OpenTrainingVideosLinkCommand
        {
            get
            {
                if (null == _openTrainingVideosLinkCommand)
                {
                    _openTrainingVideosLinkCommand = new RelayCommand(OpenTrainingVideosLink, CanCommandExecute);
                }
                return _openTrainingVideosLinkCommand;
            }
        }

        /// <summary>
        /// Gets the command that opens the welcome link.
        /// </summary>
        public ICommand OpenWelcomeCcwLinkCommand
        {
            get
            {
                // Same lazy creation as the other command properties, written with the
                // null-coalescing operator.
                return openWelcomeCcwLinkCommand ?? (openWelcomeCcwLinkCommand = new RelayCommand(OpenWelcomeCcwtLink, CanCommandExecute));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the page is shown on startup.
        /// </summary>
        public bool ShowPageOnStartup
        {
            get
            {
                // The value lives in the preferences store, not in this object, so Refresh
                // re-reads it after outside changes.
                return CCWPreferencesDataAccess.ShowQuickStart;
            }
            set
            {
                // Notification is raised even when the value did not change.
                CCWPreferencesDataAccess.ShowQuickStart = value;
                NotifyPropertyChanged("ShowPageOnStartup");
            }
        }

        /// <summary>
        /// Gets the XPath selecting the quick tips for the current UI language; English is the fallback.
        /// </summary>
        public string LocalXPathTips
        {
            get
            {
                var lcid = CultureInfo.CurrentUICulture.LCID;
                if (Array.IndexOf(SupportedLcids, lcid) < 0)
                {
                    lcid = DefaultLcid;
                }
                // InvariantCulture keeps the number free of culture-specific digits or separators.
                return string.Format(CultureInfo.InvariantCulture, QuickTipsXPathFormat, lcid);
            }
        }

        /// <summary>
        /// Gets the most recently used projects.
        /// </summary>
        public List<string> RecentProjectList
        {
            get
            {
                // Each read builds the list afresh, so the view only updates after a
                // PropertyChanged for this name.
                return MRUItemsUtil.GetMruList();
            }
        }

        /// <summary>
        /// Gets a value indicating whether there are no recent projects.
        /// </summary>
        public bool IsRecentProjectListEmpty
        {
            get
            {
                // Reads the list a second time; it can disagree with RecentProjectList if the list
                // changes between the two reads.
                return MRUItemsUtil.GetMruList().Count == 0;
            }
        }

        /// <summary>
        /// Refreshes all bound values.
        /// </summary>
        public void Refresh()
        {
            // Raised for every bound value that reads outside state, since none of them is cached
            // here.
            NotifyPropertyChanged("ShowPageOnStartup");
            NotifyPropertyChanged("RecentProjectList");
            NotifyPropertyChanged("IsRecentProjectListEmpty");
        }

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">The name of the changed property.</param>
        protected void NotifyPropertyChanged(string propertyName)
        {
            // Copying the delegate first keeps a handler removed on another thread from causing a
            // null call.
            var handler = PropertyChanged;
            if (null != handler)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private static void RaiseDteCommand(string commandSetGuid, int commandId)
        {
            // Without a DTE service the command does nothing and no error is logged.
            var dte = (DTE)VSShell.Package.GetGlobalService(typeof(DTE));
            if (null == dte)
            {
                return;
            }

            // Raise takes its in and out arguments by reference, so they need variables even when
            // unused.
            object customIn = null;
            object customOut = null;
            dte.Commands.Raise(commandSetGuid, commandId, ref customIn, ref customOut);
        }

        private void CreateNewProject(object parameter)
        {
            try
            {
                RaiseDteCommand(ProjectCommandSetGuid, NewProjectCommandId);
            }
            catch (Exception exception)
            {
                logger.ErrorFormat("Error in creating new project QuickStartViewModel.CreateNewProject with exception: " + exception);
            }
        }

        private void OpenExistingProject(object parameter)
        {
            try
            {
                RaiseDteCommand(ProjectCommandSetGuid, OpenProjectCommandId);
            }
            catch (Exception exception)
            {
                logger.ErrorFormat("Error in opening existing project QuickStartViewModel.OpenExistingProject with exception: " + exception);
            }
        }

        private void DiscoverDevice(object parameter)
        {
            try
            {
                RaiseDteCommand(DiscoverCommandSetGuid, DiscoverCommandId);
            }
            catch (Exception exception)
            {
                logger.ErrorFormat("Error in discovering device online QuickStartViewModel.DiscoverDevice with exception: " + exception);
            }
        }

        private void OpenRecentProject(object parameter)
        {
            try
            {
                // Resets the flag before opening so the open is not treated as coming from the
                // command line.
                DteCommandLineFlags.IsCommandExecutedFromCommandLine = false;
                var solutionPath = parameter as string;
                if (null == solutionPath)
                {
                    return;
                }

                var result = SolutionItemsUtil.OpenSolution(solutionPath);
                // Success counts only when the shell reports a solution open afterwards; E_ABORT
                // means the user cancelled, which needs no prompt.
                if ((result == VSConstants.S_OK && SolutionItemsUtil.IsSolutionOpen()) || result == VSConstants.E_ABORT)
                {
                    return;
                }

                // The project could not be opened; offer to drop it from the recent list.
                var answer = WinForms.MessageBox.Show(
                    string.Format(ShellRes.CmdPackageRemoveMruItemPromptMessage, solutionPath),
                    ShellRes.ConnectedComponentsCaption,
                    WinForms.MessageBoxButtons.YesNo,
                    WinForms.MessageBoxIcon.Question);
                if (answer == WinForms.DialogResult.No)
                {
                    return;
                }

                // Refresh follows so the list and the empty-list label reflect the removal.
                MRUItemsUtil.RemoveFromMruList(solutionPath);
                Refresh();
            }
            catch (Exception exception)
            {
                logger.ErrorFormat("Error in opening recent project QuickStartViewModel.OpenRecentProject with exception: " + exception);
            }
        }

        private void OpenTrainingVideosLink(object parameter)
        {
            try
            {
                // Process.Start with a URL opens it with the shell's default handler.
                System.Diagnostics.Process.Start(TrainingVideosLink);
            }
            catch (Exception exception)
            {
                logger.ErrorFormat("Error in opening training videos link QuickStartViewModel.OpenTrainingVideosLink with exception: " + exception);
            }
        }

        private void OpenWelcomeCcwtLink(object parameter)
        {
            try
            {
                System.Diagnostics.Process.Start(WelcomeCcwLink);
            }
            catch (Exception exception)
            {
                logger.ErrorFormat("Error in opening Welcome CCW link QuickStartViewModel.OpenCcatLink with exception: " + exception);
            }
        }

        private bool CanExecute(object parameter)
        {
            // Project and device commands are disabled while the solution is busy; the link
            // commands use CanCommandExecute and are always enabled.
            return !SolutionItemsUtil.IsSolutionBusy();
        }

        private bool CanCommandExecute(object parameter)
        {
            return true;
        }
    }
}
