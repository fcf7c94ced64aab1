/*
 * Holds the single shared RmdMode value. The instance is created in the static constructor and
 * reached through Instance. Each Enter or Exit call sets the mode directly without checking the
 * current mode, so ExitRmdMode from InTestEdit goes straight to None.
 */
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace SELDALOR.RunModeDownload
{
    internal class RmdModeManager : IRmdModeManager
    {
        /// <summary>
        /// GetMode and the setters that take this lock use it to read and write _mode across
        /// threads.
        /// </summary>
        private readonly object _syncRoot = new object();

        /// <summary>
        /// Gets the singleton insteance of the RmdModeManager
        /// </summary>
        internal static RmdModeManager Instance { get; private set; }

        static RmdModeManager()
        {
            Instance = new RmdModeManager();
        }

        /// <summary>
        /// Default Constructor that will hide public default constructor
        /// </summary>
        private RmdModeManager()
        {
        }

        /// <summary>
        /// Holds the enum's default value until the first Enter call.
        /// </summary>
        private RmdMode _mode;

        public RmdMode GetMode()
        {
            lock (_syncRoot)
            {
                return _mode;
            }
        }

        /// <summary>
        /// RmdStatusQuerier.IsInRmd treats both InRmd and InTestEdit as being in RMD.
        /// </summary>
        public void EnterRmdMode()
        {
            lock (_syncRoot)
            {
                _mode = RmdMode.InRmd;
            }
        }

        public void ExitRmdMode()
        {
            lock (_syncRoot)
            {
                _mode = RmdMode.None;
            }
        }

        public void EnterTestLogicMode()
        {
            lock (_syncRoot)
            {
                _mode = RmdMode.InTestEdit;
            }
        }

        /// <summary>
        /// Returns to InRmd whatever the current mode is.
        /// </summary>
        public void ExitTestLogicMode()
        {
            _mode = RmdMode.InRmd;
        }
    }
}
