/*
 * Defines the configuration surface of a Micro800 controller project. It has paired Get and Setup
 * members for each area, edits to the motion axis list, and narrower sub-managers for memory,
 * Ethernet, hard fault, RTC and general settings. Each Setup member takes the same settings type
 * that its Get partner returns.
 */
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.General;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.USB;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.Ethernet;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.TcpIp;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.Startup;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.SerialComm;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.RemoteLCD;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.LCD;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.MemoryCard;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.Memory;
using SELDALOR.AutomationInterface.Micro800.Types.Configuration.ConfigurationManager;
using System;

namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration
{
    public interface IMicro800ConfigurationManager
    {
        /// <summary>
        /// Supplies the controller's IMicro800Data, the same catalog record type that the solution
        /// extension uses to create the project.
        /// </summary>
        IMicro800DataProvider Micro800DataProvider { get; }

        IControllerGeneralSettings GetControllerGeneralSettings();

        void SetupControllerInfo(IControllerGeneralSettings settings);

        IControllerUsbSettings GetControllerUsbSettings();

        void SetupControllerUsbSettings(IControllerUsbSettings settings);

        void SetupTcpIp(ITcpIpSettings settings);

        ITcpIpSettings GetTcpIpSettings();

        /// <summary>
        /// Covers the port, speed and duplex settings; the Modbus TCP server switch is reached
        /// through EthernetConfigurationManager instead.
        /// </summary>
        void SetupEthernet(IEthernetSettings settings);

        IEthernetSettings GetEthernetSettings();

        void SetupStartupBehavior(IStartupSettings settings);

        IStartupSettings GetStartupBehavior();

        /// <summary>
        /// Takes the serial settings interface, so an ASCII, DF1, Modbus RTU or shut-down settings
        /// object can be passed.
        /// </summary>
        void SetupSerialPort(ISerialCommSettings settings);

        ISerialCommSettings GetSerialCommSettings();

        /// <summary>
        /// Remote LCD setup receives both the local LCD fields and the boot-up message fields in
        /// one object.
        /// </summary>
        void SetupRemoteLcd(IRemoteLcdSettings settings);

        IRemoteLcdSettings GetRemoteLcdSettings();

        void SetupLcd(ILcdSettings settings);

        ILcdSettings GetLcdSettings();

        void SetupMemoryCard(IMemoryCardSettings settings);

        IMemoryCardSettings GetMemoryCardSettings();

        /// <summary>
        /// Memory settings are read and written here, and MemoryConfigurationManager is also
        /// offered below.
        /// </summary>
        IMicro800MemorySettings GetMemorySettings();

        void SetupMemory(IMicro800MemorySettings settings);

        /// <summary>
        /// Adds a new axis to the motion axis list in the controller.
        /// </summary>
        /// <param name="axisName">The axis name.</param>
        /// <param name="axisLogicalId">The axis logical id.</param>
        void AddMotionAxis(String axisName, UInt16 axisLogicalId);

        /// <summary>
        /// Deletes a motion axis from the controller's motion axis list.
        /// </summary>
        /// <param name="axisName">The axis name.</param>
        void DeleteMotionAxis(String axisName);

        /// <summary>
        /// Changes the name of the given motion axis.
        /// </summary>
        /// <param name="oldName">The old name.</param>
        /// <param name="newName">The new name.</param>
        void ChangeAxisName(string oldName, string newName);

        IMemoryConfigurationManager MemoryConfigurationManager { get; }

        IEthernetConfigurationManager EthernetConfigurationManager { get; }

        IHardFaultConfigurationManager HardFaultConfigurationManager { get; }

        IRtcConfigurationManager RtcConfigurationManager { get; }

        /// <summary>
        /// Handles only the download source code flag, separate from GetControllerGeneralSettings.
        /// </summary>
        IGeneralConfigurationManager GeneralConfigurationManager { get; }
    }
}
