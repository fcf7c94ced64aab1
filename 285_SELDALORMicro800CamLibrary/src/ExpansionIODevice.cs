/*
 * Keeps the project's IO device instances in step with the expansion IO configuration. Each
 * occupied expansion slot gets one complex device instance and one simple device instance per
 * input or output board. Each simple device holds direct variables whose wiring names encode the
 * slot, the direction and the channel. UpdateIOWiringForExpansionIO walks the slots and rebuilds a
 * slot through Create when IsSameDevice reports a difference, or removes the slot's device when
 * the slot is empty. Device indexes are the logical slot index plus 201, and physical slots are
 * translated to logical ones through the expansion IO config. The static acfCamProject, set by
 * SetAcfCamProject, chooses where the resource and device types come from, with Micro800Utility
 * defaults used while it is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DeviceManagement;

using TorvaZa.ConnectedComponentsWorkbench;
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

using SELDALOR.CCWShellUtilities;
using SELDALOR.Framework.AutoRenamePackage;
using SELDALOR.IOFramework;

using SELDALOR.Logger;
using SELDALOR.Micro800Controller;

namespace SELDALOR.Micro800CamLibrary
{
   public static class ExpansionIODevice
   {
      #region Properties

      /// <summary>
      /// Cached by the Logger getter on first use, so it stays null until something is logged.
      /// </summary>
      private static CCWLogger logger = null;
      /// <summary>
      /// Source of the resource and device-type catalogue for every lookup below; while null,
      /// GetAcfResource and FindDeviceType fall back to the Micro800Utility defaults.
      /// </summary>
      private static IAcfCamProject acfCamProject = null;

      private static CCWLogger Logger
      {
         get
         {
            // The declaring type of the getter is this class, so all messages are logged under
            // ExpansionIODevice; the logger is fetched only once.
            return logger ?? (logger = CCWLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType));
         }
      }

      #endregion

      /// <summary>
      /// The stored project applies to every later call in this class; passing null returns lookups
      /// to the Micro800Utility defaults.
      /// </summary>
      public static void SetAcfCamProject(IAcfCamProject camProject)
      {
         acfCamProject = camProject;
      }

      /// <summary>
      /// With a project set, the result is the first resource of the first configuration. It is
      /// null when the project is not an IIsa5Library or has no configurations.
      /// </summary>
      public static IAcfResource GetAcfResource()
      {
         if (acfCamProject == null)
            return Micro800Utility.GetMicro800Resource();

         var isa5Library = acfCamProject as IIsa5Library;
         if (isa5Library == null)
            return null;

         var confCol = isa5Library.Configurations;
         if (confCol == null || confCol.Any() == false)
            return null;

         var resCol = confCol[0].Resources;
         return resCol[0];
      }

      /// <summary>
      /// Returns the first configuration only when it is an IIsa5Configuration, otherwise null;
      /// FindDeviceType reads the device-type catalogue from it.
      /// </summary>
      public static IIsa5Configuration GetMicro800Config(IAcfCamProject camProject)
      {
         var acfConfigs = ((IAcfElement)camProject).GetCollectionsItems<IAcfConfiguration>();
         if (acfConfigs == null)
            return null;

         var isa5Config = acfConfigs.FirstOrDefault() as IIsa5Configuration;
         return isa5Config;
      }

      /// <summary>
      /// Slot indexes here are zero-based physical indexes from 0 to NumNEO - 1. A null config does
      /// nothing. For an empty slot the removal runs even if no device exists, and the removal
      /// message is logged in either case.
      /// </summary>
      public static void UpdateIOWiringForExpansionIO(ExpansionIOConfig expansionIOConfig)
      {
         if (expansionIOConfig == null)
            return;

         for (int index = 0; index < SuperTDB.Instance.NumNEO; index++)
         {
            // FindModule takes a one-based slot number, so loop index 0 asks for slot 1, while the
            // calls below keep using the zero-based index.
            var expIOObj = expansionIOConfig.FindModule((UInt32)index + 1) as IOObjectExpansion;
            if (expIOObj != null)
            {
               // Copies the configured identity, channel counts and raw data into a module object,
               // so IsSameDevice and Create can read its Type, channel counts and ProductType.
               var module = new ExpansionIOModule();

               bool isOptionalModule                              = expIOObj.ConfigElement.IsOptionalModule;
               UInt16 vendorID                                    = expIOObj.ConfigElement.VendorID;
               UInt16 productType                                 = expIOObj.ConfigElement.ProductType;
               UInt16 productCode                                 = expIOObj.ConfigElement.ProductCode;
               UInt16 seriesRev                                   = expIOObj.ConfigElement.SeriesRev;
               byte numberOfInputChannels                         = expIOObj.ConfigElement.NumberOfInputChannels;
               byte numberOfOutputChannels                        = expIOObj.ConfigElement.NumberOfOutputChannels;
               UInt16 sizeOfIOData                                = expIOObj.ConfigElement.SizeOfIOData;
               byte[] data                                        = expIOObj.DataElement.Data;

               module.Init(isOptionalModule, vendorID, productType, productCode, seriesRev, numberOfInputChannels, numberOfOutputChannels, sizeOfIOData, data);

               // A slot whose devices still match is left alone, so its existing wiring and
               // variable names survive repeated updates.
               if (IsSameDevice(module, index) == false)
               {
                  Create(module, index);
                  Logger.Info(string.Format("Create complex device for expansion IO module in slot {0}!", index));
               }
            }
            else
            {
               RemoveComplexDevice(index);
               Logger.Info(string.Format("Remove complex device for expansion IO module in slot {0}!", index));
            }
         }
      }

      /// <summary>
      /// Power-supply modules get no device. Otherwise the physical slot is mapped to its logical
      /// slot, and any complex device already at that index is removed together with its simple
      /// devices and variables. A complex instance of the analog or digital type is then created
      /// with default OEM parameter values, and its simple devices are added.
      /// </summary>
      public static void Create(IExpansionIOModule ioModule, int physicalSlotIndex)
      {
         if (ioModule == null)
            return;

         if (ExpansionIOUtility.IsExpansionPowerSupply((ushort)ioModule.ProductType))
            return;

         int logicalSlotIndex = GetLogicalSlotIndex(physicalSlotIndex);

         // For example, logical slot 0 gives device index 201 and logical slot 2 gives 203;
         // FindComplexDevice and FindSimpleDevices rely on the same offset.
         var devIndex = logicalSlotIndex + 201;

         var complexIODevice = FindComplexDevice(logicalSlotIndex);

         // Removing first keeps a single complex device per index, because FindComplexDevice only
         // returns the first match.
         if (complexIODevice != null)
            RemoveComplexDevice(complexIODevice);

         var resource = GetAcfResource();
         // The false argument selects complex device types, whose board lists decide which simple
         // devices are created next.
         var isa5DevType = FindDeviceType(ioModule.Type == eExpansionIOAnalogDigital.Analog ? "IOEX_Analog" : "IOEX_Digit", false);

         complexIODevice = CreateComplexIODeviceInstance(resource, isa5DevType, devIndex);

         CreateIODeviceOEMParam(complexIODevice);

         CreateSimpleExpansionIODevice(ioModule, logicalSlotIndex, complexIODevice, resource);
      }

      /// <summary>
      /// Creates one simple device per board list of the complex type. Input boards get
      /// NumInputChan channels and output boards get NumOutputChan channels, and a board of any
      /// other direction gets no device. The parent index repeats the complex device's index,
      /// logical slot plus 201.
      /// </summary>
      public static void CreateSimpleExpansionIODevice(IExpansionIOModule ioModule, int logicalSlotIndex, IIsa5IODeviceInstance complexIODevice, IAcfResource resource)
      {
         foreach (var simpleBoardList in complexIODevice.IODevice.BoardLists)
         {
            if (simpleBoardList.SimpleIODevice.Direction == Isa5Direction.Input)
               CreateSimpleExpansionIODeviceInstance(ExpansionIODeviceTypeConstants.eInputOutput.input, ioModule.Type, ioModule.NumInputChan, logicalSlotIndex + 201, complexIODevice);
            else
            if (simpleBoardList.SimpleIODevice.Direction == Isa5Direction.Output)
               CreateSimpleExpansionIODeviceInstance(ExpansionIODeviceTypeConstants.eInputOutput.output, ioModule.Type, ioModule.NumOutputChan, logicalSlotIndex + 201, complexIODevice);
         }
      }

      /// <summary>
      /// Maps the direction and the analog or digital kind to one of four simple type names, such
      /// as "digitIn_EX", looks that type up, and builds the instance against the current resource.
      /// </summary>
      public static IIsa5IODeviceInstance CreateSimpleExpansionIODeviceInstance(ExpansionIODeviceTypeConstants.eInputOutput inOut, eExpansionIOAnalogDigital analogDigital, int nbOfChannels, int parentIndex, IIsa5IODeviceInstance complexIODevice)
      {
         var resource = GetAcfResource();

         string deviceTypeNameString = GetDeviceTypeNameString((int)inOut, analogDigital);
         var isa5DeviceType = FindDeviceType(deviceTypeNameString, true);
         var retVal = CreateSimpleIODeviceInstance(resource, isa5DeviceType, (int)inOut, nbOfChannels, parentIndex, complexIODevice);

         return retVal;
      }

      /// <summary>
      /// The simple device takes the parent's index rather than its own, which is how
      /// FindSimpleDevices and RemoveSimpleDevices find it later. Returns null when the resource is
      /// not an IIsa5Resource.
      /// </summary>
      private static IIsa5IODeviceInstance CreateSimpleIODeviceInstance(
         IAcfResource resource, IIsa5IODevice isa5DeviceType, int index, int nbOfChannels, int parentIndex, IIsa5IODeviceInstance complexIODevice
      )
      {
         var isa5Resource = resource as IIsa5Resource;
         if (isa5Resource == null)
            return null;

         var simpleDev = isa5Resource.CreateIoDeviceInstance() as IIsa5IODeviceInstance;
         simpleDev.Index       = parentIndex;
         simpleDev.IODevice    = isa5DeviceType;
         simpleDev.NbOfChannels = nbOfChannels;

         // The device is linked from the complex device and also added to the resource. Removal
         // undoes both, by clearing the parent's references and removing the instance from the
         // resource.
         var complexIoInstanceList = complexIODevice.CreateSimpleIoDeviceInstanceReference();
         complexIoInstanceList.SimpleIoDeviceInstance = simpleDev;
         complexIODevice.SimpleIoDeviceInstanceReferences.Add(complexIoInstanceList);

         isa5Resource.IoDeviceInstances.Add(simpleDev);

         // Index minus 200 gives a one-based logical slot id: 201 becomes 1. GetExpansionIOModule
         // subtracts 1 again before translating to the physical slot.
         var module = GetExpansionIOModule(GetIOModuleManager(), simpleDev.Index - 200);
         if (module != null)
         {
            // When the module is known to the IO module manager, channel numbers come from its
            // offsets. For example, InputsOffset 0 with 4 inputs and StatusOffset 4 with 2 status
            // channels gives input channels 0 to 5.
            int chOffset, numIOCh, statusCtrlOffset, numStatusCtrlCh;
            if (index == (int)ExpansionIODeviceTypeConstants.eInputOutput.input)
            {
               chOffset = module.InputsOffset;
               numIOCh = module.NumOfInputs;
               statusCtrlOffset = module.StatusOffset;
               numStatusCtrlCh = module.NumOfStatus;
            }               
            else
            {
               chOffset = module.OutputsOffset;
               numIOCh = module.NumOfOutputs;
               statusCtrlOffset = module.ControlOffset;
               numStatusCtrlCh = module.NumOfControls;
            }

            // The loop value becomes the last number of the wiring name, so channel numbers follow
            // the module's data offsets rather than counting from zero.
            for (int i = chOffset; i < chOffset + numIOCh; i++)
            {
               string wiringName;
               string varName;
               InitChannelName(simpleDev.IODevice.Direction, simpleDev.IODevice.DataType.StandardDataType, simpleDev.Index, i, out wiringName, out varName, parentIndex);
                  
               simpleDev.AddNewDirectVariable(wiringName);
            }

            for (int i = statusCtrlOffset; i < statusCtrlOffset + numStatusCtrlCh; i++)
            {
               string wiringName;
               string varName;

               InitChannelName(simpleDev.IODevice.Direction, simpleDev.IODevice.DataType.StandardDataType, simpleDev.Index, i, out wiringName, out varName, parentIndex);

               simpleDev.AddNewDirectVariable(wiringName);
            }
         }
         else
         {
            // Without a known module, channels are simply numbered from 0 to nbOfChannels - 1 and
            // no status or control channels are added.
            for (int index2 = 0; index2 < nbOfChannels; index2++)
            {
               string wiringName;
               string varName;

               // Only the wiring name is used to create the variable; the computed varName is
               // discarded here.
               InitChannelName(simpleDev.IODevice.Direction, simpleDev.IODevice.DataType.StandardDataType, simpleDev.Index, index2, out wiringName, out varName, parentIndex);

               simpleDev.AddNewDirectVariable(wiringName);
            }
         }

         // Each OEM parameter of the device type gets a value set to its default.
         foreach (var oemParam in simpleDev.IODevice.OemParameters)
         {
            var oemParamVal = simpleDev.CreateOemParameterValue();
            oemParamVal.OemParameter = oemParam;
            oemParamVal.Value = oemParam.Default;
            simpleDev.OemParameterValues.Add(oemParamVal);
         }    

         return simpleDev;
      }

      /// <summary>
      /// Matches a non-simple instance of this package and driver whose index is the logical slot
      /// plus 201. Returns null when the resource exposes no device collection or nothing matches.
      /// </summary>
      public static IIsa5IODeviceInstance FindComplexDevice(int logicalSlotIndex)
      {
         int index = logicalSlotIndex + 201;

         var resource = GetAcfResource() as IIsa5IODeviceInstanceCollectionProvider;
         if (resource == null)
            return null;

         return resource.IoDeviceInstances.Where(g => g.IODevice.IsSimple == false && g.IODevice.PackageName == Micro800Utility.PackageName && g.IODevice.DriverName == Micro800Utility.DriverName && g.Index == index).FirstOrDefault();
      }

      /// <summary>
      /// Simple devices carry their parent's index, so this returns every simple device of one
      /// complex device. Indexes below 201 throw. An empty result is returned as null, so callers
      /// test for null rather than for emptiness.
      /// </summary>
      public static IEnumerable<IIsa5IODeviceInstance> FindSimpleDevices(int parentIndex)
      {
         if (parentIndex < 201)
         {
            var ex = new NotSupportedException("Index out of range");
            Logger.Error("Index out of range");
            throw ex;
         }

         var resource = GetAcfResource() as IIsa5IODeviceInstanceCollectionProvider;
         if (resource == null)
            return null;

         var retVal = resource.IoDeviceInstances.Where(g => g.IODevice.IsSimple == true && g.IODevice.PackageName == Micro800Utility.PackageName && g.IODevice.DriverName == Micro800Utility.DriverName && g.Index == parentIndex);
         if (retVal.Any() == false)
            return null;

         return retVal;
      }

      /// <summary>
      /// Takes a physical slot index, translates it to a logical one, and does nothing when that
      /// slot has no complex device.
      /// </summary>
      public static void RemoveComplexDevice(int physicalSlotIndex)
      {
         int logicalSlotIndex = ExpansionIODevice.GetLogicalSlotIndex(physicalSlotIndex);

         var dev = FindComplexDevice(logicalSlotIndex);
         if (dev != null)
            RemoveComplexDevice(dev);
      }

      /// <summary>
      /// Throws for null or simple instances. Simple devices are removed first, because they are
      /// found through the parent's Index; the complex device leaves the resource afterwards.
      /// </summary>
      private static void RemoveComplexDevice(IIsa5IODeviceInstance isa5IODevInstance)
      {
         // Check if it's a complex device
         if (isa5IODevInstance == null || isa5IODevInstance.IODevice.IsSimple == true)
         {
            var ex = new NotSupportedException("Complex device is null or not complex");
            Logger.Error("Complex device is null or not complex");
            throw ex;
         }

         RemoveSimpleDevices(isa5IODevInstance);

         var resource = GetAcfResource() as IIsa5IODeviceInstanceCollectionProvider;
         if (resource != null)
            resource.IoDeviceInstances.Remove(isa5IODevInstance);
      }

      /// <summary>
      /// Throws for null or simple parents. Afterwards the parent keeps no references to simple
      /// device instances.
      /// </summary>
      public static void RemoveSimpleDevices(IIsa5IODeviceInstance parent)
      {
         // Check if it's a complex device
         if (parent == null || parent.IODevice.IsSimple == true)
         {
            var ex = new NotSupportedException("Simple device is null or not simple");
            Logger.Error("Complex device is null or not complex");
            throw ex;
         }

         // A null result means there are no children, and only the reference list is cleared.
         var simpDevice = FindSimpleDevices(parent.Index);

         if (simpDevice != null)
         {
            // ToArray takes a snapshot, because each removal changes the resource collection being
            // queried.
            foreach (var dev in simpDevice.ToArray())
               RemoveSimpleDevice(dev, parent.Index);
         }

         parent.SimpleIoDeviceInstanceReferences.Clear();
      }

      /// <summary>
      /// Removes the channel variables of this parent and direction, the device's OEM values, and
      /// then the device from the resource.
      /// </summary>
      private static void RemoveSimpleDevice(IIsa5IODeviceInstance simpleDev, int parentIndex)
      {
         Isa5Direction direction = simpleDev.IODevice.Direction;

         var resource = GetAcfResource();

         var main = resource as IIsa5Resource;
         // Keeps variables whose channel name parses with NamingRegex, whose Complex group equals
         // the parent index, and whose symbol's device has the same direction. For example,
         // "%IX201.1.3" matches parent 201 with input direction.
         var allVarCol = Micro800Utility.GetAllChannelVariables(w =>
         {
            string ch = w.Channel.Name;
            string complex = NamingRegex.Match(ch).Groups["Complex"].Value;
            bool retVal = (parentIndex.ToString() == complex);
            if (retVal)
            {
               var simpleIOSym = w.Channel as IIsa5IOSymbol;
               if (simpleIOSym != null)
                  retVal = (simpleIOSym.IODevice.Direction == direction);
            }

            return retVal;
         }, main);

         // Each variable is detached from the device, its symbol is unlinked from the channel, and
         // it is removed from the resource unless it is a VarTemp.
         foreach (var v in allVarCol.ToArray())
         {
            var iSym = v.Channel as IIsa5IOSymbol;
            simpleDev.RemoveDirectVariable(iSym);

            if (iSym != null)
               iSym.Channel = null;

            if (v.Kind != AcfVariableKind.VarTemp && main != null)
               main.Variables.Remove(v);
         }

         var oemParams = simpleDev;
         // A snapshot is enumerated because values are removed from the same collection.
         foreach (var oemPV in simpleDev.OemParameterValues.ToArray())
         {
            if (oemPV != null)
               oemParams.OemParameterValues.Remove(oemPV);
         }

         var devices = resource as IIsa5IODeviceInstanceCollectionProvider;
         if (devices != null)
            devices.IoDeviceInstances.Remove(simpleDev);
      }
      #region Helper functions

      /// <summary>
      /// The new complex device gets the type's maximum channel count, the resource as parent and
      /// the first free order. Returns null when the resource has no device collection or creation
      /// fails, and throws when all orders are taken.
      /// </summary>
      private static IIsa5IODeviceInstance CreateComplexIODeviceInstance(IAcfResource resource, IIsa5IODevice isa5DeviceType, int index)
      {
         var resourceIoCollectionProvider = resource as IIsa5IODeviceInstanceCollectionProvider;
         if (resourceIoCollectionProvider == null)
            return null;

         var complexDev = resourceIoCollectionProvider.CreateIoDeviceInstance();
         if (complexDev == null)
            return null;

         var order = FindNextOrder(resourceIoCollectionProvider);
         if (order == 0)
         {
            var ex = new NotSupportedException("Unable to find free order for new simple device");
            Logger.Error("Unable to find free order for new simple device");
            throw ex;
         }

         complexDev.Index = index;
         complexDev.IODevice = isa5DeviceType;
         complexDev.NbOfChannels = isa5DeviceType.NbMaxChannel;
         complexDev.Parent = resource;
         complexDev.Order = order;

         resourceIoCollectionProvider.IoDeviceInstances.Add(complexDev);

         return complexDev;
      }

      /// <summary>
      /// Only complex devices take part in the order numbering; simple devices are ignored.
      /// </summary>
      private static int FindNextOrder(IIsa5IODeviceInstanceCollectionProvider resIoCollectionProv)
      {
         // Orders already used by complex devices
         var col = from el in resIoCollectionProv.IoDeviceInstances
                   where el.IODevice.IsSimple == false
                   select el.Order;

         // Picks the smallest of 1 to 254 that is not in use; for example, orders {1, 2, 4} give
         // 3. When all 254 are used, FirstOrDefault yields 0, which the caller treats as no free
         // order.
         int nextOrder = Enumerable.Range(1, 254).Where(i => col.Count(n => n == i) == 0).FirstOrDefault();
         return nextOrder;
      }

      /// <summary>
      /// Gives every OEM parameter of the complex device type a value equal to its default.
      /// </summary>
      private static void CreateIODeviceOEMParam(IIsa5IODeviceInstance complexDevInstance)
      {
         var oemParams = complexDevInstance;
         foreach (var complexOEMParam in complexDevInstance.IODevice.OemParameters)
         {
            var newComplexOEMParValue = oemParams.CreateOemParameterValue();
            newComplexOEMParValue.Value = complexOEMParam.Default;
            newComplexOEMParValue.OemParameter = complexOEMParam;
            oemParams.OemParameterValues.Add(newComplexOEMParValue);
         }
      }

      /// <summary>
      /// Searches the target of the project's first configuration, or of the Micro800 device when
      /// no project is set. Returns the first IO device type with the given name and simplicity,
      /// and with this package and driver; null when none matches or the configuration or target is
      /// missing.
      /// </summary>
      public static IIsa5IODevice FindDeviceType(string strDevType, bool bIsSimple)
      {
         var isa5Conf = (acfCamProject == null) ?
            Micro800Utility.GetMicro800Device() as IIsa5Configuration :
            GetMicro800Config(acfCamProject);

         if (isa5Conf != null)
         {
            var device = isa5Conf.Info as IIsa5Target;
            if (device != null)
            {
               return device.GetCollectionsItems<IIsa5IODevice>().FirstOrDefault(c => c.IsSimple == bIsSimple && c.Name == strDevType && c.PackageName == Micro800Utility.PackageName && c.DriverName == Micro800Utility.DriverName);
            }
         }

         return null;
      }
      
      #endregion
      #region Utility functions

      /// <summary>
      /// Any value other than input, output included, maps to an "Out" name.
      /// </summary>
      private static string GetDeviceTypeNameString(int index, eExpansionIOAnalogDigital analogDigital)
      {
         if (index != (int)ExpansionIODeviceTypeConstants.eInputOutput.input)
         {
            if (analogDigital == eExpansionIOAnalogDigital.Analog)
               return "analogOut_EX";
            else
               return "digitOut_EX";
         }
         else
         {
            if (analogDigital == eExpansionIOAnalogDigital.Analog)
               return "analogIn_EX";
            else
               return "digitIn_EX";
         }
      }

      /// <summary>
      /// Builds both names for one channel. For example, input, Bool, parent 201 and channel 3 give
      /// "%IX201.1.3" and "_IO_Expansion_1_Digital_Input_4". Output, Int, parent 202 and channel 0
      /// give "%QW202.0.0" and "_IO_Expansion_2_Analog_Output_1". DeviceIndex is not used.
      /// </summary>
      public static void InitChannelName(Isa5Direction RefDirection, AcfStandardDataType DataType, int DeviceIndex, int ChannelIndex, out string wiringName, out string varName, int parentIndex)
      {
         wiringName = "%";
         varName = "_IO_";

         // Name the range the module belongs to:
         // embedded, plug-in or expansion.

         if (parentIndex > 200)
            varName += "Expansion_";
         else if (parentIndex > 100)
            varName += "Plugin";
         else
            varName += "Embedded";

         // Here we need to sub the deviceIndex to get 
         // the First Expansion IO slot to equal 1 for 
         // naming convention. Before it was the logical
         // slot, so the first slot was (201) - 200 = 1

         varName += (parentIndex - 201 + 1) + "_";

         // Any non-Bool type counts as analog in the variable name.
         if (DataType == AcfStandardDataType.Bool)
            varName += "Digital_";
         else
            varName += "Analog_";

         // A direction other than input or output adds no letter, and the resulting name then
         // fails NamingRegex.
         if (RefDirection == Isa5Direction.Input)
         {
            wiringName += "I";
            varName += "Input_";
         }
         else if (RefDirection == Isa5Direction.Output)
         {
            wiringName += "Q";
            varName += "Output_";
         }

         // The variable name counts channels from 1, while the wiring name keeps the zero-based
         // index.
         varName += (ChannelIndex + 1).ToString();

         // Appends the IEC size letter of the data type; a type not listed adds no letter.
         switch (DataType)
         {
            case AcfStandardDataType.Bool:
               wiringName += "X";
               break;

            case AcfStandardDataType.USInt:
            case AcfStandardDataType.Byte:
            case AcfStandardDataType.SInt:
               wiringName += "B";
               break;

            case AcfStandardDataType.UInt:
            case AcfStandardDataType.Word:
            case AcfStandardDataType.Int:
               wiringName += "W";
               break;

            case AcfStandardDataType.UDInt:
            case AcfStandardDataType.DWord:
            case AcfStandardDataType.Dint:
            case AcfStandardDataType.Real:
               wiringName += "D";
               break;

            case AcfStandardDataType.Date:
            case AcfStandardDataType.LWord:
            case AcfStandardDataType.Lint:
            case AcfStandardDataType.DT:
               wiringName += "L";
               break;

            case AcfStandardDataType.LReal:
               wiringName += "R";
               break;

            case AcfStandardDataType.Time:
               wiringName += "T";
               break;

            case AcfStandardDataType.String:
               wiringName += "S";
               break;

            case AcfStandardDataType.ULInt:
               wiringName += "U";
               break;
         }

         // The middle field is 1 for input and 0 for every other direction, which is the Simple
         // group that NamingRegex reads back.
         wiringName += parentIndex + "." + ((RefDirection == Isa5Direction.Input) ? "1" : "0") + "." + ChannelIndex;
      }

      /**
       * Translate the physical slot index to the logical slot index
       */
      public static int GetLogicalSlotIndex(int physicalSlotIndex)
      {
         // The translation itself is done by ExpansionIOUtility, using the expansion IO config
         // found by its GUID.
         ExpansionIOConfig config = DeviceInfo.Instance.FindObject<ExpansionIOConfig>(SuperTDBConstants.GUID_ExpansionIOConfig);
         return ExpansionIOUtility.GetExpansionIOLogicalSlotIndex(config, physicalSlotIndex);
      }

      /**
       * Translate the logical slot index to the physical slot index
       */
      public static int GetPhysicalSlotIndex(int logicalSlotIndex)
      {
         // Inverse of GetLogicalSlotIndex; GetExpansionIOModule uses it with a zero-based logical
         // index.
         ExpansionIOConfig config = DeviceInfo.Instance.FindObject<ExpansionIOConfig>(SuperTDBConstants.GUID_ExpansionIOConfig);
         return ExpansionIOUtility.GetExpansionIOPhysicalSlotIndex(config, logicalSlotIndex);
      }

      /// <summary>
      /// Moves a slot's devices from one logical slot to another by rewriting names and indexes.
      /// Power supplies are skipped, and a missing complex device at the old slot throws. For
      /// example, moving logical slot 0 to 1 turns "%IX201.1.3" into "%IX202.1.3".
      /// </summary>
      public static void RenameIOVariables(IExpansionIOModule ioModule, int logicalOldSlot, int logicalNewSlot)
      {
         if (ioModule == null)
            return;

         if (ExpansionIOUtility.IsExpansionPowerSupply((ushort)ioModule.ProductType))
            return;

         var complexIODevice = FindComplexDevice(logicalOldSlot);
         if (complexIODevice != null)
         {
            if (complexIODevice.IODevice.IsSimple == false)
            {              
               var simpleDevices = FindSimpleDevices(complexIODevice.Index);
               if (simpleDevices != null)
               {
                  var autoRenamePackage = Micro800Utility.GetAutoRenameService();
                  // The flag stays set for the whole loop over simple devices and is cleared after
                  // it.
                  if (autoRenamePackage != null)
                     autoRenamePackage.IsRenamingIOVariables = true;

                  foreach (var dev in simpleDevices.ToArray())         
                  {
                     // One batch per simple device; the finally block ensures StopBatchRename runs
                     // even if renaming throws.
                     if (autoRenamePackage != null)
                        autoRenamePackage.StartBatchRename();

                     try
                     {
                        // Channel numbers are read back from the existing wiring names, and names
                        // that do not match NamingRegex are skipped.
                        var channelIndexes = dev.DirectVariables.Cast<IIsa5IOSymbol>().Select(dv => NamingRegex.Match(dv.Name)).Where(m => m.Success).Select(m => int.Parse(m.Groups["Channel"].Value)).ToArray();
                        foreach (var i in channelIndexes)
                        {
                           string oldWiringName;
                           string oldVarName;
                           InitChannelName(dev.IODevice.Direction, dev.IODevice.DataType.StandardDataType, logicalOldSlot + 201, i, out oldWiringName, out oldVarName, logicalOldSlot + 201);

                           string newWiringName;
                           string newVarName;
                           InitChannelName(dev.IODevice.Direction, dev.IODevice.DataType.StandardDataType, logicalNewSlot + 201, i, out newWiringName, out newVarName, logicalNewSlot + 201);
                           // The new symbolic name is derived from the new wiring name, replacing
                           // the varName that InitChannelName produced.
                           newVarName = ((Isa5Library)Micro800CamLibrary.GetMicro800Document()).MakeNameFromWiringProtocol(newWiringName);

                           // A variable is found by its old wiring name or by its old default
                           // symbolic name.
                           var dirVar = dev.DirectVariables.Cast<IIsa5IOSymbol>().FirstOrDefault(dv => dv.Name == oldWiringName || dv.SymbolicVariable.Name == oldVarName);

                           if (dirVar != null)
                           {
                              dirVar.Name = newWiringName;
                              // Wired variables keep their symbolic name; only the wiring address
                              // changes.
                              if (dirVar.IsWired == false)
                              {
                                 if (dirVar.SymbolicVariable != null)
                                    dirVar.SymbolicVariable.Name = newVarName;
                              }
                           }
                        }
                     }
                     finally
                     {                  
                        if (autoRenamePackage != null)
                           autoRenamePackage.StopBatchRename();
                     }

                     // The index is updated after renaming, so FindSimpleDevices finds this device
                     // under the new slot.
                     dev.Index = logicalNewSlot + 201;
                  }

                  if (autoRenamePackage != null)
                     autoRenamePackage.IsRenamingIOVariables = false;
               }
            }

            complexIODevice.Index = logicalNewSlot + 201;
         }
         else
         {
            var ex = new NotSupportedException("Complex device is null or not complex");
            Logger.Error("Complex device is null or not complex");
            throw ex;
         }
      }

      private static IIOModuleManager GetIOModuleManager()
      {
         // Reads the IO module manager from the IO module keeper service of the CCW singleton.
         return ((IModuleKeeper)CCWSingleton.Instance.GetServiceProvider(CCWSingleton.Provider_IOModuleKeeper)).IOModuleMgr;
      }

      /// <summary>
      /// Takes a one-based logical slot id. For example, id 1 becomes logical index 0, is
      /// translated to physical index p, and is looked up as one-based slot p + 1. Slots beyond
      /// NumNEO give null. Otherwise the manager is asked for the module matching the slot's
      /// configured vendor, type, code and revision.
      /// </summary>
      private static IIOModule GetExpansionIOModule(IIOModuleManager ioMgr, int logicalSlotId)
      {      
         int physicalSlotIndex = ExpansionIODevice.GetPhysicalSlotIndex(logicalSlotId-1) + 1;
         if (physicalSlotIndex > SuperTDB.Instance.NumNEO)
            return null;

         ExpansionIOConfigElement element = ((IOObjectExpansion)CCWSingleton.Instance.GetDeviceInfo().FindObject<ExpansionIOConfig>(module => module.GetGuid() == SuperTDBConstants.GUID_ExpansionIOConfig).FindModule((UInt32)physicalSlotIndex)).ConfigElement;
         return ioMgr.GetIOModule(null, element.VendorID, element.ProductType, element.ProductCode, element.SeriesRev);
      }

      /// <summary>
      /// Parses the wiring names built by InitChannelName into direction, type letter, complex
      /// index, simple field and channel. For example, "%QW202.0.0" gives Complex 202, Simple 0 and
      /// Channel 0. The dot after Complex is optional.
      /// </summary>
      private static Regex NamingRegex = new Regex(@"\A%(?<Direction>I|Q)(?<DataType>[A-Z])(?<Complex>\d+)\.?(?<Simple>\d+)\.(?<Channel>\d+)\z");

      /**
         This will return true if the specified slot belongs to an expansion IO module, and that the specified channel is in the Status or Control range,
         and that the direction is correct (meaning for Output channels, Status doesn't exist for now). This way we can add the proper offset explicitly
         according to the right group for property get/set (To be used mainly by property getter).
         Return: 
            false if the direction is Output and it's a Status(doesn't exist for now) or 
                     the direction is Input and it's a Control (doesn't exist) or 
                     the channel is in an invalid range.
            true if the direction is Output and it's a Control --> output byte in the EDS information
                    the direction is Input and it's a Status --> input byte in the EDS information
      **/
      public static bool IsExpansionStatusOrControlVariable(int slotId, int channel, ref string nameString, ref int outputChannel, string direction)
      {
         // slotId is the one-based logical id expected by GetExpansionIOModule. For example, with
         // StatusOffset 4 and NumOfStatus 2, input channels 4 and 5 give "ST" and zero-based
         // channels 0 and 1. nameString and outputChannel are unchanged when the result is false.
         var module = GetExpansionIOModule(GetIOModuleManager(), slotId);
         if (module != null)
         {
            if (direction == "I" && (channel >= module.StatusOffset && channel <= (module.StatusOffset + module.NumOfStatus - 1)))
            {
               nameString = "ST";
               outputChannel = channel - module.StatusOffset;
               return true;
            }

            if (direction == "O" && (channel >= module.ControlOffset && channel <= (module.ControlOffset + module.NumOfControls - 1)))
            {
               nameString = "CO";
               outputChannel = channel - module.ControlOffset;
               return true;
            }

            return false;
         }

         return false;
      }

      /// <summary>
      /// True only when the slot has a complex device of the module's analog or digital type and
      /// has simple devices, each with the module's channel count for its direction. Every direct
      /// variable must also still carry the symbolic name derived from its wiring name. A false
      /// result makes UpdateIOWiringForExpansionIO rebuild the slot.
      /// </summary>
      public static bool IsSameDevice(IExpansionIOModule module, int physicalSlotIndex)
      {
         var complexDev = FindComplexDevice(GetLogicalSlotIndex(physicalSlotIndex));
         if (complexDev == null)
            return false;

         var deviceName = module.Type == eExpansionIOAnalogDigital.Analog ? "IOEX_Analog" : "IOEX_Digit";

         // check the complex device type
         if (complexDev.IODevice.Name != deviceName)
         {
            return false;
         }

         var simpleDevices = FindSimpleDevices(complexDev.Index);
         if (simpleDevices == null)
            return false;

         foreach (var simpleDevice in simpleDevices)
         {
            // Any direction other than input is compared with the output channel count.
            if (simpleDevice.IODevice.Direction == Isa5Direction.Input)
            {
               if (simpleDevice.NbOfChannels != module.NumInputChan)
               {
                  return false;
               }
            }
            else
            {
               if (simpleDevice.NbOfChannels != module.NumOutputChan)
               {
                  return false;
               }
            }

            var ioPoints = simpleDevice.DirectVariables.Cast<IIsa5IOSymbol>();
            if (ioPoints.Any())
            {
               foreach (var ioPoint in ioPoints)
               {
                  // With no document, nothing can be compared, and the slot is treated as changed.
                  var document = Micro800CamLibrary.GetMicro800Document();
                  if (document == null)
                  {
                     return false;
                  }

                  // make sure that one has been updated 
                  if (((Isa5Library)document).MakeNameFromWiringProtocol(ioPoint.Name) != ioPoint.SymbolicVariable.Name)
                  {
                     return false;
                  }
               }
            }
         }

         return true;
      }

      #endregion
   }

}
