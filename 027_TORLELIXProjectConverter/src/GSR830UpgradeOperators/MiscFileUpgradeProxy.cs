using System;
using System.Collections.Generic;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.ProjectConverter.GSR830UpgradeOperators
{
    public class MiscFileUpgradeProxy
    {
        #region Constructors
        public MiscFileUpgradeProxy()
        {
            smfExtraParams_ = new SMFExtraParams[SmfTargetsCount];

            llaConnectionDatas_ = new LogicFunctionConnectionData[LlaTargetsCount];

            llbConnectionDatas_ = new LogicFunctionConnectionData[LlbTargetsCount];

            llaPassThroughConnectionDatas_ = new PassThroughConnectionData[LlaPassThroughRowCount];

            sofExtraParamArray_ = new FunctionBlockTerminalInformation[SofTargetsCount];

            feedbackExtraParaArray_ = new FunctionBlockTerminalInformation[SmfTargetsCount];

            smfsConfigData_ = new SMFParams[SmfTargetsCount];

            llasConfigData_ = new LLAParams[LlaTargetsCount];

            llbsConfigData_ = new LLBParams[LlbTargetsCount];

            sofsConfigData_ = new SOFParams[SofTargetsCount];
        }

        #endregion

        #region Private Methods

        private bool PreCheckIndexRange(int index, int bufferSize)
        {
            if (index >= 0 && index < bufferSize)
            {
                return true;
            }

            string msg = string.Format("The specified index {0} is out of the range (count is {1}).", index, bufferSize);
            throw new GsrException(GetType().Name, msg);
        }
        private void LoadAppPart1ConfigData(byte[] buffer)
        {
            int offset = 0;

            // Get the SMF params.
            for (int i = 0; i < SmfTargetsCount; i++)
            {
                SafetyParams safetyParam = new SMFParams();
                BlockCopyBuffer(buffer, SixParamsType.ParametersCount, ref offset, ref safetyParam);
                SmfParamsList[i] = safetyParam as SMFParams;
            }

            // Get the LLA Params.
            for (int i = 0; i < LlaTargetsCount; i++)
            {
                SafetyParams safetyParam = new LLAParams();
                BlockCopyBuffer(buffer, FourParamsType.ParametersCount, ref offset, ref safetyParam);
                LlaParamsList[i] = safetyParam as LLAParams;
            }
        }

        private void LoadAppPart2ConfigData(byte[] buffer)
        {
            int offset = 0;

            // Get the LLB Params.
            for (int i = 0; i < LlbTargetsCount; i++)
            {
                SafetyParams safetyParam = new LLBParams();

                BlockCopyBuffer(buffer, SixParamsType.ParametersCount, ref offset, ref safetyParam);

                llbsConfigData_[i] = safetyParam as LLBParams;
            }

            // Get the SOF Params.
           for (int i = 0; i < SofTargetsCount; i++)
            {
                SafetyParams safetyParam = new SOFParams();

                BlockCopyBuffer(buffer, FourParamsType.ParametersCount, ref offset, ref safetyParam);

                sofsConfigData_[i] = safetyParam as SOFParams;
            }
        }

        private static void BlockCopyBuffer(byte[] srcBuffer, int bufferSize, ref int offset, ref SafetyParams sfParams)
        {
            byte[] paramsBuffer = new byte[bufferSize];

            Buffer.BlockCopy(srcBuffer, offset, paramsBuffer, 0, bufferSize);
            offset += bufferSize;

            sfParams.Parameters = paramsBuffer;
        }

        private void LoadMiscConfigData(byte[] sourceBuffer)
        {
            var index = 0;
            try
            {
                MiscFileConfigBufferSize = BitConverter.ToInt32(sourceBuffer, 0);
                index += 4;

                if (MiscFileConfigBufferSize > 0)
                {
                    SetSmfExtraData(sourceBuffer, ref index);

                    SetLogicFunctionConnectionData(sourceBuffer, ref index, SafetyFunctionLane.LLA);

                    SetLogicFunctionConnectionData(sourceBuffer, ref index, SafetyFunctionLane.LLB);

                    SetLlaPassThroughConnectionData(sourceBuffer, ref index);

                    SetFunctionBlockTerminalInformation(sourceBuffer, ref index, sofExtraParamArray_);

                    SetFunctionBlockTerminalInformation(sourceBuffer, ref index, feedbackExtraParaArray_);
                }
            }
            catch (Exception ex)
            {
                string msg = string.Format(
                    "Error occurred while parsing the data buffer for SafetyConfigExtraData, and the detailed error is: {0}",
                    ex.Message);
                throw new GsrException(GetType().Name, msg);
            }
        }

        private void SetSmfExtraData(IList<byte> buffer, ref int offset)
        {
            if (CheckIfBufferIsEnd(offset))
            {
                return;
            }

            var pulseTestingLength = buffer[offset++];

            for (var i = 0; i < pulseTestingLength; i++)
            {
                if (smfExtraParams_[i] == null)
                {
                    smfExtraParams_[i] = new SMFExtraParams();
                }

                smfExtraParams_[i].UniqueId = buffer[offset++];
                smfExtraParams_[i].PulseTestingValue = buffer[offset++];
            }
        }

        private void SetLogicFunctionConnectionData(byte[] buffer, ref int offset,
            SafetyFunctionLane dataTypeLogicFunction)
        {
            if (CheckIfBufferIsEnd(offset))
            {
                return;
            }

            CheckDataBlockBoundry(buffer, ref offset);

            var fbTargetCount = buffer[offset++];

            for (var i = 0; i < fbTargetCount; i++)
            {
                var targetInstanceId = buffer[offset++];

                var miscFileType = buffer[offset++];

                var fbConnectData = new LogicFunctionConnectionData(targetInstanceId, miscFileType);

                SetPinConnectionInformation(fbConnectData, buffer, ref offset);

                var lpInstanceId = targetInstanceId;

                if (dataTypeLogicFunction == SafetyFunctionLane.LLA)
                {
                    // Make sure the lpInstanceId between 0 and LlaTargetsCount - 1
                    // Check before set the target ExtraParamArray.
                    if (PreCheckIndexRange(lpInstanceId, LlaTargetsCount))
                    {
                        llaConnectionDatas_[lpInstanceId] = fbConnectData;
                    }
                }
                else if (dataTypeLogicFunction == SafetyFunctionLane.LLB)
                {
                    // Make sure the lpInstanceId between 0 and LlbTargetsCount - 1
                    // Check before set the target ExtraParamArray.
                    if (PreCheckIndexRange(lpInstanceId, LlbTargetsCount))
                    {
                        llbConnectionDatas_[lpInstanceId] = fbConnectData;
                    }
                }

            }
        }

        private void SetPinConnectionInformation(LogicFunctionConnectionData fbConnectionData, byte[] buffer,
            ref int offset)
        {
            for (int j = 0; j < fbConnectionData.InputCount; j++)
            {
                byte connectedLength = buffer[offset++];

                byte inputRefId = buffer[offset++];

                // Only it is the CONNECTION type, calculate the correct offset 
                if (inputRefId != 254)
                {
                    switch ((ConnectedFunctionType)connectedLength)
                    {
                        case ConnectedFunctionType.LLA :

                            // get the target index in the target connection.
                            byte index = buffer[offset++];

                            // Set the correct PinConnectInformation
                            var connectInfo = new PinConnectionInformation((ConnectedFunctionType)(int)connectedLength,
                                inputRefId,index,false);
                            fbConnectionData.SetPinConnectInformation(connectInfo, j);
                            break;
                        case ConnectedFunctionType.MuteOff:
                        case ConnectedFunctionType.EDMFeedback:
                        case ConnectedFunctionType.Input:

                            connectInfo = new PinConnectionInformation((ConnectedFunctionType)(int)connectedLength,
                                inputRefId, false);
                            fbConnectionData.SetPinConnectInformation(connectInfo, j);
                            break;
                        default:
                            var errorMsg = $"The data type of pin doesn't exist.";
                            throw new GsrException(GetType().Name, errorMsg);
                    }
                }
            }
        }

        private void SetLlaPassThroughConnectionData(byte[] buffer, ref int offset)
        {
            if (CheckIfBufferIsEnd(offset))
            {
                return;
            }

            CheckDataBlockBoundry(buffer, ref offset);

            // The LLA passthrough count below
            var passThroughConnCount = buffer[offset++];

            // for each row
            for (var i = 0; i < passThroughConnCount; i++)
            {
                //the index
                var index = buffer[offset++];

                // Get the passthrough count below.
                var passThroughCount = buffer[offset++];

                var connVlaue = new PassThroughConnectionData();

                for (var j = 0; j < passThroughCount; j++)
                {
                    var smfltiByte = buffer[offset++];
                    connVlaue.AddSmfID(smfltiByte);
                }

                llaPassThroughConnectionDatas_[index] = connVlaue;
            }
        }

        private void SetFunctionBlockTerminalInformation(byte[] buffer, ref int offset,
            FunctionBlockTerminalInformation[] ioExtraParamArray)
        {
            if (CheckIfBufferIsEnd(offset))
            {
                return;
            }

            CheckDataBlockBoundry(buffer, ref offset);

            // get the total count.
            var functionTargetCount = buffer[offset++];
            //for each functionblock, e.g.: SOF,EDM
            for (var i = 0; i < functionTargetCount; i++)
            {
                //functionBlock index
                var functionBlockIndex = buffer[offset++];
                //next terminals count
                var nextTerminalsCount = buffer[offset++];

                var functionBlockTerminalInfo = new FunctionBlockTerminalInformation(functionBlockIndex, nextTerminalsCount);
                //for each terminal
                for (var j = 0; j < nextTerminalsCount; j++)
                {

                    var ioSource = buffer[offset++];
                    var terminalNumber = buffer[offset++];

                    functionBlockTerminalInfo.SetIOInformation(new IOInformation((IOSource)ioSource, terminalNumber), j);
                }

                var index = functionBlockIndex;
                ioExtraParamArray[index] = functionBlockTerminalInfo;
            }
        }

        private void CheckDataBlockBoundry(byte[] buffer, ref int offset)
        {
            byte blockBoundry = buffer[offset++];

            if (blockBoundry != 0xff)
            {
                string msg = string.Format("Here should be the data block separator 0x{0:X2}, but actually it is 0x{1:X2}",
                    (byte)0xff, blockBoundry);
                throw new GsrException(GetType().Name, msg);
            }
        }

        protected bool CheckIfBufferIsEnd(int offset)
        {
            int bufferEndIndex = MiscFileConfigBufferSize + 4; // 4 means the Buffersize bytes. 

            // End of the whole buffer.
            if (offset >= bufferEndIndex)
            {
                return true;
            }

            return false;
        }
        #endregion

        #region Private Fields

        private readonly LogicFunctionConnectionData[] llaConnectionDatas_;

        private readonly LogicFunctionConnectionData[] llbConnectionDatas_;

        private readonly PassThroughConnectionData[] llaPassThroughConnectionDatas_;

        private readonly FunctionBlockTerminalInformation[] sofExtraParamArray_;

        private readonly FunctionBlockTerminalInformation[] feedbackExtraParaArray_;

        private readonly SMFParams[] smfsConfigData_;

        private readonly LLAParams[] llasConfigData_;

        private readonly LLBParams[] llbsConfigData_;

        private readonly SOFParams[] sofsConfigData_;

        private readonly SMFExtraParams[] smfExtraParams_;

        #endregion

        #region Public Methods
        public void DoUpgrade(IDeviceConfiguration deviceConfiguration)
        {
            if (deviceConfiguration == null)
            {
                return;
            }

            MiscCipFile = deviceConfiguration.GetCIPObj(CIPDefConsts.CIP_MiscFile) as ICIPFile;
            AppPart1CipFile = deviceConfiguration.GetCIPObj(CIPDefConsts.CIP_APPConfigPart1FileA) as ICIPSafetyConfigFile;
            AppPart2CipFile = deviceConfiguration.GetCIPObj(CIPDefConsts.CIP_APPConfigPart2FileA) as ICIPSafetyConfigFile;

             LoadOldVersionCipFiles();

            SaveToNewVersionMiscFile();

        }
        #endregion

        #region Properties

        private ICIPFile MiscCipFile { get; set; }

        private ICIPSafetyConfigFile AppPart1CipFile { get; set; }

        private ICIPSafetyConfigFile AppPart2CipFile { get; set; }

        private SMFParams[] SmfParamsList => smfsConfigData_;

        private LLAParams[] LlaParamsList => llasConfigData_;

        private LLBParams[] LlbParamsList => llbsConfigData_;
        #endregion

        #region Private Properties

        private static int SmfTargetsCount => 24;

        private static int LlaTargetsCount => 16;

        private static int LlbTargetsCount => 16;

        private static int SofTargetsCount => 16;

        private static int LlaPassThroughRowCount => Math.Max(SmfTargetsCount, LlaTargetsCount);

        private int MiscFileConfigBufferSize { get; set; }


        #endregion

        #region Private Methods

        public void SaveToNewVersionMiscFile()
        {
            var miscfield = MiscCipFile.GetField(MiscFileOffset.MatrixBufferOffset);
            miscfield.SetBuffer(GetMiscConfigData());
        }

        public void LoadOldVersionCipFiles()
        {
            LoadAppPart1ConfigData(AppPart1CipFile.ConfigUserData);

            LoadAppPart2ConfigData(AppPart2CipFile.ConfigUserData);

            LoadMiscConfigData(MiscCipFile.GetField(MiscFileOffset.MatrixBufferOffset).GetBuffer());
        }
        #endregion

        #region helper methods
        private byte[] GetMiscConfigData()
        {
            var data = new List<byte>();
            var tempData = new List<byte>();

            var smfExtraData = GetSmfExtraData();

            tempData.AddRange(smfExtraData);
            tempData.Add(0xff);

            tempData.AddRange(GetLogicFunctionConnectionData(llaConnectionDatas_,
                LlaTargetsCount,
                SafetyFunctionLane.LLA));
            tempData.Add(0xff);

            tempData.AddRange(GetLogicFunctionConnectionData(llbConnectionDatas_,
                LlbTargetsCount,
                SafetyFunctionLane.LLB));
            tempData.Add(0xff);

            tempData.AddRange(GetLlaPassThroughConnectionData(llaPassThroughConnectionDatas_));
            tempData.Add(0xff);

            tempData.AddRange(GetFunctionBlockTerminalInformation(sofExtraParamArray_,
                SofTargetsCount));
            tempData.Add(0xff);

            tempData.AddRange(GetFunctionBlockTerminalInformation(feedbackExtraParaArray_,
                SmfTargetsCount));

            MiscFileConfigBufferSize = tempData.Count;

            var miscBufferSize = BitConverter.GetBytes(MiscFileConfigBufferSize);
            data.AddRange(miscBufferSize);

            data.AddRange(tempData);

            return data.ToArray();
        }

        private IEnumerable<byte> GetSmfExtraData()
        {
            var data = new List<byte>
            {
                (byte)smfExtraParams_.Length
            };

            for (var i = 0; i < SmfTargetsCount; i++)
            {
                var safeEx = smfExtraParams_[i];
                byte uniqueId = 0;
                byte pulseValue = 0;
                if (safeEx != null)
                {
                    uniqueId = safeEx.UniqueId;
                    pulseValue = safeEx.PulseTestingValue;
                }

                data.Add(uniqueId);
                data.Add(pulseValue);
            }

            return data;
        }

        private IEnumerable<byte> GetLogicFunctionConnectionData(LogicFunctionConnectionData[] logicFunctionConnectionDatas,
            int functionTargetCount, SafetyFunctionLane sfLane)
        {
            var data = new List<byte>();

            var configuredFunctionCount = GetConfiguredElementsCount(logicFunctionConnectionDatas, functionTargetCount);

            data.Add(configuredFunctionCount);

            for (var i = 0; i < functionTargetCount; i++)
            {
                var fbConnData = logicFunctionConnectionDatas[i];

                if (fbConnData != null)
                {
                    data.Add(fbConnData.InstanceID);
                    data.Add(GetLogicTypeId(fbConnData.InstanceID, sfLane));
                    data.Add(fbConnData.InputCount);

                    for (int k = 0; k < fbConnData.InputCount; k++)
                    {
                        var pinConnInfo = fbConnData.GetPinConnectInformation(k);

                        if (pinConnInfo.PinDataType == ConnectedFunctionType.LLA)
                        {
                            data.Add((byte)pinConnInfo.PinDataType);
                            data.Add(pinConnInfo.InstanceID);
                            data.Add(pinConnInfo.Index);
                        }
                        else
                        {
                            data.Add((byte)pinConnInfo.PinDataType);
                            data.Add(pinConnInfo.InstanceID);
                        }
                        var tempType = (byte)0;
                        data.Add(tempType);
                    }
                }
            }

            return data;
        }

        private byte GetLogicTypeId(byte instanceId, SafetyFunctionLane sfLane)
        {
            byte logicTypeId = 0; //invalid

            switch (sfLane)
            {
                case SafetyFunctionLane.LLA:
                    logicTypeId = LlaParamsList[instanceId].Type;
                    break;
                case SafetyFunctionLane.LLB:
                    logicTypeId = LlbParamsList[instanceId].Type;
                    break;
            }
            return logicTypeId;
        }

        private IEnumerable<byte> GetLlaPassThroughConnectionData(
            PassThroughConnectionData[] passthroughConnectionDatas)
        {
            var data = new List<byte>();

            var passThroughConfigCount = GetConfiguredElementsCount(passthroughConnectionDatas, LlaPassThroughRowCount);

            data.Add(passThroughConfigCount);

            for (var i = 0; i < LlaPassThroughRowCount; i++)
            {
                var conn = passthroughConnectionDatas[i];
                if (conn != null)
                {
                    var index = (byte)i;
                    data.Add(index);
                    data.Add(conn.PassThroughCount);

                    for (int j = 0; j < conn.PassThroughCount; j++)
                    {
                        data.Add(conn.SMFIDList[j]);
                    }
                }
            }
            return data;
        }

        private static byte GetConfiguredElementsCount(IList<object> fbConnectionDatas, int functionTargetCount)
        {
            var count = 0;
            for (int i = 0; i < functionTargetCount; i++)
            {
                var fbConn = fbConnectionDatas[i];
                if (fbConn != null) count++;
            }
            return (byte)count;
        }

        private IEnumerable<byte> GetFunctionBlockTerminalInformation(
            FunctionBlockTerminalInformation[] fucntionblockTerminalInformationArray, int functionblockCount)
        {
            var data = new List<byte>();
            var configuredCount = GetConfiguredElementsCount(fucntionblockTerminalInformationArray, functionblockCount);

            data.Add(configuredCount);

            for (var i = 0; i < functionblockCount; i++)
            {
                var functionBlockTerminalInfo = fucntionblockTerminalInformationArray[i];
                if (functionBlockTerminalInfo != null)
                {
                    data.Add(functionBlockTerminalInfo.FunctionBlockInstanceID);
                    data.Add(functionBlockTerminalInfo.TerminalsCount);

                    for (int j = 0; j < functionBlockTerminalInfo.TerminalsCount; j++)
                    {
                        var terminalInfo = functionBlockTerminalInfo.GetIOInformation(j);
                        data.Add((byte)terminalInfo.IOTerminalSource);
                        data.Add(terminalInfo.TerminalNumber);
                    }
                }
            }

            return data;
        }
        #endregion
    }
}
