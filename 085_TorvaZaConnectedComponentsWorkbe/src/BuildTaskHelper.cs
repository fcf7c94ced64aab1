using System;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using SELDALOR.IOFramework;
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using System.ComponentModel.Composition;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.Acf.Control;
using SELDALOR.CCWShellUtilities;

namespace TorvaZa.ConnectedComponentsWorkbench.BuildTask
{
    /// <summary>
    /// Thin wrappers over the controller-description singletons, so that build tasks query features
    /// and device objects in one place. Every result reflects the currently selected controller at
    /// the moment of the call.
    /// </summary>
    internal static class BuildTaskHelper
    {
        internal static CIPObject GetCIPObject(Guid guid)
        {
            return DeviceInfo.Instance.FindObject<CIPObject>(guid);
        }

        /// <summary>
        /// Overload that resolves one instance of a class instead of the class-level object. It
        /// returns the config interface rather than the CIPObject type.
        /// </summary>
        internal static ICIPConfigObject GetCIPObject(Guid guid, ushort instance)
        {
            return DeviceInfo.Instance.FindObject(guid, instance);
        }

        /// <summary>
        /// Check whether current controller support motion business.
        /// </summary>
        internal static bool IsMotionSupported()
        {
            return SuperTDB.Instance.IsMotionSupported;
        }

        /// <summary>
        /// Check whether current controller support feedback motion.
        /// </summary>
        internal static bool IsFeedbackMotionSupported()
        {
            return SuperTDB.Instance.IsFeedbackMotionSupported;
        }

        /// <summary>
        /// Check whether current controller support expansion I/O module.
        /// </summary>
        internal static bool IsSupportExpModule()
        {
            // Expansion modules are allowed only on the two listed controller families. Any other
            // family, including one added later, reports false until it is listed here.
            return SuperTDB.Instance.IsMicro850 || SuperTDB.Instance.IsMicro870;
        }

        /// <summary>
        /// Check whether current controller support 1761 expansion I/O module.
        /// </summary>
        internal static bool IsSupportUPModule()
        {
            // The 1761 module check and the Modbus mapping, trim potentiometer and serial port
            // checks all share the same rule: everything except the Micro810.
            return !SuperTDB.Instance.IsMicro810;
        }

        /// <summary>
        /// Check whether current controller support Modbus Mapping
        /// </summary>
        internal static bool IsSupportModbusMapping()
        {
            return !SuperTDB.Instance.IsMicro810;
        }

        /// <summary>
        /// Check whether current controller support TCPIP Configuration.
        /// MIcro800 820 850 870
        /// </summary>
        internal static bool IsSupportTCPIP()
        {
            // This is an explicit allow-list, unlike the 810 exclusion used elsewhere. A
            // controller family that is not named here gets no TCP/IP configuration.
            return SuperTDB.Instance.IsMicro850 || SuperTDB.Instance.IsMicro820 || SuperTDB.Instance.IsMicro870;
        }

        /// <summary>
        /// Check whether current controller supports Trim Potentiometer
        /// MIcro800 Except 810
        /// </summary>
        internal static bool IsTrimportSupported()
        {
            return !SuperTDB.Instance.IsMicro810;
        }

        /// <summary>
        /// Check whether current controller supports Serial Port
        /// MIcro800 Except 810
        /// </summary>
        internal static bool IsSerialPortSupported()
        {
            return !SuperTDB.Instance.IsMicro810;
        }

        /// <summary>
        /// Check whether current controller support datalog
        /// </summary>
        internal static bool IsSupportDatalog()
        {
            return SuperTDB.Instance.IsDatalogSupported;
        }

        /// <summary>
        /// Check whether current controller support recipe
        /// </summary>
        internal static bool IsSupportRecipe()
        {
            return SuperTDB.Instance.IsRecipeSupported;
        }

        /// <summary>
        /// Check whether current controller support remote LCD
        /// </summary>
        internal static bool IsSupportRemoteLCD()
        {
            return SuperTDB.Instance.IsRemoteLCDSupported;
        }
        /// <summary>
        /// Check whether current controller support data protection
        /// </summary>
        internal static bool IsSupportDataProtection()
        {
            return SuperTDB.Instance.IsDataProtectionSupported;
        }


        /// <summary>
        /// Returns null when no module keeper service is registered. Callers must handle null
        /// rather than expect an exception.
        /// </summary>
        internal static IIOModuleManager GetIOModuleManager()
        {
            // The direct cast throws if the registered provider is not an IModuleKeeper. Only a
            // missing provider leads to the null return.
            IModuleKeeper iOKeeper = (IModuleKeeper)CCWSingleton.Instance.GetServiceProvider(CCWSingleton.Provider_IOModuleKeeper);
            if (iOKeeper == null)
            {
                return null;
            }

            return iOKeeper.IOModuleMgr;
        }

        /// <summary>
        /// Get number of NEO.
        /// </summary>
        internal static int GetNEONum()
        {
            return DeviceInfo.Instance.Controller.NumberOfNeos;
        }

        /// <summary>
        /// Get number of UPM.
        /// </summary>
        internal static int GetUPMNum()
        {
            return DeviceInfo.Instance.Controller.NumberOfUPMs;
        }

        /// <summary>
        /// A module the database knows must also pass the firmware check, so a known module with an
        /// unsuitable revision is rejected. An unknown module falls back to the module manager's
        /// own list.
        /// </summary>
        internal static bool IsCompatibleUPM(ushort moduleId, ushort vendorId, ushort revision)
        {
            // If the UPM is supported by TDB, it must also be valid for the firmware.
            if (SuperTDB.Instance.IsSupportedUPM(vendorId, moduleId, revision))
            {
                return SuperTDB.Instance.IsValidUPModuleForFWOS(vendorId, moduleId, revision);
            }
            else
            {
                // If not all UPM is supported by TDB, for compatibility, the EDS is also needed to be checked.
                return IsSupportedUpmByMsp(moduleId, vendorId, revision);
            }
        }

        internal static bool IsSupportedUpmByMsp(ushort moduleId, ushort vendorId, ushort revision)
        {
            bool isSupported = false;
            IIOModuleManager ioModuleMgr = GetIOModuleManager();
            if (ioModuleMgr != null)
            {
                // The two middle arguments are always passed as zero here. Only module id, vendor
                // id and revision take part in this lookup.
                isSupported = ioModuleMgr.IsModuleSupported(moduleId, vendorId, 0, 0, revision);
            }

            // Also false when no module manager is available, so an unknown module is rejected
            // rather than accepted.
            return isSupported;
        }
    }
}
