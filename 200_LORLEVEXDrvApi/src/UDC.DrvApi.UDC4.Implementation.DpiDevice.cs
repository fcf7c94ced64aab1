/*
 * Adapts a DPI device node to the DeviceAccessUdc4 API, which works with plain integer ports,
 * ParameterID values and int result codes. The constructor takes one snapshot of the node's ports
 * and fills seven SortedList tables keyed by port number; six of them hold a RealVirtData pair per
 * port. Later getters and setters reach device data through the internal helpers in the Helpers
 * region (GetParDiag, GetDeviceInfo, GetNetworkIo, GetParameters, GetFileGroup, GetDpiPort,
 * GetFaults, GetRatingTable), which read those tables and refuse to work once the instance is
 * disposed. Public methods return the no-error code (some return a literal 0) on success and -1 on
 * failure, and often leave the device's message in m_strLastError. Live values go through
 * SynchronousRead/SynchronousWrite, while names, limits, scaling and support masks are taken from
 * cached or offline data.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using ZenmeTro;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter;
using LORLEVEX.ParameterComponents.View;
using LORLEVEX.ParameterComponents.ViewModel;
using LORLEVEX.Framework.UI;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.Framework.Interfaces;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.DPI.FileGroups;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.DPI.DeviceLanguage;
using LORLEVEX.Model.DPI.RatingTable;
using LORLEVEX.Model.DPI.StatusEvent;
using LORLEVEX.Model.DPI.ControlIo;
using LORLEVEX.Model.DPI.PeripheralPorts;

namespace LORLEVEX.DrvApi
{
    /// <summary>
    /// Nothing in this class rebuilds the per-port tables after construction, so a port that
    /// appears on the node later is not found by the lookup helpers. Clone makes a new instance
    /// whose constructor reads the node's ports again.
    /// </summary>
    public class DeviceAccessUdc4Dpi : DeviceAccessUdc4
    {
        /// <summary>
        /// The base node seen as an IDpiNode. The constructor throws when this cast fails, so every
        /// member can use it without a null check.
        /// </summary>
        private IDpiNode m_dpiNode;

        /// <summary>
        /// A copy of the node's port map taken at construction, keyed by port number 0 to 255.
        /// GetDpiPort and GetFaults range-check an int port before casting it to this byte key.
        /// </summary>
        internal SortedList<byte, IDpiPort> m_portModule;
        /// <summary>
        /// Each of these tables gets one RealVirtData entry for every port in m_portModule, with
        /// the byte key widened to int. An entry exists even when neither module carried that data;
        /// its Real and Virtual then stay null. GetPortsInUse reports the keys of this table.
        /// </summary>
        internal SortedList<int, RealVirtData<IDpiDeviceInfoClass>> m_portDeviceInfo;
        /// <summary>
        /// Parameters and diagnostics are kept in separate tables. GetParDiag picks the table from
        /// ParameterID.Diagnostic and then the real or virtual side from ParameterID.Virtual.
        /// </summary>
        internal SortedList<int, RealVirtData<IDpiParametersClass>> m_portParameters;
        internal SortedList<int, RealVirtData<IDpiDiagnosticsClass>> m_portDiagnostics;
        /// <summary>
        /// Control I/O objects per port. GetReference, GetLogicStatusAndFeedBack,
        /// SetLogicCommandAndReference and the reference/feedback info methods read them,
        /// preferring the real side.
        /// </summary>
        internal SortedList<int, RealVirtData<IDpiControlIoClass>> m_portNetworkIo;
        internal SortedList<int, RealVirtData<IDpiFileGroupsClass>> m_portFileGroup;
        internal SortedList<int, RealVirtData<IDpiRatingTableClass>> m_portRatingTable;

        /// <summary>
        /// Acquisition-update objects handed out by GetNewAcquisitionUpdate. Each one is removed
        /// again by AcquisitionUpdateDisposed when it raises Disposed, so the list only holds live
        /// updates.
        /// </summary>
        private List<ZenmeTro.IRAAcquisitionUpdate> m_UpdateClasses = new List<ZenmeTro.IRAAcquisitionUpdate>();

        /// <summary>
        /// Builds every lookup table in one pass over the ports. A plain Exception with no message
        /// is thrown when the base node is not an IDpiNode, so a wrong node type fails at
        /// construction and not in a later call.
        /// </summary>
        public DeviceAccessUdc4Dpi(IModule module, ZenmeTro.eClientApp clientApp)
            : base(module, clientApp)
        {
            m_dpiNode = m_BaseNode as IDpiNode;
            if (m_dpiNode == null)
            {
                throw new Exception();
            }

            // ToDictionary and the SortedList constructor both copy the pairs. Later additions or
            // removals in the node's Ports collection therefore do not reach this table, although
            // the IDpiPort objects themselves are shared.
            m_portModule = new SortedList<byte, IDpiPort>(m_dpiNode.Ports.ToDictionary(kvp => kvp.Key, kvp => kvp.Value));
            m_portDeviceInfo = new SortedList<int, RealVirtData<IDpiDeviceInfoClass>>();
            m_portParameters = new SortedList<int, RealVirtData<IDpiParametersClass>>();
            m_portDiagnostics = new SortedList<int, RealVirtData<IDpiDiagnosticsClass>>();
            m_portNetworkIo = new SortedList<int, RealVirtData<IDpiControlIoClass>>();
            m_portFileGroup = new SortedList<int, RealVirtData<IDpiFileGroupsClass>>();
            m_portRatingTable = new SortedList<int, RealVirtData<IDpiRatingTableClass>>();

            // Out variables reused for every typed lookup. A value is stored only inside the
            // success branch of its own TryGetValue, so data fetched for an earlier port is never
            // copied into a later port's holder.
            IDpiDeviceInfoClass dpiDeviceInfo;
            IDpiParametersClass dpiParameters;
            IDpiDiagnosticsClass dpiDiagnostics;
            IDpiControlIoClass dpiNetwokrIo;
            IDpiFileGroupsClass dpiFileGroup;
            IDpiRatingTableClass dpiRatings;
            //loosk at the connections between the sets of DPI data
            //Map to find hook ups between the various items
            foreach (KeyValuePair<byte, IDpiPort> port in m_portModule)
            {
                // An empty holder is added for every port before any assignment. The indexer
                // writes below therefore always find their key, and lookups for any known port
                // find an entry even when it carries no data.
                m_portDeviceInfo.Add(port.Key, new RealVirtData<IDpiDeviceInfoClass>()
                    {});
                m_portParameters.Add(port.Key, new RealVirtData<IDpiParametersClass>()
                    {});
                m_portDiagnostics.Add(port.Key, new RealVirtData<IDpiDiagnosticsClass>()
                    {});
                m_portNetworkIo.Add(port.Key, new RealVirtData<IDpiControlIoClass>()
                    {});
                m_portFileGroup.Add(port.Key, new RealVirtData<IDpiFileGroupsClass>()
                    {});
                m_portRatingTable.Add(port.Key, new RealVirtData<IDpiRatingTableClass>()
                    {});

                // A port may have a real module, a virtual module, both, or neither. Each side is
                // filled on its own, so a holder can end up with only one side set.
                if (port.Value.Real != null)
                {
                    IDpiModule real = port.Value.Real;
                    // The out variable's type decides which data object is requested, so the six
                    // calls on the same module fetch six different objects. Data the module lacks
                    // leaves that side of the holder null.
                    if (real.Data.TryGetValue(out dpiDeviceInfo))
                    {
                        m_portDeviceInfo[port.Key].Real = dpiDeviceInfo;
                    }
                    if (real.Data.TryGetValue(out dpiParameters))
                    {
                        m_portParameters[port.Key].Real = dpiParameters;
                    }
                    if (real.Data.TryGetValue(out dpiDiagnostics))
                    {
                        m_portDiagnostics[port.Key].Real = dpiDiagnostics;
                    }
                    if (real.Data.TryGetValue(out dpiNetwokrIo))
                    {
                        m_portNetworkIo[port.Key].Real = dpiNetwokrIo;
                    }
                    if (real.Data.TryGetValue(out dpiFileGroup))
                    {
                        m_portFileGroup[port.Key].Real = dpiFileGroup;
                    }
                    if (real.Data.TryGetValue(out dpiRatings))
                    {
                        m_portRatingTable[port.Key].Real = dpiRatings;
                    }
                }

                // The virtual module is searched with the same six lookups, filling the Virtual
                // side of the holders created above.
                if (port.Value.Virtual != null)
                {
                    IDpiModule virt = port.Value.Virtual;
                    if (virt.Data.TryGetValue(out dpiDeviceInfo))
                    {
                        m_portDeviceInfo[port.Key].Virtual = dpiDeviceInfo;
                    }
                    if (virt.Data.TryGetValue(out dpiParameters))
                    {
                        m_portParameters[port.Key].Virtual = dpiParameters;
                    }
                    if (virt.Data.TryGetValue(out dpiDiagnostics))
                    {
                        m_portDiagnostics[port.Key].Virtual = dpiDiagnostics;
                    }
                    if (virt.Data.TryGetValue(out dpiNetwokrIo))
                    {
                        m_portNetworkIo[port.Key].Virtual = dpiNetwokrIo;
                    }
                    if (virt.Data.TryGetValue(out dpiFileGroup))
                    {
                        m_portFileGroup[port.Key].Virtual = dpiFileGroup;
                    }
                    if (virt.Data.TryGetValue(out dpiRatings))
                    {
                        m_portRatingTable[port.Key].Virtual = dpiRatings;
                    }
                }
            }
        }

        /// <summary>
        /// Forwards a host read-only change as an access-mode change, but only while this instance
        /// is not disposed. A late notification from the host therefore cannot raise
        /// AccessModeChanged on a disposed object.
        /// </summary>
        private void m_udcHost_OnHostReadOnlyStatusChanged(object sender, EventArgs e)
        {
            if (!IsDisposed)
            {
                OnAccessModeChanged(e);
            }
        }

        /// <summary>
        /// Returns the base value unchanged. The device's own write permission is reported
        /// separately by IsDeviceReadOnly.
        /// </summary>
        public override bool ReadOnlyMode
        {
            get
            {
                return base.ReadOnlyMode;
            }
        }

        #region Gets

        /// <summary>
        /// Finds the port that holds this instance's base module. The isVirtual flag from GetPort
        /// is discarded, so a module found on the virtual side reports the same port number as a
        /// real one. When no port holds the module, both the out value and the return are -1.
        /// </summary>
        public override int GetPortValue(out int InitializePortValue)
        {
            bool isVirtual;
            IDpiPort port = m_dpiNode.GetPort(m_BaseModule, out isVirtual);
            if (port == null)
            {
                InitializePortValue = -1;
                return -1;
            }
            InitializePortValue = port.Number;
            return (int)LORLEVEX.DrvApi.Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Reads the current value through the scaled accessor and returns the bits from
        /// GetUIntToWrite cast to int. In the default unchecked context 0xFFFFFFFF comes back as
        /// -1. When GetParDiag cannot resolve the ID, -1 is returned and m_strLastError is left as
        /// it was.
        /// </summary>
        public override int GetParameterValue(ZenmeTro.ParameterID pid, out int nParameterValue)
        {
            nParameterValue = 0;
            IDpiBasicParameterItem parameter;

            if (!GetParDiag(pid, out parameter))
            {
                return -1;
            }

            //try to get current
            var cpResult = parameter.ScaledValue.SynchronousRead();
            if (!cpResult.Result.IsSuccess())
            {
                m_strLastError = cpResult.Result.Message;
                return -1;
            }

            // The uint-to-int cast keeps the bit pattern, e.g. 40000 stays 40000 and 4294967295
            // becomes -1.
            nParameterValue = (int)cpResult.Data.Value.GetUIntToWrite();

            return 0;
        }

        /// <summary>
        /// Writes the raw value through InternalValue. The datum is built with the parameter's own
        /// descriptor, so the data type comes from the device definition, not from the caller. A
        /// negative int becomes a large uint before Create sees it, e.g. -1 becomes 0xFFFFFFFF.
        /// </summary>
        public override int SetParameterValue(ZenmeTro.ParameterID pid, int nParameterValue)
        {
            IDpiBasicParameterItem parameter;

            if (!GetParDiag(pid, out parameter))
            {
                return -1;
            }

            var cpResult = parameter.InternalValue.SynchronousWrite(DpiParameterData.Create((uint)nParameterValue, parameter.Descriptor));

            if (!cpResult.IsSuccess())
            {
                m_strLastError = cpResult.Message;
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Reads the scaled value and chooses its text form. Indirect and extended-reference
        /// parameters give the numeric value formatted by double.ToString under the current
        /// culture; all other parameters use the datum's own formatted string.
        /// </summary>
        public override int GetParameterEngineerValueString(ZenmeTro.ParameterID pid, out string strParameterEngineerValue)
        {
            strParameterEngineerValue = string.Empty;
            IDpiBasicParameterItem parameter;
            if (!GetParDiag(pid, out parameter))
            {
                return -1;
            }

            //try to get current
            var cpResult = parameter.ScaledValue.SynchronousRead();
            if (!cpResult.Result.IsSuccess())
            {
                m_strLastError = cpResult.Result.Message;
                return -1;
            }

            // For indirect and extended-reference parameters the datum's string is not used; only
            // its numeric value is formatted.
            if (parameter.ExtendedDescriptor.IsIndirect() || parameter.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.ExtendedParameterRef))
            {
                strParameterEngineerValue = cpResult.Data.Value.GetValueAsDouble().ToString();
            }
            else
            {
                switch (parameter.Descriptor.ParameterType())
                {
                    // For the two bit-field types and for floats every space is removed from the
                    // datum's string, e.g. "0000 0001" becomes "00000001". Other types keep the
                    // string as formatted.
                    case DpiParameterType.Bool_16:
                    case DpiParameterType.Single:
                    case DpiParameterType.Bool_32:
                        strParameterEngineerValue = cpResult.Data.String.Replace(" ", string.Empty);
                        break;
                    default:
                        strParameterEngineerValue = cpResult.Data.String;
                        break;
                }
            }

            return 0;
        }

        /// <summary>
        /// The text is parsed against the scaled accessor first, so input the parameter's format
        /// rejects fails with the parse message before anything is sent. Only a successfully parsed
        /// datum is then written through the same scaled accessor.
        /// </summary>
        public override int SetParameterEngineerValueString(ZenmeTro.ParameterID pid, string strParameterEngineerValue)
        {
            IDpiBasicParameterItem parameter;
            if (!GetParDiag(pid, out parameter))
            {
                return -1;
            }

            Datum<DpiParameterData> data = null;
            // The parse is stamped with the current UTC time. A failed parse leaves data unusable,
            // which is why the write waits for this check.
            var cpResult = DataExtensions.TryGetData(parameter.ScaledValue, strParameterEngineerValue, DateTime.UtcNow, out data);
            if (!cpResult.IsSuccess())
            {
                m_strLastError = cpResult.Message;
                return -1;
            }

            var result = parameter.ScaledValue.SynchronousWrite(data.Value);

            if (!result.IsSuccess())
            {
                m_strLastError = result.Message;
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Converts a raw value to engineering text without a SynchronousRead. The int is wrapped
        /// as a raw datum, completed by GetFullInternalData and scaled by ConvertInternalToScaled.
        /// The result is then formatted with the same rules as GetParameterEngineerValueString, so
        /// both give the same text for the same raw value.
        /// </summary>
        public override int ConvertParameterInternalValueToEngineer(ZenmeTro.ParameterID pid, int nParameterValue, out string strParameterEngineerValue)
        {
            strParameterEngineerValue = string.Empty;
            IDpiBasicParameterItem parameter;

            if (!GetParDiag(pid, out parameter))
            {
                return -1;
            }

            // The int is reinterpreted as a uint and shaped by the parameter's descriptor, the
            // same way SetParameterValue builds its datum.
            DpiParameterData internalData = DpiParameterData.Create((uint)nParameterValue, parameter.Descriptor);

            Datum<DpiParameterData> internalResult = parameter.GetFullInternalData(internalData, MMDVType.Value, DateTime.UtcNow);
            Datum<DpiParameterData> scaledResult = parameter.ConvertInternalToScaled(internalResult, MMDVType.Value);

            if (parameter.ExtendedDescriptor.IsIndirect() || parameter.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.ExtendedParameterRef))
            {
                strParameterEngineerValue = scaledResult.Value.GetValueAsDouble().ToString();
            }
            else
            {
                switch (parameter.Descriptor.ParameterType())
                {
                    case DpiParameterType.Bool_16:
                    case DpiParameterType.Single:
                    case DpiParameterType.Bool_32:
                        strParameterEngineerValue = scaledResult.String.Replace(" ", string.Empty);
                        break;
                    default:
                        strParameterEngineerValue = scaledResult.String;
                        break;
                }
            }

            return 0;
        }

        /// <summary>
        /// Reverses ConvertParameterInternalValueToEngineer. The text is parsed against the scaled
        /// accessor, converted to internal form by TryConvertScaledToInternal, and returned as the
        /// GetUIntToWrite bits cast to int. Nothing is written to the device.
        /// </summary>
        public override int ConvertParameterEngineerValueStringToInternal(ZenmeTro.ParameterID pid, string strParameterEngineerValue, out int nParameterValue)
        {
            nParameterValue = 0;
            IDpiBasicParameterItem parameter;
            if (!GetParDiag(pid, out parameter))
            {
                return -1;
            }

            Datum<DpiParameterData> data = null;
            var cpResult = DataExtensions.TryGetData(parameter.ScaledValue, strParameterEngineerValue, DateTime.UtcNow, out data);
            if (!cpResult.IsSuccess())
            {
                m_strLastError = cpResult.Message;
                return -1;
            }

            Datum<DpiParameterData> converted;
            cpResult = parameter.TryConvertScaledToInternal(data, MMDVType.Value, out converted);
            // The conversion counts as done whenever a converted datum with a value came back. The
            // returned result only supplies the error text for the failure case.
            if ((converted == null) || (converted.Value == null))
            {
                //something went wrong with conversion
                m_strLastError = cpResult.Message;
                return -1;
            }

            nParameterValue = (int)converted.Value.GetUIntToWrite();
            return 0;
        }

        /// <summary>
        /// Sends one explicit message to a port and hands the reply payload back through the same
        /// ref parameters. nService 0 means a DPI set and any other value means a get. On success
        /// DataArray is replaced by a new array and nDataSize becomes the payload length; on
        /// failure both are left as passed in.
        /// </summary>
        public override int SendGeneric(int nPortValue, bool bPortIsVirtual, int nService, int nClass, int nInstance, int nAttribute, ref byte[] DataArray, ref int nDataSize)
        {
            List<byte> messageData = new List<byte>();

            //just do what we need
            if (nDataSize > 0)
            {
                messageData.AddRange(DataArray);
                // Cuts the payload to nDataSize bytes. E.g. a 20-byte DataArray with nDataSize 8
                // drops bytes 8 to 19 and sends 8 bytes. With nDataSize 30 all 20 bytes are sent,
                // without padding.
                if (nDataSize < messageData.Count)
                {
                    messageData.RemoveRange(nDataSize, messageData.Count - nDataSize);
                }
            }

            // The casts narrow caller ints to the message field sizes: port, class and attribute
            // to a byte, and instance to a ushort. The port also selects the real or virtual path
            // through bPortIsVirtual.
            DpiMessage requests = new DpiMessage()
            {
                Path = DpiParsing.GetMessagePath((byte)nPortValue, bPortIsVirtual),
                ServiceType = (nService == 0) ? DpiService.DpiSet : DpiService.DpiGet,
                Priority = MessagePriority.Normal,
                ClassNumber = (byte)nClass,
                InstanceNumber = (ushort)nInstance,
                AttributeNumber = (byte)nAttribute,
                ServiceData = messageData.ToArray()
            };

            //execute synchronous
            var cpResult = m_dpiNode.SendGeneric(requests);

            // A transport failure stops here, before the reply is parsed.
            if (!cpResult.Result.IsSuccess())
            {
                m_strLastError = cpResult.Result.Message;
                return -1;
            }

            int responseOffset = 0;
            // InterpretBaseDpi judges the reply's own status and sets responseOffset to where the
            // payload starts. Only the bytes after that offset go back to the caller.
            Result result = DpiParsing.InterpretBaseDpi(cpResult, ref responseOffset);

            if (!result.IsSuccess())
            {
                m_strLastError = result.Message;
                return -1;
            }

            // E.g. a 12-byte reply with offset 4 gives nDataSize 8 and a 129-byte DataArray, with
            // reply bytes 4 to 11 copied to positions 0 to 7 and the rest zero. A 200-byte payload
            // gets a 200-byte array.
            nDataSize = cpResult.Data.Length - responseOffset;
            DataArray = new byte[Math.Max(129, nDataSize)];
            Buffer.BlockCopy(cpResult.Data, responseOffset, DataArray, 0, nDataSize);

            return 0;
        }

        /// <summary>
        /// Translates the port's product support mask into the flat ProductOptionSupportBits
        /// structure, one HasFlag test per field. Virtual requests are refused up front, and the
        /// data comes from whichever side GetDeviceInfo picks, real first.
        /// </summary>
        public override int GetPortDeviceSupportBits(int nPortValue, bool bVirtual, out ProductOptionSupportBits supportBits)
        {
            supportBits = new ProductOptionSupportBits();
            if (bVirtual)
            {
                //need to error check that there is a virtual port
                //This is a serious issue when the port is forced virtual to offline personalities
                return -1;
            }

            IDpiDeviceInfoClass device;
            if (!GetDeviceInfo(nPortValue, out device))
            {
                //need to error check for the case when the port exists but not this information
                //This is a serious issue when the port is forced virtual to offline personalities
                return -1;
            }

            // A device without a module id is refused because DeviceIsPeripheral below needs its
            // family code.
            DraroVioId id = device.Owner.ModuleId;
            if (id == null)
            {
                return -1;
            }

            // The mask is the cached Data value of SupportBits, not a fresh SynchronousRead.
            var supportMask = device.SupportBits.Data.Value;
            supportBits.AlarmClassSupported = supportMask.HasFlag(DpiProductSupportOptions.AlarmObj);
            supportBits.AlarmDataSupported = supportMask.HasFlag(DpiProductSupportOptions.AlarmData);
            supportBits.ApplicationSetClassSupported = supportMask.HasFlag(DpiProductSupportOptions.ApplicationSetObj);
            // BitEnumClassSupported and EnumClassSupported are both taken from the EnhancedEnumObj
            // flag, so the two always match.
            supportBits.BitEnumClassSupported = supportMask.HasFlag(DpiProductSupportOptions.EnhancedEnumObj);
            supportBits.CommonLogicStatusRedefSupported = supportMask.HasFlag(DpiProductSupportOptions.CmnLgcSts_2_3_Redifine);
            supportBits.ConfigurationClassSupported = supportMask.HasFlag(DpiProductSupportOptions.ConfigurationObj);
            supportBits.CustomDeviceFunctionSupported = supportMask.HasFlag(DpiProductSupportOptions.CustomizedDevice); ;
            // Family code 0x00 or 0xFF marks the device as peripheral even when the mask lacks the
            // DeviceIsPeripheral flag.
            supportBits.DeviceIsPeripheral = (id.FamilyCode == 0x00) || (id.FamilyCode == 0xFF) || supportMask.HasFlag(DpiProductSupportOptions.DeviceIsPeripheral);
            supportBits.DeviceSerialNumberSupported = supportMask.HasFlag(DpiProductSupportOptions.DeviceSerialNumber);
            supportBits.DiagnosticClassSupported = supportMask.HasFlag(DpiProductSupportOptions.DiagnosticObj);
            supportBits.DPI_FunctionKeySupported = supportMask.HasFlag(DpiProductSupportOptions.FunctionKeyObj);
            supportBits.DPI_LED_StatusSupported = supportMask.HasFlag(DpiProductSupportOptions.LedStatusObj);
            supportBits.DPI_LimitsSupported = supportMask.HasFlag(DpiProductSupportOptions.LimitsObj);
            supportBits.EnumClassSupported = supportMask.HasFlag(DpiProductSupportOptions.EnhancedEnumObj);
            supportBits.ExtendedOptionBitsSupported = supportMask.HasFlag(DpiProductSupportOptions.ExtendedProductOptions);
            supportBits.FamilyCodeListSupported = supportMask.HasFlag(DpiProductSupportOptions.FamilyCodeListAttribute);
            supportBits.FaultDataSupported = supportMask.HasFlag(DpiProductSupportOptions.FaultData);
            supportBits.FlashClassSupported = supportMask.HasFlag(DpiProductSupportOptions.FlashObj);
            supportBits.FlashObjectSupportsStatus = supportMask.HasFlag(DpiProductSupportOptions.FlashObjSupportsStsText);
            supportBits.FW_UUID_Supported = supportMask.HasFlag(DpiProductSupportOptions.CustomerFirmwareUuid);
            supportBits.GroupClassSupported = supportMask.HasFlag(DpiProductSupportOptions.GroupObj);
            supportBits.HelpTextClassSupported = supportMask.HasFlag(DpiProductSupportOptions.HelpTextObj);
            supportBits.InBootMode = supportMask.HasFlag(DpiProductSupportOptions.DeviceInBootMode);
            supportBits.LanguageCodeListSupported = supportMask.HasFlag(DpiProductSupportOptions.LanguageCode_ReadOnly);
            supportBits.LinkTableSupported = supportMask.HasFlag(DpiProductSupportOptions.ParmSupportsLinks);
            // Bit 27 has no named enum member, so it is tested through a value built from 1ul <<
            // 27, which is 0x08000000.
            supportBits.LoBit27_DPI_Bit27 = supportMask.HasFlag((DpiProductSupportOptions)(1ul << 27));
            supportBits.LongHelpTextSupported = supportMask.HasFlag(DpiProductSupportOptions.LongHelpText);
            supportBits.MFG_DataClassSupported = supportMask.HasFlag(DpiProductSupportOptions.ManufactureDataAccessObj);
            supportBits.MultipleUserSetsSupported = supportMask.HasFlag(DpiProductSupportOptions.UserSets);
            supportBits.MV_StartupSelectionSupported = supportMask.HasFlag(DpiProductSupportOptions.MedVltStrt_CondInstance);
            supportBits.MV_StartupUsesConditionals = supportMask.HasFlag(DpiProductSupportOptions.MedVltStart_Conditionals);
            supportBits.MVStartupClassSupported = supportMask.HasFlag(DpiProductSupportOptions.MediumVltStartupObj);
            supportBits.NVS_CommandSelectSupported = supportMask.HasFlag(DpiProductSupportOptions.ParmNvsCommandSelection);
            supportBits.NVS_RecallRequired = supportMask.HasFlag(DpiProductSupportOptions.ParmNvsRecall);
            supportBits.NVS_SaveRequired = supportMask.HasFlag(DpiProductSupportOptions.ParmRequireNvsSave);
            supportBits.OnlyAlarmInst1Supported = supportMask.HasFlag(DpiProductSupportOptions.Alarm_OnlyInstance1); ;
            supportBits.OnlyFaultInst1Supported = supportMask.HasFlag(DpiProductSupportOptions.Fault_OnlyInstance1);
            supportBits.ParameterAccess_PW_Supported = supportMask.HasFlag(DpiProductSupportOptions.Parm_Access_PasswordAttr);
            supportBits.ParameterAliasSupported = supportMask.HasFlag(DpiProductSupportOptions.ParameterAliases);
            supportBits.ParameterErrorClassSupported = supportMask.HasFlag(DpiProductSupportOptions.ParmProcessError);
            supportBits.ParameterMax_PW_ValSupported = supportMask.HasFlag(DpiProductSupportOptions.Parm_Max_PasswordValue);
            supportBits.PasswordClassSupported = supportMask.HasFlag(DpiProductSupportOptions.PasswordObj);
            supportBits.PeripheralCtrlSourceSelParam = supportMask.HasFlag(DpiProductSupportOptions.PeriphSelParmList);
            supportBits.PeripheralRefFdbkSupported = supportMask.HasFlag(DpiProductSupportOptions.PeriphClassReference);
            supportBits.ProcessDisplayBarGraphSupported = supportMask.HasFlag(DpiProductSupportOptions.ProcessDisplayBarGraph);
            supportBits.ProcessDisplayClassSupported = supportMask.HasFlag(DpiProductSupportOptions.ProcessDisplayObj);
            supportBits.RealTimeClockSupported = supportMask.HasFlag(DpiProductSupportOptions.TimeObjSupportsRTC);
            supportBits.ResetCommandSupported = supportMask.HasFlag(DpiProductSupportOptions.Reset);
            supportBits.RouterClassSupported = supportMask.HasFlag(DpiProductSupportOptions.RouterObj_Routing);
            supportBits.SelectionObjectClassSupported = supportMask.HasFlag(DpiProductSupportOptions.SelectionObj);
            supportBits.SmartListFunctionSupported = supportMask.HasFlag(DpiProductSupportOptions.SmartListFunction);
            supportBits.SpeedProfileClassSupported = supportMask.HasFlag(DpiProductSupportOptions.SpeedProfileObj);
            supportBits.StartupClassSupported = supportMask.HasFlag(DpiProductSupportOptions.StartupObj);
            supportBits.StatusListFunctionSupported = supportMask.HasFlag(DpiProductSupportOptions.StatusListFunction);
            supportBits.TechSupportTextSupported = supportMask.HasFlag(DpiProductSupportOptions.TechSupportLine_1_2);
            supportBits.TimeClassSupported = supportMask.HasFlag(DpiProductSupportOptions.TimeObj);
            supportBits.TrendClassSupported = supportMask.HasFlag(DpiProductSupportOptions.TrendObj);
            supportBits.UserSetAccessSupported = supportMask.HasFlag(DpiProductSupportOptions.UserSet_PeripheralInst);
            supportBits.UserSetTextFunctionSupported = supportMask.HasFlag(DpiProductSupportOptions.WritableUserSetText);
            supportBits.WritableStatusListSupported = false; // not supported anymore
            supportBits.WriteLongHelpTextSupported = supportMask.HasFlag(DpiProductSupportOptions.WritableLongHelpText);
            supportBits.WriteSmartListFunctionSupported = false; // not supported anymore
            supportBits.WriteTrendFileSupported = supportMask.HasFlag(DpiProductSupportOptions.Trend_WriteFileSize);
            supportBits.XferBetweenUserSetsSupported = supportMask.HasFlag(DpiProductSupportOptions.UserSet_NoActiveNeeded);

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Works like GetPortDeviceSupportBits, but on the cached extended mask and without the
        /// module-id check, so a device lacking an id still reports its extended bits.
        /// </summary>
        public override int GetPortDeviceExtendedSupportBits(int nPortValue, bool bVirtual, out ExtendedProductOptionSupportBits extendedSupportBits)
        {
            extendedSupportBits = new ExtendedProductOptionSupportBits();
            if (bVirtual)
            {
                //need to error check that there is a virtual port
                //This is a serious issue when the port is forced virtual to offline personalities
                return -1;
            }

            IDpiDeviceInfoClass device;
            if (!GetDeviceInfo(nPortValue, out device))
            {
                //need to error check for the case when the port exists but not this information
                //This is a serious issue when the port is forced virtual to offline personalities
                return -1;
            }

            // Cached data only; no device read is issued for the extended mask.
            var extendedSupportMask = device.ExtendedSupportBits.Data.Value;
            extendedSupportBits.CIPAccessObjectSupported = extendedSupportMask.HasFlag(DpiProductExtendedSupportOptions.DeviceLogix_ViaNativeCip);
            extendedSupportBits.CIPSafetySupported = extendedSupportMask.HasFlag(DpiProductExtendedSupportOptions.CipSafety);
            extendedSupportBits.DeviceHasRealObjects = extendedSupportMask.HasFlag(DpiProductExtendedSupportOptions.RealObjects);
            extendedSupportBits.DeviceHasVirtualObjects = extendedSupportMask.HasFlag(DpiProductExtendedSupportOptions.VirtualObjects);
            extendedSupportBits.DeviceLogixSupported = extendedSupportMask.HasFlag(DpiProductExtendedSupportOptions.DeviceLogix);
            extendedSupportBits.DeviceObjectKeySupported = extendedSupportMask.HasFlag(DpiProductExtendedSupportOptions.ObjectKeyInfo);
            extendedSupportBits.DPI_IO_ReferenceObjectSupported = extendedSupportMask.HasFlag(DpiProductExtendedSupportOptions.IO_ReferenceObj);
            extendedSupportBits.DPI_RAM_ParameterValueSupported = extendedSupportMask.HasFlag(DpiProductExtendedSupportOptions.ParmRamValueInstance);
            extendedSupportBits.InternationalStringsSupported = extendedSupportMask.HasFlag(DpiProductExtendedSupportOptions.InternationalStrings);
            extendedSupportBits.PortVerificationObjectSupported = extendedSupportMask.HasFlag(DpiProductExtendedSupportOptions.PortVerificationObj);
            extendedSupportBits.RatingTableObjectSupported = extendedSupportMask.HasFlag(DpiProductExtendedSupportOptions.RatingTableObj);
            extendedSupportBits.SafetyObjectsSupported = extendedSupportMask.HasFlag(DpiProductExtendedSupportOptions.SafetyObj);
            extendedSupportBits.SecurityAwareDevice = extendedSupportMask.HasFlag(DpiProductExtendedSupportOptions.SecurityAware);
            extendedSupportBits.SecurityEnabledDevice = extendedSupportMask.HasFlag(DpiProductExtendedSupportOptions.Obsolete_FactoryTalk);
            extendedSupportBits.UnhiddenParameterListSupported = false; // not supported anymore
            extendedSupportBits.VirtualAccessSupported = extendedSupportMask.HasFlag(DpiProductExtendedSupportOptions.VirtualAccess_Router);

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Creates a new instance on the same module and client application. Its constructor runs
        /// again and rebuilds every per-port table from the node's current ports; the tracked
        /// acquisition updates are not carried over.
        /// </summary>
        public override ZenmeTro.DeviceAccess Clone()
        {
            return new DeviceAccessUdc4Dpi(m_BaseModule, ClientAppType);
        }

        /// <summary>
        /// Writes true to ClearEvent of the first status-event item in the port's default module.
        /// The port is taken straight from the node's live Ports collection rather than from the
        /// m_portModule copy, and a failure returns -1 without saving the result message.
        /// </summary>
        public override int ClearDeviceFaultOrEvent(int nPortValue)
        {
            //Send standard clear command
            var result = m_dpiNode.Ports[(byte)nPortValue].DefaultModule.StatusEvent.Items[0].ClearEvent.SynchronousWrite(true);

            if (!result.IsSuccess())
            {
                return -1;
            }

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Finds the first status-event item through GetFaults, then writes true to its
        /// ClearEventQueue. On failure the device message is kept in m_strLastError before -1 is
        /// returned.
        /// </summary>
        public override int ClearDeviceFaultOrEventQueue(int nPortValue)
        {
            IDpiStatusEventItem statusObject;
            if (!GetFaults(nPortValue, out statusObject))
            {
                return -1;
            }

            //Send standard clear command
            var result = statusObject.ClearEventQueue.SynchronousWrite(true);

            if (!result.IsSuccess())
            {
                m_strLastError = result.Message;
            }

            if (!result.IsSuccess())
            {
                return -1;
            }

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Reads the brand from the port's BasicId, which comes from the port object itself and
        /// needs no device-info data. A port missing from m_portModule, or one without an id,
        /// returns -1 with nBrandCode left at 0.
        /// </summary>
        public override int GetBrandCode(int nPortValue, out int nBrandCode)
        {
            nBrandCode = 0;
            IDpiPort port;
            if (!GetDpiPort(nPortValue, out port))
            {
                return -1;
            }

            DraroVioId id = port.BasicId;
            if (id == null)
            {
                return -1;
            }

            nBrandCode = (int)id.BrandCode;

            return 0;
        }

        /// <summary>
        /// Same lookup as GetBrandCode, returning the configuration code from BasicId.
        /// </summary>
        public override int GetConfigCode(int nPortValue, out int nConfigCode)
        {
            nConfigCode = 0;
            IDpiPort port;
            if (!GetDpiPort(nPortValue, out port))
            {
                return -1;
            }

            DraroVioId id = port.BasicId;
            if (id == null)
            {
                return -1;
            }

            nConfigCode = id.ConfigCode;

            return 0;
        }

        /// <summary>
        /// Finds which port of this node holds the currently connected module. Having no connected
        /// module, or a connected module on no port of this node, is a normal outcome: it reports
        /// -1 and returns 0, not an error.
        /// </summary>
        public override int GetConnectedPortValue(out int nConnectedPortValue)
        {
            //is there a connected module?
            if (m_dpiNode.ConnectedModule.IsNull())
            {
                nConnectedPortValue = -1;
                return 0; //no connection, no error
            }

            bool isVirtual;
            // The virtual flag is ignored, so a connection to either side of a port reports that
            // port's number.
            IDpiPort port = m_dpiNode.GetPort(m_dpiNode.ConnectedModule, out isVirtual);
            if (port == null)
            {
                nConnectedPortValue = -1;
                return 0; //no connection, no error
            }

            nConnectedPortValue = port.Number;

            return 0;
        }

        /// <summary>
        /// Same lookup as GetBrandCode, returning the custom code from BasicId.
        /// </summary>
        public override int GetCustomCode(int nPortValue, out int nCustomCode)
        {
            nCustomCode = 0;
            IDpiPort port;
            if (!GetDpiPort(nPortValue, out port))
            {
                return -1;
            }

            DraroVioId id = port.BasicId;
            if (id == null)
            {
                return -1;
            }

            nCustomCode = id.CustomCode;

            return 0;
        }

        /// <summary>
        /// Only the major part of CustomVersion is returned, e.g. a custom version 3.2 gives 3.
        /// </summary>
        public override int GetCustomRev(int nPortValue, out int nCustomRev)
        {
            nCustomRev = 0;
            IDpiPort port;
            if (!GetDpiPort(nPortValue, out port))
            {
                return -1;
            }

            DpiId id = port.BasicId;
            if (id == null)
            {
                return -1;
            }

            nCustomRev = id.CustomVersion.Major;

            return 0;
        }

        /// <summary>
        /// Builds a real, non-diagnostic ParameterID and reuses GetFullParameterDescription, which
        /// also reads the live value, then keeps only the descriptor part. A reserved parameter
        /// number succeeds with the all-false attributes and the unsigned 16-bit type that
        /// GetNonValueOnlineParameterInfo fills in.
        /// </summary>
        public override int GetDescriptorAttributes(
            int nPortValue, 
            int nParameterNumber, 
            out structParameterDescriptorAttributes DescriptorAttributes)
        {
            DescriptorAttributes = new structParameterDescriptorAttributes();
            structFullParameterInfo fullInfo;
            int retVal = GetFullParameterDescription(new ZenmeTro.ParameterID(nPortValue, nParameterNumber, ZenmeTro.ParameterType.RealParameter),
                out fullInfo);

            if (retVal != (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR)
            {
                return retVal;
            }

            DescriptorAttributes = fullInfo.descriptorAttributes;

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Returns the cached configuration text of the device info that GetDeviceInfo picks, real
        /// first; no device read is issued.
        /// </summary>
        public override int GetDeviceConfigurationText(int nPortValue, out string strConfigurationText)
        {
            strConfigurationText = string.Empty;
            IDpiDeviceInfoClass device;
            if (!GetDeviceInfo(nPortValue, out device))
            {
                return -1;
            }

            strConfigurationText = device.ConfigText;

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Returns the cached family text, chosen the same way as the configuration text.
        /// </summary>
        public override int GetDeviceFamilyText(int nPortValue, out string strFamilyText)
        {
            strFamilyText = string.Empty;
            IDpiDeviceInfoClass device;
            if (!GetDeviceInfo(nPortValue, out device))
            {
                return -1;
            }

            strFamilyText = device.FamilyText;

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Unlike the family and configuration texts, the status text is read from the device on
        /// every call, and a failed read keeps its message in m_strLastError.
        /// </summary>
        public override int GetDeviceStatusText(int nPortValue, out string strStatusText)
        {
            strStatusText = string.Empty;
            IDpiDeviceInfoClass device;
            if (!GetDeviceInfo(nPortValue, out device))
            {
                return -1;
            }

            var result = device.StatusText.SynchronousRead();

            if (!result.Result.IsSuccess())
            {
                m_strLastError = result.Result.Message;
                return -1;
            }

            strStatusText = result.Data.Value;

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Reads the user text from the device on each call and returns the value from the read's
        /// data.
        /// </summary>
        public override int GetDeviceUserText(int nPortValue, out string strDeviceUserText)
        {
            strDeviceUserText = string.Empty;
            IDpiDeviceInfoClass device;
            if (!GetDeviceInfo(nPortValue, out device))
            {
                return -1;
            }

            var result = device.UserText.SynchronousRead();

            strDeviceUserText = result.Data.Value;

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// A null ParameterID is a normal "does not exist" answer with the no-error code, while a
        /// number that GetParDiag cannot resolve returns -1. A resolved parameter counts as absent
        /// when its descriptor has the Hidden flag.
        /// </summary>
        public override int GetDoesParameterExists(ZenmeTro.ParameterID parameterID, out bool bDoesExist)
        {
            bDoesExist = false;
            if (parameterID.IsNull())
            {
                return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
            }

            IDpiBasicParameterItem parameter;
            if (!GetParDiag(parameterID, out parameter))
            {
                return -1;
            }

            bDoesExist = !parameter.Descriptor.HasFlag(DpiParameterDescriptor.Hidden);

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Only parameters that implement IDpiBasicParameterItemEnum have texts, looked up by the
        /// value as a byte key. A missing key returns -1 with strEnumText set by TryGetValue.
        /// </summary>
        public override int GetEnumText(ZenmeTro.ParameterID parameterID, int nEnumValue, out string strEnumText)
        {
            strEnumText = string.Empty;
            IDpiBasicParameterItem parameter;
            if (!GetParDiag(parameterID, out parameter))
            {
                return -1;
            }

            IDpiBasicParameterItemEnum enumParameter = parameter as IDpiBasicParameterItemEnum;
            if (enumParameter == null)
            {
                return -1;
            }

            // The value must fit a byte before the cast. E.g. 300 is rejected here rather than
            // wrapping to 44 and returning the text for 44.
            if ((nEnumValue < byte.MinValue) || (nEnumValue > byte.MaxValue))
            {
                return -1;
            }

            if (!enumParameter.EnumValues.TryGetValue((byte)nEnumValue, out strEnumText))
            {
                return -1;
            }

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Same lookup as GetBrandCode, returning the family code from BasicId.
        /// </summary>
        public override int GetFamilyCode(int nPortValue, out int nFamilyCode)
        {
            nFamilyCode = 0;
            IDpiPort port;
            if (!GetDpiPort(nPortValue, out port))
            {
                return -1;
            }

            DraroVioId id = port.BasicId;
            if (id == null)
            {
                return -1;
            }

            nFamilyCode = id.FamilyCode;

            return 0;
        }

        /// <summary>
        /// Only real parameters have their files counted; any other type succeeds with a count of
        /// 0. A file group that is unsupported, or whose InitResult still reads Math2.Version0,
        /// also gives 0 rather than an error.
        /// </summary>
        public override int GetFileCount(int nPortValue, ZenmeTro.ParameterType Type, out int nFileCount)
        {
            nFileCount = 0;

            if(Type != ZenmeTro.ParameterType.RealParameter)
            {
                return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
            }

            IDpiFileGroupsClass fileGroups;
            if (!GetFileGroup(nPortValue, Type, out fileGroups))
            {
                return -1;
            }


            // GetFileGroup succeeds with a null object when the port has no real file-group data,
            // so this test keeps that case at a count of 0.
            if (fileGroups != null)
            {
                if (fileGroups.IsSupported && (fileGroups.InitResult.InitializedTo != Math2.Version0))
                {
                    nFileCount = fileGroups.Files.Count;
                }
            }

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Picks the real or virtual file group by Type and looks the file up by its number as a
        /// ushort key. An unknown number returns -1.
        /// </summary>
        public override int GetFileName(int nPortValue, ZenmeTro.ParameterType Type, int nFileNumber, out string strFileName)
        {
            strFileName = string.Empty;

            IDpiFileGroupsClass fileGroups;
            if (!GetFileGroup(nPortValue, Type, out fileGroups))
            {
                return -1;
            }

            IDpiFileItem item;
            if (!fileGroups.Files.TryGetValue((ushort)nFileNumber, out item))
            {
                return -1;
            }

            strFileName = item.Name;

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Combines the descriptive fields from GetNonValueOnlineParameterInfo with one synchronous
        /// read of the internal value. That first call also checks the number, so a GetParDiag
        /// failure here means a reserved parameter, whose description is returned as success with
        /// nValue 0.
        /// </summary>
        public override int GetFullParameterDescription(ZenmeTro.ParameterID parameterID, out structFullParameterInfo structFullParameter)
        {
            //first get the values which are on-line only.  This will also error check the parameter if it exists
            int retVal = GetNonValueOnlineParameterInfo(parameterID, out structFullParameter);
            if (retVal != (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR)
            {
                return retVal;
            }

            //If the parameter is a reserved, then we are complete
            IDpiBasicParameterItem parameter;
            if (!GetParDiag(parameterID, out parameter))
            {
                return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
            }

            //now get the actual values
            var result = parameter.InternalValue.SynchronousRead();
            if (!result.Result.IsSuccess())
            {
                m_strLastError = result.Result.Message;
                return -1;
            }

            // nValue holds the raw bits cast to int, e.g. an unsigned 40000 stays 40000 while
            // 0xFFFFFFFF becomes -1.
            structFullParameter.nValue = (int)result.Data.Value.GetUIntToWrite();
            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Copies the online description into the offline struct field by field. Every
        /// ...ParameterInstance field, nFormulaNumber and nHelpInstance are set to 0 instead of
        /// being looked up, and nLinkValue and the next/previous numbers are not copied. Because
        /// the online call is used, the live value is read here too.
        /// </summary>
        public override int GetFullParameterOfflineDescription(ZenmeTro.ParameterID parameterID, out structFullParameterOfflineInfo structFullParameterOffline)
        {
            structFullParameterOffline = new structFullParameterOfflineInfo();
            structFullParameterInfo fullParameter;

            int retVal = GetFullParameterDescription(parameterID, out fullParameter);
            if (retVal != (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR)
            {
                return retVal;
            }

            structFullParameterOffline.descriptorAttributes = fullParameter.descriptorAttributes;
            structFullParameterOffline.Exists_Valid = fullParameter.Exists_Valid;
            structFullParameterOffline.extendedDescriptorAttributes = fullParameter.extendedDescriptorAttributes;
            structFullParameterOffline.nBase = fullParameter.nBase;
            structFullParameterOffline.nBaseParameterInstance = 0;
            structFullParameterOffline.nDefaultValue = fullParameter.nDefaultValue;
            structFullParameterOffline.nDefautParameterInstance = 0;
            structFullParameterOffline.nDivisor = fullParameter.nDivisor;
            structFullParameterOffline.nDivisorParameterInstance = 0;
            structFullParameterOffline.nFormulaNumber = 0;
            structFullParameterOffline.nHelpInstance = 0;
            structFullParameterOffline.nMaxParameterInstance = 0;
            structFullParameterOffline.nMaxValue = fullParameter.nMaxValue;
            structFullParameterOffline.nMinParameterInstance = 0;
            structFullParameterOffline.nMinValue = fullParameter.nMinValue;
            structFullParameterOffline.nMultiplier = fullParameter.nMultiplier;
            structFullParameterOffline.nMultiplierParameterInstance = 0;
            structFullParameterOffline.nOffset = fullParameter.nOffset;
            structFullParameterOffline.nOffsetParameterInstance = 0;
            structFullParameterOffline.nValue = fullParameter.nValue;
            structFullParameterOffline.strName = fullParameter.strName;
            structFullParameterOffline.strUnit = fullParameter.strUnit;

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// File and group numbers are dictionary keys, not positions, so numbering with gaps is
        /// followed exactly. An unknown file number returns -1.
        /// </summary>
        public override int GetGroupCount(int nPortValue, ZenmeTro.ParameterType Type, int nFileNumber, out int nGroupCount)
        {
            nGroupCount = 0;
            IDpiFileGroupsClass fileGroups;
            if (!GetFileGroup(nPortValue, Type, out fileGroups))
            {
                return -1;
            }

            IDpiFileItem item;
            if (!fileGroups.Files.TryGetValue((ushort)nFileNumber, out item))
            {
                return -1;
            }

            nGroupCount = item.Groups.Count;
            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Walks port, file group, file and group by key; a miss at any level returns -1 with an
        /// empty name.
        /// </summary>
        public override int GetGroupName(int nPortValue, ZenmeTro.ParameterType Type, int nFileNumber, int nGroupNumber, out string strGroupName)
        {
            strGroupName = string.Empty;
            IDpiFileGroupsClass fileGroups;
            if (!GetFileGroup(nPortValue, Type, out fileGroups))
            {
                return -1;
            }

            IDpiFileItem item;
            if (!fileGroups.Files.TryGetValue((ushort)nFileNumber, out item))
            {
                return -1;
            }

            IDpiGroupItem groupItem;
            if (!item.Groups.TryGetValue((ushort)nGroupNumber, out groupItem))
            {
                return -1;
            }

            strGroupName = groupItem.Name;

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Returns the group's parameter numbers in the order of Elements.Values. The file group is
        /// always taken from the real side.
        /// </summary>
        public override int GetGroupParameters(int nPortValue, int nFileNumber, int nGroupNumber, out int[] ParameterNumbers)
        {
            ParameterNumbers = null;
            IDpiFileGroupsClass fileGroups;
            if (!GetFileGroup(nPortValue, ZenmeTro.ParameterType.RealParameter, out fileGroups))
            {
                return -1;
            }

            IDpiFileItem item;
            if (!fileGroups.Files.TryGetValue((ushort)nFileNumber, out item))
            {
                return -1;
            }

            IDpiGroupItem groupItem;
            if (!item.Groups.TryGetValue((ushort)nGroupNumber, out groupItem))
            {
                return -1;
            }

            List<int> parNumbers = new List<int>(groupItem.Elements.Count);
            foreach (ushort parNumber in groupItem.Elements.Values)
            {
                parNumbers.Add(parNumber);
            }

            ParameterNumbers = parNumbers.ToArray();

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// The file group is chosen by Type, while each returned ID is built with
        /// ParameterType.RealParameter and nPortValue.
        /// </summary>
        public override int GetGroupParameters(int nPortValue, ZenmeTro.ParameterType Type, int nFileNumber, int nGroupNumber, out ZenmeTro.ParameterID[] parameterIDs)
        {
            parameterIDs = null;
            IDpiFileGroupsClass fileGroups;
            if (!GetFileGroup(nPortValue, Type, out fileGroups))
            {
                return -1;
            }

            IDpiFileItem item;
            if (!fileGroups.Files.TryGetValue((ushort)nFileNumber, out item))
            {
                return -1;
            }

            IDpiGroupItem groupItem;
            if (!item.Groups.TryGetValue((ushort)nGroupNumber, out groupItem))
            {
                return -1;
            }

            List<ZenmeTro.ParameterID> parNumbers = new List<ZenmeTro.ParameterID>(groupItem.Elements.Count);
            foreach (ushort parNumber in groupItem.Elements.Values)
            {
                parNumbers.Add(new ZenmeTro.ParameterID(nPortValue, parNumber, ZenmeTro.ParameterType.RealParameter));
            }

            parameterIDs = parNumbers.ToArray();

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Reads the language from the base module's own data, not from a port. The port-0
        /// device-info lookup only gates the call, failing when the instance is disposed or port 0
        /// is unknown.
        /// </summary>
        public override int GetLanguageCode(out int nLanguageCode)
        {
            IDpiDeviceInfoClass device;
            nLanguageCode = -1;

            if (!GetDeviceInfo(0, out device))
            {
                return -1;
            }

            IDpiDeviceLanguageClass lang;
            if (!m_BaseModule.Data.TryGetValue(out lang))
            {
                return -1;
            }

            var result = lang.Language.SynchronousRead();

            if(!result.Result.IsSuccess())
            {
                m_strLastError =result.Result.Message;
                return -1;
            }

            nLanguageCode = (int)result.Data.Value;
            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;

        }

        /// <summary>
        /// On failure the out value keeps number -1 with the real-parameter type. An empty
        /// collection reports number 0 with the requested type as success.
        /// </summary>
        public override int GetLastParameterNumber(int nPortValue, ZenmeTro.ParameterType type, out ZenmeTro.ParameterID lastParameter)
        {
            lastParameter = new ZenmeTro.ParameterID(nPortValue, -1, ZenmeTro.ParameterType.RealParameter);

            if (IsDisposed)
            {
                return -1;
            }

            IDpiBasicParametersClass parameters;
            if (!GetParameters(nPortValue, type, out parameters))
            {
                return -1;
            }

            if (parameters.Items.Count == 0)
            {
                lastParameter = new ZenmeTro.ParameterID(nPortValue, 0, type);
                return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
            }

            // The last entry of Items.Values is taken as the highest number. E.g. numbers 1 to 250
            // with gaps still give 250, and GetNonValueOnlineParameterInfo uses that as the upper
            // bound for reserved numbers and wrap-around.
            IDpiBasicParameterItem param = parameters.Items.Values[parameters.Items.Count - 1];
            lastParameter = new ZenmeTro.ParameterID((int)nPortValue, param.Number, type);

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Reinterprets the 32-bit feedback word as an IEEE single without numeric conversion, e.g.
        /// 0x3F800000 (1065353216) becomes 1.0f. A failure code from the int overload is passed
        /// through unchanged, with the float left at 0.
        /// </summary>
        public override int GetLogicStatusAndFeedBack(int nPort, out int nLogicStatusValue, out float fFeedBackValue)
        {
            fFeedBackValue = 0.0f;
            int handle;
            int retVal = GetLogicStatusAndFeedBack(nPort, out nLogicStatusValue, out handle);
            if (retVal != (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR)
            {
                return retVal;
            }

            fFeedBackValue = BitConverter.ToSingle(BitConverter.GetBytes(handle), 0);

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// A synchronous StatusFeedback read on the node must succeed before the port's values are
        /// returned. The read's own data is not used; status and feedback come from the port's
        /// control I/O objects.
        /// </summary>
        public override int GetLogicStatusAndFeedBack(int nPort, out int nLogicStatusValue, out int nFeedBackValue)
        {
            nLogicStatusValue = 0;
            nFeedBackValue = 0;
            if (IsDisposed)
            {
                return -1;
            }

            IDpiControlIoClass networkIO;
            if (!GetNetworkIo(nPort, out networkIO))
            {
                return -1;
            }

            var statusResult = m_dpiNode.StatusFeedback.SynchronousRead();

            if (!statusResult.Result.IsSuccess())
            {
                m_strLastError = statusResult.Result.Message;
                return -1;
            }

            //reference and feedback to be done manually based on the port number
            //so we fetch the last known status response
            nLogicStatusValue = (int)networkIO.Status.Data.Value;
            // Feedback is returned as its raw Int32 internal value, without scaling.
            nFeedBackValue = networkIO.Feedback.InternalValue.Data.Value.Int32;

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Fills every descriptive part of structFullParameterInfo except the live value, which
        /// stays 0, for real, virtual or diagnostic parameters. A number that cannot be resolved
        /// but is not above the last parameter number is reported as a reserved placeholder with
        /// Exists_Valid false; a number above it fails. It also works out the next and previous
        /// visible numbers, wrapping around the ends.
        /// </summary>
        public override int GetNonValueOnlineParameterInfo(ZenmeTro.ParameterID parameterID, out structFullParameterInfo structFullParameter)
        {
            structFullParameter = new structFullParameterInfo();
            // Defaults are set before the disposed check, so callers get a defined struct even on
            // the -1 path.
            structFullParameter.SetToDefault();

            if (IsDisposed)
            {
                return -1;
            }

            IDpiBasicParameterItem parameter;
            if (!GetParDiag(parameterID, out parameter))
            {
                ZenmeTro.ParameterID totalParCount;
                // E.g. with last parameter 120, a missing number 57 becomes a reserved placeholder
                // while 130, or any failure to find the last number, returns -1.
                if ((GetLastParameterNumber(parameterID.Port, parameterID.Type, out totalParCount) != (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR) ||
                    (parameterID.Number > totalParCount.Number))
                {
                    return -1;
                }

                // The placeholder name and unit are space-padded to 16 and 4 characters. The type
                // is fixed at unsigned 16-bit, and base, divisor and multiplier are 1 so that
                // scaling leaves values unchanged.
                structFullParameter.strName = "Reserved        ";
                structFullParameter.strUnit = "    ";
                structFullParameter.enumTypeParameter = ZenmeTro.eRADrvDataType._DATATYPE_UINT_16;
                structFullParameter.nBase = 1;
                structFullParameter.nDefaultValue = 0;
                structFullParameter.nDivisor = 1;
                structFullParameter.nLinkValue = 0;
                structFullParameter.nMaxValue = 0;
                structFullParameter.nMinValue = 0;
                structFullParameter.nMultiplier = 1;
                structFullParameter.nOffset = 0;
                structFullParameter.nValue = 0;
                
                
                // Every descriptor flag of the placeholder is false, so a reserved number looks
                // neither writable, hidden nor linkable.
                structFullParameter.descriptorAttributes =
                    new structParameterDescriptorAttributes();
                structFullParameter.descriptorAttributes.nParameterDataType = structFullParameter.enumTypeParameter;
                structFullParameter.descriptorAttributes.bParameterEnhancedBitEnumType = false;
                structFullParameter.descriptorAttributes.bParameterEnhancedEnumType = false;
                structFullParameter.descriptorAttributes.bParameterEnumTextType = false;
                structFullParameter.descriptorAttributes.bParameterFormulaLinksType = false;
                structFullParameter.descriptorAttributes.bParameterHiddenType = false;
                structFullParameter.descriptorAttributes.bParameterIndexedType = false;
                structFullParameter.descriptorAttributes.bParameterLinkSinkType = false;
                structFullParameter.descriptorAttributes.bParameterLinkSourceType = false;
                structFullParameter.descriptorAttributes.bParameterNVSRecallableType = false;
                structFullParameter.descriptorAttributes.bParameterOfflineEditType = false;
                structFullParameter.descriptorAttributes.bParameterSignedType = false;
                structFullParameter.descriptorAttributes.bParameterWritableEnumsType = false;
                structFullParameter.descriptorAttributes.bParameterWritableInRunType = false;
                structFullParameter.descriptorAttributes.bParameterWritableType = false;
                structFullParameter.descriptorAttributes.nParameterDecimalDigits = 0;
                structFullParameter.descriptorAttributes.bParameterExtendedDescriptorType = false;
                structFullParameter.descriptorAttributes.bParameterAlwaysLoadType = false;
                
                structFullParameter.extendedDescriptorAttributes =
                    new ExtendedDescriptorAttributes();
                structFullParameter.extendedDescriptorAttributes.FloatingPointMaxDecimals = 0;
                structFullParameter.extendedDescriptorAttributes.IncludeAnalogInputList = false;
                structFullParameter.extendedDescriptorAttributes.IncludeAnalogOutputList = false;
                structFullParameter.extendedDescriptorAttributes.IncludeDigitalInputList = false;
                structFullParameter.extendedDescriptorAttributes.IncludeDigitalOutputList = false;
                structFullParameter.extendedDescriptorAttributes.IncludeFeedbackList = false;
                structFullParameter.extendedDescriptorAttributes.IncludeType05List = false;
                structFullParameter.extendedDescriptorAttributes.IncludeType06List = false;
                structFullParameter.extendedDescriptorAttributes.IncludeType07List = false;
                structFullParameter.extendedDescriptorAttributes.IncludeType08List = false;
                structFullParameter.extendedDescriptorAttributes.IncludeType09List = false;
                structFullParameter.extendedDescriptorAttributes.IncludeType10List = false;
                structFullParameter.extendedDescriptorAttributes.IncludeType11List = false;
                structFullParameter.extendedDescriptorAttributes.IncludeType12List = false;
                structFullParameter.extendedDescriptorAttributes.IncludeType13List = false;
                structFullParameter.extendedDescriptorAttributes.IncludeType14List = false;
                structFullParameter.extendedDescriptorAttributes.IsDigitalIndirectSelector = false;
                structFullParameter.extendedDescriptorAttributes.IsExtendedParameterReference = false;
                structFullParameter.extendedDescriptorAttributes.UseRatingTable = false;
                structFullParameter.extendedDescriptorAttributes.IsWritableReferencedParameter = false;

                structFullParameter.Exists_Valid = false;

                return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
            }

            // The data type is copied from the descriptor attributes, so enumTypeParameter and
            // descriptorAttributes.nParameterDataType always agree, as they also do for the
            // reserved placeholder.
            GetParameterDescriptorAttributes(parameter, out structFullParameter.descriptorAttributes);
            structFullParameter.enumTypeParameter = structFullParameter.descriptorAttributes.nParameterDataType;
            structFullParameter.Exists_Valid = true;

            structFullParameter.extendedDescriptorAttributes = GetParameterExtendedDescriptorAttributes(parameter);

            // Full parameter items supply limits and scaling from their OfflineActiveData values
            // and also a link value. Other items use their Data values and leave nLinkValue at its
            // default.
            IDpiParameterItem parameterEx = parameter as IDpiParameterItem;
            if (parameterEx != null)
            {
                // Base, divisor and multiplier are narrowed to short to fit the struct, while
                // limits and the default keep their raw 32-bit bits cast to int.
                structFullParameter.nBase = (short)parameterEx.Base.OfflineActiveData.Value;
                structFullParameter.nDefaultValue = (int)parameterEx.DefaultInternalData.OfflineActiveData.Value.GetUIntToWrite();
                structFullParameter.nDivisor = (short)parameterEx.Divisor.OfflineActiveData.Value;
                structFullParameter.nLinkValue = parameterEx.Link.Data.Value;
                structFullParameter.nMaxValue = (int)parameterEx.MaximumInternalData.OfflineActiveData.Value.GetUIntToWrite();
                structFullParameter.nMinValue = (int)parameterEx.MinimumInternalData.OfflineActiveData.Value.GetUIntToWrite();
                structFullParameter.nMultiplier = (short)parameterEx.Multiplier.OfflineActiveData.Value;
                structFullParameter.nOffset = parameterEx.Offset.OfflineActiveData.Value;
            }
            else
            {
                structFullParameter.nBase = (short)parameter.Base.Data.Value;
                structFullParameter.nDefaultValue = (int)parameter.DefaultInternalData.Data.Value.GetUIntToWrite();
                structFullParameter.nDivisor = (short)parameter.Divisor.Data.Value;
                structFullParameter.nMaxValue = (int)parameter.MaximumInternalData.Data.Value.GetUIntToWrite();
                structFullParameter.nMinValue = (int)parameter.MinimumInternalData.Data.Value.GetUIntToWrite();
                structFullParameter.nMultiplier = (short)parameter.Multiplier.Data.Value;
                structFullParameter.nOffset = parameter.Offset.Data.Value;
            }

            // Name and units come from the offline values, so no device read is issued for them.
            structFullParameter.strName = parameter.Name.OfflineValue.Value;
            structFullParameter.strUnit = parameter.Units.OfflineValue.Value;

            // The next search starts after the current number and skips hidden parameters,
            // wrapping past the last number to 1. E.g. with last number 10 and current 10 the
            // search tries 1, and if 1 is hidden, 2.
            int parCounter = parameterID.Number;
            ZenmeTro.ParameterID lastParNumber;

            int retVal = GetLastParameterNumber(parameterID.Port,
                                            parameterID.Type,
                                            out lastParNumber);
            if (retVal != (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR)
            {
                return -1;
            }

            do
            {
                parCounter++;
                if (parCounter > lastParNumber.Number)
                {
                    parCounter = 1;
                }
                // A number that cannot be resolved, such as a reserved one, stops the search and
                // reports 1.
                if (!GetParDiag(new ZenmeTro.ParameterID(parameterID.Port, parCounter, parameterID.Type), out parameter))
                {
                    parCounter = 1;
                    break;
                }
            } while (parameter.Descriptor.HasFlag(DpiParameterDescriptor.Hidden));

            // Stored as short, so numbers above 32767 do not keep their value.
            structFullParameter.nNextParameterNumber = (short)parCounter;

            parCounter = parameterID.Number;

            // The previous search steps down and wraps below 1 to the last number, e.g. from 1 it
            // tries 10 when the last number is 10. It stops at the first number that is either not
            // hidden or cannot be resolved, and reports that number.
            do
            {
                parCounter--;
                if (parCounter < 1)
                {
                    parCounter = lastParNumber.Number;
                }
            } while (GetParDiag(new ZenmeTro.ParameterID(parameterID.Port, parCounter, parameterID.Type), out parameter) && 
                     parameter.Descriptor.HasFlag(DpiParameterDescriptor.Hidden));

            structFullParameter.nPreviousParameterNumber = (short)parCounter;

            // Marks the struct as version 1 for the caller.
            structFullParameter.nVersion = 1;

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Returns false with an empty struct only for a null item. Several fields are the inverse
        /// of a "Not..." flag, e.g. bParameterLinkSinkType is true unless NotALinkSink is set.
        /// bParameterOfflineEditType and bParameterWritableType both follow the Writable flag, so
        /// they always match.
        /// </summary>
        private bool GetParameterDescriptorAttributes(IDpiBasicParameterItem parameter, out structParameterDescriptorAttributes paramAttrib)
        {
            if (parameter == null)
            {
                paramAttrib = new structParameterDescriptorAttributes();
                return false;
            }

            paramAttrib = new structParameterDescriptorAttributes()
            {
                bParameterAlwaysLoadType = parameter.Descriptor.HasFlag(DpiParameterDescriptor.AlwaysUploadAndDownload),
                bParameterEnhancedBitEnumType = parameter.Descriptor.HasFlag(DpiParameterDescriptor.EnhancedBitEnum),
                bParameterEnhancedEnumType = parameter.Descriptor.HasFlag(DpiParameterDescriptor.EnhancedEnum),
                bParameterEnumTextType = parameter.Descriptor.HasFlag(DpiParameterDescriptor.Enum),
                bParameterExtendedDescriptorType = parameter.Descriptor.HasFlag(DpiParameterDescriptor.ExtendedDescriptor),
                bParameterFormulaLinksType = parameter.Descriptor.HasFlag(DpiParameterDescriptor.FormulaLink),
                bParameterHiddenType = parameter.Descriptor.HasFlag(DpiParameterDescriptor.Hidden),
                bParameterIndexedType = parameter.Descriptor.HasFlag(DpiParameterDescriptor.Instance),
                bParameterLinkSinkType = !parameter.Descriptor.HasFlag(DpiParameterDescriptor.NotALinkSink),
                bParameterLinkSourceType = !parameter.Descriptor.HasFlag(DpiParameterDescriptor.NotALinkSource),
                bParameterNVSRecallableType = !parameter.Descriptor.HasFlag(DpiParameterDescriptor.NotRecallable),
                bParameterOfflineEditType = parameter.Descriptor.HasFlag(DpiParameterDescriptor.Writable),
                bParameterSignedType = parameter.Descriptor.HasFlag(DpiParameterDescriptor.SignType),
                bParameterWritableEnumsType = parameter.Descriptor.HasFlag(DpiParameterDescriptor.WritableEnums),
                bParameterWritableInRunType = !parameter.Descriptor.HasFlag(DpiParameterDescriptor.NotWritableWhenEnabled),
                bParameterWritableType = parameter.Descriptor.HasFlag(DpiParameterDescriptor.Writable),
                nParameterDecimalDigits = parameter.Descriptor.GetDecimalPlaces(),
            };

            //converts type
            switch (parameter.Descriptor.ParameterType())
            {
                // Single maps to _DATATYPE_REAL_32 whether or not the Enum flag is set.
                case DpiParameterType.Single:
                    if (paramAttrib.bParameterEnumTextType)
                    {
                        paramAttrib.nParameterDataType = ZenmeTro.eRADrvDataType._DATATYPE_REAL_32;
                    }
                    else
                    {
                        paramAttrib.nParameterDataType = ZenmeTro.eRADrvDataType._DATATYPE_REAL_32;
                    }
                    break;
                // For bit-field types the Enum flag chooses the enum variant; there is no signed
                // form.
                case DpiParameterType.Bool_32:
                    if (paramAttrib.bParameterEnumTextType)
                    {
                        paramAttrib.nParameterDataType = ZenmeTro.eRADrvDataType._DATATYPE_BOOL_32_ENUM;
                    }
                    else
                    {
                        paramAttrib.nParameterDataType = ZenmeTro.eRADrvDataType._DATATYPE_BOOL_32;
                    }
                    break;
                case DpiParameterType.Bool_16:
                    if (paramAttrib.bParameterEnumTextType)
                    {
                        paramAttrib.nParameterDataType = ZenmeTro.eRADrvDataType._DATATYPE_BOOL_16_ENUM;
                    }
                    else
                    {
                        paramAttrib.nParameterDataType = ZenmeTro.eRADrvDataType._DATATYPE_BOOL_16;
                    }
                    break;
                // For integer types the Enum flag takes precedence over the sign flag, e.g. a
                // signed Byte with Enum set becomes _DATATYPE_UINT_8_ENUM, not _DATATYPE_INT_8.
                case DpiParameterType.Byte:
                    if (paramAttrib.bParameterEnumTextType)
                    {
                        paramAttrib.nParameterDataType = ZenmeTro.eRADrvDataType._DATATYPE_UINT_8_ENUM;
                    }
                    else if (paramAttrib.bParameterSignedType)
                    {
                        paramAttrib.nParameterDataType = ZenmeTro.eRADrvDataType._DATATYPE_INT_8;
                    }
                    else
                    {
                        paramAttrib.nParameterDataType = ZenmeTro.eRADrvDataType._DATATYPE_UINT_8;
                    }
                    break;
                // Char ignores both the Enum and the sign flags.
                case DpiParameterType.Char:
                    paramAttrib.nParameterDataType = ZenmeTro.eRADrvDataType._DATATYPE_CHAR;
                    break;
                // E.g. a signed Int16 without Enum becomes _DATATYPE_INT_16; with Enum it becomes
                // _DATATYPE_UINT_16_ENUM.
                case DpiParameterType.Int16:
                    if (paramAttrib.bParameterEnumTextType)
                    {
                        paramAttrib.nParameterDataType = ZenmeTro.eRADrvDataType._DATATYPE_UINT_16_ENUM;
                    }
                    else if (paramAttrib.bParameterSignedType)
                    {
                        paramAttrib.nParameterDataType = ZenmeTro.eRADrvDataType._DATATYPE_INT_16;
                    }
                    else
                    {
                        paramAttrib.nParameterDataType = ZenmeTro.eRADrvDataType._DATATYPE_UINT_16;
                    }
                    break;
                case DpiParameterType.Int32:
                    if (paramAttrib.bParameterEnumTextType)
                    {
                        paramAttrib.nParameterDataType = ZenmeTro.eRADrvDataType._DATATYPE_UINT_32_ENUM;
                    }
                    else if (paramAttrib.bParameterSignedType)
                    {
                        paramAttrib.nParameterDataType = ZenmeTro.eRADrvDataType._DATATYPE_INT_32;
                    }
                    else
                    {
                        paramAttrib.nParameterDataType = ZenmeTro.eRADrvDataType._DATATYPE_UINT_32;
                    }
                    break;
                // Invalid and any type not listed here both map to _DATATYPE_UNKNOWN.
                case DpiParameterType.Invalid:
                    paramAttrib.nParameterDataType = ZenmeTro.eRADrvDataType._DATATYPE_UNKNOWN;
                    break;
                // Bool_8 always maps to the enum variant, whatever the descriptor's Enum flag
                // says.
                case DpiParameterType.Bool_8:
                    paramAttrib.nParameterDataType = ZenmeTro.eRADrvDataType._DATATYPE_BOOL_8_ENUM;
                    break;
                default:
                    paramAttrib.nParameterDataType = ZenmeTro.eRADrvDataType._DATATYPE_UNKNOWN;
                    break;
            }

            return true;
        }

        /// <summary>
        /// Copies each extended-descriptor flag into its matching field. HideDisableSelection comes
        /// from the DisallowZero flag, and the Include...List fields come from the numbered
        /// indirect flags, with Indirect00 to Indirect04 feeding the analog input, digital input,
        /// feedback, analog output and digital output lists.
        /// </summary>
        private ExtendedDescriptorAttributes GetParameterExtendedDescriptorAttributes(IDpiBasicParameterItem parameter)
        {
            ExtendedDescriptorAttributes extended = new ExtendedDescriptorAttributes()
            {
                CommandParameter = parameter.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.CommandParameter),
                CurrentValueIsDefault = parameter.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.CurrentValueIsDefault),
                DatalinkIn = parameter.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.DatalinkIn),
                DatalinkOut = parameter.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.DatalinkOut),
                HideDisableSelection = parameter.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.DisallowZero),
                IncludeAnalogInputList = parameter.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.Indirect00_AnalogInput),
                IncludeAnalogOutputList = parameter.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.Indirect03_AnalogOutput),
                IncludeDigitalInputList = parameter.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.Indirect01_DigitalInput),
                IncludeDigitalOutputList = parameter.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.Indirect04_DigitalOutput),
                IncludeFeedbackList = parameter.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.Indirect02_Feedback),
                IncludeType05List = parameter.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.Indirect05),
                IncludeType06List = parameter.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.Indirect06),
                IncludeType07List = parameter.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.Indirect07),
                IncludeType08List = parameter.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.Indirect08),
                IncludeType09List = parameter.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.Indirect09),
                IncludeType10List = parameter.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.Indirect10),
                IncludeType11List = parameter.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.Indirect11),
                IncludeType12List = parameter.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.Indirect12),
                IncludeType13List = parameter.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.Indirect13),
                IncludeType14List = parameter.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.Indirect14_ParamSpecific),
                IsDigitalIndirectSelector = parameter.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.IndirectMode),
                IsExtendedParameterReference = parameter.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.ExtendedParameterRef),
                IsWritableReferencedParameter = parameter.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.WritableReferencedParam),
                NotWritableWhileIOActive = parameter.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.NotWritableWhileIOActive),
                UseRatingTable = parameter.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.UsesRatingTableObject),
                UseZeroText = parameter.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.UseZeroText),
            };

            // The maximum number of float decimals is a value packed into the extended descriptor,
            // so it is extracted by GetFPMaxDecimals rather than tested as a flag.
            extended.FloatingPointMaxDecimals = parameter.ExtendedDescriptor.GetFPMaxDecimals();

            return extended;
        }

        /// <summary>
        /// Creates an update bound to this instance, subscribes to its Disposed event and tracks
        /// it. Any exception during creation becomes a null result, the same answer a disposed
        /// instance gives.
        /// </summary>
        public override ZenmeTro.IRAAcquisitionUpdate GetNewAcquisitionUpdate(ZenmeTro.CommLostEventHandler commLostEventHandler)
        {
            try
            {
                if (IsDisposed)
                {
                    return null;
                }

                AcquisitionUpdateUdc4Dpi update = new AcquisitionUpdateUdc4Dpi(this, commLostEventHandler);
                // The Disposed handler is attached before the update is tracked, so an update
                // disposed at any time after leaving this method is removed from m_UpdateClasses.
                update.Disposed += new EventHandler(AcquisitionUpdateDisposed);
                m_UpdateClasses.Add(update);
                return update;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// List.Remove does nothing when the sender is not in the list, so a second Disposed event
        /// is harmless.
        /// </summary>
        private void AcquisitionUpdateDisposed(object sender, EventArgs e)
        {
            m_UpdateClasses.Remove((ZenmeTro.IRAAcquisitionUpdate)sender);
        }

        /// <summary>
        /// Returns the parameter instance that each scaling term refers to, read from
        /// RefParameterInstance. Items that are not IDpiParameterItem report 0 for all four links
        /// with success.
        /// </summary>
        public override int GetParameterFormulaLinks(ZenmeTro.ParameterID parameterID, out int nMultiplierLink, out int nDivisorLink, out int nBaseLink, out int nOffsetLink)
        {
            nMultiplierLink = 0;
            nDivisorLink = 0;
            nBaseLink = 0;
            nOffsetLink = 0;
            if (IsDisposed)
            {
                return -1;
            }

            IDpiBasicParameterItem parameter;
            if (!GetParDiag(parameterID, out parameter))
            {
                return -1;
            }

            IDpiParameterItem parameterEx = parameter as IDpiParameterItem;
            if (parameterEx != null)
            {
                nMultiplierLink = parameterEx.Multiplier.RefParameterInstance;
                nDivisorLink = parameterEx.Divisor.RefParameterInstance;
                nBaseLink = parameterEx.Base.RefParameterInstance;
                nOffsetLink = parameterEx.Offset.RefParameterInstance;
            }

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Returns the cached Link data of a full parameter item. Other items report 0 with
        /// success, as does GetParameterFormulaLinks.
        /// </summary>
        public override int GetParameterLinkValue(ZenmeTro.ParameterID parameterID, out int nLinkValue)
        {
            nLinkValue = 0;
            if (IsDisposed)
            {
                return -1;
            }
            IDpiBasicParameterItem parameter;
            if (!GetParDiag(parameterID, out parameter))
            {
                return -1;
            }

            IDpiParameterItem parameterEx = parameter as IDpiParameterItem;
            if (parameterEx != null)
            {
                nLinkValue = parameterEx.Link.Data.Value;
            }
            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Lists the parameters on one port that an indirect-selector parameter can point to. Every
        /// available reference whose Slot equals nPortValue becomes a non-diagnostic ParameterID,
        /// marked virtual when the port is not 0. A parameter that is not indirect succeeds with a
        /// null array.
        /// </summary>
        public override int GetParametersForIndirects(int nPortValue, ZenmeTro.ParameterID indirectParameter, out ZenmeTro.ParameterID[] parameterIDs)
        {
            parameterIDs = null;
            IDpiBasicParameterItem parameter;
            if (!GetParDiag(indirectParameter, out parameter))
            {
                return -1;
            }

            IDpiParameterItemIndirect parameterEx = parameter as IDpiParameterItemIndirect;
            if (parameterEx != null)
            {
                List<ZenmeTro.ParameterID> pars = new List<ZenmeTro.ParameterID>();
                var refs = parameterEx.GetAllAvailableReferences();

                IDpiBasicParametersClass parametersAll;
                ZenmeTro.ParameterType type = ZenmeTro.ParameterType.RealParameter;
                if (nPortValue == 0)
                {
                    type = ZenmeTro.ParameterType.RealParameter;
                }

                // The references are filtered only when the port's parameter collection resolves;
                // otherwise an empty array is returned with success.
                if (GetParameters(nPortValue, type, out parametersAll))
                {
                    foreach (var item in refs)
                    {
                        //we only need the ones for this port
                        if (nPortValue == item.Slot)
                        {
                            pars.Add(new ZenmeTro.ParameterID(nPortValue, item.Parameter, false, (nPortValue != 0)));
                        }
                    }
                }

                parameterIDs = pars.ToArray();
            }

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Same selection as the overload above, with each ID paired with the offline name of the
        /// referenced item.
        /// </summary>
        public override int GetParametersForIndirects(int nPortValue, ZenmeTro.ParameterID indirectParameter, out ZenmeTro.ParameterName_ID[] parameterIDs)
        {
            parameterIDs = null;
            IDpiBasicParameterItem parameter;
            if (!GetParDiag(indirectParameter, out parameter))
            {
                return -1;
            }

            IDpiParameterItemIndirect parameterEx = parameter as IDpiParameterItemIndirect;
            if (parameterEx != null)
            {
                List<ZenmeTro.ParameterName_ID> pars = new List<ZenmeTro.ParameterName_ID>();
                var refs = parameterEx.GetAllAvailableReferences();

                IDpiBasicParametersClass parametersAll;
                ZenmeTro.ParameterType type = ZenmeTro.ParameterType.RealParameter;
                if (nPortValue == 0)
                {
                    type = ZenmeTro.ParameterType.RealParameter;
                }

                if (GetParameters(nPortValue, type, out parametersAll))
                {
                    foreach (var item in refs)
                    {
                        if (nPortValue == item.Slot)
                        {
                            pars.Add(new ZenmeTro.ParameterName_ID(new ZenmeTro.ParameterID(nPortValue, item.Parameter, false, (nPortValue != 0)), item.ParameterItem.Name.OfflineValue.Value));
                        }
                    }
                }

                parameterIDs = pars.ToArray();
            }

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Combines BasicId codes with cached family and configuration texts, then tells whether
        /// the node's connected module sits on this port. The out values are filled before the
        /// connection test, so the two early return-0 paths still report the codes and texts.
        /// </summary>
        public override int GetPortDeviceInfo(int nPortValue, out int nVendorCode, out int nFamilyCode, out int nConfigurationCode, out bool bCurrentNodeConnection, out string strFamilyText, out string strConfigurationText)
        {
            //initialize
            nVendorCode = 0;
            nFamilyCode = -1;
            nConfigurationCode = -1;
            bCurrentNodeConnection = false;

            strFamilyText = string.Empty;
            strConfigurationText = string.Empty;

            IDpiDeviceInfoClass device;
            if (!GetDeviceInfo(nPortValue, out device))
            {
                return -1;
            }

            IDpiPort port;
            if (!GetDpiPort(nPortValue, out port))
            {
                return -1;
            }

            DraroVioId id = port.BasicId;
            nVendorCode = (int)id.BrandCode;
            nFamilyCode = id.FamilyCode;
            nConfigurationCode = id.ConfigCode;
            strFamilyText = device.FamilyText;
            strConfigurationText = device.ConfigText;

            //no connection?
            if (m_dpiNode.ConnectedModule.IsNull())
            {
                bCurrentNodeConnection = false;
                return 0;
            }

            //if there is connection, are they in this node?
            bool isVirtual;
            port = m_dpiNode.GetPort(m_dpiNode.ConnectedModule, out isVirtual);
            if (port == null)
            {
                bCurrentNodeConnection = false;
                return 0;
            }

            //if the connection is in this node, which port
            bCurrentNodeConnection = (port.Number == nPortValue);

            return 0;
        }

        /// <summary>
        /// Same as the overload above, except the texts are trimmed and the rating code and active
        /// rating text are added when the port's rating table is supported. The connection test
        /// runs before the rating lookup, so a failed lookup returns -1 after the other out values
        /// are filled.
        /// </summary>
        public override int GetPortDeviceInfo(int nPortValue, out int nVendorCode, out int nFamilyCode, out int nConfigurationCode, out bool bCurrentNodeConnection, out string strFamilyText, out string strConfigurationText, out int nRatingCode, out string strRatingText)
        {
            //initialize
            nRatingCode = 0;
            strRatingText = string.Empty;
            nVendorCode = 0;
            nFamilyCode = -1;
            nConfigurationCode = -1;
            bCurrentNodeConnection = false;

            strFamilyText = string.Empty;
            strConfigurationText = string.Empty;

            IDpiDeviceInfoClass device;
            if (!GetDeviceInfo(nPortValue, out device))
            {
                return -1;
            }

            IDpiPort port;
            if (!GetDpiPort(nPortValue, out port))
            {
                return -1;
            }

            DraroVioId id = port.BasicId;
            nVendorCode = (int)id.BrandCode;
            nFamilyCode = id.FamilyCode;
            nConfigurationCode = id.ConfigCode;
            strFamilyText = device.FamilyText.Trim();
            strConfigurationText = device.ConfigText.Trim();

            //if there is connection, are they in this node?
            bool isVirtual;
            if (m_dpiNode.ConnectedModule.IsNull())
            {
                bCurrentNodeConnection = false;
            }
            else
            {
                IDpiPort connectedPort = m_dpiNode.GetPort(m_dpiNode.ConnectedModule, out isVirtual);
                bCurrentNodeConnection = (connectedPort != null) && (connectedPort.Number == nPortValue);
            }

            IDpiRatingTableClass ratingTable;
            if (!GetRatingTable(nPortValue, out ratingTable))
            {
                return -1;
            }

            // An unsupported rating table leaves nRatingCode 0 and an empty text, with success.
            if(ratingTable.IsSupported)
            {
                nRatingCode = (int)ratingTable.RatingManagement.Data.Value.RatingCode;
                strRatingText = ratingTable.ActiveRatingText.Data.Value;
            }

            return 0;
        }

        /// <summary>
        /// An unknown port is not an error: all three flags stay false and the no-error code is
        /// returned. Real and virtual presence come from the port object, not from the data tables.
        /// </summary>
        public override int GetPortDeviceType(int nPortValue, out bool bCurrentNodeConnection, out bool bHasRealPort, out bool bHasVirtualPort)
        {
            bCurrentNodeConnection = false;
            bHasRealPort = false; 
            bHasVirtualPort = false;

            IDpiPort port;
            if (!GetDpiPort(nPortValue, out port))
            {
                return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
            }

            //does this have a real port?
            bHasRealPort = (port.Real != null);

            //does the port have a virtual port?
            bHasVirtualPort = (port.Virtual != null);

            //if there is connection, are they in this node?
            if ( m_dpiNode.ConnectedModule.IsNull())
            {
                bCurrentNodeConnection = false;
            }
            else
            {
                bool isVirtual;
                IDpiPort connectedPort = m_dpiNode.GetPort(m_dpiNode.ConnectedModule, out isVirtual);
                bCurrentNodeConnection = (connectedPort != null) && (connectedPort.Number == nPortValue);
            }

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Lists the ports captured at construction in ascending order, since the table is a
        /// SortedList.
        /// </summary>
        public override int GetPortsInUse(out int[] ArrayPorts)
        {
            ArrayPorts = new List<int>(m_portDeviceInfo.Keys).ToArray();
            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Returns the node's large image for every port; nPortValue is not used.
        /// </summary>
        public override System.Drawing.Image GetImage(int nPortValue)
        {
            return m_BaseNode.LargeImage;
        }

        /// <summary>
        /// Uses the link accessor's CanWrite result rather than descriptor flags. Items that are
        /// not IDpiParameterItem report false with success.
        /// </summary>
        public override int GetLinkCanWrite(ZenmeTro.ParameterID parameterID, out bool isWritable)
        {
            isWritable = false;
            if (IsDisposed)
            {
                return -1;
            }

            IDpiBasicParameterItem parameter;
            if (!GetParDiag(parameterID, out parameter))
            {
                return -1;
            }

            IDpiParameterItem parameterEx = parameter as IDpiParameterItem;
            if (parameterEx != null)
            {
                isWritable = parameterEx.Link.CanWrite.IsSuccess();
            }

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Uses the scaled accessor's CanWrite result, so writability is judged the same way a
        /// SetParameterEngineerValueString write would be.
        /// </summary>
        public override int GetParameterCanWrite(ZenmeTro.ParameterID pid, out bool isWritable)
        {
            isWritable = false;
            IDpiBasicParameterItem parameter;
            if (!GetParDiag(pid, out parameter))
            {
                return -1;
            }

            isWritable = parameter.ScaledValue.CanWrite.IsSuccess();

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// True when at least one reference of the indirect parameter lies on nPortValue. A
        /// parameter that is not indirect gives false with success.
        /// </summary>
        public override int GetPortSupportsIndirectSelections(int nPortValue, ZenmeTro.ParameterID indirectParameter, out bool IncludesIndirectTypesLists)
        {
            IncludesIndirectTypesLists = false;
            IDpiBasicParameterItem parameter;
            if (!GetParDiag(indirectParameter, out parameter))
            {
                return -1;
            }

            IDpiParameterItemIndirect parameterEx = parameter as IDpiParameterItemIndirect;

            IncludesIndirectTypesLists = (parameterEx != null) && parameterEx.GetAllAvailableReferences().Any(a=>a.Slot == nPortValue);

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// E.g. major 2 and minor 5 give "2.005". The invariant separator is always '.', and the
        /// minor part is zero-padded to three digits, so minor 12 gives "2.012".
        /// </summary>
        public override int GetProductRev(int nPortValue, out int nMajorRev, out int nMinorRev, out string strProductRev)
        {
            nMajorRev = -1;
            nMinorRev = -1;
            strProductRev = string.Empty;
            IDpiPort port;
            if (!GetDpiPort(nPortValue, out port))
            {
                return -1;
            }

            nMajorRev = port.BasicId.Version.Major;
            nMinorRev = port.BasicId.Version.Minor;
            strProductRev = nMajorRev.ToString() + System.Globalization.NumberFormatInfo.InvariantInfo.NumberDecimalSeparator + nMinorRev.ToString("D3");

            return 0;
        }

        /// <summary>
        /// Reads the cached series number, preferring real device info over virtual.
        /// </summary>
        public override int GetProductSeries(int nPortValue, out int nSeries)
        {
            nSeries = 0;

            if(IsDisposed)
            {
                return -1;
            }

            RealVirtData<IDpiDeviceInfoClass> deviceInfo;
            if (!m_portDeviceInfo.TryGetValue(nPortValue, out deviceInfo))
            {
                return -1;
            }

            IDpiDeviceInfoClass deviceData = deviceInfo.Real ?? deviceInfo.Virtual;

            nSeries = deviceData.SeriesNumber.Data.Value;

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        public override int GetProtocol(out ZenmeTro.ProtocolFlags eProtocol)
        {
            //This function is only for serial based devices.  This is not a serial based device.
            eProtocol = ZenmeTro.ProtocolFlags.DPI;
            return (int)LORLEVEX.DrvApi.Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Returns the port's cached reference as its raw Int32 internal value, without scaling.
        /// </summary>
        public override int GetReference(int nPortValue, out int nReference)
        {
            nReference = 0;
            if (IsDisposed)
            {
                return -1;
            }

            IDpiControlIoClass dpiIO;

            if (!GetNetworkIo(nPortValue, out dpiIO))
            {
                return -1;
            }

            nReference = dpiIO.Reference.InternalValue.Data.Value.Int32;

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Reads the port's reference and feedback scaling through its control I/O PeripheralPorts
        /// and narrows each field to the struct: base, divisor and multiplier to short, and limits
        /// and preload to int.
        /// </summary>
        protected override int GetReferenceOrFeedBackInfo(int nPortValue, out StructReferenceOrFeedBackInfo structRefenceFeedBackInfo)
        {
            structRefenceFeedBackInfo = new StructReferenceOrFeedBackInfo();

            if (IsDisposed)
            {
                return -1;
            }

            IDpiControlIoClass dpiIO;
            if (!GetNetworkIo(nPortValue, out dpiIO))
            {
                return -1;
            }

            var result = dpiIO.PeripheralPorts.ReferenceAndFeedbackInfo.SynchronousRead();
            if (!result.Result.IsSuccess())
            {
                m_strLastError = result.Result.Message;
                return -1;
            }

            //populate return value
            var refFB = result.Data.Value;
            structRefenceFeedBackInfo = new StructReferenceOrFeedBackInfo()
            {
                BOOLArrayFeedbackDescriptor = (int)refFB.FeedbackDescriptor,
                BOOLArrayRefDescriptor = (int)refFB.ReferenceDescriptor,
                nFeedbackBase = (short)refFB.FeedbackBase,
                nFeedbackDivisor = (short)refFB.FeedbackDivisor,
                nFeedbackMaxValue = (int)refFB.FeedbackMaximumValue,
                nFeedbackMinValue = (int)refFB.FeedbackMinimumValue,
                nFeedbackMutiplier = (short)refFB.FeedbackMultiplier,
                nFeedbackOffset = refFB.FeedbackOffset,
                nRefBase = (short)refFB.ReferenceBase,
                nRefDivisor = (short)refFB.ReferenceDivisor,
                nRefMaxValue = (int)refFB.ReferenceMaximumValue,
                nRefMinValue = (int)refFB.ReferenceMinimumValue,
                nRefMultiplier = (short)refFB.ReferenceMultiplier,
                nRefOffset = refFB.ReferenceOffset ,
                nRefValue = (int)refFB.ReferencePreloadValue,
                nVersion = 1, //only one support, this is for 64 bit
                strFeedbackUnit = refFB.FeedbackUnits,
                strRefUnit = refFB.ReferenceUnits,
            };
            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Reads the SI form of the same information; float limits, decimals and significant digits
        /// are copied without narrowing.
        /// </summary>
        protected override int GetSIReferenceOrFeedBackInfo(int nPortValue, out StructSIReferenceOrFeedBackInfo structSIRefenceFeedBackInfo)
        {
            structSIRefenceFeedBackInfo = new StructSIReferenceOrFeedBackInfo();

            if (IsDisposed)
            {
                return -1;
            }

            IDpiControlIoClass dpiIO;
            if (!GetNetworkIo(nPortValue, out dpiIO))
            {
                return -1;
            }

            var result = dpiIO.PeripheralPorts.SIReferenceAndFeedbackInfo.SynchronousRead();
            if (!result.Result.IsSuccess())
            {
                m_strLastError = result.Result.Message;
                return -1;
            }

            //populate return value
            var refFB = result.Data.Value;
            structSIRefenceFeedBackInfo = new StructSIReferenceOrFeedBackInfo()
            {
                fFeedbackMaxValue = refFB.FeedbackMaximumValue,
                fFeedbackMinValue = refFB.FeedbackMinimumValue,
                fRefMaxValue = refFB.ReferenceMaximumValue,
                fRefMinValue = refFB.ReferenceMinimumValue,
                fRefPreloadValue = refFB.ReferencePreloadValue,
                nFeedbackMaxDecimals = refFB.FeedbackMaxDecimals,
                nFeedbackSignificantDigits = refFB.FeedbackSignificantDigits,
                nRefMaxDecimals = refFB.ReferenceMaxDecimals,
                nRefSignificantDigits = refFB.ReferenceSignificantDigits,
                sFeedbackUnits = refFB.FeedbackUnits,
                sReferenceUnits = refFB.ReferenceUnits,
            };
            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Always reports single-drive mode with success.
        /// </summary>
        public override int IsMultiDriveMode(out bool bMultiDriveMode)
        {
            bMultiDriveMode= false;

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Reads IsDual from the port object; an unknown port returns -1 with false.
        /// </summary>
        public override int PortIsDualPort(int nPortValue, out bool bDualPort)
        {
            bDualPort = false;

            IDpiPort port;
            if (!GetDpiPort(nPortValue, out port))
            {
                return -1;
            }

            bDualPort = port.IsDual;

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }
        
        /// <summary>
        /// Disabled text belongs to a port's parameter collection, not to one parameter, so only
        /// the port and type of parameterID are used. A collection that is not IDpiParametersClass
        /// yields an empty string with success.
        /// </summary>
        public override int ReadDisabledText(ZenmeTro.ParameterID parameterID, out string strParameterEngineerValue)
        {
            strParameterEngineerValue = string.Empty;

            IDpiBasicParametersClass parameters;
            
            if (!GetParameters(parameterID.Port, parameterID.Type, out parameters))
            {
                return -1;
            }

            IDpiParametersClass parameter = parameters as IDpiParametersClass;

            if (parameter != null)
            {
                strParameterEngineerValue = parameter.DisabledText;
            }
            
            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Zero text exists only on indirect parameters; any other resolved parameter gives an
        /// empty string with success.
        /// </summary>
        public override int ReadZeroText(ZenmeTro.ParameterID parameterID, out string strParameterEngineerValue)
        {
            strParameterEngineerValue = string.Empty;
            if(IsDisposed)
            {
                return -1;
            }

            IDpiBasicParameterItem parameter;
            if (!GetParDiag(parameterID, out parameter))
            {
                return -1;
            }

            IDpiParameterItemIndirect parameterEx = parameter as IDpiParameterItemIndirect;
            if (parameterEx != null)
            {
                strParameterEngineerValue = parameterEx.ZeroText;
            }

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Writes true to PowerCycle on the device info that GetDeviceInfo picks, real first, and
        /// keeps the device message on failure.
        /// </summary>
        public override int ResetDevice(int nPortValue)
        {
            IDpiDeviceInfoClass device;
            if (!GetDeviceInfo(nPortValue, out device))
            {
                return -1;
            }

            var result = device.PowerCycle.SynchronousWrite(true);

            if (!result.IsSuccess())
            {
                m_strLastError = result.Message;
                return -1;
            }

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }
        
        /// <summary>
        /// Asks the node to take control with the given timeout in milliseconds, e.g. 5000 becomes
        /// a 5-second TimeSpan. Any exception from StartControl becomes -1 without a message, and
        /// the using block disposes the token on both paths.
        /// </summary>
        public override int SetControlState(int nApplicationTimeOutValue)
        {
            if(IsDisposed)
            {
                return -1;
            }

            // Tell network
            using (TaskToken token = new TaskToken())
            {
                try
                {
                    m_dpiNode.Control.StartControl(token, new TimeSpan(0,0,0,0,nApplicationTimeOutValue));
                }
                catch (Exception)
                {
                    return -1;
                }
            }

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Parses the text against the user-text accessor before writing, so text the accessor
        /// rejects fails with the parse message and nothing is sent.
        /// </summary>
        public override int SetDeviceUserText(int nPortValue, string strDeviceUserText)
        {
            IDpiDeviceInfoClass device;
            if (!GetDeviceInfo(nPortValue, out device))
            {
                return -1;
            }

            Datum<string> data = null;
            var cpResult = DataExtensions.TryGetData(device.UserText, strDeviceUserText, DateTime.UtcNow, out data);
            if (!cpResult.IsSuccess())
            {
                m_strLastError = cpResult.Message;
                return -1;
            }

            var result = device.UserText.SynchronousWrite(data.Value);

            if (!result.IsSuccess())
            {
                m_strLastError = result.Message;
                return -1;
            }

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Writes command and reference together as one CommandReference on port 0's control I/O.
        /// Negative ints become their unsigned bit patterns, e.g. -1 becomes 0xFFFFFFFF.
        /// </summary>
        public override int SetLogicCommandAndReference(int nLogicCommandValue, int nReferenceValue)
        {
            if (IsDisposed)
            {
                return -1;
            }

            IDpiControlIoClass networkIO;
            if (!GetNetworkIo(0, out networkIO)) //port 0
            {
                return -1;
            }

            var result = networkIO.Node.CommandReference.SynchronousWrite(new CommandReference((uint)nLogicCommandValue, (uint)nReferenceValue));
            if (!result.IsSuccess())
            {
                m_strLastError = result.Message;
                return -1;
            }

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Writes only when the item is a full parameter whose descriptor allows it to be a link
        /// sink. Otherwise nothing is written and success is still returned.
        /// </summary>
        public override int SetParameterLinkValue(ZenmeTro.ParameterID parameterID, int nSinkValue)
        {
            if (IsDisposed)
            {
                return -1;
            }

            IDpiBasicParameterItem parameter;
            if (!GetParDiag(parameterID, out parameter))
            {
                return -1;
            }

            IDpiParameterItem parameterEx = parameter as IDpiParameterItem;
            if ((parameterEx != null) &&
                (!parameter.Descriptor.HasFlag(DpiParameterDescriptor.NotALinkSink)))
            {
                // The sink value is cast to ushort, e.g. 70000 becomes 4464 in the default
                // unchecked context.
                var result = parameterEx.Link.SynchronousWrite((ushort)nSinkValue);
                if (!result.IsSuccess())
                {
                    m_strLastError = result.Message;
                    return -1;
                }
            }
            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Picks the properties-dialog cell type. Enum integer parameters get a combo box,
        /// parameter-reference and indirect integer parameters get DIB, and every other case,
        /// including floats and bit fields, gets a text block.
        /// </summary>
        private LORLEVEX.ParameterComponents.ViewModel.ParameterCellType GetCellType(IDpiBasicParameterItem parameter)
        {
            switch (parameter.Descriptor.ParameterType())
            {
                case DpiParameterType.Bool_16:
                case DpiParameterType.Single:
                case DpiParameterType.Bool_32:
                    return ParameterCellType.TextBlock;
                case DpiParameterType.Byte:
                case DpiParameterType.Int16:
                case DpiParameterType.Int32:
                    if (parameter.Descriptor.HasFlag(DpiParameterDescriptor.Enum))
                    {
                        return ParameterCellType.ComboBox;
                    }
                    else if ((parameter is IDpiParameterItemParRef) ||
                        (parameter is IDpiParameterItemIndirect))
                    {
                        return ParameterCellType.DIB;
                    }
                    break;
            }
            return ParameterCellType.TextBlock;
        }

        /// <summary>
        /// Builds the view models and views for one parameter's properties and shows them modally;
        /// ShowDialog blocks until the window closes. The dialog's result is not reported, so
        /// success only means the parameter was found.
        /// </summary>
        public override int ShowParameterPropertiesWindow(ZenmeTro.ParameterID parameterID)
        {
            IDpiBasicParameterItem parameter;
            if (GetParDiag(parameterID, out parameter))
            {
                ParameterCellType type = GetCellType(parameter);
                DpiParameterProperties properties = 
                    new DpiParameterProperties(parameter, type);

                ParameterPropertiesDialogViewModel viewModel = new ParameterPropertiesDialogViewModel(properties, null, Guid.Empty);
                ParameterPropertiesMoreDetailsViewModel moreDetailsViewModel = new ParameterPropertiesMoreDetailsViewModel(properties);
                ParameterPropertiesDialog udcView = new ParameterPropertiesDialog(viewModel);
                ParameterPropertiesMoreDetailsView moreDetailsView = new ParameterPropertiesMoreDetailsView(moreDetailsViewModel);
                ParameterPropertiesWindow dialog = new ParameterPropertiesWindow(new UDCModalDialog(udcView, moreDetailsView, Guid.Empty) { IsCloseXButtonVisible = false }, viewModel);

                System.Windows.Interop.WindowInteropHelper wih = new System.Windows.Interop.WindowInteropHelper(dialog);
                // The owner must be set before ShowDialog so the window is owned by the current
                // process window and stays above it.
                wih.Owner = Win32WindowWrapper.CurrentProcessWindow.Handle;

                dialog.ShowDialog();
            }
            else
            {
                return -1;
            }

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Reads the node's cached WriteEnabled data; no device read is issued.
        /// </summary>
        public override bool IsDeviceReadOnly()
        {
            return !m_dpiNode.WriteEnabled.Data.Value.CanWrite;
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Resolves the ID used by nearly every parameter method. Diagnostic picks the diagnostics
        /// table, Virtual picks the side, and the number is the ushort key. A missing port, side or
        /// number returns false with a null parameter; callers treat this as an error or, in
        /// GetNonValueOnlineParameterInfo, as a reserved number.
        /// </summary>
        internal bool GetParDiag(ZenmeTro.ParameterID pid, out IDpiBasicParameterItem parameter)
        {
            parameter = null;
            if (IsDisposed)
            {
                return false;
            }

            RealVirtData<IDpiDiagnosticsClass> diagGroup;
            IDpiDiagnosticsClass diagnostics;
            IDpiDiagnosticItem diag;
            if (pid.Diagnostic)
            {
                if (!m_portDiagnostics.TryGetValue(pid.Port, out diagGroup))
                {
                    return false;
                }
                diagnostics = (pid.Virtual) ? diagGroup.Virtual : diagGroup.Real;

                if (diagnostics == null)
                {
                    return false;
                }

                if (!diagnostics.Items.TryGetValue((ushort)pid.Number, out diag))
                {
                    return false;
                }

                parameter = diag;
                return true;
            }


            RealVirtData<IDpiParametersClass> parGroup;
            if (!m_portParameters.TryGetValue(pid.Port, out parGroup))
            {
                return false;
            }
            IDpiParametersClass parameters = (pid.Virtual) ? parGroup.Virtual : parGroup.Real;

            if (parameters == null)
            {
                return false;
            }

            IDpiParameterItem par;
            if (!parameters.Items.TryGetValue((ushort)pid.Number, out par))
            {
                return false;
            }
            parameter = par;

            return true;
        }

        /// <summary>
        /// Builds the ID that points back to an item: port from its manager's port, diagnostic when
        /// it is an IDpiDiagnosticItem, and virtual from Manager.IsVirtualDevice.
        /// </summary>
        internal bool GetParameter(IDpiBasicParameterItem parameter, out ZenmeTro.ParameterID pid)
        {
            pid = null;
            if (IsDisposed ||
                (parameter == null))
            {
                return false;
            }

            pid = new ZenmeTro.ParameterID(
                parameter.Manager.Port.Number,
                parameter.Number,
                parameter is IDpiDiagnosticItem,
                parameter.Manager.IsVirtualDevice);

            return true;
        }

        /// <summary>
        /// Prefers the real side and succeeds whenever the port is known, so the out value is null
        /// when neither side has device info.
        /// </summary>
        internal bool GetDeviceInfo(int port, out IDpiDeviceInfoClass deviceInfo)
        {
            deviceInfo = null;
            if (IsDisposed)
            {
                return false;
            }

            RealVirtData<IDpiDeviceInfoClass> diGroup;
            if (!m_portDeviceInfo.TryGetValue(port, out diGroup))
            {
                return false;
            }

            deviceInfo = diGroup.Real ?? diGroup.Virtual;
            return true;
        }

        /// <summary>
        /// Same rule as GetDeviceInfo: real side first, success for any known port even when both
        /// sides are null.
        /// </summary>
        internal bool GetNetworkIo(int port, out IDpiControlIoClass networkIo)
        {
            networkIo = null;
            if (IsDisposed)
            {
                return false;
            }

            RealVirtData<IDpiControlIoClass> iioGroup;
            if (!m_portNetworkIo.TryGetValue(port, out iioGroup))
            {
                return false;
            }

            networkIo = iioGroup.Real ?? iioGroup.Virtual;
            return true;
        }

        /// <summary>
        /// Diagnostic types select the diagnostics table, VirtualParameter selects the virtual
        /// parameters, and any other type selects the real parameters. Unlike GetDeviceInfo, a null
        /// side counts as failure.
        /// </summary>
        internal bool GetParameters(int port, ZenmeTro.ParameterType parType, out IDpiBasicParametersClass parameters)
        {
            parameters = null;
            if (IsDisposed)
            {
                return false;
            }

            if ((parType == ZenmeTro.ParameterType.RealDiagnostic) ||
                (parType == ZenmeTro.ParameterType.VirtualDiagnostic))
            {
                RealVirtData<IDpiDiagnosticsClass> diagGroup;
                if (!m_portDiagnostics.TryGetValue(port, out diagGroup))
                {
                    return false;
                }

                IDpiDiagnosticsClass diagnostics = ((parType == ZenmeTro.ParameterType.VirtualDiagnostic) ? diagGroup.Virtual : diagGroup.Real);
                if (diagnostics == null)
                {
                    return false;
                }

                parameters = diagnostics;
                return true;
            }

            RealVirtData<IDpiParametersClass> parGroup;
            if (!m_portParameters.TryGetValue(port, out parGroup))
            {
                return false;
            }
            parameters = ((parType == ZenmeTro.ParameterType.VirtualParameter) ? parGroup.Virtual : parGroup.Real);

            if(parameters == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the real or virtual side by type. Any other type succeeds with null, as does a
        /// side with no file-group data, so callers must allow for a null result.
        /// </summary>
        internal bool GetFileGroup(int port, ZenmeTro.ParameterType parType, out IDpiFileGroupsClass fileGroup)
        {
            fileGroup = null;
            if (IsDisposed)
            {
                return false;
            }

            RealVirtData<IDpiFileGroupsClass> fgGroup;
            if (!m_portFileGroup.TryGetValue(port, out fgGroup))
            {
                return false;
            }

            if (parType == ZenmeTro.ParameterType.RealParameter)
            {
                fileGroup = fgGroup.Real;
            }
            else if (parType == ZenmeTro.ParameterType.VirtualParameter)
            {
                fileGroup = fgGroup.Virtual;
            }

            return true;
        }

        /// <summary>
        /// The range check stops the byte cast from wrapping, e.g. 256 would otherwise become port
        /// 0.
        /// </summary>
        internal bool GetDpiPort(int port, out IDpiPort dpiPort)
        {
            if ((port < byte.MinValue) ||
                (port > byte.MaxValue))
            {
                dpiPort = null;
                return false;
            }

            return m_portModule.TryGetValue((byte)port, out dpiPort);
        }

        /// <summary>
        /// Returns the first status-event item of the port's default module. A port outside 0 to
        /// 255, an unknown port, or a module without status-event data returns false with null.
        /// </summary>
        internal bool GetFaults(int port, out IDpiStatusEventItem faults)
        {
            if ((port < byte.MinValue) ||
                (port > byte.MaxValue))
            {
                faults = null;
                return false;
            }

            IDpiStatusEventClass statusEventClass;
            IDpiPort dpiPort;
            if (!m_portModule.TryGetValue((byte)port, out dpiPort))
            {
                faults = null;
                return false;
            }


            if(!dpiPort.DefaultModule.Data.TryGetValue(out statusEventClass))
            {
                faults = null;
                return false;
            }
            
            //get the first one
            faults = statusEventClass.Items.First();
            return true;
        }

        /// <summary>
        /// Prefers the real rating table and succeeds for any known port even when both sides are
        /// null.
        /// </summary>
        internal bool GetRatingTable(int port, out IDpiRatingTableClass ratingTable)
        {
            ratingTable = null;
            if (IsDisposed)
            {
                return false;
            }

            RealVirtData<IDpiRatingTableClass> rtGroup;
            if (!m_portRatingTable.TryGetValue(port, out rtGroup))
            {
                return false;
            }

            ratingTable = rtGroup.Real ?? rtGroup.Virtual;
            return true;
        }

        #endregion
    }
}
