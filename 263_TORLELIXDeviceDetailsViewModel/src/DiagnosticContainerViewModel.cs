/*
 * Hosts a diagnostic detail view model and exposes a reset command that forwards to it when that
 * view model implements IResetable.
 */
using System;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.View;
using TORLELIX.UIFramework;


namespace TORLELIX.DeviceDetailsViewModel
{
    public class DiagnosticContainerViewModel : ViewModelBase
    {
        #region Public Properties.
        /// <summary>
        /// The command for reset
        /// </summary>
        public DelegateCommand ResetCommand { get; private set; }

        /// <summary>
        /// Get the detail view model
        /// </summary>
        public ViewModelBase DiagnosticDetailVM { get; set; }

        #endregion

        #region Initialization.

        public DiagnosticContainerViewModel()
        {
            Initialize();
        }

        private void Initialize()
        {
            ResetCommand = new DelegateCommand(ResetCommandExecute);
        }

        #endregion


        /// <summary>
        /// DiagnosticDetailVM must implement IResetable. When it is null or of another type, an
        /// error is logged and an exception propagates to whoever executed the command.
        /// </summary>
        private void ResetCommandExecute(object para)
        {
            var resetViewModel = DiagnosticDetailVM as IResetable;
            if (resetViewModel != null)
            {
                resetViewModel.Reset();
            }
            else
            {
                Logger.Error("Reset failed. The view model is null.");
                throw new Exception("The view model can't be reset.");
            }
        }

        #region VMBase method and properties.

        protected override void Cleanup()
        {
             // Drops the reference before base cleanup; the detail view model itself is not
             // cleaned up here.
             DiagnosticDetailVM = null;
            base.Cleanup();
        }
        #endregion
    }
}
