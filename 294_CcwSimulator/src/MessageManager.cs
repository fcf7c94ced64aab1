/*
 * Central place for showing message boxes and for turning controller fault codes into text. One
 * lazily created instance is shared. The popup methods bracket each box with steps that activate
 * the main window and make it topmost while the box shows, then clear topmost again; the first
 * overload skips this when setMainWindowTopmost is false. A flag lets other code see whether a box
 * is up. GetControllerFaultMessage looks codes up in a fixed table built when the class is first
 * used.
 */
using System.Collections.Generic;
using System.Windows;
using Ccw.Simulator.Enum;
using Ccw.Simulator.Interface;
using Ccw.Simulator.Resources;
using Ccw.Simulator.ViewModel;

namespace Ccw.Simulator
{
    public class MessageManager : IMessageManager
    {
        /// <summary>
        /// Created on first read of Instance and kept for the life of the process; creation is not
        /// guarded by a lock.
        /// </summary>
        private static IMessageManager instance;
        /// <summary>
        /// Set to true in BeforePopMessage and back to false in AfterPopMessage; exposed through
        /// IsMessageOpening.
        /// </summary>
        private bool isMessageOpenning;
        /// <summary>
        /// Maps each known fault code to display text. The texts are read from ResourceTexts once,
        /// when the type initializes, so they keep the culture in effect then. Some entries are raw
        /// code names, and several ranges share one text (F030 to F033, F2B0 to F2BF, F0B0 to
        /// F0BF). F0E1 to F0EF build a slot message from the low hex digit, so 0xF0EA gives slot
        /// 10. Keys must be unique, since a repeated key makes the initializer throw and the type
        /// unusable.
        /// </summary>
        private static readonly Dictionary<ushort, string> ControllerFaultMessage = new Dictionary<ushort, string>
        {
                {0x0000, ResourceTexts.SystemStatusNoFaultMajorErrorMessage},
                {0xF000, ResourceTexts.SystemStatusUnexpectedMajorErrorMessage},
                {0xF001, ResourceTexts.SystemStatusNvramFailureMajorErrorMessage},
                {0xF002, ResourceTexts.SystemStatusWdtHardFaultMajorErrorMessage},
                {0xD00F, ResourceTexts.SystemStatusBaseTypeMismatchMajorErrorMessage},
                {0xF003, ResourceTexts.SystemStatusMMHardFaultMajorErrorMessage},
                {0xF004, ResourceTexts.SystemStatusMMTransferMajorErrorMessage},
                {0xF005, ResourceTexts.SystemStatusUprogIntegrityrMajorErrorMessage},
                {0xF006, ResourceTexts.SystemStatusUprogIncompatibleMajorErrorMessage},
                {0xF007, "EP_INVALID_UFR"},
                {0xF010, ResourceTexts.SystemStatusUnsupportedInstMajorErrorMessage},
                {0xF011, "EP_PTO_ERR"},
                {0xF012, "EP_PWM_ERR"},
                {0xF013, "EP_EXIO_EXCEED"},
                {0xF014, ResourceTexts.SystemStatusMMUprogCorruptMajorErrorMessage},
                {0xF015, ResourceTexts.SystemStatusFatalSoftMajorErrorMessage},
                {0xF016, ResourceTexts.SystemStatusFatalHardMajorErrorMessage},
                {0xF017, ResourceTexts.SystemStatusUnexpectedHardwareInterruptMessage},
                {0xF018, ResourceTexts.SystemStatusSPICommunicationFailedMessage},
                {0xF019, ResourceTexts.SystemStatusMemoryResourceIssueMessage},
                {0xF020, ResourceTexts.SystemStatusBaseHardFaultMajorErrorMessage},
                {0xF021, ResourceTexts.SystemStatusIOCfgFileMajorErrorMessage},
                {0xF022, ResourceTexts.SystemStatusMMUprogIncompatibleMajorErrorMessage},
                {0xF023, ResourceTexts.SystemStatusFlashFailureMajorErrorMessage},
                {0xF024, "EP_RCP_ERR"},
                {0xF025, "EP_DLG_CFG_ERR"},
                {0xF026, "EP_DLG_XFER_ERR"},
                {0xF030, ResourceTexts.SystemStatusPowerDownInfoWrittenFailedMessage},
                {0xF031, ResourceTexts.SystemStatusPowerDownInfoWrittenFailedMessage},
                {0xF032, ResourceTexts.SystemStatusPowerDownInfoWrittenFailedMessage},
                {0xF033, ResourceTexts.SystemStatusPowerDownInfoWrittenFailedMessage},
                {0xD011, ResourceTexts.SystemStatusWdtExpiredMajorErrorMessage},
                {0xF100, ResourceTexts.SystemStatusMotionConfigGeneralErrorMessage},
                {0xF110, ResourceTexts.SystemStatusMotionConfigMismatchResourceErrorMessage},
                {0xF300, ResourceTexts.SystemStatusMMEmptyErrorMessage},
                {0xF301, ResourceTexts.SystemStatusMMProjectIncompatibleErrorMessage},
                {0xF302, ResourceTexts.SystemStatusMMPasswordMismatchErrorMessage},
                {0xF303, ResourceTexts.SystemStatusMMNotFoundErrorMessage},
                {0xF830, ResourceTexts.SystemStatusEiiMajorErrorMessage},
                {0xF840, ResourceTexts.SystemStatusHscMajorErrorMessage},
                {0xF850, ResourceTexts.SystemStatusStiMajorErrorMessage},
                {0xF860, ResourceTexts.SystemStatusDataOverFlowMajorErrorMessage},
                {0xF870, ResourceTexts.SystemStatusIdxAddrOutOfDataSpaceMajorErrorMessage},
                {0xF878, ResourceTexts.SystemStatusBitIndexOutOfBounds},
                {0xF880, ResourceTexts.SystemStatusDataConversionMajorErrorMessage},
                {0xF888, ResourceTexts.SystemStatusNestingExceedMajorErrorMessage},
                {0xF898, ResourceTexts.SystemStatusUpmUIMajorErrorMessage},
                {0xF8A0, ResourceTexts.SystemStatusInvalidTowParaMajorErrorMessage},
                {0xF8A1, ResourceTexts.SystemStatusInvalidDoyParaMajorErrorMessage},
                {0xF01A, ResourceTexts.RMCPowerFailureBeforeWritingChangesMsg},
                {0xF0E0, ResourceTexts.PluginConfigurationNotMatchErrorMessage},
                {0xF0E1, string.Format(ResourceTexts.PluginSlotNotMatchErrorMessage, "1")},
                {0xF0E2, string.Format(ResourceTexts.PluginSlotNotMatchErrorMessage, "2")},
                {0xF0E3, string.Format(ResourceTexts.PluginSlotNotMatchErrorMessage, "3")},
                {0xF0E4, string.Format(ResourceTexts.PluginSlotNotMatchErrorMessage, "4")},
                {0xF0E5, string.Format(ResourceTexts.PluginSlotNotMatchErrorMessage, "5")},
                {0xF0E6, string.Format(ResourceTexts.PluginSlotNotMatchErrorMessage, "6")},
                {0xF0E7, string.Format(ResourceTexts.PluginSlotNotMatchErrorMessage, "7")},
                {0xF0E8, string.Format(ResourceTexts.PluginSlotNotMatchErrorMessage, "8")},
                {0xF0E9, string.Format(ResourceTexts.PluginSlotNotMatchErrorMessage, "9")},
                {0xF0EA, string.Format(ResourceTexts.PluginSlotNotMatchErrorMessage, "10")},
                {0xF0EB, string.Format(ResourceTexts.PluginSlotNotMatchErrorMessage, "11")},
                {0xF0EC, string.Format(ResourceTexts.PluginSlotNotMatchErrorMessage, "12")},
                {0xF0ED, string.Format(ResourceTexts.PluginSlotNotMatchErrorMessage, "13")},
                {0xF0EE, string.Format(ResourceTexts.PluginSlotNotMatchErrorMessage, "14")},
                {0xF0EF, string.Format(ResourceTexts.PluginSlotNotMatchErrorMessage, "15")},
                {0xF2B0, ResourceTexts.ExpansionIOConfigurationFaultErrorMessage},
                {0xF2B1, ResourceTexts.ExpansionIOConfigurationFaultErrorMessage},
                {0xF2B2, ResourceTexts.ExpansionIOConfigurationFaultErrorMessage},
                {0xF2B3, ResourceTexts.ExpansionIOConfigurationFaultErrorMessage},
                {0xF2B4, ResourceTexts.ExpansionIOConfigurationFaultErrorMessage},
                {0xF2B5, ResourceTexts.ExpansionIOConfigurationFaultErrorMessage},
                {0xF2B6, ResourceTexts.ExpansionIOConfigurationFaultErrorMessage},
                {0xF2B7, ResourceTexts.ExpansionIOConfigurationFaultErrorMessage},
                {0xF2B8, ResourceTexts.ExpansionIOConfigurationFaultErrorMessage},
                {0xF2B9, ResourceTexts.ExpansionIOConfigurationFaultErrorMessage},
                {0xF2BA, ResourceTexts.ExpansionIOConfigurationFaultErrorMessage},
                {0xF2BB, ResourceTexts.ExpansionIOConfigurationFaultErrorMessage},
                {0xF2BC, ResourceTexts.ExpansionIOConfigurationFaultErrorMessage},
                {0xF2BD, ResourceTexts.ExpansionIOConfigurationFaultErrorMessage},
                {0xF2BE, ResourceTexts.ExpansionIOConfigurationFaultErrorMessage},
                {0xF2BF, ResourceTexts.ExpansionIOConfigurationFaultErrorMessage},
                {0xF270, ResourceTexts.SystemStatusExpansionIoCommErrorMessage},
                {0xF0B0, ResourceTexts.UpmIOConfigurationFaultErrorMessage},
                {0xF0B1, ResourceTexts.UpmIOConfigurationFaultErrorMessage},
                {0xF0B2, ResourceTexts.UpmIOConfigurationFaultErrorMessage},
                {0xF0B3, ResourceTexts.UpmIOConfigurationFaultErrorMessage},
                {0xF0B4, ResourceTexts.UpmIOConfigurationFaultErrorMessage},
                {0xF0B5, ResourceTexts.UpmIOConfigurationFaultErrorMessage},
                {0xF0B6, ResourceTexts.UpmIOConfigurationFaultErrorMessage},
                {0xF0B7, ResourceTexts.UpmIOConfigurationFaultErrorMessage},
                {0xF0B8, ResourceTexts.UpmIOConfigurationFaultErrorMessage},
                {0xF0B9, ResourceTexts.UpmIOConfigurationFaultErrorMessage},
                {0xF0BA, ResourceTexts.UpmIOConfigurationFaultErrorMessage},
                {0xF0BB, ResourceTexts.UpmIOConfigurationFaultErrorMessage},
                {0xF0BC, ResourceTexts.UpmIOConfigurationFaultErrorMessage},
                {0xF0BD, ResourceTexts.UpmIOConfigurationFaultErrorMessage},
                {0xF0BE, ResourceTexts.UpmIOConfigurationFaultErrorMessage},
                {0xF0BF, ResourceTexts.UpmIOConfigurationFaultErrorMessage}
        };

