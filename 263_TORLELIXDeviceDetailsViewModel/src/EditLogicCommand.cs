/*
 * Opens the logic editor for the project's persist file from a background worker, moving the
 * window creation onto the UI thread.
 */
using TORLELIX.ModelInterface;
using TORLELIX.ServicesProvider;
using TORLELIX.Utility;
using TORLELIX.Vsx.Globalization;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;

namespace TORLELIX.DeviceDetailsViewModel
{
    /// <summary>
    /// EditLogic command class.
    /// </summary>
    public class EditLogicCommand : AsyncCommand
    {
        public EditLogicCommand(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Open the logic editor window on the UI thread.
        /// </summary>
        protected override void OnExecute(DoWorkEventArgs e)
        {
            IDeviceDataManager dataMgr = GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager;
            string persistFilePath = Path.Combine(dataMgr.GSRProjectDirectory, GeneralRes.ProjectPersistFileName);
            if (UIDispatcher != null)
            {
                // Invoke is synchronous, so the worker, and with it IsExecuting, stays busy until
                // the call on the UI thread returns. With no dispatcher, nothing opens and no
                // result is set.
                UIDispatcher.Invoke(new Action(() => ShellUtils.OpenLogicEditorWindow(persistFilePath)));
            }
        }
    }
}
