using SELDALOR.AutomationInterface.Types.DeviceInfo;
using System;

namespace SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo
{
    public interface IMicro800Data : IDeviceData
    {
        #region Version
        /// <summary>
        /// Gets the version of the CCW software required in order to be able to complete a successful connection with this controller.
        /// </summary>
        ushort CcwVersion { get; }

        /// <summary>
        /// Gets the Major and Minor version of the firmware revision
        /// </summary>
        Version FirmwareOSRevision { get; }
        #endregion

        #region HardwareModel
        /// <summary>
        /// Gets the number of modules the diagnostic information shall claim there are, based purely on the interface modules installed.
        /// </summary>
        int NumberOfPluginModules { get; }
        #endregion

        #region I/O Configuration
        /// <summary>
        /// Gets the number of Embedded Inputs.
        /// </summary>
        int NumberOfEmbeddedInputs { get; }

        /// <summary>
        /// Gets the number of Embedded Outputs.
        /// </summary>
        int NumberOfEmbeddedOutputs { get; }

        /// <summary>
        /// Gets the number of input filter groups supported on a controller.
        /// </summary>
        int NumberOfFilterGroups { get; }

        /// <summary>
        /// Gets the number of latch groups supported on a controller.
        /// </summary>
        int NumberOfLatchGroups { get; }

        /// <summary>
        /// Gets the number of PTOs (Pulse Train Output) supported on a controller.
        /// </summary>
        int NumberOfPTOs { get; }

        /// <summary>
        /// Gets the number of HSCs (High Speed Counters) supported on a controller.
        /// </summary>
        int NumberOfHSCs { get; }

        /// <summary>
        /// Gets the number of EIIs (Embedded Interrupt Input) supported on a controller.
        /// </summary>
        int NumberOfEIIs { get; }

        /// <summary>
        /// Gets the number of configurable EIIs (Embedded Interrupt Input) supported on a controller.
        /// </summary>
        int NumberOfConfigurableEIIs { get; }

        /// <summary>
        /// Gets the number of STIs (Self-Timed Interrupt) supported on a controller.
        /// </summary>
        int NumberOfSTIs { get; }

        /// <summary>
        /// Gets the number of serial ports supported by the microcontroller
        /// </summary>
        int NumberOfEmbeddedSerialPorts { get; }

        /// <summary>
        /// Gets the number of Ethernet ports supported by the microcontroller
        /// </summary>
        int NumberOfEmbeddedEthernetPorts { get; }

        /// <summary>
        /// Gets the number of expansion modules supported by the microcontroller
        /// </summary>
        int NumberOfExpansionModules { get; }

        /// <summary>
        /// Gets the number of Interrupts supported by the microcontroller
        /// </summary>
        int NumberOfInterrupts { get; }
        #endregion

        #region MemoryModel
        /// <summary>
        /// Gets the maximum user program memory for this controller.
        /// </summary>
        int MaxUserMemory { get; }

        /// <summary>
        /// Gets maximum user data memory
        /// </summary>
        int MaxUserDataMemory { get; }

        /// <summary>
        /// Gets maximum lcd array size
        /// </summary>
        int MaxLCDVariable { get; }
        #endregion

        #region DevProdInfo
        /// <summary>
        /// Gets the Product Code of this device, a.k.a Catalog Number minus the Series.
        /// </summary>
        int ProductCode { get; }

        /// <summary>
        /// Gets the Product Type of this device, which is a value that is encoded in the Product code.
        /// </summary>
        int BaseProductType { get; }

        /// <summary>
        /// Gets the Series of this device.
        /// </summary>
        int Series { get; }

        /// <summary>
        /// Gets the name of the product family this product belongs to.
        /// </summary>
        string ProductFamilyName { get; }

        #endregion

        #region Capabilities
        /// <summary>
        /// Gets whether the controller supports an embedded real time clock.
        /// </summary>
        bool IsEmbeddedRtcSupported();

        /// <summary>
        /// Gets whether the controller supports a remote LCD.
        /// </summary>
        bool IsRemoteLcdSupported();

        /// <summary>
        /// Gets whether the controller supports communication access settings.
        /// </summary>
        bool IsCommunicationAccessSupported();

        /// <summary>
        /// Gets whether the controller supports an SD card.
        /// </summary>
        bool IsSdCardSupported();

        /// <summary>
        /// Gets whether the controller supports recipes.
        /// </summary>
        bool IsRecipeSupported();

        /// <summary>
        /// Gets whether the controller supports Ethernet.
        /// </summary>
        bool IsEthernetSupported();

        /// <summary>
        /// Gets whether the controller supports USB.
        /// </summary>
        bool IsUsbSupported();

        /// <summary>
        /// Gets whether the controller supports embedded analog I/O.
        /// </summary>
        bool IsEmbeddedAnalogSupported();

        /// <summary>
        /// Gets whether the controller is a Micro810.
        /// </summary>
        bool IsMicro810();

        /// <summary>
        /// Gets whether the controller is a Micro820.
        /// </summary>
        bool IsMicro820();

        /// <summary>
        /// Gets whether the controller is a Micro830.
        /// </summary>
        bool IsMicro830();

        /// <summary>
        /// Gets whether the controller is a Micro850.
        /// </summary>
        bool IsMicro850();

        /// <summary>
        /// Gets whether the controller is a Micro870.
        /// </summary>
        bool IsMicro870();

        /// <summary>
        /// Gets whether the controller is a simulator.
        /// </summary>
        bool IsSimulator();

        /// <summary>
        /// Gets whether the controller supports motion.
        /// </summary>
        bool IsMotionSupported();

        /// <summary>
        /// Gets whether the controller supports data protection.
        /// </summary>
        bool IsDataProtectionSupported();

        /// <summary>
        /// Gets whether the controller supports HSCs (High Speed Counters).
        /// </summary>
        bool IsHscSupported();

        /// <summary>
        /// Gets whether the controller supports feedback motion.
        /// </summary>
        bool IsFeedbackMotionSupported();

        /// <summary>
        /// Gets whether the controller supports data logging.
        /// </summary>
        bool IsDatalogSupported();

        /// <summary>
        /// Gets whether the controller supports Modbus mapping.
        /// </summary>
        bool IsModbusMappingSupported();
        #endregion
     }
}
