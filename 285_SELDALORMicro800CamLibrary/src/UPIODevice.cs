/*
 * Creates, compares and removes the IO wiring for universal plug-in modules in a Micro800
 * controller resource. Each slot is wired as one complex IO device instance with index slot + 101.
 * Under it hang simple input and output device instances that share that index, with one direct
 * variable per channel, named like "%IX101.1.0". UpdateIOWiringForUP drives the work per slot: it
 * keeps a matching device, or replaces it through Create. The static acfCamProject field, set by
 * SetAcfCamProject, chooses where resources and device types are read from; while it is null the
 * Micro800Utility defaults are used.
 */
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DeviceManagement;
using SELDALOR.CCWShellUtilities;
using SELDALOR.Logger;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace SELDALOR.Micro800CamLibrary
{
    /// <summary>
    /// methods relate to UPIO Device 
    /// </summary>
    public static class UPIODevice
    {
        /// <summary>
        /// Backing field for Logger, filled on first use.
        /// </summary>
        private static CCWLogger logger;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static CCWLogger Logger
        {
            // GetCurrentMethod runs inside this getter, so DeclaringType is UPIODevice and the
            // logger is named after this class.
            get { return logger ?? (logger = CCWLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType)); }
        }

        /// <summary>
        /// Shared by GetAcfResource and FindDeviceType: when set, both read from this project's
        /// first configuration, and when null they fall back to Micro800Utility.
        /// </summary>
        private static ZalveLia.Acf.Core.Authoring.IAcfCamProject acfCamProject;

        /// <summary>
        /// set acf cam poject
        /// </summary>
        /// <param name="camProject"></param>
        public static void SetAcfCamProject(ZalveLia.Acf.Core.Authoring.IAcfCamProject camProject)
        {
            // Set this before any wiring call that should act on a given project; later calls read
            // the static field and not an argument.
            acfCamProject = camProject;
        }

        /// <summary>
        /// Splits a wiring name such as "%IX101.1.0" into Direction I, DataType X, Complex 101,
        /// Simple 1 and Channel 0. Complex is the parent index written by InitChannelName, which
        /// lets IsVariableChannelMatching find a device's variables.
        /// </summary>
        private static Regex NamingRegex = new Regex(@"\A%(?<Direction>I|Q)(?<DataType>[A-Z])(?<Complex>\d+)\.?(?<Simple>\d+)\.(?<Channel>\d+)\z");

        /// <summary>
        /// Walks the slots from 0 to NumberOfUniversalPort - 1 and brings the wiring of each slot
        /// in line with the module configured there.
        /// </summary>
        public static void UpdateIOWiringForUP(UniversalPortConfig universalPortConfig)
        {
            if (universalPortConfig == null)
            {
                // A null configuration leaves all existing wiring untouched.
                return;
            }
            for (int slot = 0; slot < universalPortConfig.NumberOfUniversalPort; slot++)
            {
                ushort physicalID = universalPortConfig.Modules[slot].ModuleID;
                // HSC modules get their slot number stored on the module entry. Other modules keep
                // whatever Slot they already had.
                if (PPICDConstants.IsUPIOHSC(physicalID))
                {
                    universalPortConfig.Modules[slot].Slot = slot;
                }
                // UPModule may not be an IUPIOModule, and then ioModule is null.
                // UpdateIOWiringForSingleUP treats that as an empty slot and removes its complex
                // device.
                IUPIOModule ioModule = universalPortConfig.Modules[slot].UPModule as IUPIOModule;
                UpdateIOWiringForSingleUP(ioModule, physicalID, slot);
            }
        }

        /// <summary>
        /// Update the universal plug in(CIO Module) wiring for one universal plug in
        /// </summary>
        /// <param name="module">the CIO Module</param>
        /// <param name="physicalID">the physical ID of the module</param>
        /// <param name="slot">the slot of the module</param>
        /// <param name="removeIOWiring">remove the wiring when no wiring is to be created</param>
        public static void UpdateIOWiringForSingleUP(IUPIOModule module, int physicalID, int slot, bool removeIOWiring = true)
        {
            // Because the null test comes first and || short-circuits,
            // NotCreateUPIOWiringByDefault, which reads module.PhysicalID, never sees a null
            // module. Any of the three cases counts as "no wiring wanted".
            if (module == null || physicalID == PPICDConstants.UPPlugIn_SLOT_INVALID || NotCreateUPIOWiringByDefault(module, slot))
            {
                // With removeIOWiring false, the caller keeps any existing device for the slot and
                // only skips creation.
                if (removeIOWiring)
                {
                    Logger.Info(string.Format("Remove complex device for module in slot {0}!", slot));
                    RemoveComplexDevice(slot);
                }
                return;
            }

            // The device is rebuilt only when the type name or a channel count differs. An
            // unchanged slot keeps its instances and variables.
            if (!IsSameDevice(module, slot))
            {
                Create(module, slot);
            }
        }

        /// <summary>
        /// Replaces the slot's complex device with a new one built for ioModule, together with its
        /// simple devices.
        /// </summary>
        public static void Create(IUPIOModule ioModule, int slot)
        {
            if (IsUnknownModule(ioModule) || IsRACommunicationOrSpecialtyUPModule(ioModule))
            {
                // Unknown modules, and communication or specialty modules listed by SuperTDB, get
                // no wiring. A module that is neither analog nor digital and is not listed there
                // passes this check and is wired with the analog device type.
                return;
            }
            // Parent index for the slot: slot 0 becomes 101, slot 2 becomes 103.
            // FindComplexDevice, the simple devices and the wiring names all use this same value.
            int index = slot + 101;

            // Create complex device
            ZalveLia.ObviFen.Control.IIsa5IODeviceInstance complexIODevice = FindComplexDevice(slot);
            if (complexIODevice != null)
            {
                // The old device, its simple devices and their variables are removed before the
                // type lookup. If the type is then not found, the slot ends up with no wiring.
                RemoveComplexDevice(complexIODevice);
            }

            IAcfResource resource = GetAcfResource();
            string complexDeviceName = (ioModule.Type == UPModuleProductType.Digital) ? "IOUP_Digit" : "IOUP_Analog";
            IIsa5IODevice isa5DeviceType = FindDeviceType(complexDeviceName, false);

            if (isa5DeviceType == null)
            {
                return;
            }

            // The order matters: the complex instance must exist before its OEM parameters are
            // added and before the simple devices are attached to it.
            complexIODevice = CreateComplexIODeviceInstance(resource, isa5DeviceType, index);
            CreateIODeviceOEMParam(complexIODevice);
            CreateSimpleUPIODevice(ioModule, slot, complexIODevice, resource);
        }

        /// <summary>
        /// verify if the module is unknown module or not
        /// </summary>
        /// <param name="ioModule"></param>
        /// <returns></returns>
        private static bool IsUnknownModule(IUPIOModule ioModule)
        {
            // A module counts as unknown only when ProductType and ProductCode are both 0. A null
            // module is not unknown here; IsRACommunicationOrSpecialtyUPModule catches null
            // instead.
            if(ioModule!=null && ioModule.ProductType== 0 && ioModule.ProductCode== 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// verify if module is configured UDFB mode
        /// </summary>
        /// <param name="slot"></param>
        /// <returns></returns>
        private static bool IsConfiguredUDFBMode(int slot)
        {
            // When the database supports neither HSC instruction mode nor feedback motion, every
            // slot counts as being in UDFB mode.
            if (!SuperTDB.Instance.IsHscInstructionModeSupported && !SuperTDB.Instance.IsFeedbackMotionSupported)
            {
                return true;
            }

            MotionHSCApplicationCIP mAppCIP = DeviceInfo.Instance.FindObject<MotionHSCApplicationCIP>(SuperTDBConstants.GUID_MotionHSCApplicationCIP);
            // With no motion HSC application object, no slot counts as being in UDFB mode.
            if (mAppCIP == null)
            {
                return false;
            }
            // Configured motion HSC entries use 1-based slot IDs, while the slot here is 0-based.
            // Slot 0 is looked up as SlotID 1.
            var physicalSlot = slot + 1;
            // Looks only at the first configured entry for the slot and returns true when its mode
            // is Identification. If no entry matches, FirstOrDefault on bool returns false.
            return (from t in (from t in mAppCIP.ConfiguredMotionHSC
                              where t.SlotID == physicalSlot
                              select t)
                    select t.MotionHSCApplicationMode == eMotionHscMode.Identification).FirstOrDefault();
        }

        /// <summary>
        /// Verify the module is supported or not
        /// </summary>
        /// <param name="ioModule"></param>
        /// <returns></returns>
        private static bool IsRACommunicationOrSpecialtyUPModule(IUPIOModule ioModule)
        {
            if (ioModule == null)
            {
                // A null module counts as unsupported, so Create returns without building
                // anything.
                return true;
            }
            // True only for modules that are neither analog nor digital and that SuperTDB lists as
            // supported by vendor, physical ID and revision.
            return !IsUPIOAnalogDigitalModule(ioModule) && SuperTDB.Instance.IsSupportedUPM((ushort)ioModule.VendorID, (ushort)ioModule.PhysicalID, (ushort)ioModule.ModuleRev);
        }

        /// <summary>
        /// should not create UPIO wiring by default
        /// </summary>
        /// <param name="ioModule"></param>
        /// <param name="slot"></param>
        /// <returns></returns>
        public static bool NotCreateUPIOWiringByDefault(IUPIOModule ioModule, int slot)
        {
            // Requires a non-null module. True only for an HSC module whose slot is in UDFB mode;
            // such a slot gets no default IO wiring.
            return PPICDConstants.IsUPHSC((ushort)ioModule.PhysicalID) && IsConfiguredUDFBMode(slot);
        }


        /// <summary>
        /// Create simple devices for universal plug in module
        /// </summary>
        /// <param name="ioModule"></param>
        /// <param name="slot"></param>
        /// <param name="complexIODevice"></param>
        /// <param name="resource"></param>
        private static void CreateSimpleUPIODevice(IUPIOModule ioModule, int slot, ZalveLia.ObviFen.Control.IIsa5IODeviceInstance complexIODevice, IAcfResource resource)
        {
            // Creates one simple device for each board list of the new complex device. Its
            // Direction decides whether it is built with the module's input or output channel
            // count. Board lists with any other direction are skipped.
            UPModuleProductType moduleType = GetUPIOWiringType(ioModule);
            var boardLists = complexIODevice.IODevice.BoardLists;
            foreach (var boardList in boardLists)
            {
                switch (boardList.SimpleIODevice.Direction)
                {
                    case ZalveLia.ObviFen.Isa5Direction.Input:
                        // slot + 101 repeats the parent index used in Create, so the simple device
                        // is linked to the complex one by index.
                        CreateSimpleUPDeviceInstance(UPDeviceTypeConstants.eInputOutput.input, moduleType, ioModule.NumInputChan, slot + 101, complexIODevice, resource);
                        break;
                    case ZalveLia.ObviFen.Isa5Direction.Output:
                        CreateSimpleUPDeviceInstance(UPDeviceTypeConstants.eInputOutput.output, moduleType, ioModule.NumOutputChan, slot + 101, complexIODevice, resource);
                        break;
                }
            }
        }

        /// <summary>
        /// get UPIO wiring type
        /// </summary>
        /// <param name="ioModule"></param>
        /// <returns></returns>
        private static UPModuleProductType GetUPIOWiringType(IUPIOModule ioModule)
        {
            // Null and every non-digital type map to Analog. Only Digital gives Digital.
            if (ioModule == null)
            {
                return UPModuleProductType.Analog;
            }
            if (ioModule.Type == UPModuleProductType.Digital)
            {
                return UPModuleProductType.Digital;
            }
            return UPModuleProductType.Analog;
        }

        private static void CreateSimpleUPDeviceInstance(UPDeviceTypeConstants.eInputOutput inOut, UPModuleProductType analogDigital, int nbOfChannels, int parentIndex, ZalveLia.ObviFen.Control.IIsa5IODeviceInstance complexIODevice, IAcfResource resource)
        {
            // Looks up the simple device type by name, for example input and Digital give
            // "digitIn_UP", and then builds the instance with nbOfChannels direct variables.
            IIsa5IODevice simpleDevice = FindDeviceType(GetDeviceTypeNameString((int)inOut, analogDigital), true);
            CreateSimpleIODeviceInstance(resource, simpleDevice, (int)inOut, nbOfChannels, parentIndex, complexIODevice);
        }

        /// <summary>
        ///  Init the channel name
        /// </summary>
        /// <param name="RefDirection"></param>
        /// <param name="DataType"></param>
        /// <param name="DeviceIndex"></param>
        /// <param name="ChannelIndex"></param>
        /// <param name="wiringName"></param>
        /// <param name="varName"></param>
        /// <param name="parentIndex"></param>
        public static void InitChannelName(ZalveLia.ObviFen.Isa5Direction RefDirection,
            ZalveLia.Acf.Control.AcfStandardDataType DataType,
            int DeviceIndex, int ChannelIndex,
            out string wiringName, out string varName, int parentIndex)
        {
            // Builds two names for one channel: the wiring name used as the direct variable, and a
            // readable variable name. For an input Bool channel 0 with parentIndex 101, wiringName
            // becomes "%IX101.1.0" and varName becomes "_IO_Plugin1_Digital_Input_1".
            wiringName = "%";
            varName = "_IO_";
            // The parentIndex range picks the group word: above 200 gives Expansion, 101 to 200
            // gives Plugin, anything lower gives Embedded.
            if (parentIndex > 200)
            {
                varName += "Expansion_";
            }
            else if (parentIndex > 100)
            {
                varName += "Plugin";
            }
            else
            {
                varName += "Embedded";
            }
            // The number is parentIndex - 100: 101 gives 1 and 103 gives 3. An index above 200,
            // such as 201, gives 101.
            varName += (parentIndex - 101 + 1).ToString(CultureInfo.InvariantCulture) + "_";
            switch (DataType)
            {
                case ZalveLia.Acf.Control.AcfStandardDataType.Bool:
                    varName += "Digital_";
                    break;
                default:
                    varName += "Analog_";
                    break;
            }

            // A direction that is neither Input nor Output adds no direction letter and no
            // direction word.
            if (RefDirection == ZalveLia.ObviFen.Isa5Direction.Input)
            {
                wiringName += "I";
                varName += "Input_";
            }
            else if (RefDirection == ZalveLia.ObviFen.Isa5Direction.Output)
            {
                wiringName += "Q";
                varName += "Output_";
            }
            // Variable names count channels from 1, while the wiring name uses the 0-based
            // ChannelIndex.
            varName += (ChannelIndex + 1).ToString(CultureInfo.InvariantCulture);
            // Appends one size letter per data type: X for Bool, B, W, D, L, R, T or U for the
            // others. A data type not listed here adds no letter.
            switch (DataType)
            {
                case ZalveLia.Acf.Control.AcfStandardDataType.Bool:
                    wiringName += "X";
                    break;
                case ZalveLia.Acf.Control.AcfStandardDataType.Byte:
                case ZalveLia.Acf.Control.AcfStandardDataType.USInt:
                case ZalveLia.Acf.Control.AcfStandardDataType.SInt:
                    wiringName += "B";
                    break;
                case ZalveLia.Acf.Control.AcfStandardDataType.Int:
                case ZalveLia.Acf.Control.AcfStandardDataType.UInt:
                    wiringName += "W";
                    break;
                case ZalveLia.Acf.Control.AcfStandardDataType.Dint:
                case ZalveLia.Acf.Control.AcfStandardDataType.DWord:
                case ZalveLia.Acf.Control.AcfStandardDataType.Real:
                    wiringName += "D";
                    break;
                case ZalveLia.Acf.Control.AcfStandardDataType.String:
                case ZalveLia.Acf.Control.AcfStandardDataType.UDInt:
                case ZalveLia.Acf.Control.AcfStandardDataType.Lint:
                    wiringName += "L";
                    break;
                case ZalveLia.Acf.Control.AcfStandardDataType.LReal:
                    wiringName += "R";
                    break;
                case ZalveLia.Acf.Control.AcfStandardDataType.Time:
                    wiringName += "T";
                    break;
                case ZalveLia.Acf.Control.AcfStandardDataType.ULInt:
                    wiringName += "U";
                    break;
            }
            // The middle field is 1 for inputs and 0 for all other directions. The regex reads it
            // back as the Simple group. DeviceIndex does not appear in either name.
            wiringName += parentIndex + "." + (RefDirection == ZalveLia.ObviFen.Isa5Direction.Input ? "1" : "0") + "." + ChannelIndex;
        }

        #region Comparison related
        /// <summary>
        /// Check if the new IO module's info is same as the current device with slot
        /// </summary>
        /// <param name="module"></param>
        /// <param name="slot"></param>
        /// <returns></returns>
        public static bool IsSameDevice(IUPIOModule module, int slot)
        {
            // The slot counts as the same device only if a complex device exists, its type name
            // equals GetModuleType(module), and each simple device has as many direct variables as
            // the module has channels.
            IIsa5IODeviceInstance complexIODevice = FindComplexDevice(slot);
            if (complexIODevice == null)
            {
                return false;
            }
            var moduleName = GetModuleType(module);
            if (complexIODevice.IODevice.Name != moduleName)
            {
                return false;
            }

            // Simple devices share the complex device's Index, so they are looked up by that
            // index.
            var simples = FindSimpleDevices(complexIODevice.Index);
            // If no simple devices exist, FindSimpleDevices returns null and the device counts as different.
            if (simples == null)
            {
                return false;
            }
            foreach (var simple in simples)
            {
                // An input simple device is compared with NumInputChan. Any other direction is
                // compared with NumOutputChan.
                if (simple.IODevice.Direction == ZalveLia.ObviFen.Isa5Direction.Input)
                {
                    if (simple.DirectVariables.Count != module.NumInputChan)
                    {
                        return false;
                    }
                    continue;
                }
                if (simple.DirectVariables.Count != module.NumOutputChan)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region the shared methods with from UPWiringRule
        /// <summary>
        /// the module is the analog or digital moudle for UP
        /// </summary>
        /// <param name="ioModule"></param>
        /// <returns></returns>
        private static bool IsUPIOAnalogDigitalModule(IUPIOModule ioModule)
        {
            // Requires a non-null module; callers check for null first.
            return ioModule.Type == UPModuleProductType.Analog || ioModule.Type == UPModuleProductType.Digital;
        }
        #endregion
        #region Methods that work on the Logix structure

        /// <summary>
        /// Find IO Device instance for the Complex IO device with the slot
        /// </summary>
        /// <param name="slot">Slot</param>
        /// <returns></returns>
        public static IIsa5IODeviceInstance FindComplexDevice(int slot)
        {
            // Same slot-to-index mapping as in Create: slot 0 is looked up as index 101.
            int index = slot + 101;
            var iodeviceInstances = GetAcfResource() as IIsa5IODeviceInstanceCollectionProvider;
            if (iodeviceInstances == null)
            {
                return null;
            }
            // Only non-simple instances with the Micro800 package and driver count. If several
            // match, the first is returned.
            return (from g in iodeviceInstances.IoDeviceInstances
                    where !g.IODevice.IsSimple && g.IODevice.PackageName == Micro800Utility.PackageName && g.IODevice.DriverName == Micro800Utility.DriverName && g.Index == index
                    select g).FirstOrDefault();
        }

        /// <summary>
        /// Find the IIsa5IODeviceInstance with the parent index
        /// </summary>
        /// <param name="parentIndex">the ioDeviceInstance's index</param>
        /// <returns>the IO devices</returns>
        public static IEnumerable<IIsa5IODeviceInstance> FindSimpleDevices(int parentIndex)
        {
            // Indexes below 101 belong to no plug-in slot and throw instead of being searched.
            if (parentIndex < 101)
            {
                throw new NotSupportedException("Index out of range");
            }
            var iodeviceInstances = GetAcfResource() as IIsa5IODeviceInstanceCollectionProvider;
            if (iodeviceInstances == null)
            {
                return null;
            }
            // The query is deferred: Any() runs it once, and each later enumeration of the result
            // runs it again against the current collection.
            var ret = from g in iodeviceInstances.IoDeviceInstances
                      where g.IODevice.IsSimple && g.IODevice.PackageName == Micro800Utility.PackageName && g.IODevice.DriverName == Micro800Utility.DriverName && g.Index == parentIndex
                      select g;
            if (!ret.Any())
            {
                // Returns null rather than an empty sequence when nothing matches. Callers such as
                // IsSameDevice and RemoveSimpleDevices check for that.
                return null;
            }
            return ret;
        }

        /// <summary>
        /// Remove IO device instance for the Complex IO device with the slot
        /// </summary>
        /// <param name="slot">Slot</param>
        /// <returns></returns>
        public static void RemoveComplexDevice(int slot)
        {
            var device = FindComplexDevice(slot);
            if (device != null)
            {
                RemoveComplexDevice(device);
            }
        }

        /// <summary>
        /// Remove the IO device instance with the subslot 
        /// </summary>
        /// <param name="parent">the parent device</param>
        public static void RemoveSimpleDevices(IIsa5IODeviceInstance parent)
        {
            // Only a non-null complex device is accepted. A simple or null argument throws.
            if (parent != null && !parent.IODevice.IsSimple)
            {
                // ToList takes a snapshot because RemoveSimpleDevice changes the collection being
                // enumerated. FindSimpleDevices returns null when none exist, which is treated as
                // an empty list.
                foreach (var simple in (FindSimpleDevices(parent.Index) ?? Enumerable.Empty<IIsa5IODeviceInstance>()).ToList())
                {
                    RemoveSimpleDevice(simple, parent.Index);
                }
                // The instances have already been removed from the resource; clearing the
                // references here also drops the complex device's links to them.
                parent.SimpleIoDeviceInstanceReferences.Clear();
            }
            else
            {
                throw new NotSupportedException("Simple device is null or not simple");
            }
        }

        /// <summary>
        /// Get logix resource
        /// </summary>
        /// <returns></returns>
        public static IAcfResource GetAcfResource()
        {
            // With no project set, the Micro800Utility default resource is used.
            if (acfCamProject == null)
            {
                return Micro800Utility.GetMicro800Resource();
            }
            // A project that is not an IIsa5Library, or that has no configurations, gives null.
            // Callers then find nothing and create nothing.
            var library = acfCamProject as IIsa5Library;
            if (library == null)
            {
                return null;
            }

            var configurations = library.Configurations;
            if (configurations == null || !configurations.Any())
            {
                return null;
            }

            // Always uses the first resource of the first configuration.
            return configurations.First().Resources.First();
        }

        /// <summary>
        ///  Get logix configuration
        /// </summary>
        /// <param name="camProject"></param>
        /// <returns></returns>
        public static IIsa5Configuration GetMicro800Config(ZalveLia.Acf.Core.Authoring.IAcfCamProject camProject)
        {
            // Returns null when the first configuration is not an IIsa5Configuration.
            var configurations = camProject.GetCollectionsItems<IAcfConfiguration>();
            if (configurations == null)
            {
                return null;
            }

            return configurations.FirstOrDefault() as IIsa5Configuration;
        }


        /// <summary>
        /// Find Device type with name
        /// </summary>
        /// <param name="strDevType">the string name of device</param>
        /// <param name="bIsSimple">simple device or not</param>
        /// <returns></returns>
        public static IIsa5IODevice FindDeviceType(string strDevType, bool bIsSimple)
        {
            // The configuration comes from the set project, or else from the default Micro800
            // device cast to a configuration. Either way, the device types are read from its
            // target Info.
            var device = (acfCamProject != null)
                            ? GetMicro800Config(acfCamProject)
                            : Micro800Utility.GetMicro800Device() as IIsa5Configuration;
            if (device == null)
            {
                return null;
            }

            var target = device.Info as IIsa5Target;
            if (target == null)
            {
                return null;
            }

            // A type matches only on all four fields. The same name can exist as both a simple and
            // a complex type, so bIsSimple is needed to pick one.
            return target.GetCollectionsItems<IIsa5IODevice>().FirstOrDefault(c => c.IsSimple == bIsSimple &&
                                                                                    c.Name == strDevType &&
                                                                                    c.PackageName == Micro800Utility.PackageName &&
                                                                                    c.DriverName == Micro800Utility.DriverName);
        }
        #endregion

        #region Methods are not sure

        /// <summary>
        /// Create simple device instance
        /// Create libraryResource and knowing the package and driver, and pass LogixResource as parameter.
        /// </summary>
        /// <param name="resource">the resource</param>
        /// <param name="isa5DeviceType">the device type</param>
        /// <param name="index">the slot</param>
        /// <param name="nbOfChannels">Number of channels</param>
        /// <param name="parentIndex">parent index</param>
        /// <param name="complexIODevice">the complex device</param>
        /// <returns></returns>
        private static ZalveLia.ObviFen.Control.IIsa5IODeviceInstance CreateSimpleIODeviceInstance(ZalveLia.Acf.Control.IAcfResource resource, ZalveLia.ObviFen.Control.IIsa5IODevice isa5DeviceType, int index, int nbOfChannels, int parentIndex, ZalveLia.ObviFen.Control.IIsa5IODeviceInstance complexIODevice)
        {
            // Returns null, creating nothing, when the resource is not an IIsa5Resource.
            var lRes = resource as ZalveLia.ObviFen.Control.Iec61131.IIsa5Resource;
            if (lRes == null)
            {
                return null;
            }
            IIsa5IODeviceInstance isa5IODevInst = lRes.CreateIoDeviceInstance();
            // The simple instance takes the parent's index. This is how FindSimpleDevices and
            // IsSameDevice find it later.
            isa5IODevInst.Index = parentIndex;
            isa5IODevInst.IODevice = isa5DeviceType;
            isa5IODevInst.NbOfChannels = nbOfChannels;

            // The complex device holds a reference to the new instance, and the instance is also
            // added to the resource's own device collection.
            var complexInstanceList = complexIODevice.CreateSimpleIoDeviceInstanceReference();
            complexInstanceList.SimpleIoDeviceInstance = isa5IODevInst;
            complexIODevice.SimpleIoDeviceInstanceReferences.Add(complexInstanceList);
            lRes.IoDeviceInstances.Add(isa5IODevInst);

            // IODevice must already be set here because the wiring name takes its direction and
            // data type from the device type. For 4 channels, the names end in .0 to .3.
            for (int i = 0; i < nbOfChannels; i++)
            {
                string wiringName, varName;
                InitChannelName(isa5IODevInst.IODevice.Direction, isa5IODevInst.IODevice.DataType.StandardDataType, isa5IODevInst.Index, i, out wiringName, out varName, parentIndex);
                isa5IODevInst.AddNewDirectVariable(wiringName);
            }

            // Every OEM parameter of the type starts at its default value.
            foreach (var item in isa5IODevInst.IODevice.OemParameters)
            {
                var param = isa5IODevInst.CreateOemParameterValue();
                param.OemParameter = item;
                param.Value = item.Default;
                isa5IODevInst.OemParameterValues.Add(param);
            }
            return isa5IODevInst;
        }

        /// <summary>
        /// Remove IO device instance for the complex IO device
        /// </summary>
        /// <param name="isa5IODevInstance">Complex IO device</param>
        private static void RemoveComplexDevice(IIsa5IODeviceInstance isa5IODevInstance)
        {
            // The simple devices are removed first, because RemoveSimpleDevice finds their
            // variables through the complex device's index. The complex instance is removed after
            // them.
            if (isa5IODevInstance != null && !isa5IODevInstance.IODevice.IsSimple)
            {
                // Remove simple dev from complex
                RemoveSimpleDevices(isa5IODevInstance);
                var iodeviceInstances = GetAcfResource() as IIsa5IODeviceInstanceCollectionProvider;
                if (iodeviceInstances != null)
                {
                    iodeviceInstances.IoDeviceInstances.Remove(isa5IODevInstance);
                }

            }
            else
            {
                // Null or simple instances throw. RemoveComplexDevice(int) only passes the
                // non-null result of FindComplexDevice.
                throw new NotSupportedException("Complex device is null or not complex");
            }
        }

        /// <summary>
        /// Remove IO device instance for the simple IO device
        /// </summary>
        /// <param name="simpleDev">simple device</param>
        /// <param name="parentIndex">the specified index</param>
        private static void RemoveSimpleDevice(IIsa5IODeviceInstance simpleDev, int parentIndex)
        {
            var iodeviceInstancesCollectionProvider = GetAcfResource() as IIsa5IODeviceInstanceCollectionProvider;
            var resource = iodeviceInstancesCollectionProvider as ZalveLia.ObviFen.Control.Iec61131.IIsa5Resource;
            ZalveLia.ObviFen.Isa5Direction direction = simpleDev.IODevice.Direction;
            // possible IEnumeration exception
            foreach (var v in Micro800Utility.GetAllChannelVariables(variable => IsVariableChannelMatching(variable, direction, parentIndex), resource).ToList())
            {
                IIsa5IOSymbol symbol = v.Channel as IIsa5IOSymbol;
                // The symbol is detached from the device and loses its channel link. Variables
                // that are not of Channel kind are also removed from the resource.
                simpleDev.RemoveDirectVariable(symbol);
                if (symbol != null)
                {
                    symbol.Channel = null;
                }

                if (v.Kind != ZalveLia.Acf.Control.AcfVariableKind.Channel && resource != null)
                {
                    resource.Variables.Remove(v);
                }
            }

            var simpleDevCollectionProvider = simpleDev as ZalveLia.ObviFen.Control.IIsa5OemParameterValueCollectionProvider;
            // The OEM values are copied with ToList before they are removed, because removing them
            // changes the collection being walked.
            foreach (var item in simpleDev.OemParameterValues.ToList())
            {
                if(item!=null)
                {
                    simpleDevCollectionProvider.OemParameterValues.Remove(item);
                }
            }
            // Without a collection provider, the variables and OEM values are still cleared, but
            // the instance itself stays.
            if (iodeviceInstancesCollectionProvider == null)
            {
                return;
            }
            iodeviceInstancesCollectionProvider.IoDeviceInstances.Remove(simpleDev);
        }

        private static bool IsVariableChannelMatching(IAcfVariable arg, ZalveLia.ObviFen.Isa5Direction expectedDirection, int deviceParentIndex)
        {
            string wiringName = arg.Channel.Name;
            // A name the regex does not match gives an empty Complex group, so it never equals the
            // index text. "%IX101.1.0" matches parent index 101.
            string cleanUPIndex = NamingRegex.Match(wiringName).Groups["Complex"].Value;
            bool rslt = deviceParentIndex.ToString(CultureInfo.InvariantCulture) == cleanUPIndex;
            if (rslt)
            {
                // If the channel is not an IIsa5IOSymbol, a matching index alone is enough and the
                // direction is not checked.
                var symbol = arg.Channel as IIsa5IOSymbol;
                if (symbol != null)
                {
                    rslt = symbol.IODevice.Direction == expectedDirection;
                }
            }
            return rslt;
        }

        /// <summary>
        /// Create Complex IO device instance
        /// Create libraryResource and knowing the package and driver, and pass LogixResource as parameter.
        /// </summary>
        /// <param name="resource">the resource</param>
        /// <param name="isa5DeviceType">the type of device</param>
        /// <param name="index">the parent index</param>
        /// <returns></returns>
        private static IIsa5IODeviceInstance CreateComplexIODeviceInstance(IAcfResource resource, IIsa5IODevice isa5DeviceType, int index)
        {
            var collectionProvider = resource as ZalveLia.ObviFen.Control.IIsa5IODeviceInstanceCollectionProvider;
            if (collectionProvider == null)
            {
                return null;
            }
            // Returns null when the resource has no collection provider or the provider creates no
            // instance. Nothing is added in either case.
            IIsa5IODeviceInstance isa5IODevInstance = collectionProvider.CreateIoDeviceInstance();
            if (isa5IODevInstance == null)
            {
                return null;
            }
            int nextOrder = FindNextOrder(collectionProvider);
            // An order of 0 means orders 1 to 254 are all taken by complex devices.
            if (nextOrder == 0)
            {
                throw new NotSupportedException("Unable to find free order for new simple device");
            }

            isa5IODevInstance.Index = index;
            isa5IODevInstance.IODevice = isa5DeviceType;
            // A complex instance is sized to the type's maximum channel count, not to the module's
            // channels.
            isa5IODevInstance.NbOfChannels = isa5DeviceType.NbMaxChannel;

            isa5IODevInstance.Parent = resource;
            isa5IODevInstance.Order = nextOrder;
            // Adding the instance last means FindNextOrder, called above, did not count it.
            collectionProvider.IoDeviceInstances.Add(isa5IODevInstance);
            return isa5IODevInstance;
        }

        /// <summary>
        /// Find the order for the new device. The order is the index of the orderedElement
        /// </summary>
        /// <param name="resIoCollectionProv">the ioDevice collectionProvider</param>
        /// <returns></returns>
        private static int FindNextOrder(ZalveLia.ObviFen.Control.IIsa5IODeviceInstanceCollectionProvider resIoCollectionProv)
        {
            // Only complex instances take part. Simple instances keep whatever order they have,
            // and it is ignored here.
            var ordered = from el in resIoCollectionProv.IoDeviceInstances
                          where !el.IODevice.IsSimple
                          select el.Order;
            int cOrder = 0;
            // Returns the smallest free order from 1 to 254: with orders {1, 2, 4} in use, it
            // returns 3. Because i is never 0, FirstOrDefault returns 0 only when i is not in use.
            for (int i = 1; i < 255; i++)
            {
                if (ordered.FirstOrDefault(n => n == i) == 0)
                {
                    cOrder = i;
                    break;
                }
            }
            return cOrder;
        }

        /// <summary>
        ///  Create IO device OEM parameter
        /// </summary>
        /// <param name="complexDevInstance"></param>
        private static void CreateIODeviceOEMParam(IIsa5IODeviceInstance complexDevInstance)
        {
            // Adds one value per OEM parameter of the complex type, each starting at its default.
            foreach (var item in complexDevInstance.IODevice.OemParameters)
            {
                var param = complexDevInstance.CreateOemParameterValue();
                param.Value = item.Default;
                param.OemParameter = item;
                complexDevInstance.OemParameterValues.Add(param);
            }
        }

        /// <summary>
        ///  Get the device type
        /// </summary>
        /// <param name="index"></param>
        /// <param name="analogDigital"></param>
        /// <returns></returns>
        private static string GetDeviceTypeNameString(int index, UPModuleProductType analogDigital)
        {
            // Any value other than input is treated as output, and any type other than Analog as
            // digital. Output and Analog give "analogOut_UP".
            if (UPDeviceTypeConstants.eInputOutput.input == (UPDeviceTypeConstants.eInputOutput)index)
            {
                if (analogDigital == UPModuleProductType.Analog)
                {
                    return "analogIn_UP";
                }
                return "digitIn_UP";
            }
            if (analogDigital == UPModuleProductType.Analog)
            {
                return "analogOut_UP";
            }
            return "digitOut_UP";
        }

        private static string GetModuleType(IUPIOModule module)
        {
            // Gives the complex type name that IsSameDevice compares with. An HSC module that is
            // neither analog nor digital counts as digital, and any other module gives an empty
            // string.
            if(module.Type == UPModuleProductType.Analog)
            {
                return "IOUP_Analog";
            }
            if (module.Type == UPModuleProductType.Digital)
            {
                return "IOUP_Digit";
            }
            if (PPICDConstants.IsUPHSC((ushort)module.PhysicalID))
            {
                return "IOUP_Digit";
            }
            return string.Empty;
        }
        #endregion
    }
}