        /// <summary>
        /// Private so that Instance is the only way to obtain the manager.
        /// </summary>
        private MessageManager()
        { }

        public static IMessageManager Instance
        {
            // Creates the instance on the first access and returns the stored one on every later
            // access.
            get { return instance ?? (instance = new MessageManager()); }
        }

        /// <summary>
        /// Lets other code learn whether a popup from this class is currently on screen.
        /// </summary>
        public bool IsMessageOpening { get { return isMessageOpenning; } }

        #region popup message box

        /// <summary>
        /// With setMainWindowTopmost false the main window is left alone and the flag is never
        /// raised; in both cases the flag ends false.
        /// </summary>
        public void PopupMessage(string messageBoxText, string caption, bool setMainWindowTopmost = true)
        {
            if (setMainWindowTopmost)
            {
                BeforePopMessage();
            }
            // Blocks until the user closes the box; this overload returns no result.
            MessageBox.Show(messageBoxText, caption);
            if (setMainWindowTopmost)
            {
                AfterPopMessage();
            }
            isMessageOpenning = false;
        }

        /// <summary>
        /// Same as the first overload with topmost handling always on, but the box has no caption.
        /// </summary>
        public void PopupMessage(string messageBoxText)
        {
            BeforePopMessage();
            MessageBox.Show(messageBoxText);
            AfterPopMessage();
            isMessageOpenning = false;
        }

