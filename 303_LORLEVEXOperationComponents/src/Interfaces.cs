
/*
 * Declares the contracts that link operations, workflows, their dialogs and the device comparison
 * results. An IOperationManager exposes a working node, the current IWorkflow and an
 * IWorkflowManager. An IWorkflow is run with a TaskToken, reports through WorkflowCompleted and
 * carries an IWorkflowConfiguration, which an IWorkflowSubroutine also receives in Initialize
 * together with an XML node. ICompareResultBuilder turns a configuration into ICompareResult
 * items, and because these extend IDeviceConfiguration, each can also be initialized against that
 * configuration.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model;
using LORLEVEX.Model.Core.UseComm;

using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Forms;
using LORLEVEX.OperationComponents.GenericWorkflowClasses;
using System.Windows.Input;
using LORLEVEX.OperationComponents.Classes;

using System.Xml;
using LORLEVEX.Framework.API.Objects;

namespace LORLEVEX.OperationComponents
{
    public interface IProcessDialogUserInput : ITaskUserInput
    {
        void ProcessUserInput(UserInput desiredUserInput);
    }

    public interface IFinishedMessageUserInput
    {
        string FinishMessage { get; }
        ICommand FinishCommard { get; }
    }

    public interface IProcessDialog : INotifyPropertyChanged
    {
        OperationAttributes Operation { get; }
        string OperationStep { get; }
        void ShowContent(ITaskUserInput processUserInput);
        ITaskUserInput CurrentUserInputContent { get; }
    }

    /// <summary>
    /// Keeps the current blocking level and the IProcessDialog shown for it; SetWorkflow passes the
    /// workflow together with the token it runs under.
    /// </summary>
    public interface IFrameworkPresenter
    {
        BlockingType BlockingOperation { get; set; }
        IProcessDialog BlockingContent { get; set; }
        void SetWorkflow(IWorkflow workflow, TaskToken token);
        void ReleaseAllContent();
    }

    public interface IOperationManager
    {
        LORLEVEX.Model.Core.INode WorkingNode { get; }
        IWorkflow CurrentOperation { get; set; }
        ObservableCollection<IOperation> Operations { get; }
        IWorkflowManager WorkflowManager { get; }
        void SetPresentationFramework(UDCFramework framework);
    }

    public interface IDeviceDefinitionOperations : IOperationManager
    {
        Guid ScopeIdentifier { get; set; }
        IWorkflow ImportWorkflow { get; }
        IWorkflow UploadWorkflow { get; }
        IWorkflow ExportWorkflow { get; }
    }

    public interface ICreateDatabasesOperation : IOperationManager
    {
        IWorkflow CreateDatabasesWorkflow { get; }
        event EventHandler<EventArgs> CreateDatabaseSuccessful;
    }

    public interface IDeviceLogixOperation : IOperationManager
    {
        IWorkflow LaunchWorkflow { get; }
        IWorkflow EditorOperationWorkflow { get; }
        IWorkflow DownloadWorkflow { get; }
        /// <summary>
        /// Returns an awaitable Task carrying a Result, rather than an IWorkflow like the three
        /// properties above.
        /// </summary>
        Task<Result> StartWorkflow();
    }

    public interface IWorkflowSpecificUserInput : IProcessDialogUserInput, ITaskUserInput
    {
        OperationAttributes OperationName { get; set; }
    }

    /// <summary>
    /// One comparison row offering a device side and a project side, each with its own enabled and
    /// selected flags.
    /// </summary>
    public interface IDifferenceSelection : ICompareResult, IDeviceConfiguration, INotifyPropertyChanged
    {
        bool DeviceEnabled { get; set; }
        bool DeviceSelected { get; set; }
        bool ProjectEnabled { get; set; }
        bool ProjectSelected { get; set; }

        void ApplySelection(TaskToken token);
        void SetCompareTargetHeaderText(string compareOptionsText);

        bool GuiDisplayShowsEqual { get; }  // Controls when the GUI shows a valid match between project and device
        bool DifferenceRequiresPowerCycle { get; }
        /// <summary>
        /// Nullable, so null is a third state apart from true and false.
        /// </summary>
        Nullable<bool> ConfigIpAddressEmpty { get; set; }
    }

    public interface ICompareResult : IDeviceConfiguration
    {
        string Title { get; }
        bool IsEqual { get; }
        string GenericDifferenceText { get; }
    }

    public interface ICompareResultBuilder
    {
        IEnumerable<ICompareResult> Build(IWorkflowConfiguration workflowConfiguration);
    }

    public interface IWorkflow
    {
        bool CanRun { get; }
        GenericPresentationBuilder Presentation { get; }
        OperationAttributes OperationName { get; }
        TaskToken TaskToken { get; }
        IWorkflowConfiguration WorkflowConfiguration { get; }
        void WorkflowCompleted(Result result);
        void Run(TaskToken token);
    }

    /// <summary>
    /// GetProgressRatio returns a uint, so a reported ratio is never negative.
    /// </summary>
    public interface IWorkflowSubroutine
    {
        uint GetProgressRatio();
        void Initialize(IWorkflowConfiguration configurationInfo, XmlNode xmlNode);
        void Run(TaskToken token);
    }

    public interface IClosable
    {
        void Close();
    }

    /// <summary>
    /// A closable device configuration that reports its running state; DeviceRunning hands handlers
    /// a PortCheckBoxes with a port and its enabled flag.
    /// </summary>
    public interface IDevice : IClosable, IDeviceConfiguration
    {
        bool IsRunning { get; }

        event EventHandler<PortCheckBoxes> DeviceRunning;

    }
}
