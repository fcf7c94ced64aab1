using System;
using System.Collections.Generic;
using System.Text;
using TORLELIX.ModelInterface.Common;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.Model
{
    /// <summary>
    /// Save the extra data which are not saved in Matrix. 
    /// The role of ExtraData object is as a container, and the real parse logic SLE should do.
    /// </summary>
    public class SafetyConfigExtraData : SafetyLogicEditorFileConfig, ISafetyConfigExtraData
    {
        #region Private Consts

        /// <summary>
        /// The two bytes to present the version
        /// </summary>
        private const int VersionSize = 2;

        /// <summary>
        /// This refers to FW about the cip file size
        /// </summary>
        private const int TotalFWBufferSize = 20486; // 20 k - 8 bytes(CIP field attribute and CIP field header) = 20486

        /// <summary>
        /// When there is no any configed data for extra data, the default value for extra data is 0.
        /// </summary>
        private const int AddtionDefaultValue = 0;

        #endregion

        #region Private Consts
        /// <summary>
        /// According to the spec RD00530101, each structure has a serperator 0xff.
        /// </summary>
        private const byte DataBlockSeperator = 0xff;
        #endregion

        #region Private Fields

        /// <summary>
        /// The array to store all SMF extra params
        /// </summary>
        private SMFExtraParams[] smfExtraParams_;

        /// <summary>
        /// To present the BufferSize of Relationship Info
        /// </summary>
        private int configBufferSize_;

        #endregion

        #region Protected Fields

        /// <summary>
        /// The LLA connection datas
        /// </summary>
        protected LogicFunctionConnectionData[] llaConnectionDatas_;

        /// <summary>
        /// The LLB connection datas
        /// </summary>
        protected LogicFunctionConnectionData[] llbConnectionDatas_;

        /// <summary>
        /// The LLA pass through connection datas
        /// </summary>
        private PassThroughConnectionData[] llaPassThroughConnectionDatas_;

        /// <summary>
        /// The SOF extra params
        /// </summary>
        private FunctionBlockTerminalInformation[] sofExtraParamArray_;

        /// <summary>
        ///  The feedback extra params
        /// </summary>
        private FunctionBlockTerminalInformation[] feedbackExtraParaArray_;


        /// <summary>
        /// Multiple Outputs SMF informations
        /// </summary>
        private List<SMFOutputInformation> multiOutputSMFs_;

        #endregion

        #region Interface Implementation

        #region ISafetyConfigExtraData Implementation.

        /// <summary>
        /// Gets Version in bytes.
        /// </summary>
        /// <value>The version.</value>
        /// <remarks> it can be extended in the furture if requires.</remarks>
        public byte[] Version
        {
            // A new two-byte array is built on every read, so changing it does not change
            // MajorVersion or MinorVersion.
            get { return new[] { MajorVersion, MinorVersion }; }
        }

        /// <summary>
        /// Gets or sets the major version.
        /// </summary>
        /// <value>The major version.</value>
        public byte MajorVersion { get; private set; }


        /// <summary>
        /// Gets or sets the minor version.
        /// </summary>
        /// <value>The minor version.</value>
        public byte MinorVersion { get; private set; }

        #endregion
        #endregion

        #region Protected Properties
        /// <summary>
        /// The count of SMF targets
        /// </summary>
        protected int SMFTargetsCount { get; set; }


        /// <summary>
        /// Total size ofthe firmware buffer
        /// </summary>
        public int TotalFirmWareBufferSize { get; set; }

        #endregion

        #region Private Properties

        /// <summary>
        /// [FW refresh the buffer size should use ConfigBufferSize] + [the first four bytes should be the length of the follwoign buffer ]
        /// Get the total buffer size of the structure or variables above
        /// </summary>
        /// <value>The size of the total buffer.</value>     
        public override int TotalBufferSize
        {
            // This always returns 0. The real size is in the four-byte prefix of ConfigData.
            get { return AddtionDefaultValue; }
        }

        /// <summary>
        /// The real size of Config Bytes already used including data block seperators
        /// </summary>
        /// <value>The size of the config buffer.</value>
        private int ConfigBufferSize
        {
            get { return configBufferSize_; }
            set
            {

                // The total of the length prefix's value must fit the firmware's limit. Both
                // parsing and GetConfigData go through this setter, so an oversized buffer raises
                // an exception in either direction.
                if (value > TotalFirmWareBufferSize)
                {
                    var errorMessage = string.Format(
                        "The specified ConfigBufferSize {0} is out of the range (TotalFirmWareBufferSize is {1}).",
                        value, TotalFirmWareBufferSize);
                    Logger.Debug(errorMessage);
                    // This exception is raised from the ConfigData getter as well, so saving can
                    // fail when the configured data grows too large.
                    throw new Exception(errorMessage);
                }
                configBufferSize_ = value;
            }
        }

        public override string CipFileKey
        {
            get { return CIPDefConsts.CIP_MiscFile; }
        }

        /// <summary>
        /// Data model of the config file which to be saved into .clf
        /// </summary>
        /// <remarks>
        /// Config data model: Total Buffer Size + Version + ConfigBuffer(Data Block format);
        /// Data Block forma:
        /// Block Key(uint8) + Block buffer size(uint8) + Block buffer data + Separator(0xFF)
        /// </remarks>
        public override byte[] ConfigData
        {
            get
            {
                return GetConfigData();
            }
            set
            {
                // The setter clears first so that anything not present in the new buffer does not
                // carry over from earlier data. This covers blocks skipped at the end and the
                // multi-output list, which is appended to.
                ClearConfigData();
                SetConfigData(value);
            }
        }

        #endregion


        #region Public Methods
        /// <summary>
        /// Initializes a new instance of the <see cref="SafetyConfigExtraData"/> class.
        /// </summary>
        /// <param name="smfTargetsCount">The smf targets count.</param>
        /// <param name="llaTargetsCount">The lla targets count.</param>
        /// <param name="llbTargetCount">The llb target count.</param>
        /// <param name="sofTargetCount">The sof target count.</param>
        public SafetyConfigExtraData(int smfTargetsCount, int llaTargetsCount, int llbTargetCount, int sofTargetCount)
        {
            // Version 1.0 is the default for new data. LoadFromCipFile replaces it with the stored
            // values.
            MajorVersion = 0x01;
            MinorVersion = 0x00;
            // This is the upper bound that the ConfigBufferSize setter checks against.
            TotalFirmWareBufferSize = TotalFWBufferSize;
            SMFTargetsCount = smfTargetsCount;
            LLATargetsCount = llaTargetsCount;
            LLBTargetsCount = llbTargetCount;
            SOFTargetsCount = sofTargetCount;
            // The pass-through table gets as many rows as the larger of the SMF and LLA target
            // counts, so a row index from either range fits.
            LLAPassThroughRowCount = Math.Max(SMFTargetsCount, LLATargetsCount);
        }

        public void Initialize()
        {
            // The arrays must exist before any clear, set, get or save. SaveToCipFile immediately
            // writes the empty layout, with SMF slots as zeros and all other counts as zero.
            InitializeExtraDataArrays();
            SaveToCipFile();
        }

        #region Protected Methods

        /// <summary>
        /// Initialize all extra data arraies
        /// </summary>
        protected virtual void InitializeExtraDataArrays()
        {
            //Init the smf extra params array to save 
            smfExtraParams_ = new SMFExtraParams[SMFTargetsCount];
            llaConnectionDatas_ = new LogicFunctionConnectionData[LLATargetsCount];
            llbConnectionDatas_ = new LogicFunctionConnectionData[LLBTargetsCount];
            //The amount of the Lla PassThrough connection matches with LLA,SMF count, just create enough to avoid bug for crossing the boundry issue.
            llaPassThroughConnectionDatas_ = new PassThroughConnectionData[LLAPassThroughRowCount];
            sofExtraParamArray_ = new FunctionBlockTerminalInformation[SOFTargetsCount];
            feedbackExtraParaArray_ = new FunctionBlockTerminalInformation[SMFTargetsCount];
            multiOutputSMFs_ = new List<SMFOutputInformation>();
        }

        #endregion

        #region Override SafetyLogicEditorFileConfig

        public override void ClearConfigData()
        {
            // The loops run to the target counts and not to the array lengths. The arrays are
            // sized by the same counts in InitializeExtraDataArrays.
            for (int smfIndex = 0; smfIndex < SMFTargetsCount; smfIndex++)
            {
                smfExtraParams_[smfIndex] = null;
            }

            for (int llaIndex = 0; llaIndex < LLATargetsCount; llaIndex++)
            {
                llaConnectionDatas_[llaIndex] = null;
            }

            for (int llbIndex = 0; llbIndex < LLBTargetsCount; llbIndex++)
            {
                llbConnectionDatas_[llbIndex] = null;
            }

            for (int llaRow = 0; llaRow < LLAPassThroughRowCount; llaRow++)
            {
                llaPassThroughConnectionDatas_[llaRow] = null;
            }

            for (int feedBackIndex = 0; feedBackIndex < SMFTargetsCount; feedBackIndex++)
            {
                feedbackExtraParaArray_[feedBackIndex] = null;
            }

            for (int sofIndex = 0; sofIndex < SOFTargetsCount; sofIndex++)
            {
                sofExtraParamArray_[sofIndex] = null;
            }

            // The list is emptied and not replaced, so callers keep seeing the same list instance.
            if (multiOutputSMFs_ != null && multiOutputSMFs_.Count > 0)
            {
                multiOutputSMFs_.Clear();
            }
        }

        public override void SaveToCipFile()
        {
            // Nothing is written when the CIP file is not ready. The version is written before the
            // data buffer.
            if (PreCheckCipFile())
            {
                ((ICIPElement)CipFile.GetField(MiscFileOffset.MatrixVersionOffset)).SetBuffer(Version);
                ((ICIPElement)CipFile.GetField(MiscFileOffset.MatrixBufferOffset)).SetBuffer(ConfigData);
            }
        }

        public override void LoadFromCipFile()
        {
            if (PreCheckCipFile())
            {
                byte[] version = ((ICIPElement)CipFile.GetField(MiscFileOffset.MatrixVersionOffset)).GetBuffer();
                // The stored version field must hold at least two bytes.
                MajorVersion = version[0];
                MinorVersion = version[1];
                // Assigning ConfigData clears all arrays and re-parses them. The version is read
                // first but does not change how the buffer is parsed.
                ConfigData = ((ICIPElement)CipFile.GetField(MiscFileOffset.MatrixBufferOffset)).GetBuffer();
            }
        }

        #endregion
        #endregion
        #region Interface Implementation
        /// <summary>
        /// Sets the smf extra parameters.
        /// </summary>
        /// <param name="smfExtraParams">The smf extra parameters.</param>
        /// <param name="index">The index.</param>
        public void SetSmfExtraParams(SMFExtraParams smfExtraParams, int index)
        {
            // Indexes outside the SMF range are ignored without any error.
            if (PreCheckIndexRange(index, SMFTargetsCount))
            {
                smfExtraParams_[index] = smfExtraParams;
            }
        }

        /// <summary>
        /// Gets the smf extra parameters.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>Returns Smf extra params by index</returns>
        public SMFExtraParams GetSmfExtraParams(int index)
        {
            if (PreCheckIndexRange(index, SMFTargetsCount))
            {
                return smfExtraParams_[index];
            }
            return null;
        }
        #endregion
        #region Protected Properties

        /// <summary>
        /// The count of LLA targets
        /// </summary>
        public int LLATargetsCount { get; private set; }

        /// <summary>
        /// The count of llb target
        /// </summary>
        public int LLBTargetsCount { get; private set; }

        /// <summary>
        /// The count of safety timer targets
        /// </summary>
        public int SOFTargetsCount { get; private set; }

        public int LLAPassThroughRowCount { get; private set; }


        #endregion

        #region Private Methods

        /// <summary>
        /// Sets the config data which read from the source data buffer [from CIP File]
        /// </summary>
        /// <param name="sourceBuffer">The source buffer.</param>
        private void SetConfigData(byte[] sourceBuffer)
        {

            //Offset just used in this block, can not share with other functions
            int offset = 0;
            try
            {
                //the first four bytes are the buffer size which should equal to the real data size.
                ConfigBufferSize = BitConverter.ToInt32(sourceBuffer, offset); offset += 4;
                // A length of zero means there is nothing more to read, and every array stays as
                // it was after clearing.
                if (ConfigBufferSize > 0)
                {
                    ReadExtraDataArraysFromBytes(sourceBuffer, ref offset);
                }
            }
            catch (Exception ex)
            {
                var errorMessage = string.Format(
                    "Error occurred while parsing the data buffer for SafetyConfigExtraData, and the detailed error is: {0}",
                    ex.Message);
                Logger.Debug(errorMessage);
                // A bare throw keeps the original exception and its stack trace. The message is
                // only added to the log.
                throw;
            }
        }

        /// <summary>
        /// The read order must match the write order in ConvertExtraDataArrayToBytes: SMF, LLA,
        /// LLB, pass-through, SOF, feedback, then multi-output. Each reader moves the shared
        /// offset, so if two steps are swapped, every later block is read from the wrong position.
        /// </summary>
        protected virtual void ReadExtraDataArraysFromBytes(byte[] sourceBuffer, ref int offset)
        {
            SetSMFExtraData(sourceBuffer, ref offset);
            SetLogicFunctionConnectionData(sourceBuffer, ref offset, SafetyFunctionLane.LLA);
            SetLogicFunctionConnectionData(sourceBuffer, ref offset, SafetyFunctionLane.LLB);
            SetLLAPassThroughConnectionData(sourceBuffer, ref offset);
            SetFunctionBlockTerminalInformation(sourceBuffer, ref offset, sofExtraParamArray_);
            SetFunctionBlockTerminalInformation(sourceBuffer, ref offset, feedbackExtraParaArray_);
            SetMultiOutputsSMFInformation(sourceBuffer, ref offset, multiOutputSMFs_);
        }

        /// <summary>
        /// Sets the smf extra data.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="offset">The offset.</param>
        private void SetSMFExtraData(byte[] buffer, ref int offset)
        {
            // The SMF block has no leading separator because it is the first block after the
            // length prefix.
            if (CheckIfBufferIsEnd(offset))
            {
                return;
            }
            // The SMF block is positional. It holds a count and then two bytes (unique id, pulse
            // testing value) for every SMF slot, and slot i always maps to index i.
            byte smfCount = buffer[offset++];
            for (int i = 0; i < smfCount; i++)
            {
                byte uniqueId = buffer[offset++];
                byte pulseTestingValue = buffer[offset++];
                // Both bytes have already been consumed before the range check. This keeps the
                // offset aligned even when the stored count is larger than SMFTargetsCount.
                if (!PreCheckIndexRange(i, SMFTargetsCount))
                {
                    continue;
                }
                // An existing object is updated in place. After ClearConfigData every slot is
                // null, so a load always creates new objects here.
                if (smfExtraParams_[i] == null)
                {
                    smfExtraParams_[i] = new SMFExtraParams();
                }
                smfExtraParams_[i].UniqueId = uniqueId;
                smfExtraParams_[i].PulseTestingValue = pulseTestingValue;
            }
        }

        /// <summary>
        /// Sets the logic function connection data.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="dataTypeLogicFunction">The LLA or LLB.</param>
        protected virtual void SetLogicFunctionConnectionData(byte[] buffer, ref int offset, SafetyFunctionLane dataTypeLogicFunction)
        {
            if (CheckIfBufferIsEnd(offset))
            {
                return;
            }
            CheckDataBlockBoundry(buffer, ref offset);
            // Entries are placed by their instance id. An id outside the lane's target range is
            // parsed, which moves the offset, and then dropped.
            byte llaCount = buffer[offset++];
            for (int i = 0; i < llaCount; i++)
            {
                byte instanceID = buffer[offset++];
                byte uniqueID = buffer[offset++];
                LogicFunctionConnectionData llaConnectionData = new LogicFunctionConnectionData(instanceID, uniqueID);
                SetPinConnectionInformation(llaConnectionData, buffer, ref offset);
                // The same parsing routine serves both lanes. Only the destination array depends
                // on dataTypeLogicFunction.
                var index = instanceID;
                if (dataTypeLogicFunction == SafetyFunctionLane.LLA && PreCheckIndexRange(index, LLATargetsCount))
                {
                    llaConnectionDatas_[index] = llaConnectionData;
                }
                if (dataTypeLogicFunction == SafetyFunctionLane.LLB && PreCheckIndexRange(index, LLBTargetsCount))
                {
                    llbConnectionDatas_[index] = llaConnectionData;
                }

            }
        }

        /// <summary>
        /// Sets the pin connection information.
        /// </summary>
        /// <param name="fbConnectionData">The fb connection data.</param>
        /// <param name="buffer">The buffer.</param>
        /// <param name="offset">The offset.</param>
        protected virtual void SetPinConnectionInformation(LogicFunctionConnectionData fbConnectionData,
            byte[] buffer, ref int offset)
        {
            for (int i = 0; i < fbConnectionData.InputCount; i++)
            {
                byte pinDataType = buffer[offset++];
                byte instanceID = buffer[offset++];

                //It might be unconnected pin which is 254 (0xFE)
                if (instanceID != 0xFE)
                {
                    ConnectedFunctionType connectionType = (ConnectedFunctionType)pinDataType;
                    switch (connectionType)
                    {
                        case ConnectedFunctionType.LLAPassThrough:
                            byte index = buffer[offset++];
                            fbConnectionData.SetPinConnectInformation(new PinConnectionInformation((ConnectedFunctionType)pinDataType, instanceID, index, false), i);
                            break;
                        case ConnectedFunctionType.SMF:
                        case ConnectedFunctionType.LLA:
                        case ConnectedFunctionType.LLB:
                            fbConnectionData.SetPinConnectInformation(new PinConnectionInformation((ConnectedFunctionType)pinDataType, instanceID, false), i);
                            break;
                        // An unknown type byte means the pin length cannot be known, so the rest
                        // of the buffer cannot be aligned. Parsing stops here rather than
                        // guessing.
                        default:
                            string error = string.Format("The data type of pin doesn't exist.");
                            Logger.Error(error);
                            throw new Exception(error);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the LLA pass through connection data.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="offset">The offset.</param>
        private void SetLLAPassThroughConnectionData(byte[] buffer, ref int offset)
        {
            if (CheckIfBufferIsEnd(offset))
            {
                return;
            }
            CheckDataBlockBoundry(buffer, ref offset);
            byte passthroughdatacount = buffer[offset++];
            for (int i = 0; i < passthroughdatacount; i++)
            {
                // Each row is encoded as the row index, the SMF id count, and then that many SMF
                // id bytes.
                var index = buffer[offset++];
                byte smfCount = buffer[offset++];
                PassThroughConnectionData passThroughConnectionData = new PassThroughConnectionData();
                for (int j = 0; j < smfCount; j++)
                {
                    byte smfID = buffer[offset++];
                    passThroughConnectionData.AddSmfID(smfID);
                }
                // The whole row is read before the range check, so the offset stays correct for
                // the rows that follow.
                if (PreCheckIndexRange(index, LLAPassThroughRowCount))
                {
                    llaPassThroughConnectionDatas_[index] = passThroughConnectionData;
                }
            }
        }


        /// <summary>
        /// Sets the function block terminal information.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="ioExtraParamArray_">The array to fill.</param>
        protected void SetFunctionBlockTerminalInformation(byte[] buffer, ref int offset, FunctionBlockTerminalInformation[] ioExtraParamArray_)
        {
            if (CheckIfBufferIsEnd(offset))
            {
                return;
            }
            CheckDataBlockBoundry(buffer, ref offset);
            byte count = buffer[offset++];
            for (int i = 0; i < count; i++)
            {
                byte instanceID = buffer[offset++];
                byte terminalCount = buffer[offset++];
                FunctionBlockTerminalInformation outputInformation = new FunctionBlockTerminalInformation(instanceID, terminalCount);
                // Each terminal takes two bytes: the source and the terminal number.
                for (byte outputIndex = 0; outputIndex < terminalCount; outputIndex++)
                {
                    byte terminalSource = buffer[offset++];
                    byte terminalNumber = buffer[offset++];
                    outputInformation.SetIOInformation(new IOInformation((IOSource)terminalSource, terminalNumber), outputIndex);
                }
                var index = instanceID;
                // The range check uses the length of the destination array. This lets the same
                // reader fill both the SOF array and the feedback array, which are sized
                // differently.
                if (PreCheckIndexRange(index, ioExtraParamArray_.Length))
                {
                    ioExtraParamArray_[index] = outputInformation;
                }
            }
        }


        /// <summary>
        /// Sets the multi outputs information.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="data">The data.</param>
        private void SetMultiOutputsSMFInformation(byte[] buffer, ref int offset, List<SMFOutputInformation> data)
        {
            if (CheckIfBufferIsEnd(offset))
            {
                return;
            }
            CheckDataBlockBoundry(buffer, ref offset);
            byte count = buffer[offset++];
            for (int i = 0; i < count; i++)
            {
                var instance = buffer[offset++];
                byte outputCount = buffer[offset++];
                SMFOutputInformation smfOutputInformation = new SMFOutputInformation(instance, outputCount);
                for (int outputIndex = 0; outputIndex < outputCount; outputIndex++)
                {
                    smfOutputInformation.OutputInstances.Add(buffer[offset++]);
                }
                // Entries are added to the list and never replace existing ones. ConfigData's
                // setter clears the list first, which is why a reload does not duplicate them.
                data.Add(smfOutputInformation);
            }
        }


        /// <summary>
        /// Checks the data block boundry.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="offset">The offset.</param>
        protected void CheckDataBlockBoundry(byte[] buffer, ref int offset)
        {
            // The separator byte is consumed even when it is wrong, but the exception stops
            // parsing, so the offset moving has no further effect.
            var boundary = buffer[offset++];
            if (boundary != DataBlockSeperator)
            {
                string errorMessage = string.Format("Here should be the data block separator 0x{0:X2}, but actually it is 0x{1:X2}", DataBlockSeperator, boundary);
                Logger.Debug(errorMessage);
                throw new Exception(errorMessage);
            }
        }

        /// <summary>
        /// Checks if buffer is end
        /// </summary>
        /// <param name="offset">The offset.</param>
        /// <returns>If the offset has exceeded the boundry, return true.</returns>
        protected bool CheckIfBufferIsEnd(int offset)
        {
            // The offset counts from the start of the whole buffer, and that includes the 4-byte
            // length prefix. So the end mark is ConfigBufferSize + 4. For example, with
            // ConfigBufferSize 10 the data ends at offset 14.
            int configBufferSize = ConfigBufferSize + 4; //ConfigBufferSize is int type which occupies 4 bytes
            // A block that starts at or past the end is skipped, and its array keeps the values it
            // had after clearing. This lets a shorter buffer that holds only the leading blocks
            // still load.
            if (offset >= configBufferSize)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the config data.
        /// </summary>
        /// <returns>The total buffer size and version should be contained in ConfigData</returns>
        private byte[] GetConfigData()
        {
            var relationshipInfo = new List<byte>();
            var dataBytes = ConvertExtraDataArrayToBytes();

            //ConfigBufferSize should be assigned before use. 
            ConfigBufferSize = dataBytes.Count;

            //First four bytes stand for the length of the remaining buffer
            byte[] bufferSizeBytes = BitConverter.GetBytes(ConfigBufferSize);
            relationshipInfo.AddRange(bufferSizeBytes);
            relationshipInfo.AddRange(dataBytes);
            return relationshipInfo.ToArray();
        }


        /// <summary>
        /// The layout is [SMF block] FF [LLA] FF [LLB] FF [pass-through] FF [SOF] FF [feedback] FF
        /// [multi-output]. The last block has no separator after it. On reading, each block except
        /// the SMF block starts by consuming the FF that comes before it.
        /// </summary>
        protected virtual List<byte> ConvertExtraDataArrayToBytes()
        {
            var dataBytes = new List<byte>();
            //Do not filter out the unconfigured extra params, because need to reserve the spcified index locaiton.
            List<byte> smfExtraDatabytes = GetSMFExtraData();
            dataBytes.AddRange(smfExtraDatabytes);
            dataBytes.Add(DataBlockSeperator);
            //Do not filter out the unconfigured extra params, because need to reserve the spcified index locaiton.
            dataBytes.AddRange(GetLogicFunctionConnectionData(llaConnectionDatas_, LLATargetsCount));
            dataBytes.Add(DataBlockSeperator);
            //Do not filter out the unconfigured extra params, because need to reserve the spcified index locaiton.
            dataBytes.AddRange(GetLogicFunctionConnectionData(llbConnectionDatas_, LLBTargetsCount));
            dataBytes.Add(DataBlockSeperator);
            //Do not filter out the unconfigured extra params, because need to reserve the spcified index locaiton.
            dataBytes.AddRange(GetLLAPassThroughConnectionData(llaPassThroughConnectionDatas_));
            dataBytes.Add(DataBlockSeperator);


            dataBytes.AddRange(GetFunctionBlockTerminalInformation(sofExtraParamArray_, SOFTargetsCount));
            dataBytes.Add(DataBlockSeperator);

            dataBytes.AddRange(GetFunctionBlockTerminalInformation(feedbackExtraParaArray_, SMFTargetsCount));
            dataBytes.Add(DataBlockSeperator);

            dataBytes.AddRange(GetMultiOutputsSMFInformation(multiOutputSMFs_, multiOutputSMFs_.Count));
            return dataBytes;
        }

        /// <summary>
        /// Gets the smf extra data.
        /// </summary>
        /// <returns></returns>
        private List<byte> GetSMFExtraData()
        {
            var datas = new List<byte>();
            //These bytes are just used for the enumaration, or for the punctuation of the subsequent bytes, 
            byte smfCount = (byte)SMFTargetsCount;
            datas.Add(smfCount);
            for (int i = 0; i < SMFTargetsCount; i++)
            {
                SMFExtraParams smfExtraParams = smfExtraParams_[i];
                // Empty slots are written as 0/0. After a reload they come back as objects holding
                // zeros, not as null.
                byte uniqueId = 0;
                byte pulseTestingValue = 0;
                if (smfExtraParams != null)
                {
                    uniqueId = smfExtraParams.UniqueId;
                    pulseTestingValue = smfExtraParams.PulseTestingValue;
                }
                datas.Add(uniqueId);
                datas.Add(pulseTestingValue);
            }
            return datas;
        }


        /// <summary>
        /// Gets the LLA LLB data.
        /// </summary>
        /// <param name="logicFunctionConnectionDatas">The LLA LLB connection datas.</param>
        /// <param name="functionTargetCount">The function target count.</param>
        /// <returns></returns>
        protected virtual List<byte> GetLogicFunctionConnectionData(LogicFunctionConnectionData[] logicFunctionConnectionDatas, int functionTargetCount)
        {
            var datas = new List<byte>();
            //Only to store the configured connection data because current index doesn't reflect the physical index within this array. 
            byte llaCount = GetConfiguredElementsCount(logicFunctionConnectionDatas, functionTargetCount);

            //Inform the consumer of the following data has how many items.
            datas.Add(llaCount);
            // The loop runs to functionTargetCount, not to the array length. The array must hold
            // at least that many elements.
            for (int i = 0; i < functionTargetCount; i++)
            {
                var fbConnectionData = logicFunctionConnectionDatas[i];
                if (fbConnectionData != null)
                {
                    datas.Add(fbConnectionData.InstanceID);
                    datas.Add(fbConnectionData.InputCount);
                    for (int j = 0; j < fbConnectionData.InputCount; j++)
                    {
                        PinConnectionInformation pinConnectionInformation = fbConnectionData.GetPinConnectInformation(j);
                        // A pass-through pin takes three bytes (type, instance, index). Every
                        // other pin type takes two bytes (type, instance). The reader uses the
                        // same type byte to decide how many bytes to consume.
                        if (pinConnectionInformation.PinDataType == ConnectedFunctionType.LLAPassThrough)
                        {
                            datas.Add((byte)pinConnectionInformation.PinDataType);
                            datas.Add(pinConnectionInformation.InstanceID);
                            datas.Add(pinConnectionInformation.Index);
                        }
                        else
                        {
                            datas.Add((byte)pinConnectionInformation.PinDataType);
                            datas.Add(pinConnectionInformation.InstanceID);
                        }
                    }
                }
            }
            return datas;
        }

        /// <summary>
        /// Gets the LLA pass through connection data.
        /// </summary>
        /// <param name="passthroughConnectionDatas">The passthrough connection datas.</param>
        /// <returns></returns>
        private List<byte> GetLLAPassThroughConnectionData(PassThroughConnectionData[] passthroughConnectionDatas)
        {
            var datas = new List<byte>();
            //Inform the consumer of the following data has how many items.
            byte passthroughCount = GetConfiguredElementsCount(passthroughConnectionDatas, LLAPassThroughRowCount);
            datas.Add(passthroughCount);
            for (int i = 0; i < LLAPassThroughRowCount; i++)
            {
                var passthroughConnectionData = passthroughConnectionDatas[i];
                if (passthroughConnectionData != null)
                {
                    // The row number is stored as a single byte because the reader uses it
                    // directly as the row index.
                    byte index = (byte)i;
                    datas.Add(index);
                    datas.Add(passthroughConnectionData.PassThroughCount);
                    for (int j = 0; j < passthroughConnectionData.PassThroughCount; j++)
                    {
                        datas.Add(passthroughConnectionData.SMFIDList[j]);
                    }
                }
            }
            return datas;
        }


        /// <summary>
        /// Gets the configured elements count.
        /// </summary>
        /// <param name="fbConnectionDatas">The fb connection datas.</param>
        /// <param name="functionTargetCount">The function target count.</param>
        /// <returns></returns>
        protected byte GetConfiguredElementsCount(object[] fbConnectionDatas, int functionTargetCount)
        {
            int realElementsCount = 0;
            for (int i = 0; i < functionTargetCount; i++)
            {
                if (fbConnectionDatas[i] != null)
                {
                    realElementsCount++;
                }
            }
            return (byte)realElementsCount;
        }

        /// <summary>
        /// Gets the Function Block Terminal Information Array data.
        /// </summary>
        /// <param name="fucntionblockTerminalInformationArray">The terminal information array.</param>
        /// <param name="functionblockCount">The functionblock count.</param>
        /// <returns></returns>
        protected List<byte> GetFunctionBlockTerminalInformation(FunctionBlockTerminalInformation[] fucntionblockTerminalInformationArray, int functionblockCount)
        {

            var datas = new List<byte>();
            //Inform the consumer of the following data has how many items.
            byte safetyTimerCount = GetConfiguredElementsCount(fucntionblockTerminalInformationArray, functionblockCount);
            datas.Add(safetyTimerCount);
            for (int i = 0; i < functionblockCount; i++)
            {
                var fbOutputData = fucntionblockTerminalInformationArray[i];
                if (fbOutputData != null)
                {
                    datas.Add(fbOutputData.FunctionBlockInstanceID);
                    datas.Add(fbOutputData.TerminalsCount);
                    for (int j = 0; j < fbOutputData.TerminalsCount; j++)
                    {
                        IOInformation ioInformation = fbOutputData.GetIOInformation(j);
                        datas.Add((byte)ioInformation.IOTerminalSource);
                        datas.Add(ioInformation.TerminalNumber);
                    }
                }
            }
            return datas;
        }

        /// <summary>
        /// Gets the multi outputs SMF information.
        /// </summary>
        /// <param name="smfs">The SMFS.</param>
        /// <param name="smfCount">The SMF count.</param>
        /// <returns></returns>
        private List<byte> GetMultiOutputsSMFInformation(List<SMFOutputInformation> smfs, int smfCount)
        {
            var datas = new List<byte>();
            // The count is the list count stored in one byte. On reading, entries are appended in
            // stored order and not placed by index.
            datas.Add((byte)smfCount);
            for (int i = 0; i < smfCount; i++)
            {
                var smf = smfs[i];
                if (smf != null)
                {
                    datas.Add(smf.Instance);
                    datas.Add(smf.OutputCount);
                    for (int j = 0; j < smf.OutputCount; j++)
                    {
                        datas.Add(smf.OutputInstances[j]);
                    }
                }
            }
            return datas;
        }
        #endregion

        #region Interface Implementation
        /// <summary>
        /// Sets the LLA connection data.
        /// </summary>
        /// <param name="fbConnectionData">The fb connection data.</param>
        public void SetLLAConnectionData(LogicFunctionConnectionData fbConnectionData)
        {
            // A null argument is ignored. Otherwise the position in the array is the object's own
            // InstanceID and not a separate index.
            if (fbConnectionData == null)
            {
                return;
            }
            var index = fbConnectionData.InstanceID;
            if (PreCheckIndexRange(index, LLATargetsCount))
            {
                llaConnectionDatas_[index] = fbConnectionData;
            }
        }


        public void SetLLBConnectionData(LogicFunctionConnectionData fbConnectionData)
        {
            if (fbConnectionData == null)
            {
                return;
            }
            // An LLB entry is placed by InstanceID, the same way as in SetLLAConnectionData, but
            // against the LLB count.
            var index = fbConnectionData.InstanceID;
            if (PreCheckIndexRange(index, LLBTargetsCount))
            {
                llbConnectionDatas_[index] = fbConnectionData;
            }
        }
        /// <summary>
        /// Sets the LLA pass through connection data.
        /// </summary>
        /// <param name="llaRowNo">The lla row no.</param>
        /// <param name="passThroughConnectionData">The pass through connection data.</param>
        public void SetLLAPassThroughConnectionData(int llaRowNo, PassThroughConnectionData passThroughConnectionData)
        {
            if (passThroughConnectionData == null)
            {
                return;
            }
            // A row number outside LLAPassThroughRowCount is ignored.
            if (PreCheckIndexRange(llaRowNo, LLAPassThroughRowCount))
            {
                llaPassThroughConnectionDatas_[llaRowNo] = passThroughConnectionData;
            }
        }


        /// <summary>
        /// Sets the sof output information.
        /// </summary>
        /// <param name="sofOutputInformation">The sof output information.</param>
        public void SetSOFOutputInformation(FunctionBlockTerminalInformation sofOutputInformation)
        {
            if (sofOutputInformation == null)
            {
                return;
            }

            // The SOF slot is chosen by the block's own instance id.
            var index = sofOutputInformation.FunctionBlockInstanceID;
            if (PreCheckIndexRange(index, SOFTargetsCount))
            {
                sofExtraParamArray_[index] = sofOutputInformation;
            }
        }

        /// <summary>
        /// Sets the feed back input information.
        /// </summary>
        /// <param name="feedbackInputInformation">The feedback input information.</param>
        public void SetFeedBackInputInformation(FunctionBlockTerminalInformation feedbackInputInformation)
        {
            if (feedbackInputInformation == null)
            {
                return;
            }

            var index = feedbackInputInformation.FunctionBlockInstanceID;
            // Feedback entries share the SMF target range for their index.
            if (PreCheckIndexRange(index, SMFTargetsCount))
            {
                feedbackExtraParaArray_[index] = feedbackInputInformation;
            }
        }

        /// <summary>
        /// Sets the multi outputs SMF information.
        /// </summary>
        /// <param name="outputInformation">The output information.</param>
        public void SetMultiOutputsSMFInformation(SMFOutputInformation outputInformation)
        {
            if (outputInformation == null)
            {
                return;
            }

            // Duplicates are not checked. GetMultiOutputsSMFInformation returns the first entry
            // that has a matching Instance.
            multiOutputSMFs_.Add(outputInformation);
        }

        /// <summary>
        /// Gets the LLA connection data.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public LogicFunctionConnectionData GetLLAConnectionData(int index)
        {
            if (PreCheckIndexRange(index, LLATargetsCount))
            {
                return llaConnectionDatas_[index];
            }
            return null;
        }

        public LogicFunctionConnectionData GetLLBConnectionData(int index)
        {
            if (PreCheckIndexRange(index, LLBTargetsCount))
            {
                return llbConnectionDatas_[index];
            }
            return null;
        }
        /// <summary>
        /// Gets the LLA pass through connection data.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public PassThroughConnectionData GetLLAPassThroughConnectionData(int index)
        {
            if (PreCheckIndexRange(index, LLAPassThroughRowCount))
            {
                return llaPassThroughConnectionDatas_[index];
            }
            return null;
        }

        /// <summary>
        /// Gets the sof output information.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public FunctionBlockTerminalInformation GetSOFOutputInformation(int index)
        {
            if (PreCheckIndexRange(index, SOFTargetsCount))
            {
                return sofExtraParamArray_[index];
            }
            return null;
        }


        /// <summary>
        /// Gets the feed back input information.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public FunctionBlockTerminalInformation GetFeedBackInputInformation(int index)
        {
            if (PreCheckIndexRange(index, SMFTargetsCount))
            {
                return feedbackExtraParaArray_[index];
            }
            return null;
        }

        /// <summary>
        /// Status In blocks come with file version 10 (SafetyConfigExtraDataV10 keeps them); the
        /// earlier versions hold none, so nothing is kept and nothing is found.
        /// </summary>
        public virtual void SetStatusInInputInformation(FunctionBlockTerminalInformation statusInInputInformation)
        {
        }

        public virtual FunctionBlockTerminalInformation GetStatusInInputInformation(int index)
        {
            return null;
        }

        /// <summary>
        /// Gets the multi outputs SMF information.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public SMFOutputInformation GetMultiOutputsSMFInformation(int index)
        {
            if (multiOutputSMFs_ != null && multiOutputSMFs_.Count > 0)
            {
                // This is a lookup by the Instance value and not by position in the list. The
                // result is null when nothing matches.
                return multiOutputSMFs_.Find(i => i.Instance == index);
            }
            return null;
        }

        #endregion
        public override void LogConfigData()
        {
            Logger.Debug("=================== Configure Data for Safety Config Extra Data [Begin] ===================");
            // Only the LLA lane is logged. Empty slots are skipped.
            for (int index = 0; index < llaConnectionDatas_.Length; index++)
            {
                LogicFunctionConnectionData data = llaConnectionDatas_[index];
                if (llaConnectionDatas_[index] != null)
                {
                    StringBuilder dataMessage = new StringBuilder();
                    dataMessage.Append("LLA InstanceID: " + data.InstanceID);
                    dataMessage.Append(", LLA Unique ID: " + data.UniqueID);
                    dataMessage.Append(", LLA InputCount: " + data.InputCount);
                    string statement = ", pin ";
                    for (int pinIndex = 0; pinIndex < data.InputCount; pinIndex++)
                    {
                        dataMessage.Append(statement + data.GetPinConnectInformation(pinIndex).InstanceID);
                    }
                    Logger.DebugFormat(dataMessage.ToString());
                }
            }
            Logger.Debug("=================== Configure Data for Safety Config Extra Data [End] ===================");
        }
    }
}