        /// <summary>
        /// Shows the custom SimMessageBox window instead of the system box; helpUri defaults to
        /// empty and is passed to the view model unchanged.
        /// </summary>
        public MessageBoxResult PopupSimMessage(string windowTitle, string msgContent, SimMessageBoxButton buttons, MessageBoxImage boxImage, string helpUri = "")
        {
            BeforePopMessage();
            var msgBox = new SimMessageBox(new MessageBoxViewModel(windowTitle, msgContent, buttons, boxImage, helpUri));
            // ShowDialog blocks until the window closes, so the result read next reflects the
            // user's final choice.
            msgBox.ShowDialog();
            var result = msgBox.MessageBoxResult;
            AfterPopMessage();
            return result;
        }

        /// <summary>
        /// Returns the button the user pressed from the given button set, for example Yes or
        /// Cancel.
        /// </summary>
        public MessageBoxResult PopupMessage(string messageBoxText, string caption, MessageBoxButton boxButton)
        {
            BeforePopMessage();
            var messageBoxResult = MessageBox.Show(messageBoxText, caption, boxButton);
            AfterPopMessage();
            return messageBoxResult;
        }

        /// <summary>
        /// Same as the previous overload, with an icon added to the box.
        /// </summary>
        public MessageBoxResult PopupMessage(string messageBoxText, string caption, MessageBoxButton boxButton, MessageBoxImage boxImage)
        {
            BeforePopMessage();
            var messageBoxResult = MessageBox.Show(messageBoxText, caption, boxButton, boxImage);
            AfterPopMessage();
            return messageBoxResult;
        }

