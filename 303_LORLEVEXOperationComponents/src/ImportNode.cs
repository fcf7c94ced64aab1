/*
 * Lets the user pick a file in an open-file dialog and imports it as the workflow's configured
 * node. The dialog runs through the main invoker, and a cancelled or closed dialog cancels the
 * task. Before importing, the code checks that the import format can target the base node's
 * primary module. It also records the file name and the target-differences title in the workflow
 * info.
 */
using System.Threading;
using Microsoft.Win32;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.OperationComponents.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.OperationComponents
{
    public class ImportNode : Workflow
    {
        /// <summary>
        /// A weight of 10, against 1 for the other workflows here, so the import counts for most of
        /// the overall progress.
        /// </summary>
        public override uint GetProgressRatio()
        {
            return 10;
        }

        public override void Run(TaskToken token)
        {
            token.Progress.Report(Resources.Subroutine_Importing);
            ImportNodeFromDialog(token);
            token.Progress.Report(1);
        }

        private Response<INode> CreateNodeFromFile(TaskToken token, string fileName)
        {
            // This check depends only on the base node's primary module and not on the chosen
            // file; only a result of Incompatible stops the task.
            if (new IuuxImport().CanImportTo(WorkflowConfiguration.BaseNode.PrimaryModule) == FileCompatibility.Incompatible)
            {
                token.ThrowIfEnding(new Result("These devices are not compatible with each other and cannot be properly mapped",
                    Resources.Subroutine_Import_IncompatibleDevicesHeader,
                    Resources.Subroutine_Import_IncompatibleDevices));
            }

            // Both values are stored before the import runs, so they are set even if the import
            // then fails. TargetDifferenceCheck later reports the title as its progress text.
            WorkflowConfiguration.WorkflowInfo.SetImportFileName(fileName);
            WorkflowConfiguration.WorkflowInfo.SetTargetDifferencesTitle(Resources.ImportTargetDifferencesValue);
            return FileImportExport.ImportNode(fileName, WorkflowConfiguration.BaseNode.InitCallback);
        }

        private void ImportNodeFromDialog(TaskToken token)
        {
            // Nullable because ShowDialog returns bool?; both null and false lead to cancellation
            // below.
            bool? success = false;
            string fileName = null;
            // The dialog must be shown on the main invoker's thread, and the infinite timeout
            // waits as long as the user takes.
            token.UserInput.MainInvoker.TryThreadInvoke(Timeout.InfiniteTimeSpan, () =>
            {
                OpenFileDialog openFileDialog = new OpenFileDialog
                {
                    Filter = FileImportExport.GetImportNodeFileFilter(WorkflowConfiguration.BaseNode),
                    CheckFileExists = true,
                    Multiselect = false
                };
                success = openFileDialog.ShowDialog();
                fileName = openFileDialog.FileName;
            });
            if (success != true)
            {
                token.ThrowCancel();
            }

            Response<INode> response = CreateNodeFromFile(token, fileName);
            // A failed import ends the task here, so ConfiguredNode is set only on success.
            // Setting it builds a new DeviceConfiguration for the imported node.
            token.ThrowIfEnding(response.Result);
            WorkflowConfiguration.ConfiguredNode = response.Data;
        }
    }
}
