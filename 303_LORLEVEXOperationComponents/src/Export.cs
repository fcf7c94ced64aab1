/*
 * Exports the base node to a file chosen by the user. A save dialog collects the path. A cancelled
 * dialog ends the task through ThrowCancel. Otherwise the primary module is checked for export
 * compatibility, the path is recorded in WorkflowInfo, and FileImportExport writes the node. The
 * resulting Result is passed to ThrowIfEnding.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.OperationComponents.Properties;
using LORLEVEX.Utilities;
using System.Threading;

namespace LORLEVEX.OperationComponents
{
    /// <summary>
    /// Prompts the user to export the Node they selected
    /// </summary>
    public class Export : Workflow
    {
        public override uint GetProgressRatio()
        {
            return 100;
        }

        public override void Run(TaskToken token)
        {
            token.Progress.Report(Resources.Export_Text);
            ExportDialog(token);
        }

        private Result CreateFileFromNode(TaskToken token, string path)
        {
            // The compatibility check comes before the path is recorded or anything is written.
            if (new IuuxExport().CanExport(WorkflowConfiguration.BaseNode.PrimaryModule) == FileCompatibility.Incompatible)
            {
                token.ThrowIfEnding(new Result("These devices are not compatible with each other and cannot be properly mapped",
                    Resources.Subroutine_Import_IncompatibleDevicesHeader,
                    Resources.Subroutine_Import_IncompatibleDevices));
            }

            // Recorded before exporting, so later steps can read it through GetExportFileName.
            WorkflowConfiguration.WorkflowInfo.SetExportFileName(path);
            return FileImportExport.ExportNode(path, WorkflowConfiguration.BaseNode);
        }

        private void ExportDialog(TaskToken token)
        {
            bool? success = false;
            string path = null;

            // The dialog runs through the main invoker with no timeout; the captured locals are
            // set inside the lambda and read after it returns.
            token.UserInput.MainInvoker.TryThreadInvoke(Timeout.InfiniteTimeSpan, () =>
            {
                Microsoft.Win32.SaveFileDialog openFileDialog = new Microsoft.Win32.SaveFileDialog();
                openFileDialog.Filter = FileImportExport.GetExportNodeFileFilter(WorkflowConfiguration.BaseNode);
                success = openFileDialog.ShowDialog();
                path = openFileDialog.FileName;
            });

            // ShowDialog returns a nullable bool, so both null and false count as a cancelled
            // dialog.
            if (!(success == true))
            {
                token.ThrowCancel();
                return;
            }

            Result result = CreateFileFromNode(token, path);
            token.ThrowIfEnding(result);
        }        
    }
}
