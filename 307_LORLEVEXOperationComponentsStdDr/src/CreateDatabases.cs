using System;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents.StdDrive
{
    /// <summary>
    /// Subroutine which creates the selected language databases
    /// </summary>
    public class CreateDatabases : Workflow
    {
        /// <summary>
        /// Not read anywhere in this class.
        /// </summary>
        private string m_m_displayString = string.Empty;

        /// <summary>
        /// Overrides the Workflow.GetProgressRatio.  Returns the ratio between the 
        /// amount of work the Subroutine requires and the amount of work of the 
        /// Workflow.Run method.  
        /// </summary>
        /// <returns>The work ratio of the subroutine vs the main workflow</returns>
        public override uint GetProgressRatio()
        {
            // The value of 100 gives this step a large share of the overall progress, since most
            // of its time is spent waiting on the user and creating databases.
            return 100;
        }

        /// <summary>
        /// Runs the specified token.
        /// </summary>
        /// <param name="token">The taskToken to control the workflow</param>
        public override void Run(TaskToken token)
        {
            token.Progress.Report(0, Properties.Resources.CreateDatabase_Title);

            // Checked before the dialog is shown so the user is never asked to choose languages
            // for a node that is missing.
            if (WorkflowConfiguration.ConfiguredNode.IsNull())
            {
                throw new Exception("Cannot create database - configured node is null");
            }

            var configureProperties = WorkflowConfiguration.DeviceConfiguration.GetDeviceConfiguration<ICreateDatabases>();

            var viewModel = new CreateDatabaseViewModel(configureProperties,
                WorkflowConfiguration.DeviceConfiguration.GetDeviceConfiguration<IDevice>());

            // wait for the user to choose process
            token.AwaitUserInput(viewModel);

            // Clears the title text so that the database creation reports its own progress.
            token.Progress.Report(string.Empty);

            configureProperties.CreateLanguageDatabases(token, viewModel.GetDatabasesToCreate());
        }
    }
}