        /// <summary>
        /// Raises the flag, then activates the main window and makes it topmost so the application
        /// is in front when the box appears; the window steps are skipped while Application.Current
        /// has no main window.
        /// </summary>
        private void BeforePopMessage()
        {
            isMessageOpenning = true;
            if (Application.Current.MainWindow != null)
            {
                Application.Current.MainWindow.Activate();
                Application.Current.MainWindow.Topmost = true;
            }
        }

        /// <summary>
        /// Clears the flag and the topmost setting so the main window returns to normal stacking
        /// once the box has closed.
        /// </summary>
        private void AfterPopMessage()
        {
            isMessageOpenning = false;
            if (Application.Current.MainWindow != null)
            {
                Application.Current.MainWindow.Topmost = false;
            }
        }

        #endregion //popup message box

        #region viewmodel

        /// <summary>
        /// Unknown codes fall back to the generic unknown-error text instead of throwing: 0xF001
        /// gives the text stored as SystemStatusNvramFailureMajorErrorMessage, while a code missing
        /// from the table, such as 0x1234, gives SystemStatusUnknownMajorErrorMessage.
        /// </summary>
        public string GetControllerFaultMessage(ushort errorCode)
        {
            return ControllerFaultMessage.ContainsKey(errorCode) ? 
                ControllerFaultMessage[errorCode] : ResourceTexts.SystemStatusUnknownMajorErrorMessage;
        }

        #endregion // viewmodel
    }
}
