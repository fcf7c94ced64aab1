using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents.StdDrive
{
    /// <summary>
    /// Verify databases and show VerifyDatabaseViewModel if databases are missing
    /// </summary>
    public class VerifyDatabases : Workflow
    {
        /// <summary>
        /// The display string: Creating Language Databases
        /// </summary>
        private string m_displayString = OperationComponents.Properties.Resources.Subroutine_CreatingDatabases;

        /// <summary>
        /// the list of buttons
        /// </summary>
        private List<Tuple<string, ICommand>> m_buttons = new List<Tuple<string, ICommand>>();

        private ObservableCollection<string> m_neededDatabases = new ObservableCollection<string>();

        private TaskToken m_taskToken;

        /// <summary>
        /// Overrides the Workflow.GetProgressRatio.  Returns the ratio between the 
        /// amount of work the Subroutine requires and the amount of work of the 
        /// Workflow.Run method.  
        /// </summary>
        /// <returns>The work ratio of the subroutine vs the main workflow</returns>
        public override uint GetProgressRatio()
        {
            // Gives 20 when the try-create is skipped or no saved connection exists, and 5
            // otherwise.
            return WorkflowConfiguration.WorkflowInfo.GetSkipTryCreateFromPreviousConnection()
                ? 20u
                : (WorkflowConfiguration.BaseNode.SavedConnection.Data.Value.IsNull() ? 20u : 5u);
        }

        /// <summary>
        /// validates the data
        /// </summary>
        private void GetData()
        {
            if (WorkflowConfiguration.ConfiguredNode.IsNull())
            {
                throw new Exception("Cannot verify database - configured node is null");
            }
        }

        /// <summary>
        /// Runs the specified Subroutine
        /// </summary>
        /// <param name="token">The TaskToken sent in from the Workflow.</param>
        public override void Run(TaskToken token)
        {
            token.Progress.Report(m_displayString);

            GetData();

            m_taskToken = token;

            var node = ((IStdDriveNode)WorkflowConfiguration.ConfiguredNode);
            var dbs = node.GetMissingLanguages(DbLanguagesToCreate.Software);
            // Only when languages are missing is the dialog shown; afterwards the list is checked
            // again, because the user may have created them from the dialog.
            if (dbs.Count > 0)
            {
                m_taskToken.AwaitUserInput(new VerifyDatabaseViewModel((IStdDriveNode)WorkflowConfiguration.ConfiguredNode));
                dbs = node.GetMissingLanguages(DbLanguagesToCreate.Software);
                if (dbs.Count > 0)
                {
                    ((IStdDriveNode)WorkflowConfiguration.ConfiguredNode).Utility.CreateLanguageDbs(m_taskToken,
                        WorkflowConfiguration.ConfiguredNode.Connection,
                        WorkflowConfiguration.DeviceConfiguration.GetDeviceConfiguration<ICreateDatabases>().DefaultLanguages,
                        false);
                }
            }
        }
    }
}
