/*
 * Declares the workflow manager, the shared workflow configuration and the capability interfaces
 * used on device data. IWorkflowManager starts an IWorkflow as a Task, optionally under a
 * TaskToken the caller supplies, and exposes the running workflow with its configuration and
 * presentation. IWorkflowConfiguration pairs a read-only base node with a settable configured
 * node. Each capability interface extends IDeviceConfiguration, so all of them share
 * Initialize(IWorkflowConfiguration) and InitializeResult.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;


using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.UseComm;

using LORLEVEX.OperationComponents.GenericWorkflowClasses;
using LORLEVEX.Model;


using LORLEVEX.OperationComponents.Classes;




using System.Collections;

namespace LORLEVEX.OperationComponents
{
    public interface IWorkflowManager
    {
        IWorkflowPresentation Presentation { get; }
        IWorkflowConfiguration Configuration { get; }
        IWorkflow Workflow { get; }
        Task StartWorkflow(IWorkflow operation);
        /// <summary>
        /// Overload that takes a TaskToken supplied by the caller.
        /// </summary>
        Task StartWorkflow(IWorkflow operation, TaskToken taskToken);
        void CancelWorkflow();
    }

    public interface IOperation
    {
        IWorkflow Workflow { get; }
    }

    public interface IWorkflowConfiguration
    {
        WorkflowInfo WorkflowInfo { get; }
        INode BaseNode { get; }
        /// <summary>
        /// Settable, unlike BaseNode; INodePush.PushConfiguredNodeToBaseNode works between the two.
        /// </summary>
        INode ConfiguredNode { get; set; }
        DeviceConfiguration DeviceConfiguration { get; }
        CancelInformation CancelInfo { get; set; }
        event EventHandler<EventArgs> DeviceConfigurationInitialized;
        void Close();
    }

    public interface INodePush : IDeviceConfiguration
    {
        void PushConfiguredNodeToBaseNode(TaskToken token);
    }

    public interface IOfflineOnlyPushToOnline : IDeviceConfiguration
    {
        void PushToOnline();
    }

    public interface IDeviceConfiguration
    {
        void Initialize(IWorkflowConfiguration workflowConfiguration);
        InitResult InitializeResult { get; }
    }

    public interface IDownloadData : IDeviceConfiguration
    {
        void DownloadNode(TaskToken token);
    }

    public interface IActiveConfiguredValues : IDeviceConfiguration
    {
        /// <summary>
        /// actualDataNode defaults to null, so callers may pass only the configured node.
        /// </summary>
        List<IPortDifference> GetMismatchPortDifferences(TaskToken token, INode configuredDataNode, INode actualDataNode = null);
    }

    public interface IMergeDifferenceData : IDeviceConfiguration
    {
        /// <summary>
        /// Obsolete with error set to true makes any call a compile error, and EditorBrowsable
        /// Never hides it from completion lists; call GetPortDifferences instead.
        /// </summary>
        [Obsolete("This is a redundant method for GetPortDifferences. Please you that instead.", true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        List<IPortDifference> GetConfigurationDifferences(RecordTypes recordTypes);
        List<IPortDifference> GetPortDifferences(RecordTypes recordTypes);
        /// <summary>
        /// Upload and download both take the difference list and a cloned node along with the
        /// token.
        /// </summary>
        void UploadDifferences(TaskToken token, List<IPortDifference> differences, INode clonedNode);
        void DownloadDifferences(TaskToken token, List<IPortDifference> differences, INode clonedNode);
        void UploadOnlineDevice(TaskToken token, INode nodeToUpload);
    }

    public interface IValidateConfiguration : IDeviceConfiguration
    {
        void VerifyConfiguration(TaskToken token);
        /// <summary>
        /// Returns a Result for the write, while VerifyConfiguration returns nothing.
        /// </summary>
        Result WritePortConfiguration(List<IPortDifference> differences, INode clonedNode, TaskToken taskToken);
    }

    public interface INameInfo : IDeviceConfiguration
    {
        void PushNameDescriptionInfo();
    }

    public interface IPortDifference
    {
        string Device { get; }
        /// <summary>
        /// A byte, so port numbers range from 0 to 255.
        /// </summary>
        byte Port { get; }
        IList<IDifferenceSelection> DifferenceSelections { get; }
    }

    public interface IWorkflowPresentation : INotifyPropertyChanged
    {
        IFrameworkPresenter FrameworkPresenter { get; }
        IWorkflowManager Manager { get; }
        Result WorkflowRequestedAction { get; }
        /// <summary>
        /// Takes the workflow's final Result and returns an ITaskUserInput for it.
        /// </summary>
        ITaskUserInput FinishedWorkflow(Result result);
        void InitializeWorkflow(TaskToken token, GenericPresentationBuilder presentation);
        void UnblockPresentation();
    }
}
