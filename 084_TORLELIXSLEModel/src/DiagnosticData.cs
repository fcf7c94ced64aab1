namespace TORLELIX.SLE.Model
{
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Reflection;
    using TORLELIX.SLE.Interfaces;
    using TORLELIX.Logger;
    using TORLELIX.ModelInterface;
    using TORLELIX.ModelInterface.Common;
    using TORLELIX.ModuleExtensionInterface;
    using TORLELIX.ServicesProvider;

    /// <summary>
    /// Provide read only to access the diagnostic data .
    /// </summary>
    public class DiagnosticData : IDiagnosticData
    {
        /// <summary>
        /// Cached once per process and shared by every instance; the lazy getter below creates it
        /// on first use.
        /// </summary>
        private static GSRLogger logger_;

        /// <summary>
        /// Gets or Sets the Logger Object
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected static GSRLogger Logger
        {
            // GetCurrentMethod here is the property getter, so DeclaringType resolves to
            // DiagnosticData even when a subclass calls it.
            get { return logger_ ?? (logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType)); }
        }

        /// <summary>
        /// Gets GSR Device data manager
        /// </summary>
        protected IDeviceDataManager GSRDataMgr
        {
            get
            {
                // Looked up on every access and never cached, so it yields null if the service is
                // not registered yet.
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager;
            }
        }

        /// <summary>
        /// Gets GSR Device Configuration Data
        /// </summary>
        protected IDeviceConfiguration GSRActiveDeviceConfig
        {
            // Null when no device data manager is registered, so callers must check the result.
            get { return GSRDataMgr != null ? GSRDataMgr.ActiveDeviceConfiguration : null; }
        }


        /// <summary>
        /// Gets GSR Extension manager
        /// </summary>
        protected IModuleExtensionManager GSRExtensionMgr
        {
            get
            {
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(IModuleExtensionManager)) as IModuleExtensionManager;
            }
        }

        /// <summary>
        /// Gets GSR active plug-in configuration
        /// </summary>
        protected IPluginConfiguration GSRActivePluginConfig
        {
            // GetPlugin2TerminalState dereferences this without a null check, so slot 1 needs an
            // extension manager to be present.
            get { return GSRExtensionMgr != null ? GSRExtensionMgr.ActiveConfig : null; }
        }

        #region Private Fields
        private static readonly byte ByteBitsCount = 8;

        /// <summary>
        /// Cross-terminal numbers are shifted by this value to get a bit index; terminal 15 gives
        /// bit 3 and terminal 20 gives bit 8.
        /// </summary>
        private static readonly int MultiFunctionTerminalOffset = 12;

        /// <summary>
        /// The three limits split a 0-23 index into three status bytes: 0-7, 8-15 and 16-23.
        /// </summary>
        private static byte LastBitIndexOfFirstSMFByte = 7;

        private static byte LastBitIndexOfSecondSMFByte = 15;

        private static byte LastBItIndexOfThirdSMFByte = 23;

        private delegate bool GetPluginTerminalStateDelegate(IOPinType ioType, byte terminalNumber);

        /// <summary>
        /// Keyed by slot index; only slots 0 and 1 are registered, so any other slot throws
        /// NotSupportedException.
        /// </summary>
        private readonly global::System.Collections.Generic.Dictionary<int, DiagnosticData.GetPluginTerminalStateDelegate> getPluginTerminalStateList_ = new global::System.Collections.Generic.Dictionary<int, DiagnosticData.GetPluginTerminalStateDelegate>();
        #endregion

        #region Private properties
        /// <summary>
        /// Gets or sets Diagnostic File
        /// </summary>
        private ICIPFile DiagnosticFile { get; set; }
        #endregion

        #region Constructors and Destructor

        /// <summary>Initializes a new instance of the <see cref="DiagnosticData" /> class.</summary>
        /// <param name="diagnosticFile"> The diagnostic file.</param>
        public DiagnosticData(ICIPFile diagnosticFile)
        {
            this.DiagnosticFile = diagnosticFile;

            // Slot 0 reads separate input and output bytes, while slot 1 packs both kinds into one
            // byte.
            this.getPluginTerminalStateList_.Add(0, this.GetPlugin1TerminalState);
            this.getPluginTerminalStateList_.Add(1, this.GetPlugin2TerminalState);
        }
        #endregion

        /// <summary>
        /// Occurs when [file content changed].
        /// </summary>
        public event EventHandler FileContentChanged;

        /// <summary>
        /// Called when [file content changed].
        /// </summary>
        private void OnFileContentChanged()
        {
            if (this.FileContentChanged != null)
            {
                this.FileContentChanged(this, EventArgs.Empty);
            }
        }

        #region Public properties
        /// <summary>
        /// Gets the state of the embedded switch.
        /// </summary>
        /// <param name="terminalNumberOnUI">The terminal number on UI.</param>
        /// <returns>if true, the terminal is closed; otherwise, the terminal is open</returns>
        public bool GetEmbeddedTerminalState(byte terminalNumberOnUI)
        {
            // The UI terminal number is used directly as the bit index.
            byte bitIndex = GetEmbeddedTerminalStateBitIndex(terminalNumberOnUI);

            int offsetOfField = 0;
            if (bitIndex <= LastBitIndexOfFirstSMFByte)
            {
                offsetOfField = DiagnosticFileOffset.TerminalState0To7Offset;
            }
            else if (bitIndex <= LastBitIndexOfSecondSMFByte)
            {
                offsetOfField = DiagnosticFileOffset.TerminalState8To15Offset;
            }
            else if (bitIndex <= LastBItIndexOfThirdSMFByte)
            {
                offsetOfField = DiagnosticFileOffset.TerminalState16To23Offset;
            }
            else
            {
                // Anything above 23 ends up here; the byte type already rules out negative
                // numbers.
                Logger.ErrorFormat("The Embedded terminal range should be 0-23. Terminal Number:{0}", terminalNumberOnUI);
                throw new ArgumentOutOfRangeException("terminalNumberOnUI", terminalNumberOnUI, "The Embedded terminal range should be 0-23");
            }

            // This reads the field directly and skips GetFieldValue, so a missing field raises a
            // null reference error rather than the logged exception.
            var byteValue = (byte)this.DiagnosticFile.GetField(offsetOfField).DataType.RealValue;
            // Bit within the chosen byte: terminal 10 reads bit 2 of the 8-15 byte.
            return GetBitState(byteValue, bitIndex % ByteBitsCount);
        }
        /// <summary>
        /// Gets the plugin terminal state.
        /// </summary>
        /// <param name="slotIndex">Index of the slot.</param>
        /// <param name="ioType">Type of the io.</param>
        /// <param name="terminalNumberOnUI">The terminal number on UI.</param>
        /// <returns>if true, the terminal is closed; otherwise, the terminal is open</returns>
        public bool GetPluginTerminalState(int slotIndex, IOPinType ioType, byte terminalNumberOnUI)
        {
            // This check keeps an unknown slot from reaching the dictionary indexer, which would
            // throw KeyNotFoundException.
            if (this.getPluginTerminalStateList_.ContainsKey(slotIndex))
            {
                return this.getPluginTerminalStateList_[slotIndex](ioType, terminalNumberOnUI);
            }

            string msg = string.Format("Slot Index:{0}", slotIndex);
            Logger.Error(msg);
            throw new global::System.NotSupportedException(msg);
        }

        /// <summary>
        /// Gets the function block instance state.
        /// </summary>
        /// <param name="lane">The Lane</param>
        /// <param name="instanceId">The instance id.</param>
        /// <returns>if true, the function block output is active; otherwise, the function block output is not active</returns>
        public bool GetFunctionBlockInstanceState(SafetyFunctionLane lane, byte instanceId)
        {
            switch (lane)
            {
                case SafetyFunctionLane.SMF:
                    return this.GetSMFInstanceState(instanceId);
                case SafetyFunctionLane.LLA:
                    return this.GetLLAInstanceState(instanceId);
                case SafetyFunctionLane.LLB:
                    return this.GetLLBInstanceState(instanceId);
                case SafetyFunctionLane.SOF:
                    return this.GetSOFInstanceState(instanceId);
                default:
                    var msg = string.Format("Unsupported function lane:{0}", lane);
                    Logger.Error(msg);
                    throw new NotSupportedException(msg);
            }
        }

        /// <summary>
        /// Gets the state of the SOF ready to start state.
        /// if all sof are not active , none of them are ready to start;
        /// if one sof is active , this sof is  ready to start and rest sofs are  not ready to start
        /// only need to add fault message for other sofs.
        /// </summary>
        /// <param name="instanceId">The instance id.</param>
        /// <returns>if true, the function block is ready to start.</returns>
        public bool GetSOFReadyToStartState(byte instanceId)
        {
            //0~7
            byte byteValue0Tp7 = this.GetFieldValue(DiagnosticFileOffset.SOFReadyToStart0To7Offset);
            //8~15
            byte byteValue8To15 = this.GetFieldValue(DiagnosticFileOffset.SOFReadyToStart8To15Offset);

            // Instance ids 0-15 are valid; 16 or higher makes the array overload throw
            // ArgumentOutOfRangeException.
            return GetBitState(new[] { byteValue0Tp7, byteValue8To15 }, instanceId);
        }

        /// <summary>
        /// Gets the state of the cross terminal.
        /// </summary>
        /// <param name="terminalNumber">The terminal number.</param>
        /// <returns>if true, the period is match; otherwise, the period is not match</returns>
        public bool GetCrossTerminalState(byte terminalNumber)
        {
            // The byte type holds the subtraction in an int, so terminals below 12 give a negative
            // index. GetBitState rejects that, and also rejects anything above 19.
            int bitIndex = terminalNumber - MultiFunctionTerminalOffset;
            //15~20
            byte byteValue15To20 = this.GetFieldValue(DiagnosticFileOffset.CrossTerminal15To20Offset);

            // Only terminals 12-19 map into this single byte, so terminal 20 (bit 8) throws.
            return GetBitState(byteValue15To20, bitIndex);
        }

        /// <summary>
        /// Gets the SMF fault code.
        /// </summary>
        /// <param name="instanceId">The instance id.</param>
        /// <returns>
        /// The fault code of specfied SMF instance.
        /// </returns>
        public byte GetSMFFaultCode(byte instanceId)
        {
            // Each fault-code bit is stored in its own status byte per group of eight instances.
            // The four bytes are read from the group that holds the instance.
            byte faultBitZeroGroup, faultBitOneGroup, faultBitTwoGroup, faultBitThreeGroup;
            if (instanceId <= LastBitIndexOfFirstSMFByte)
            {
                faultBitZeroGroup = this.GetFieldValue(DiagnosticFileOffset.SMFFaultBitZero0To7Offset);
                faultBitOneGroup = this.GetFieldValue(DiagnosticFileOffset.SMFFaultBitOne0To7Offset);
                faultBitTwoGroup = this.GetFieldValue(DiagnosticFileOffset.SMFFaultBitTwo0To7Offset);
                faultBitThreeGroup = this.GetFieldValue(DiagnosticFileOffset.SMFFaultBitThree0To7Offset);
            }
            else if (instanceId <= LastBitIndexOfSecondSMFByte)
            {
                faultBitZeroGroup = this.GetFieldValue(DiagnosticFileOffset.SMFFaultBitZero8To15Offset);
                faultBitOneGroup = this.GetFieldValue(DiagnosticFileOffset.SMFFaultBitOne8To15Offset);
                faultBitTwoGroup = this.GetFieldValue(DiagnosticFileOffset.SMFFaultBitTwo8To15Offset);
                faultBitThreeGroup = this.GetFieldValue(DiagnosticFileOffset.SMFFaultBitThree8To15Offset);
            }
            else if (instanceId <= LastBItIndexOfThirdSMFByte)
            {
                faultBitZeroGroup = this.GetFieldValue(DiagnosticFileOffset.SMFFaultBitZero16To23Offset);
                faultBitOneGroup = this.GetFieldValue(DiagnosticFileOffset.SMFFaultBitOne16To23Offset);
                faultBitTwoGroup = this.GetFieldValue(DiagnosticFileOffset.SMFFaultBitTwo16To23Offset);
                faultBitThreeGroup = this.GetFieldValue(DiagnosticFileOffset.SMFFaultBitThree16To23Offset);
            }
            else
            {
                // Instance ids above 23 have no fault bytes.
                throw new NotSupportedException();
            }

            // fault fag state
            bool faultBitZero = GetBitState(faultBitZeroGroup, instanceId % ByteBitsCount);
            // Every bit byte uses the same position within its group; instance 9 reads bit 1 of
            // each 8-15 byte.
            bool faultBitOne = GetBitState(faultBitOneGroup, instanceId % ByteBitsCount);
            bool faultBitTwo = GetBitState(faultBitTwoGroup, instanceId % ByteBitsCount);
            bool faultBitThree = GetBitState(faultBitThreeGroup, instanceId % ByteBitsCount);

            byte faultCode = 0;
            // The four bits are put back together with bit zero as the least significant bit. Bits
            // set in bytes zero and two give code 5, which is always in the range 0-15.
            faultCode |= ConvertBoolToDigital(faultBitZero, 0);
            faultCode |= ConvertBoolToDigital(faultBitOne, 1);
            faultCode |= ConvertBoolToDigital(faultBitTwo, 2);
            faultCode |= ConvertBoolToDigital(faultBitThree, 3);

            return faultCode;
        }

        /// <summary>
        /// Gets if the SOF retrigger is a fault.
        /// </summary>
        /// <param name="instanceId">The instance id.</param>
        /// <returns>if true, the retrigger is a fault; otherwise, the retrigger is not a fault.</returns>
        public bool GetSOFRetriggerFault(byte instanceId)
        {
            //0~7
            byte byteValue0Tp7 = this.GetFieldValue(DiagnosticFileOffset.SOFRetriggerFault0To7Offset);
            //8~15
            byte byteValue8To15 = this.GetFieldValue(DiagnosticFileOffset.SOFRetriggerFault8To15Offset);

            // Instance ids 0-15 are valid; anything higher throws.
            return GetBitState(new[] { byteValue0Tp7, byteValue8To15 }, instanceId);
        }

        /// <summary>
        /// Gets the state of modbus.
        /// </summary>
        /// <param name="addressNumber">The address number.</param>
        /// <returns>if true, the address number is available; otherwise, the address number is not available.</returns>
        public bool GetModbusState(byte addressNumber)
        {
            //0~7
            byte byteValue0Tp7 = this.GetFieldValue(DiagnosticFileOffset.ModbusStateLowOffset);
            //8~15
            byte byteValue8To15 = this.GetFieldValue(DiagnosticFileOffset.ModbusStateHighOffset);

            // Address numbers 0-15 are valid: the low byte holds 0-7 and the high byte 8-15.
            return GetBitState(new[] { byteValue0Tp7, byteValue8To15 }, addressNumber);
        }

        #endregion

        #region Private Member Functions
        /// <summary>
        /// Get the state of the plugin on slot 0.
        /// </summary>
        /// <param name="ioType">The io type.</param>
        /// <param name="terminalNumberOnUI">The terminal number on UI.</param>
        /// <returns>if the terminal is closed, returns true; otherwise, return false</returns>
        private bool GetPlugin1TerminalState(IOPinType ioType, byte terminalNumberOnUI)
        {
            int offset = 0;
            // Input and output states come from different bytes, and any other pin type is
            // rejected.
            switch (ioType)
            {
                case IOPinType.Input:
                    offset = DiagnosticFileOffset.PluginSlot1StateLowOffset;
                    break;
                case IOPinType.Output:
                    offset = DiagnosticFileOffset.PluginSlot1StateHighOffset;
                    break;
                default:
                    var msg = string.Format("Plug-in does not support {0}.", ioType);
                    Logger.Error(msg);
                    throw new ArgumentOutOfRangeException("ioType", msg);
            }

            byte byteValue = this.GetFieldValue(offset);
            // The modulo means terminal numbers 8 and above wrap back onto bits 0-7 and are never
            // rejected.
            return GetBitState(byteValue, terminalNumberOnUI % ByteBitsCount);
        }

        /// <summary>
        /// Get the state of the plugin on slot 1.
        /// </summary>
        /// <param name="ioType">The io type.</param>
        /// <param name="terminalNumberOnUI">The terminal number on UI.</param>
        /// <returns>if the terminal is closed, returns true; otherwise, return false</returns>
        private bool GetPlugin2TerminalState(IOPinType ioType, byte terminalNumberOnUI)
        {
            // Slot 1 maps to module index 1. A null plug-in configuration here throws a
            // NullReferenceException.
            IModule module2 = this.GSRActivePluginConfig.GetModule(1);

            if (module2 == null)
            {
                Logger.Debug("There is no plug-in module in slot 2");
                // An empty slot is reported as open and not as an error.
                return false;
            }

            int offset = DiagnosticFileOffset.PluginSlot2StateOffset;
            byte byteValue = this.GetFieldValue(offset);
            byte bitIndex = terminalNumberOnUI;
            // Output bits follow the module's input bits in the same byte. With 4 inputs, output
            // terminal 1 reads bit 5.
            if (ioType == IOPinType.Output)
            {
                bitIndex += (byte)module2.ModuleIOInfo.UsableInputInfo.TerminalNumber;
            }

            // The modulo wraps an index past 7 back into the byte, so an overflow silently reads a
            // different bit.
            return GetBitState(byteValue, bitIndex % ByteBitsCount);
        }

        /// <summary>
        /// Gets the state of the SMF instance.
        /// </summary>
        /// <param name="instanceId">The instance id.</param>
        /// <returns>if true, the SMF output is active; otherwise, the SMF output is not active</returns>
        private bool GetSMFInstanceState(byte instanceId)
        {
            //0~7
            byte byteValue0Tp7 = this.GetFieldValue(DiagnosticFileOffset.SMFState0To7Offset);
            //8~15
            byte byteValue8To15 = this.GetFieldValue(DiagnosticFileOffset.SMFState8To15Offset);
            //16~23
            byte byteValue16To23 = this.GetFieldValue(DiagnosticFileOffset.SMFState16To23Offset);

            // The three bytes form indices 0-23; instance 20 reads bit 4 of the 16-23 byte.
            return GetBitState(new[] { byteValue0Tp7, byteValue8To15, byteValue16To23 }, instanceId);
        }

        /// <summary>
        /// Gets the state of the LLA instance.
        /// </summary>
        /// <param name="instanceId">The instance id.</param>
        /// <returns>if true, the LLA output is active; otherwise, the LLA output is not active</returns>
        private bool GetLLAInstanceState(byte instanceId)
        {
            //0~7
            byte byteValue0Tp7 = this.GetFieldValue(DiagnosticFileOffset.LLAState0To7Offset);
            //8~15
            byte byteValue8To15 = this.GetFieldValue(DiagnosticFileOffset.LLAState8To15Offset);

            return GetBitState(new[] { byteValue0Tp7, byteValue8To15 }, instanceId);
        }

        /// <summary>
        /// Gets the state of the LLB instance.
        /// </summary>
        /// <param name="instanceId">The instance id.</param>
        /// <returns>if true, the LLB output is active; otherwise, the LLB output is not active</returns>
        private bool GetLLBInstanceState(byte instanceId)
        {
            //0~7
            byte byteValue0Tp7 = this.GetFieldValue(DiagnosticFileOffset.LLBState0To7Offset);
            //8~15
            byte byteValue8To15 = this.GetFieldValue(DiagnosticFileOffset.LLBState8To15Offset);

            return GetBitState(new[] { byteValue0Tp7, byteValue8To15 }, instanceId);
        }

        /// <summary>
        /// Gets the state of the SOF instance.
        /// </summary>
        /// <param name="instanceId">The instance id.</param>
        /// <returns>if true, the SOF output is active; otherwise, the SOF output is not active</returns>
        private bool GetSOFInstanceState(byte instanceId)
        {
            //0~7
            byte byteValue0Tp7 = this.GetFieldValue(DiagnosticFileOffset.SOFState0To7Offset);
            //8~15
            byte byteValue8To15 = this.GetFieldValue(DiagnosticFileOffset.SOFState8To15Offset);

            return GetBitState(new[] { byteValue0Tp7, byteValue8To15 }, instanceId);
        }

        /// <summary>
        /// Gets the state of the bit.
        /// </summary>
        /// <param name="byteValue">The byte value.</param>
        /// <param name="bitIndex">Index of the bit.</param>
        /// <returns>if true, the terminal is closed; otherwise, the terminal is open</returns>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        private static bool GetBitState(byte byteValue, int bitIndex)
        {
            if (bitIndex < 0 || bitIndex >= ByteBitsCount)
            {
                var msg = string.Format("The bitIndex range is out of range(0-7), bitIndex:{0}", bitIndex);
                Logger.Error(msg);
                throw new ArgumentOutOfRangeException("bitIndex", msg);
            }

            // The shift stays within one byte because the index was checked above.
            byte value = (byte)(1 << bitIndex);

            byte result = (byte)(byteValue & value);

            return result != 0;
        }
        /// <summary>
        /// Gets the state of the bit.
        /// </summary>
        /// <param name="byteArray">The byte array.</param>
        /// <param name="bitIndex">The absolutely bit index of the byte array</param>
        /// <returns>if true, the terminal is closed; otherwise, the terminal is open</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">bitIndex</exception>
        /// <exception cref="System.ArgumentNullException">byteArray</exception>
        private static bool GetBitState(byte[] byteArray, byte bitIndex)
        {
            if (byteArray == null)
            {
                Logger.Error("The byteArry is null");
                throw new ArgumentNullException("byteArray");
            }

            int byteIndex = bitIndex / ByteBitsCount;

            // Only the upper bound needs checking, since a byte index can never be negative.
            if (byteIndex >= byteArray.Count())
            {
                Logger.Error(string.Format("The bitIndex is out of Range. bitIndex:{0}", bitIndex));
                throw new ArgumentOutOfRangeException("bitIndex");
            }

            var bytValue = byteArray[byteIndex];

            return GetBitState(bytValue, bitIndex % ByteBitsCount);
        }
        /// <summary>
        /// Gets the field value from DiagnoseFile.
        /// </summary>
        /// <param name="offset">The offset of the byte.</param>
        /// <returns> the value of the offset</returns>
        /// <exception cref="System.Exception"></exception>
        private byte GetFieldValue(int offset)
        {
            var field = this.DiagnosticFile.GetField(offset);

            if (field == null)
            {
                var msg = string.Format("Failed to find such field. Offset={0}", offset);
                Logger.Error(msg);
                throw new Exception(msg);
            }

            // The cast keeps only the low 8 bits of RealValue.
            return (byte)field.DataType.RealValue;
        }
        /// <summary>
        /// Converts the bool to 1 or 0
        /// </summary>
        /// <param name="value">if set to <c>true</c> [value].</param>
        /// <param name="bitIndex">Index of the bit.</param>
        /// <returns>Corresponding bit</returns>
        private static byte ConvertBoolToDigital(bool value, byte bitIndex)
        {
            // The index must be below 8 so the shifted value fits in a byte.
            if (bitIndex >= ByteBitsCount)
            {
                var msg = string.Format("The bitIndex range is out of range(0-7), bitIndex:{0}", bitIndex);
                Logger.Error(msg);
                throw new ArgumentOutOfRangeException("bitIndex", msg);
            }

            return (byte)((value ? 1 : 0) << bitIndex);
        }

        /// <summary>
        /// Gets the embedded terminal state bit index.
        /// </summary>
        /// <param name="terminalNumberOnUI">The terminal number on UI.</param>
        /// <returns>The bit index of the terminal state.</returns>
        private static byte GetEmbeddedTerminalStateBitIndex(byte terminalNumberOnUI)
        {
            // Mapping from UI number to bit is one to one: terminal 5 is bit 5.
            return terminalNumberOnUI;
        }

        #endregion
    }
}
