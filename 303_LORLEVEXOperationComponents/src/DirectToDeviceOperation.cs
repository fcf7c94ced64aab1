/*
 * Operation shown to the user. It pairs a workflow with the command that runs it and copies the
 * workflow's localized name and run state at construction.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.OperationComponents
{
    public class DirectToDeviceOperation : NotifyPropertyChanged, IOperation
    {
        #region Public Properties
        public ICommand Command { get; }
        public bool IsEnabled { get; } 
        public string Name { get; }
        public IWorkflow Workflow { get; private set; }

        #endregion

        #region Constructor

        public DirectToDeviceOperation( IWorkflow workflow, ICommand operation )
        {
            Workflow = workflow;
            Name = Workflow.OperationName.ToLocalString();
            // IsEnabled is a snapshot taken here with no setter, so it does not follow later
            // changes to CanRun.
            IsEnabled = workflow.CanRun;
            Command = operation;
        }

        #endregion        
    }
}
