/*
 * Holds one application's selected connection path and offers two commands: one asks for a path
 * and the other clears it. Every change to ConnectionPath goes through its setter. The setter
 * writes the value to the application's setting history, keyed by ApplicationLocation, before it
 * stores the value and raises the change, so ApplicationLocation should be set before the path is.
 * RecentConnectionPaths reads that same history back on each get, and CleanUp writes the current
 * path to it again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using JALROTIX.CommonLibrary.Utility;
using TELVEVIO.Protocol.CIP;

namespace JALROTIX.PVcSettingsPackage.VM
{
    public class ConnectionPathViewModel : ViewModelBase
    {
        /// <summary>
        /// Parent window passed to the path prompt; it may stay null.
        /// </summary>
        public IWin32Window Owner;
        private readonly ViewModelCommand _selectConnectionPathCommand;
        private readonly ViewModelCommand _clearConnectionPathCommand;

        private string _connectionPath;

        public ConnectionPathViewModel()
        {
            _selectConnectionPathCommand = new ViewModelCommand(canSelectCommandExecute, SelectCommamndExecute);
            _clearConnectionPathCommand = new ViewModelCommand(canClearCommandExecute, ClearCommamndExecute);

        }

        public ViewModelCommand SelectConnectionPathCommand
        {
            get { return _selectConnectionPathCommand; }
        }

        public ViewModelCommand ClearConnectionPathCommand
        {
            get { return _clearConnectionPathCommand; }
        }

        public string ApplicationLocation { get; set; }

        /// <summary>
        /// Read again from the settings store on every get, so it includes paths saved by the
        /// ConnectionPath setter; null while ApplicationLocation is null or empty.
        /// </summary>
        public List<string> RecentConnectionPaths
        {
            get
            {
                if (string.IsNullOrEmpty(ApplicationLocation)) return null;
                return ApplicationSettingUtil.GetAppHistoryPathCollection(ApplicationLocation);
            }

        }

        /// <summary>
        /// The setter does nothing when the new value compares equal under the invariant culture.
        /// Otherwise it saves the path to history with the flag false, marks it selected, and only
        /// then stores it and notifies. A null current path and an empty new value compare unequal,
        /// so the first clear still writes to the store.
        /// </summary>
        public string ConnectionPath
        {
            get { return _connectionPath; }
            set
            {
                if (string.Compare(_connectionPath, value, StringComparison.InvariantCulture) != 0)
                {
                    ApplicationSettingUtil.SaveAppDevicePath(ApplicationLocation, value, false);
                    ApplicationSettingUtil.SelectAppDevicePath(ApplicationLocation, value);
                    _connectionPath = value;
                    OnPropertyChange("ConnectionPath");
                }
            }
        }

        /// <summary>
        /// Writes the current path to the store again, as saved and as selected; a null or empty
        /// path is skipped, so after a clear the store stays as the setter last left it.
        /// </summary>
        public void CleanUp()
        {
            if (!string.IsNullOrEmpty(ConnectionPath))
            {
                ApplicationSettingUtil.SaveAppDevicePath(ApplicationLocation, ConnectionPath, false);
                ApplicationSettingUtil.SelectAppDevicePath(ApplicationLocation, ConnectionPath);
            }
        }
        /// <summary>
        /// Only a confirmed prompt changes the path; a cancelled prompt leaves it untouched.
        /// </summary>
        private void SelectCommamndExecute(object parameter)
        {
            string path;
            if (RSLinxTransportDriver.PromptCommunicationPath(out path, Owner))
                ConnectionPath = path;
        }

        private void ClearCommamndExecute(object parameter)
        {
            ConnectionPath = string.Empty;
            // Raises the change a second time, so bindings refresh even when the path was already
            // empty and the setter returned early.
            OnPropertyChange("ConnectionPath");
        }

        /// <summary>
        /// Both commands can always run; there is no precondition on either one.
        /// </summary>
        private bool canSelectCommandExecute(object parameter)
        {
            return true;
        }

        private bool canClearCommandExecute(object parameter)
        {
            return true;
        }
    }
}
