/*
 * Runs a configuration check as a Visual Studio build step: it validates the active device
 * configuration, turns each validation entry into an error-list task and writes a summary to the
 * build output pane. BuildExecute drives the whole sequence: open the config window and raise
 * PreBuildEvent, write the start status, validate, clear old errors, add new tasks, raise
 * BuildEvent, write the end status and a count-based result, optionally show the error pane, then
 * raise PostBuildEvent. Services are looked up from GsrServicesProvider on each use rather than
 * held in fields. IsShownErrorInVS is set at the start of each run and read by the later steps.
 */
namespace TORLELIX.BuildTask
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Threading;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell;
    using TORLELIX.ConfigurationValidator;
    using TORLELIX.ModelInterface;
    using TORLELIX.ModelInterface.Common;
    using TORLELIX.ServicesProvider;
    using TORLELIX.Utility;
    using TORLELIX.Vsx.Globalization;

    public class GSRBuildTaskManager : IBuildTaskManager
    {
        #region Interface

        #region IBuildTaskManager

        /// <summary>
        /// Occurs before build event.
        /// </summary>
        public event EventHandler<EventArgs> PreBuildEvent;

        /// <summary>
        /// Occurs during build event.
        /// </summary>
        public event EventHandler<EventArgs> BuildEvent;

        /// <summary>
        /// Occurs after build event.
        /// </summary>
        public event EventHandler<EventArgs> PostBuildEvent;

        /// <summary>
        /// Execute the build check and display the errors and warnings of configuration.
        /// </summary>
        /// <param name="checkErrorsOnly">Should check errors only.</param>
        /// <returns>True when the build task has been executed successfully; Otherwise, False.</returns>
        public bool BuildExecute(bool checkErrorsOnly)
        {
            // Stored inverted so OnAddError and the pane check further down can read the caller's
            // choice without passing it along; checkErrorsOnly true means the error pane is not
            // forced open.
            IsShownErrorInVS = !checkErrorsOnly;

            // Runs before any output is written, so the config window is opened and pre-build
            // subscribers are notified first.
            OnPreBuildExecute();

            Guid outputWindowPane = VSConstants.GUID_BuildOutputWindowPane;
            ShellUtils.ShowOutputWindowPane(outputWindowPane, true);

            string startStatus = ConfigValidatorRes.BuildBeginStatus;
            ShellUtils.ShowMessageInOutputWindow(outputWindowPane, startStatus, false);

            IDeviceDataManager dataManager = GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager;

            Dictionary<string, string> result = DeviceConfigValidator.Validate(dataManager.ActiveDeviceConfiguration);
            // Old tasks are cleared before the new ones are added, so the count below reflects
            // only this run.
            ErrorTaskService.ClearErrors(true);

            //// Add Error list items
            OnAddError(result);

            // The error count is read after this call, so any tasks that BuildEvent handlers add
            // to ErrorTaskService are included in the result and the return value.
            OnBuildExecute();

            // [US15258] to show the error window after error adding
            int errorCount = ErrorTaskService.ErrorTasks.Count;
            string endStatus = ConfigValidatorRes.BuildEndStatus;
            ShellUtils.ShowMessageInOutputWindow(outputWindowPane, endStatus, false);

            // The message depends on the count: 0 gives the success text, 1 the singular text, and
            // 3 formats BuildErrorsResult with 3.
            if (errorCount == 0)
            {
                ShellUtils.ShowMessageInOutputWindow(outputWindowPane, ConfigValidatorRes.BuildSuccess, false);
            }
            else if (errorCount == 1)
            {
                ShellUtils.ShowMessageInOutputWindow(outputWindowPane, ConfigValidatorRes.BuildOneErrorResult, false);
            }
            else if (errorCount > 1)
            {
                ShellUtils.ShowMessageInOutputWindow(outputWindowPane, string.Format(ConfigValidatorRes.BuildErrorsResult, errorCount), false);
            }

            // The pane opens only when errors exist and the caller did not ask for errors only.
            if (errorCount > 0 && IsShownErrorInVS)
            {
                ErrorTaskService.ShowErrorPane();
            }

            OnPostBuildExecute();

            // True exactly when the error list is empty after this run.
            return errorCount <= 0 ? true : false;
        }

        #endregion Interface

        #endregion Interface

        #region Events callback

        /// <summary>
        /// Execute pre-build action.
        /// </summary>
        private void OnPreBuildExecute()
        {
            // With no dispatcher registered, the window is not opened, but PreBuildEvent is still
            // raised.
            Dispatcher dispatcher = this.UIDispatcher;
            if (dispatcher != null)
            {
                // Open the config window
                dispatcher.Invoke(() => { ShellUtils.OpenGSRConfigWindow(); });
            }

            // The delegate is copied to a local so the null check and the call use the same
            // handler list even if a subscriber detaches in between.
            var preBuildEvent = this.PreBuildEvent;
            if (preBuildEvent != null)
            {
                preBuildEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Execute post-build action.
        /// </summary>
        private void OnPostBuildExecute()
        {
            var postBuildEvent = this.PostBuildEvent;
            if (postBuildEvent != null)
            {
                postBuildEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Execute build action.
        /// </summary>
        private void OnBuildExecute()
        {
            var buildEvent = this.BuildEvent;
            if (buildEvent != null)
            {
                buildEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Execute add error action.
        /// </summary>
        /// <param name="result">The error result.</param>
        private void OnAddError(Dictionary<string, string> result)
        {
            // Stays empty when there is no data manager, no active configuration, or a blank
            // device name, and the tasks then carry an empty document.
            string documentName = string.Empty;
            IDeviceDataManager dataManager = GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager;
            if (dataManager != null && dataManager.ActiveDeviceConfiguration != null && !string.IsNullOrWhiteSpace(dataManager.ActiveDeviceConfiguration.DeviceName))
            {
                documentName = string.Format(GeneralRes.SafetyEditorWindowCaption, dataManager.ActiveDeviceConfiguration.DeviceName, GeneralRes.LogicEditorSuffixCaption);
            }

            foreach (var item in result)
            {
                var task = new GSRErrorTask();

                task.Document = documentName;
                task.Line = 0;
                task.Column = 0;
                task.Priority = TaskPriority.Normal;
                task.Category = TaskCategory.BuildCompile;
                task.FeaturePageID = Guid.Empty;
                task.HierarchyItem = null;
                task.ErrorCategory = TaskErrorCategory.Error;
                // The text before the first '/' in the key is used as the CIP code for the
                // device-tree lookups; for a key like "X1/param" the tag is "X1".
                int index = item.Key.IndexOf('/');
                string tag = item.Key.Substring(0, index);
                Guid moduleID = DeviceTreeUtil.GetDeviceTreeNodeGuidByCipCode(tag);
                // FeaturePageID keeps Guid.Empty when no tree node matches the code.
                if (moduleID != Guid.Empty)
                {
                    task.FeaturePageID = moduleID;
                }

                string moduleName = DeviceTreeUtil.GetDeviceTreeNodeTextByCipCode(tag);
                if (!string.IsNullOrWhiteSpace(moduleName))
                {
                    // The trimmed module name is prefixed so the entry shows which node it belongs
                    // to.
                    task.Text = moduleName.Trim() + ": " + item.Value;
                }
                else
                {
                    task.Text = item.Value;
                }

                // The stored flag is passed through with each task.
                ErrorTaskService.AddErrorTask(task, this.IsShownErrorInVS);
            }
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Get ErrorTaskService.
        /// </summary>
        public IErrorTaskService ErrorTaskService
        {
            get
            {
                // Resolved on every access and cast with as, so the result is null if the provider
                // does not supply this service.
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(IErrorTaskService)) as IErrorTaskService;
            }
        }

        /// <summary>
        /// Gets the UI dispatcher.
        /// </summary>
        private Dispatcher UIDispatcher
        {
            get
            {
                Dispatcher dispatcher = null;
                // Null when no Dispatcher is registered, which makes OnPreBuildExecute skip
                // opening the window.
                dispatcher = GsrServicesProvider.Instance.GetServiceProvider(typeof(Dispatcher)) as Dispatcher;

                return dispatcher;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether shown error in VS after build
        /// </summary>
        private bool IsShownErrorInVS
        {
            get;
            set;
        }

        #endregion
    }
}
