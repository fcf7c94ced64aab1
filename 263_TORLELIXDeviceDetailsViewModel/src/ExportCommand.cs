/*
 * Writes the fault log of an attached FaultLogConfigViewModel to a CSV file that the user picks in
 * a save dialog. The dialog starts in a default folder under the configured new-project location.
 */
namespace TORLELIX.DeviceDetailsViewModel
{
    using Microsoft.Win32;
    using TORLELIX.Utility;
    using TORLELIX.Vsx.Globalization;
    using System;
    using System.IO;
    using System.Text;

    /// <summary>
    /// A class for Export the fault log.
    /// </summary>
    public class ExportCommand : SyncCommand
    {
        #region Fields
        private readonly string DefaultExportDirecotry = string.Concat(CCWRegUtilities.GetDefaultNewProjectLocation(), @"\Fault log");
        private readonly string DefaultName = @"Safety_Relay_Fault_Log_";

        public ExportCommand(ViewModelBase viewModel, string name)
            : base(viewModel, name)
        {
        }

        #endregion Fields

        /// <summary>
        /// Save the fault log to a csv file.
        /// </summary>
        /// <param name="parameter">parameter is null.</param>
        /// <param name="e">event args is empty.</param>
        protected override void OnExecute(object parameter, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            // The default folder is created first so the dialog can open in it.
            if (!Directory.Exists(DefaultExportDirecotry))
            {
                Directory.CreateDirectory(DefaultExportDirecotry);
            }
            sfd.InitialDirectory = DefaultExportDirecotry;            
            sfd.OverwritePrompt = false;
            // The suggested name is the fixed prefix followed by today's date as month, day and
            // year separated by underscores.
            sfd.FileName = DefaultName + System.DateTime.Now.ToString("MM_dd_yyyy");
            sfd.Filter = "csv files (*.csv)|*.csv";

            if (sfd.ShowDialog() == true)
            {
                // The writer opens in append mode with UTF-16 encoding, and the overwrite prompt
                // is off, so choosing an existing file adds to its end rather than replacing it.
                using (StreamWriter writer = new StreamWriter(sfd.FileName, true, Encoding.Unicode))
                {
                    FaultLogConfigViewModel faultlogviewmoel = ViewModel as FaultLogConfigViewModel;
                    // If the view model is not a FaultLogConfigViewModel, the file is still
                    // created or opened but nothing is written.
                    if (faultlogviewmoel !=null)
                    {
                        string faultlog = faultlogviewmoel.GetExportedFaultLog();
                        writer.WriteLine(System.DateTime.Now.ToLocalTime().ToString());
                        writer.WriteLine(faultlog);
                    }
                }
            }
        }

        public override string DisplayText
        {
            get
            {
                return ControllerStatusRes.ExportFaultLogCommandCaption;
            }
        }
    }
}
