/*
 * Asks the attached fault log view model to reload its entries. With any other view model, or
 * none, executing does nothing.
 */
namespace TORLELIX.DeviceDetailsViewModel
{
    using TORLELIX.Vsx.Globalization;
    using System;

    /// <summary>
    /// Refesh fault log entries in the LCD VIEW
    /// </summary>
    public class RefreshLogCommand : SyncCommand
    {
        public RefreshLogCommand(ViewModelBase viewModel, string name)
            : base(viewModel, name)
        {
        }

        /// <summary>
        /// Runs synchronously on the caller's thread through SyncCommand.Execute, so the refresh
        /// finishes before Execute returns.
        /// </summary>
        protected override void OnExecute(object parameter, EventArgs e)
        {
            FaultLogConfigViewModel faultlogviewmoel = ViewModel as FaultLogConfigViewModel;
            if (faultlogviewmoel != null)
            {
                faultlogviewmoel.RefreshFaultLog();
            }
        }

        public override string DisplayText
        {
            get
            {
                return ControllerStatusRes.RefreshFaultLogCommandCaption;
            }
        }
    }
}
