/*
 * Adapts the generic device-access operations of the base class to a DPI node. The constructor
 * takes one snapshot of the node's ports and builds six per-port tables, each holding a real and a
 * virtual object (device info, parameters, diagnostics, network IO, file groups, rating table).
 * The internal lookup helpers turn a port number, and a real or virtual choice, into one of those
 * objects. The public overrides then read or write it through SynchronousRead or SynchronousWrite,
 * or report its held data. Failures usually return -1 and often leave the library's message in
 * m_strLastError. Every instance depends on its constructor succeeding, and most paths stop early
 * once IsDisposed is set.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ZenmeTro;
using LORLEVEX.DrvApi;
using Constants = LORLEVEX.DrvApi.Constants;
using System.Linq;
using System.Windows.Interop;
using LORLEVEX.Framework.UI;
using LORLEVEX.Framework.Interfaces;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter;
using LORLEVEX.ParameterComponents.View;
using LORLEVEX.ParameterComponents.ViewModel;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.DPI.FileGroups;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.DPI.ControlIo;
using LORLEVEX.Model.DPI.PeripheralPorts;
using LORLEVEX.Model.DPI.StatusEvent;
using LORLEVEX.Model.DPI.RatingTable;
using LORLEVEX.Model.DPI.DeviceLanguage;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;
using RA.Utilities;
using LORLEVEX.Utilities.Message;

namespace TalroMex
{
    /// <summary>
    /// Each call resolves a port number to a key in the tables built at construction, so ports
    /// added to the node later are not seen until a new instance is created, for example through
    /// Clone.
    /// </summary>
    internal class DeviceAccessIDFDpi : DeviceAccessIDF
    {
        #region Fields
        #region Private Fields
        /// <summary>
        /// The base node cast to a DPI node. It is set once in the constructor, which throws when
        /// the cast fails, so methods use it without a null check.
        /// </summary>
        internal LORLEVEX.Model.DPI.Node.IDpiNode m_dpiNode;
        /// <summary>
        /// Live acquisition updaters handed out by GetNewAcquisitionUpdate. Each one removes itself
        /// through its Disposed event and AcquisitionUpdateDisposed, so only undisposed updaters
        /// stay in the list.
        /// </summary>
        private List<ZenmeTro.IRAAcquisitionUpdate> m_UpdateClasses = new List<ZenmeTro.IRAAcquisitionUpdate>();
        #endregion

        #region Internal Fields
        /// <summary>
        /// Copy of the node's port map keyed by port number as a byte, in ascending order.
        /// GetDpiPort and GetFaults check that an int port is within 0..255 before casting it to
        /// this key, so a value such as 256 is rejected instead of wrapping to port 0.
        /// </summary>
        internal SortedList<byte, IDpiPort> m_portModule;
        /// <summary>
        /// Every key in m_portModule also gets an entry here and in the five tables below, even
        /// when a class is absent; a missing class just leaves Real or Virtual null. The keys are
        /// ints widened from the byte port numbers, and GetPortsInUse reports them.
        /// </summary>
        internal SortedList<int, RealVirtData<LORLEVEX.Model.DPI.DeviceInfo.IDpiDeviceInfoClass>> m_portDeviceInfo;
        /// <summary>
        /// Parameter class per port, split into real and virtual. GetParDiag and GetParameters pick
        /// a side from the ParameterID's virtual flag or ParameterType.
        /// </summary>
        internal SortedList<int, RealVirtData<IDpiParametersClass>> m_portParameters;
        /// <summary>
        /// Diagnostic class per port. GetParDiag uses it when the ParameterID is marked diagnostic,
        /// and GetParameters uses it for the two diagnostic ParameterType values.
        /// </summary>
        internal SortedList<int, RealVirtData<LORLEVEX.Model.DPI.IDpiDiagnosticsClass>> m_portDiagnostics;
        /// <summary>
        /// Network IO (control, status, reference and feedback) per port. GetNetworkIo prefers Real
        /// and falls back to Virtual.
        /// </summary>
        internal SortedList<int, RealVirtData<IDpiControlIoClass>> m_portNetworkIo;
        /// <summary>
        /// File and group structure per port. GetFileGroup selects a side strictly by
        /// ParameterType, without falling back to the other side.
        /// </summary>
        internal SortedList<int, RealVirtData<IDpiFileGroupsClass>> m_portFileGroup;
        /// <summary>
        /// Rating table per port. GetRatingTable prefers Real and falls back to Virtual;
        /// GetPortDeviceInfo with rating outputs uses it.
        /// </summary>
        internal SortedList<int, RealVirtData<LORLEVEX.Model.DPI.RatingTable.IDpiRatingTableClass>> m_portRatingTable;
        #endregion
        #endregion

        #region Constructors
        /// <summary>
        /// Order matters: the node cast must succeed before the ports are copied, and every table
        /// entry must exist before the Real and Virtual slots are filled from the port's modules.
        /// </summary>
        public DeviceAccessIDFDpi(IModule module, eClientApp clientApp)
            : base(module, clientApp)
        {
            // The as cast gives null instead of throwing when the base node is of another kind,
            // and the check below turns that into an exception.
            m_dpiNode = m_BaseNode as LORLEVEX.Model.DPI.Node.IDpiNode;

            if (m_dpiNode == null)
            {
                // A plain Exception without a message. The caller gets no object at all, which is
                // what lets every other member treat m_dpiNode as set.
                throw new Exception();
            }

            // ToDictionary throws ArgumentException on a duplicate key, so the port keys end up
            // unique. The SortedList then orders them by port number.
            m_portModule = new SortedList<byte, IDpiPort>(m_dpiNode.Ports.ToDictionary(kvp => kvp.Key, kvp => kvp.Value));
            m_portDeviceInfo = new SortedList<int, RealVirtData<LORLEVEX.Model.DPI.DeviceInfo.IDpiDeviceInfoClass>>();
            m_portParameters = new SortedList<int, RealVirtData<IDpiParametersClass>>();
            m_portDiagnostics = new SortedList<int, RealVirtData<LORLEVEX.Model.DPI.IDpiDiagnosticsClass>>();
            m_portNetworkIo = new SortedList<int, RealVirtData<IDpiControlIoClass>>();
            m_portFileGroup = new SortedList<int, RealVirtData<IDpiFileGroupsClass>>();
            m_portRatingTable = new SortedList<int, RealVirtData<LORLEVEX.Model.DPI.RatingTable.IDpiRatingTableClass>>();

            // These out variables are reused across ports and sides. An entry is assigned only
            // inside a successful TryGetValue, so a value left over from an earlier port is never
            // stored under a later key.
            LORLEVEX.Model.DPI.DeviceInfo.IDpiDeviceInfoClass deviceInfo;
            IDpiParametersClass parameters;
            LORLEVEX.Model.DPI.IDpiDiagnosticsClass diagnostics;
            IDpiControlIoClass networkIo;
            IDpiFileGroupsClass fileGroup;
            LORLEVEX.Model.DPI.RatingTable.IDpiRatingTableClass ratingTable;
            foreach (var kvp in m_portModule)
            {
                // Creates all six entries before looking anything up, so later TryGetValue calls
                // by port always find an entry for a known port, even when it holds two nulls.
                m_portDeviceInfo.Add(kvp.Key, new RealVirtData<LORLEVEX.Model.DPI.DeviceInfo.IDpiDeviceInfoClass>());
                m_portParameters.Add(kvp.Key, new RealVirtData<IDpiParametersClass>());
                m_portDiagnostics.Add(kvp.Key, new RealVirtData<LORLEVEX.Model.DPI.IDpiDiagnosticsClass>());
                m_portNetworkIo.Add(kvp.Key, new RealVirtData<IDpiControlIoClass>());
                m_portFileGroup.Add(kvp.Key, new RealVirtData<IDpiFileGroupsClass>());
                m_portRatingTable.Add(kvp.Key, new RealVirtData<LORLEVEX.Model.DPI.RatingTable.IDpiRatingTableClass>());

                // The real module is searched for each class in turn. The overload or type
                // argument of Data.TryGetValue follows the type of the out variable, so each call
                // fetches a different class.
                if (kvp.Value.Real != null)
                {
                    IDpiModule portModule = kvp.Value.Real;
                    if (portModule.Data.TryGetValue(out deviceInfo))
                    {
                        m_portDeviceInfo[kvp.Key].Real = deviceInfo;
                    }

                    if (portModule.Data.TryGetValue(out parameters))
                    {
                        m_portParameters[kvp.Key].Real = parameters;
                    }

                    if (portModule.Data.TryGetValue(out diagnostics))
                    {
                        m_portDiagnostics[kvp.Key].Real = diagnostics;
                    }

                    if (portModule.Data.TryGetValue(out networkIo))
                    {
                        m_portNetworkIo[kvp.Key].Real = networkIo;
                    }

                    if (portModule.Data.TryGetValue(out fileGroup))
                    {
                        m_portFileGroup[kvp.Key].Real = fileGroup;
                    }

                    if (portModule.Data.TryGetValue(out ratingTable))
                    {
                        m_portRatingTable[kvp.Key].Real = ratingTable;
                    }
                }

                // The virtual module is handled the same way, so after the loop a port can have a
                // class on both sides, on one side or on neither.
                if (kvp.Value.Virtual != null)
                {
                    IDpiModule portModule = kvp.Value.Virtual;
                    if (portModule.Data.TryGetValue(out deviceInfo))
                    {
                        m_portDeviceInfo[kvp.Key].Virtual = deviceInfo;
                    }

                    if (portModule.Data.TryGetValue(out parameters))
                    {
                        m_portParameters[kvp.Key].Virtual = parameters;
                    }

                    if (portModule.Data.TryGetValue(out diagnostics))
                    {
                        m_portDiagnostics[kvp.Key].Virtual = diagnostics;
                    }

                    if (portModule.Data.TryGetValue(out networkIo))
                    {
                        m_portNetworkIo[kvp.Key].Virtual = networkIo;
                    }

                    if (portModule.Data.TryGetValue(out fileGroup))
                    {
                        m_portFileGroup[kvp.Key].Virtual = fileGroup;
                    }

                    if (portModule.Data.TryGetValue(out ratingTable))
                    {
                        m_portRatingTable[kvp.Key].Virtual = ratingTable;
                    }

                }

            }
        }
        #endregion

        #region DPI Menthods
        #region Public Methods
        /// <summary>
        /// Finds the port that holds this instance's base module. When no port holds it, the out
        /// value and the return value are both -1; otherwise the port number is returned with 0.
        /// Whether the module sits on the virtual side is ignored.
        /// </summary>
        public override int GetPortValue(out int InitializePortValue)
        {

            bool isVirtual;
            IDpiPort port = m_dpiNode.GetPort(m_BaseModule, out isVirtual);
            if(port == null)
            {
                InitializePortValue = -1;
                return -1;
            }
            InitializePortValue = port.Number;
            return 0;
        }

        /// <summary>
        /// Resolves the parameter, reads it from the device through its ScaledValue datum, and
        /// returns the bits given by GetUIntToWrite. An unknown parameter or a failed read gives
        /// -1, and only the read failure sets m_strLastError.
        /// </summary>
        public override int GetParameterValue(ParameterID pid, out int nParameterValue)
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

            // The uint is cast to int unchecked by default, so for example 0xFFFFFFFF comes back
            // as -1 and 0x80000000 as int.MinValue.
            nParameterValue = (int)cpResult.Data.Value.GetUIntToWrite();

            return 0;
        }

        /// <summary>
        /// The int is reinterpreted as a uint (for example -1 becomes 0xFFFFFFFF), packed with the
        /// parameter's descriptor into DpiParameterData, and written synchronously to
        /// InternalValue. A write failure stores its message and returns -1.
        /// </summary>
        public override int SetParameterValue(ParameterID pid, int nParameterValue)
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
        /// Reads the parameter from the device, then picks one of three text forms: a number for
        /// indirect or extended-reference parameters, the formatted string with spaces removed for
        /// the two Bool types and Single, or the formatted string as is for every other type.
        /// </summary>
        public override int GetParameterEngineerValueString(ParameterID pid, out string strParameterEngineerValue)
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

            // For indirect or extended-reference parameters the text is the numeric value from
            // GetValueAsDouble, turned into a string with double.ToString() in the current
            // culture, not the device's own string.
            if (parameter.ExtendedDescriptor.IsIndirect() || parameter.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.ExtendedParameterRef))
            {
                strParameterEngineerValue = cpResult.Data.Value.GetValueAsDouble().ToString();
            }
            else
            {
                switch (parameter.Descriptor.ParameterType())
                {
                    case DpiParameterType.Bool_16:
                    case DpiParameterType.Single:
                    case DpiParameterType.Bool_32:
                        // Removes every space from the device-formatted text for these three types
                        // only. ConvertParameterInternalValueToEngineer applies the same rule, so
                        // a change here should be made there too.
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
        /// Parses the text against the parameter's ScaledValue datum, stamped with UtcNow, and
        /// writes only when parsing succeeds. A parse failure and a write failure each set
        /// m_strLastError and return -1, and nothing is sent to the device when parsing fails.
        /// </summary>
        public override int SetParameterEngineerValueString(ParameterID pid, string strParameterEngineerValue)
        {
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

            var result = parameter.ScaledValue.SynchronousWrite(data.Value);

            if (!result.IsSuccess())
            {
                m_strLastError = result.Message;
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Converts an integer to display text through the parameter model rather than by reading
        /// the device. The integer becomes DpiParameterData with the parameter's descriptor, is
        /// completed by GetFullInternalData, scaled by ConvertInternalToScaled, and then formatted
        /// with the same three-way rule as GetParameterEngineerValueString.
        /// </summary>
        public override int ConvertParameterInternalValueToEngineer(ParameterID pid, int nParameterValue, out string strParameterEngineerValue)
        {
            strParameterEngineerValue = string.Empty;
            IDpiBasicParameterItem parameter;

            if (!GetParDiag(pid, out parameter))
            {
                return -1;
            }

            // As in SetParameterValue, the int is reinterpreted as a uint, so negative inputs
            // become large unsigned bit patterns before conversion.
            DpiParameterData internalData = DpiParameterData.Create((uint)nParameterValue, parameter.Descriptor);

            Datum<DpiParameterData> internalResult = parameter.GetFullInternalData(internalData, MMDVType.Value, DateTime.UtcNow);
            Datum<DpiParameterData> scaledResult = parameter.ConvertInternalToScaled(internalResult, MMDVType.Value);

            // This mirrors the branch in GetParameterEngineerValueString, so both methods produce
            // the same text for the same value.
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
        /// The reverse of the method above: parse the text as a scaled datum, convert it to the
        /// internal form, and return its GetUIntToWrite bits cast to int. Parse failure sets
        /// m_strLastError and returns -1 before any conversion is tried.
        /// </summary>
        public override int ConvertParameterEngineerValueStringToInternal(ParameterID pid, string strParameterEngineerValue, out int nParameterValue)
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
            // Success is judged from the converted datum and not from cpResult. Any null along the
            // way counts as failure, and cpResult's message becomes the last error.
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
        /// Sends a raw DPI message to the given port and returns the response payload in place. On
        /// success, DataArray is replaced by a new array and nDataSize by the payload length; on
        /// failure both stay as they were, and m_strLastError holds either the transport error or
        /// the DPI-level error.
        /// </summary>
        public override int SendGeneric(int nPortValue, bool bPortIsVirtual, int nService, int nClass, int nInstance, 
            int nAttribute, ref byte[] DataArray, ref int nDataSize)
        {
            List<byte> messageData = new List<byte>();

            //just do what we need
            if (nDataSize > 0)
            {
                // With a positive nDataSize the whole array is copied and then cut to nDataSize
                // bytes; for example, a 10-byte array with nDataSize 4 sends 4 bytes. A size
                // larger than the array sends the whole array, and a size of zero or less sends an
                // empty payload.
                messageData.AddRange(DataArray);
                if (nDataSize < messageData.Count)
                {
                    messageData.RemoveRange(nDataSize, messageData.Count - nDataSize);
                }
            }

            // nService 0 selects a DPI Set and any other value a Get. The casts keep only the low
            // bits: class and attribute become bytes, and the instance a ushort, so 70000 becomes
            // 4464.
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

            // The first check covers the exchange itself; the check after InterpretBaseDpi covers
            // an error reported inside the DPI response.
            if (!cpResult.Result.IsSuccess())
            {
                m_strLastError = cpResult.Result.Message;
                return -1;
            }

            // InterpretBaseDpi moves this offset, by reference, to where the payload begins, and
            // the header bytes before it are not returned to the caller.
            int responseOffset = 0;
            Result result = DpiParsing.InterpretBaseDpi(cpResult, ref responseOffset);

            if (!result.IsSuccess())
            {
                m_strLastError = result.Message;
                return -1;
            }

            // For a 20-byte response whose payload starts at offset 4, nDataSize becomes 16. The
            // new array is Math.Max(129, 16) = 129 bytes long, with bytes 0..15 filled and the
            // rest zero. A 200-byte response with the same offset gives a 196-byte array.
            nDataSize = cpResult.Data.Length - responseOffset;
            DataArray = new byte[Math.Max(129, nDataSize)];
            Buffer.BlockCopy(cpResult.Data, responseOffset, DataArray, 0, nDataSize);

            return 0;
        }

        /// <summary>
        /// Builds the product option flags for a real port from the support mask held by its device
        /// info object, without reading the device. A virtual request, a port without device info,
        /// or a module with no ModuleId returns -1 and leaves every flag false.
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

            // The module id must exist before any flag is mapped, because the peripheral test
            // below uses its family code.
            DraroVioId id = device.Owner.ModuleId;
            if (id == null)
            {
                return -1;
            }

            // SupportBits.Data holds the last known mask; this method does not refresh it, so the
            // flags reflect whatever the model last received.
            var supportMask = device.SupportBits.Data.Value;
            supportBits.AlarmClassSupported = supportMask.HasFlag(DpiProductSupportOptions.AlarmObj);
            supportBits.AlarmDataSupported = supportMask.HasFlag(DpiProductSupportOptions.AlarmData);
            supportBits.ApplicationSetClassSupported = supportMask.HasFlag(DpiProductSupportOptions.ApplicationSetObj);
            // BitEnumClassSupported and EnumClassSupported below both come from the
            // EnhancedEnumObj flag, so they always have the same value.
            supportBits.BitEnumClassSupported = supportMask.HasFlag(DpiProductSupportOptions.EnhancedEnumObj);
            supportBits.CommonLogicStatusRedefSupported = supportMask.HasFlag(DpiProductSupportOptions.CmnLgcSts_2_3_Redifine);
            supportBits.ConfigurationClassSupported = supportMask.HasFlag(DpiProductSupportOptions.ConfigurationObj);
            supportBits.CustomDeviceFunctionSupported = supportMask.HasFlag(DpiProductSupportOptions.CustomizedDevice); ;
            // A family code of 0x00 or 0xFF marks the device as peripheral even when the
            // DeviceIsPeripheral option bit is clear.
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
            // Tests bit 27 through a raw shift instead of a named member: 1ul << 27 is 0x08000000,
            // which is 134217728.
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
        /// Same pattern as GetPortDeviceSupportBits for the extended option mask: virtual ports and
        /// ports without device info return -1. This method does not check the module id.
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

            // Like the basic mask, this is the held value of ExtendedSupportBits, with no device
            // read.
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
        /// The copy shares the base module and client type but rebuilds its own port tables from
        /// the node's current ports. The updaters in m_UpdateClasses are not carried over.
        /// </summary>
        public override ZenmeTro.DeviceAccess Clone()
        {
            return new DeviceAccessIDFDpi(m_BaseModule, ClientAppType);
        }

        /// <summary>
        /// Writes true to ClearEvent on the first status-event item of the port's default module.
        /// The port is looked up directly in the node's Ports, not through GetDpiPort, and a
        /// failure returns -1 without updating m_strLastError.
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
        /// GetFaults range-checks the port and takes the first status-event item of the default
        /// module; writing true to its ClearEventQueue clears the queue.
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

            // The message is stored on failure, and the separate check below then returns -1, so
            // the error text is always set before the failure return.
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
        /// Brand, config, custom code and family code all read the port's basic id in the same way:
        /// -1 for an unknown port or a null id, otherwise the field cast to int with 0 returned.
        /// </summary>
        public override int GetBrandCode(int nPortValue, out int nBrandCode)
        {
            nBrandCode = 0;

            IDpiPort port;
            if(!GetDpiPort(nPortValue, out port))
            {
                return -1;
            }

            LORLEVEX.Model.StdDrive.DraroVioId id = port.BasicId;
            if(id == null)
            {
                return -1;
            }

            nBrandCode = (int)id.BrandCode;

            return 0;
        }

        public override int GetConfigCode(int nPortValue, out int nConfigCode)
        {
            nConfigCode = 0;
            IDpiPort port;
            if (!GetDpiPort(nPortValue, out port))
            {
                return -1;
            }

            LORLEVEX.Model.StdDrive.DpiId id = port.BasicId;
            if (id == null)
            {
                return -1;
            }

            nConfigCode = (int)id.ConfigCode;

            return 0;
        }

        /// <summary>
        /// Having no connected module is not an error: both that case and a connected module that
        /// sits on no port give -1 in the out value with a return of 0.
        /// </summary>
        public override int GetConnectedPortValue(out int nConnectedPortValue)
        {
            if (m_dpiNode.ConnectedModule.IsNull())
            {
                nConnectedPortValue = -1;
                return 0;
            }

            bool isVirtual;
            IDpiPort port = m_dpiNode.GetPort(m_dpiNode.ConnectedModule, out isVirtual);
            if (port == null)
            {
                nConnectedPortValue = -1;
                return 0;
            }
            nConnectedPortValue = port.Number;
            return 0;
        }

        /// <summary>
        /// Returns the custom code from the same basic id used by the brand and config getters.
        /// </summary>
        public override int GetCustomCode(int nPortValue, out int nCustomCode)
        {
            nCustomCode = 0;

            IDpiPort port;
            if (!GetDpiPort(nPortValue, out port))
            {
                return -1;
            }

            LORLEVEX.Model.StdDrive.DpiId id = port.BasicId;
            if (id == null)
            {
                return -1;
            }

            nCustomCode = (int)id.CustomCode;

            return 0;
        }

        /// <summary>
        /// Only the Major part of CustomVersion is returned; a custom version of 3.7 gives 3.
        /// </summary>
        public override int GetCustomRev(int nPortValue, out int nCustomRev)
        {
            nCustomRev = 0;
            IDpiPort port;
            if (!GetDpiPort(nPortValue, out port))
            {
                return -1;
            }

            LORLEVEX.Model.StdDrive.DpiId id = port.BasicId;
            if (id == null)
            {
                return -1;
            }

            nCustomRev = id.CustomVersion.Major;

            return 0;
        }

        /// <summary>
        /// Gets the descriptor attributes by running the full description for the real parameter,
        /// so it also reads the current value from the device. An error from that call is passed
        /// back unchanged.
        /// </summary>
        public override int GetDescriptorAttributes(int nPortValue, int nParameterNumber, out structParameterDescriptorAttributes DescriptorAttributes)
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
        /// Returns held configuration text from the port's device info, preferring the real side;
        /// no device read takes place.
        /// </summary>
        public override int GetDeviceConfigurationText(int nPortValue, out string strConfigurationText)
        {
            strConfigurationText = string.Empty;
            LORLEVEX.Model.DPI.DeviceInfo.IDpiDeviceInfoClass deviceInfo;
            if(!GetDeviceInfo(nPortValue, out deviceInfo))
            {
                return -1;
            }
            strConfigurationText = deviceInfo.ConfigText;
            return 0;
        }

        /// <summary>
        /// Returns the family text the same way, from held device info data with the real side
        /// preferred.
        /// </summary>
        public override int GetDeviceFamilyText(int nPortValue, out string strFamilyText)
        {
            strFamilyText = string.Empty;
            LORLEVEX.Model.DPI.DeviceInfo.IDpiDeviceInfoClass deviceInfo;
            if (!GetDeviceInfo(nPortValue, out deviceInfo))
            {
                return -1;
            }
            strFamilyText = deviceInfo.FamilyText;
            return 0;
        }

        /// <summary>
        /// Reads the status text from the device each time and stores the library's message on
        /// failure.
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
        /// Reads the user text from the device and returns its value, with the real device info
        /// preferred over the virtual one.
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
        /// A null id is answered with false and a return of 0. An unknown parameter returns -1. A
        /// known parameter counts as existing only when the Hidden bit of its descriptor is clear.
        /// </summary>
        public override int GetDoesParameterExists(ParameterID parameterID, out bool bDoesExist)
        {
            bDoesExist = false;
            if (parameterID.IsNull())
            {
                return 0;
            }
            LORLEVEX.Model.DPI.BasicParameters.IDpiBasicParameterItem basicParameter;
            if (!GetParDiag(parameterID, out basicParameter))
            {
                return -1;
            }

            bDoesExist = !EnumHelper.IsBitSetUInt32(basicParameter.Descriptor, LORLEVEX.Model.DPI.BasicParameters.DpiParameterDescriptor.Hidden);

            return 0;
        }

        /// <summary>
        /// Works only for enum parameter items. The value must fit a byte key, so 0..255 is allowed
        /// and, for example, 300 or -1 gives -1 without a lookup. A value with no text also returns
        /// -1.
        /// </summary>
        public override int GetEnumText(ParameterID parameterID, int nEnumValue, out string strEnumText)
        {
            strEnumText = string.Empty;
            LORLEVEX.Model.DPI.BasicParameters.IDpiBasicParameterItem basicParameter;
            if (!GetParDiag(parameterID, out basicParameter))
            {
                return -1;
            }

            LORLEVEX.Model.DPI.BasicParameters.IDpiBasicParameterItemEnum basicParEnum = basicParameter as LORLEVEX.Model.DPI.BasicParameters.IDpiBasicParameterItemEnum;
            if (basicParEnum == null)
            {
                return -1;
            }
            if ((nEnumValue < 0) || (nEnumValue > 255))
            {
                return -1;
            }
            if (!basicParEnum.EnumValues.TryGetValue((byte)nEnumValue, out strEnumText))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Family code from the port's basic id. The same field decides DeviceIsPeripheral in
        /// GetPortDeviceSupportBits when it is 0x00 or 0xFF.
        /// </summary>
        public override int GetFamilyCode(int nPortValue, out int nFamilyCode)
        {
            nFamilyCode = 0;

            IDpiPort port;
            if (!GetDpiPort(nPortValue, out port))
            {
                return -1;
            }

            LORLEVEX.Model.StdDrive.DpiId id = port.BasicId;
            if (id == null)
            {
                return -1;
            }
            nFamilyCode = (int)id.FamilyCode;
            return 0;
        }

        /// <summary>
        /// Any type other than RealParameter reports zero files with success. For real parameters
        /// the count is non-zero only when file groups exist, are supported, and have been
        /// initialised past Version0; otherwise it is zero, still with success.
        /// </summary>
        public override int GetFileCount(int nPortValue, ParameterType Type, out int nFileCount)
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
        /// The file number is cast to a ushort key. A port without file groups for the given type,
        /// or a missing file number, returns -1.
        /// </summary>
        public override int GetFileName(int nPortValue, ParameterType Type, int nFileNumber, out string strFileName)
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
        /// Builds the full online description in two steps: metadata through
        /// GetNonValueOnlineParameterInfo, which also checks the number against the port's range,
        /// then the current value through a device read of InternalValue.
        /// </summary>
        public override int GetFullParameterDescription(ParameterID parameterID, out structFullParameterInfo structFullParameter)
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
                // A number inside the range with no parameter behind it has already been filled as
                // a reserved placeholder, so success is returned with nValue left at 0.
                return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
            }

            //now get the actual values
            var result = parameter.InternalValue.SynchronousRead();
            if (!result.Result.IsSuccess())
            {
                m_strLastError = result.Result.Message;
                return -1;
            }

            // The internal value's raw bits are stored, cast unchecked to int just as in
            // GetParameterValue.
            structFullParameter.nValue = (int)result.Data.Value.GetUIntToWrite();
            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Derives the offline description from the full online one, so it reads the device as
        /// well. All reference-instance fields, the formula number and the help instance are set to
        /// 0 rather than copied.
        /// </summary>
        public override int GetFullParameterOfflineDescription(ParameterID parameterID, out structFullParameterOfflineInfo structFullParameterOffline)
        {
            structFullParameterOffline = new structFullParameterOfflineInfo();
            structFullParameterInfo broader;
            int nRet = GetFullParameterDescription(parameterID, out broader);
            if (nRet != 0)
            {
                return nRet;
            }
            structFullParameterOffline = new structFullParameterOfflineInfo()
            {
                descriptorAttributes = broader.descriptorAttributes,
                Exists_Valid = broader.Exists_Valid,
                extendedDescriptorAttributes = broader.extendedDescriptorAttributes,
                nBase = broader.nBase,
                nBaseParameterInstance = 0,
                nDefaultValue = broader.nDefaultValue,
                nDefautParameterInstance = 0,
                nDivisor = broader.nDivisor,
                nDivisorParameterInstance = 0,
                nFormulaNumber = 0,
                nHelpInstance = 0,
                nMaxParameterInstance = 0,
                nMaxValue = broader.nMaxValue,
                nMinParameterInstance = 0,
                nMinValue = broader.nMinValue,
                nMultiplier = broader.nMultiplier,
                nMultiplierParameterInstance = 0,
                nOffset = broader.nOffset,
                nOffsetParameterInstance = 0,
                nValue = broader.nValue,
                strName = broader.strName,
                strUnit = broader.strUnit
            };


            return 0;
        }

        /// <summary>
        /// Counts the groups of one file. The file number is cast to a ushort key, and an unknown
        /// port, side or file gives -1.
        /// </summary>
        public override int GetGroupCount(int nPortValue, ParameterType Type, int nFileNumber, out int nGroupCount)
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
        /// Looks up the file and then the group, both by ushort key, and returns the group's name.
        /// </summary>
        public override int GetGroupName(int nPortValue, ParameterType Type, int nFileNumber, int nGroupNumber, out string strGroupName)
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
        /// Returns the parameter numbers of one real-parameter group in the order Elements.Values
        /// gives them. Each element value is a ushort widened to int.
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
        /// Unlike the int overload, the file and group are looked up for the given Type. Every
        /// returned id is still marked RealParameter on the requested port.
        /// </summary>
        public override int GetGroupParameters(int nPortValue, ParameterType Type, int nFileNumber, int nGroupNumber, out ParameterID[] parameterIDs)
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
        /// Port 0's device info must exist, as a gate only; the language class itself comes from
        /// the base module's data. The read language code is returned as an int, and on failure -1
        /// is kept in the out value.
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
        /// The out value defaults to number -1 with the real type. A class with no items gives
        /// number 0 with success. Otherwise the Number of the item at the last position of Items is
        /// reported; for example, a class ending with parameter 250 gives 250 even if numbers below
        /// it are missing.
        /// </summary>
        public override int GetLastParameterNumber(int nPortValue, ParameterType type, out ParameterID lastParameter)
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

            IDpiBasicParameterItem param = parameters.Items.Values[parameters.Items.Count - 1];
            lastParameter = new ZenmeTro.ParameterID((int)nPortValue, param.Number, type);

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Reinterprets the integer feedback bits as an IEEE single. GetBytes and ToSingle use the
        /// same byte order, so the bits are kept: 0x3F800000 (1065353216) becomes 1.0f.
        /// </summary>
        public override int GetLogicStatusAndFeedBack(int nPort, out int nLogicStatusValue, out float fFeedBackValue)
        {
            fFeedBackValue = 0;
            int nFeedBackValue;
            int nRet = GetLogicStatusAndFeedBack(nPort, out nLogicStatusValue, out nFeedBackValue);
            if (nRet != 0)
            {
                return nRet;
            }

            fFeedBackValue = System.BitConverter.ToSingle(System.BitConverter.GetBytes(nFeedBackValue), 0);
            return 0;
        }

        /// <summary>
        /// Requires both the port's network IO object and a successful synchronous read of the
        /// node's StatusFeedback. The returned numbers come from the network IO object's held
        /// Status and Feedback data, not from the read's result.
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
            // The feedback is taken as the Int32 view of the internal value; the float overload
            // then reinterprets these bits.
            nFeedBackValue = networkIO.Feedback.InternalValue.Data.Value.Int32;

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Fills everything except the current value. A missing number at or below the last
        /// parameter becomes a reserved placeholder; a missing number above it returns -1. A real
        /// item gets its attributes, scaling, limits and names, and then the numbers of the next
        /// and previous non-hidden parameters, found by walking with wraparound.
        /// </summary>
        public override int GetNonValueOnlineParameterInfo(ParameterID parameterID, out structFullParameterInfo structFullParameter)
        {
            structFullParameter = new structFullParameterInfo();
            structFullParameter.SetToDefault();

            if (IsDisposed)
            {
                return -1;
            }

            IDpiBasicParameterItem parameter;
            if (!GetParDiag(parameterID, out parameter))
            {
                ZenmeTro.ParameterID totalParCount;
                // If the last parameter is 250, a missing number 100 becomes a reserved entry
                // while a missing number 300 returns -1. A port with no parameter class at all
                // also returns -1 here.
                if ((GetLastParameterNumber(parameterID.Port, parameterID.Type, out totalParCount) != (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR) ||
                    (parameterID.Number > totalParCount.Number))
                {
                    return -1;
                }

                // The name is padded to 16 characters and the unit is four spaces, so reserved
                // entries keep a fixed width.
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
                
                
                // Every descriptor flag is false and the type is UINT_16, so a reserved slot looks
                // like a plain read-only 16-bit value.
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

                // Exists_Valid false is what separates a reserved placeholder from a real
                // parameter; the real-parameter path sets it true.
                structFullParameter.Exists_Valid = false;

                return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
            }

            // The boolean result can be ignored here, because parameter is non-null on this path
            // and the helper returns false only for null.
            GetParameterDescriptorAttributes(parameter, out structFullParameter.descriptorAttributes);
            structFullParameter.enumTypeParameter = structFullParameter.descriptorAttributes.nParameterDataType;
            structFullParameter.Exists_Valid = true;

            structFullParameter.extendedDescriptorAttributes = GetParameterExtendedDescriptorAttributes(parameter);

            // Full parameter items supply scaling, limits and defaults from OfflineActiveData and
            // also have a link value. Basic items use their plain Data, and their link value stays
            // at its default.
            IDpiParameterItem parameterEx = parameter as IDpiParameterItem;
            if (parameterEx != null)
            {
                // Base, divisor and multiplier are cast to short, so only their low 16 bits are
                // kept.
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

            structFullParameter.strName = parameter.Name.OfflineValue.Value;
            structFullParameter.strUnit = parameter.Units.OfflineValue.Value;

            // Searches forward for the next non-hidden parameter, wrapping from the last number
            // back to 1. If a number is missing the search stops and reports 1. For example, with
            // 10 parameters, current 10 and parameter 1 hidden, the walk goes 11→1 (hidden) →2 and
            // reports 2. With current 5 and number 6 missing, it reports 1.
            int parCounter = parameterID.Number;
            ZenmeTro.ParameterID lastParNumber;

            int retVal = GetLastParameterNumber(parameterID.Port,
                                            parameterID.Type,
                                            out lastParNumber);
            if (retVal != (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR)
            {
                // The last-parameter lookup bounds the wraparound; if it fails the method returns
                // -1 even though the attributes are already filled.
                return -1;
            }

            do
            {
                parCounter++;
                if (parCounter > lastParNumber.Number)
                {
                    parCounter = 1;
                }
                if (!GetParDiag(new ZenmeTro.ParameterID(parameterID.Port, parCounter, parameterID.Type), out parameter))
                {
                    parCounter = 1;
                    break;
                }
            } while (parameter.Descriptor.HasFlag(DpiParameterDescriptor.Hidden));

            structFullParameter.nNextParameterNumber = (short)parCounter;

            parCounter = parameterID.Number;

            // Searches backward, wrapping from 0 to the last number. Unlike the forward walk, a
            // missing number stops the loop and is itself reported. With current 1 and 250
            // visible, the result is 250; with current 7 and 6 missing, the result is 6.
            do
            {
                parCounter--;
                if (parCounter < 1)
                {
                    parCounter = lastParNumber.Number;
                }
            } while (GetParDiag(new ZenmeTro.ParameterID(parameterID.Port, parCounter, parameterID.Type), out parameter) && 
                     parameter.Descriptor.HasFlag(DpiParameterDescriptor.Hidden));

            // Stored as a short, like the next number above.
            structFullParameter.nPreviousParameterNumber = (short)parCounter;

            // Marks the structure layout version filled by this code.
            structFullParameter.nVersion = 1;

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Translates DPI descriptor bits into the driver's attribute struct. The Not… bits are
        /// inverted (a clear NotALinkSink means the parameter can be a link sink), and both
        /// OfflineEdit and Writable come from the Writable bit. Only a null parameter returns
        /// false, with an empty struct.
        /// </summary>
        private bool GetParameterDescriptorAttributes(LORLEVEX.Model.DPI.BasicParameters.IDpiBasicParameterItem parameter, 
            out structParameterDescriptorAttributes paramAttrib)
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
                // For the integer types the Enum bit is tested before the Sign bit, so a signed
                // enum parameter still maps to the unsigned _ENUM type; only non-enum values
                // become INT_8/16/32.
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
                case DpiParameterType.Char:
                    paramAttrib.nParameterDataType = ZenmeTro.eRADrvDataType._DATATYPE_CHAR;
                    break;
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
                // Invalid, and any type not listed above, maps to _DATATYPE_UNKNOWN. Char and
                // Bool_8 map to one fixed type regardless of the Enum and Sign bits.
                case DpiParameterType.Invalid:
                    paramAttrib.nParameterDataType = ZenmeTro.eRADrvDataType._DATATYPE_UNKNOWN;
                    break;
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
        /// Copies each extended-descriptor bit into the driver struct. HideDisableSelection is
        /// taken from the DisallowZero bit, and FloatingPointMaxDecimals from the descriptor's own
        /// decimal count.
        /// </summary>
        private ExtendedDescriptorAttributes GetParameterExtendedDescriptorAttributes(LORLEVEX.Model.DPI.BasicParameters.IDpiBasicParameterItem parameter)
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

            extended.FloatingPointMaxDecimals = parameter.ExtendedDescriptor.GetFPMaxDecimals();

            return extended;
        }

        /// <summary>
        /// Returns null when disposed or when creating the updater throws, since the exception is
        /// caught and dropped. The Disposed handler is attached before the updater is added to the
        /// list, so it can later remove itself.
        /// </summary>
        public override ZenmeTro.IRAAcquisitionUpdate GetNewAcquisitionUpdate(ZenmeTro.CommLostEventHandler commLostEventHandler)
        {
            try
            {
                if (IsDisposed)
                {
                    return null;
                }
                AcquisitionUpdateIDFDpi updater =new AcquisitionUpdateIDFDpi(this, commLostEventHandler);
                updater.Disposed += AcquisitionUpdateDisposed;
                m_UpdateClasses.Add(updater);
                return updater;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The sender must be an IRAAcquisitionUpdate, or the cast throws. Removing an updater that
        /// is not in the list does nothing.
        /// </summary>
        private void AcquisitionUpdateDisposed(object sender, EventArgs e)
        {
            m_UpdateClasses.Remove((ZenmeTro.IRAAcquisitionUpdate)sender);
        }

        /// <summary>
        /// Returns the referenced parameter instance for multiplier, divisor, base and offset. Only
        /// full parameter items have these, so basic items return success with all four at 0.
        /// </summary>
        public override int GetParameterFormulaLinks(ParameterID parameterID, out int nMultiplierLink, out int nDivisorLink, out int nBaseLink, out int nOffsetLink)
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
        /// Only full parameter items have a link, so other items report 0 with success.
        /// </summary>
        public override int GetParameterLinkValue(ParameterID parameterID, out int nLinkValue)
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
        /// Collects the references an indirect parameter may select, keeping only those on this
        /// port. A non-indirect parameter returns success with a null array. GetParameters only
        /// checks that the port has a parameter class; its result is not otherwise used.
        /// </summary>
        public override int GetParametersForIndirects(int nPortValue, ParameterID indirectParameter, out ParameterID[] parameterIDs)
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

                if (GetParameters(nPortValue, type, out parametersAll))
                {
                    foreach (var item in refs)
                    {
                        //we only need the ones for this port
                        if (nPortValue == item.Slot)
                        {
                            // The last constructor argument is true for any port other than 0.
                            // GetParameter passes the virtual flag in that position.
                            pars.Add(new ZenmeTro.ParameterID(nPortValue, item.Parameter, true, (nPortValue != 0)));
                        }
                    }
                }

                parameterIDs = pars.ToArray();
            }

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Same filtering as the overload above; each id is paired with the referenced parameter's
        /// offline name for display.
        /// </summary>
        public override int GetParametersForIndirects(int nPortValue, ParameterID indirectParameter, out ParameterName_ID[] parameterIDs)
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
                            // Here the third constructor argument is false; otherwise the id is
                            // built as in the other overload.
                            pars.Add(new ZenmeTro.ParameterName_ID(new ZenmeTro.ParameterID(nPortValue, item.Parameter, false, (nPortValue != 0)), item.ParameterItem.Name.OfflineValue.Value));
                        }
                    }
                }

                parameterIDs = pars.ToArray();
            }

            return (int)Constants.DRV.CONST_eERROR_CODE.eERROR_CODE_NO_ERROR;
        }

        /// <summary>
        /// Device info and the port must both exist. Vendor, family and configuration codes come
        /// from the port's basic id, and the texts from device info. The connection flag is true
        /// only when the node's connected module sits on this same port number.
        /// </summary>
        public override int GetPortDeviceInfo(int nPortValue, out int nVendorCode, out int nFamilyCode, out int nConfigurationCode, 
            out bool bCurrentNodeConnection, out string strFamilyText, out string strConfigurationText)
        {
            nVendorCode = 0;
            nFamilyCode = -1;
            nConfigurationCode = -1;
            bCurrentNodeConnection = false;
            strFamilyText = string.Empty;
            strConfigurationText = string.Empty;

            LORLEVEX.Model.DPI.DeviceInfo.IDpiDeviceInfoClass deviceInfo;
            if (!GetDeviceInfo(nPortValue, out deviceInfo))
            {
                return -1;
            }

            IDpiPort port;
            if(!GetDpiPort(nPortValue, out port))
            {
                return -1;
            }
            LORLEVEX.Model.StdDrive.DraroVioId id = port.BasicId;
            nVendorCode = (int)id.BrandCode;
            nFamilyCode = (int)id.FamilyCode;
            nConfigurationCode = (int)id.ConfigCode;
            strFamilyText = deviceInfo.FamilyText;
            strConfigurationText = deviceInfo.ConfigText;

            if (m_dpiNode.ConnectedModule.IsNull())
            {
                bCurrentNodeConnection = false;
            }
            else
            {
                bool isVirtual;
                port = m_dpiNode.GetPort(m_dpiNode.ConnectedModule, out isVirtual);
                if (port == null)
                {
                    bCurrentNodeConnection = false;
                }
                else
                {
                    bCurrentNodeConnection = (port.Number == nPortValue);
                }
            }

            return 0;
        }

        /// <summary>
        /// Extends the overload above with rating data: texts are trimmed, and the rating code and
        /// active rating text are filled only when the port's rating table reports IsSupported;
        /// otherwise they stay 0 and empty.
        /// </summary>
        public override int GetPortDeviceInfo(int nPortValue, out int nVendorCode, out int nFamilyCode, out int nConfigurationCode,
    out bool bCurrentNodeConnection, out string strFamilyText, out string strConfigurationText, out int nRatingCode,
    out string strRatingText)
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
                // The null check on the connected port makes a connected module that sits on no
                // port count as not connected.
                bCurrentNodeConnection = (connectedPort != null) && (connectedPort.Number == nPortValue);
            }

            IDpiRatingTableClass ratingTable;
            if (!GetRatingTable(nPortValue, out ratingTable))
            {
                return -1;
            }

            if(ratingTable.IsSupported)
            {
                nRatingCode = (int)ratingTable.RatingManagement.Data.Value.RatingCode;
                strRatingText = ratingTable.ActiveRatingText.Data.Value;
            }

            return 0;
        }

        /// <summary>
        /// An unknown port is not an error here: it returns 0 with all three flags false. Real and
        /// virtual presence come straight from the port's module slots.
        /// </summary>
        public override int GetPortDeviceType(int nPortValue, out bool bCurrentNodeConnection, out bool bHasRealPort, out bool bHasVirtualPort)
        {
            bCurrentNodeConnection = false;
            bHasRealPort = false;
            bHasVirtualPort = false;

            IDpiPort port;
            if (!GetDpiPort(nPortValue, out port))
            {
                return 0;
            }

            bHasRealPort = port.Real != null;
            bHasVirtualPort = port.Virtual != null;

            if (m_dpiNode.ConnectedModule.IsNull())
            {
                bCurrentNodeConnection = false;
            }
            else
            {
                bool isVirtual;
                port = m_dpiNode.GetPort(m_dpiNode.ConnectedModule, out isVirtual);
                bCurrentNodeConnection = (port.Number == nPortValue);
            }
            return 0;
        }

        /// <summary>
        /// Lists the keys of the device-info table, which are the same ports as m_portModule, in
        /// ascending order.
        /// </summary>
        public override int GetPortsInUse(out int[] ArrayPorts)
        {
            ArrayPorts = new List<int>(m_portDeviceInfo.Keys).ToArray();
            return 0;
        }

        /// <summary>
        /// True when the parameter is indirect and at least one of its available references sits on
        /// the given port. A non-indirect parameter gives false with success.
        /// </summary>
        public override int GetPortSupportsIndirectSelections(int nPortValue, ParameterID indirectParameter, out bool IncludesIndirectTypesLists)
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
        /// The minor revision is padded to three digits with the invariant decimal separator, so
        /// major 2 and minor 5 give "2.005".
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
        /// Reads the series number from held device info data, preferring the real side, without a
        /// device read.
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

        /// <summary>
        /// Always reports DPI for this access class.
        /// </summary>
        public override int GetProtocol(out ZenmeTro.ProtocolFlags eProtocol)
        {
            eProtocol = ZenmeTro.ProtocolFlags.DPI;
            return 0;
        }

        /// <summary>
        /// Returns the Int32 view of the held internal reference value of the port's network IO; no
        /// read is sent.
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
        /// Reads the reference and feedback scaling block from the device for the port. Base,
        /// divisor and multiplier are cast to short and limits to int, so wider values keep only
        /// their low bits.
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
        /// Reads the SI form of the same block; the limits are passed through without the short and
        /// int casts of the non-SI version.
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
        /// Always false with success; this class gives no multi-drive view.
        /// </summary>
        public override int IsMultiDriveMode(out bool bMultiDriveMode)
        {
            bMultiDriveMode = false;
            return 0;
        }

        /// <summary>
        /// Returns the port's IsDual flag; -1 only when the port number is unknown or out of range.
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
            return 0;
        }

        /// <summary>
        /// The disabled text belongs to the whole parameter class, not to one parameter. When the
        /// class found is not an IDpiParametersClass the text stays empty and 0 is returned.
        /// </summary>
        public override int ReadDisabledText(ParameterID parameterID, out string strParameterEngineerValue)
        {
            strParameterEngineerValue = string.Empty;

            IDpiBasicParametersClass parameters;
            if (!GetParameters(parameterID.Port, parameterID.Type, out parameters))
            {
                return -1;
            }
            IDpiParametersClass parameterClass = parameters as IDpiParametersClass;
            if(parameterClass !=null)
            {
                strParameterEngineerValue = parameterClass.DisabledText;
            }
            return 0;
        }

        /// <summary>
        /// Only indirect parameters carry a zero text; any other item returns success with an empty
        /// string.
        /// </summary>
        public override int ReadZeroText(ParameterID parameterID, out string strParameterEngineerValue)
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
        /// Writing true to PowerCycle on the port's device info (real preferred) triggers the
        /// reset; a write failure sets m_strLastError.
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
        /// The timeout is taken as milliseconds: the five-argument TimeSpan constructor is days,
        /// hours, minutes, seconds, milliseconds, so 1500 means 1.5 seconds. Any exception from
        /// StartControl returns -1, and the token is disposed on every path.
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
        /// Parses the text against the UserText datum first, so text the model rejects never
        /// reaches the device; then writes it synchronously.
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
        /// Always uses port 0's network IO, whatever port the caller has in mind. Both ints are
        /// reinterpreted as uint, so -1 is sent as 0xFFFFFFFF.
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
        /// Writes only when the item is a full parameter and its NotALinkSink bit is clear. Any
        /// other item returns success without a write. The value is cast to ushort, so 70000 is
        /// sent as 4464.
        /// </summary>
        public override int SetParameterLinkValue(ParameterID parameterID, int nSinkValue)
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
        /// Opens a modal properties dialog for the parameter and blocks until it closes. The cell
        /// type chosen by GetCellType decides how the value is shown. An unknown parameter returns
        /// -1 without showing anything.
        /// </summary>
        public override int ShowParameterPropertiesWindow(ParameterID parameterID)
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

                // Setting the native owner to the current process window keeps the WPF dialog tied
                // to the host window, above it, while it is shown.
                System.Windows.Interop.WindowInteropHelper wih = new System.Windows.Interop.WindowInteropHelper(dialog);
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
        /// Based on the held write-enable data of the node; no read is sent.
        /// </summary>
        public override bool IsDeviceReadOnly()
        {
            return !m_dpiNode.WriteEnabled.Data.Value.CanWrite;
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Resolves a ParameterID to a model item. The diagnostic flag selects the diagnostics
        /// table, the virtual flag selects the side, and the number is cast to a ushort key. A
        /// disposed instance, an unknown port, a missing side or a missing number each return false
        /// with a null parameter, which most public methods turn into -1.
        /// </summary>
        internal bool GetParDiag(ParameterID pid, out LORLEVEX.Model.DPI.BasicParameters.IDpiBasicParameterItem parameter)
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
        /// Builds the ParameterID back from an item, using its manager's port number, its own
        /// number, whether it is a diagnostic item, and whether its manager is virtual. This is the
        /// reverse of GetParDiag.
        /// </summary>
        internal bool GetParameter(LORLEVEX.Model.DPI.BasicParameters.IDpiBasicParameterItem parameter, out ParameterID pid)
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
        /// Prefers the real device info and falls back to the virtual one. It returns true whenever
        /// the port key exists, so on success deviceInfo is null when neither side has the class.
        /// </summary>
        internal bool GetDeviceInfo(int port, out LORLEVEX.Model.DPI.DeviceInfo.IDpiDeviceInfoClass deviceInfo)
        {
            deviceInfo = null;
            if (IsDisposed)
            {
                return false;
            }
            RealVirtData<LORLEVEX.Model.DPI.DeviceInfo.IDpiDeviceInfoClass> realVirt;
            if(! m_portDeviceInfo.TryGetValue(port, out realVirt))
            {
                return false;
            }
            deviceInfo = realVirt.Real ?? realVirt.Virtual;
            return true;
        }

        /// <summary>
        /// Same rule as GetDeviceInfo: real first, then virtual, and true for any known port even
        /// when both are null.
        /// </summary>
        internal bool GetNetworkIo(int port, out IDpiControlIoClass networkIo)
        {
            networkIo = null;
            if (IsDisposed)
            {
                return false;
            }
            RealVirtData<IDpiControlIoClass> realVirtIo;
            if (!m_portNetworkIo.TryGetValue(port, out realVirtIo))
            {
                return false;
            }
            networkIo = realVirtIo.Real ?? realVirtIo.Virtual;
            return true;
        }

        /// <summary>
        /// Picks a parameter class by ParameterType. The two diagnostic types use the diagnostics
        /// table, with VirtualDiagnostic taking the virtual side. Otherwise VirtualParameter takes
        /// the virtual side and any other type the real one. A missing side returns false, unlike
        /// GetDeviceInfo.
        /// </summary>
        internal bool GetParameters(int port, ParameterType parType, out IDpiBasicParametersClass parameters)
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
        /// Only RealParameter and VirtualParameter select a side, with no fallback. Any other type,
        /// or a missing side, still returns true with a null fileGroup; GetFileCount checks for
        /// null before use.
        /// </summary>
        internal bool GetFileGroup(int port, ParameterType parType, out IDpiFileGroupsClass fileGroup)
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
        /// Enum integer parameters get a combo box, and parameter-reference or indirect integer
        /// parameters get the DIB cell. Everything else, including the float and Bool types, falls
        /// through to a text block.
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
        /// The range check keeps ints such as 256 or -1 from wrapping into a valid byte key.
        /// </summary>
        internal bool GetDpiPort(int port, out IDpiPort dpiPort)
        {
            if ((port < 0) || (port > 255))
            {
                dpiPort = null;
                return false;
            }
            return m_portModule.TryGetValue((byte)port, out dpiPort);
        }

        /// <summary>
        /// Uses the port's default module, not a chosen real or virtual side, and returns its first
        /// status-event item. First throws InvalidOperationException when the class has no items.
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
        /// Real rating table first, then virtual. It returns true for any known port even when both
        /// are null.
        /// </summary>
        internal bool GetRatingTable(int port, out LORLEVEX.Model.DPI.RatingTable.IDpiRatingTableClass ratingTable)
        {
            ratingTable = null;
            if (IsDisposed)
            {
                return false;
            }
            RealVirtData<LORLEVEX.Model.DPI.RatingTable.IDpiRatingTableClass> realVirtTable;
            if (!m_portRatingTable.TryGetValue(port, out realVirtTable))
            {
                return false;
            }
            ratingTable = realVirtTable.Real ?? realVirtTable.Virtual;
            return true;

        }
        #endregion

        #endregion
    }
}
