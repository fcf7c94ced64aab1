using System;
using System.Collections.Generic;
using System.Linq;
using TORLELIX.ModelInterface;
using TORLELIX.ServicesProvider;

namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// This class could be used by other modules to verify if a term is in use 
    /// or is the smf/sof output connected
    /// </summary>
    public class ValidationHelper
    {
        private static ISLEDataManager SLEDataMgr
        {
            get
            {
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(ISLEDataManager)) as ISLEDataManager;
            }
        }

        private static IDeviceDataManager GSRDataMgr
        {
            get
            {
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager;
            }
        }

        private static IDeviceMetaData ActiveMetadata
        {
            get
            {
                return GSRDataMgr.ActiveDeviceMetaData;
            }
        }
        private static ISafetyFunctionDefinition FunctionDefs
        {
            get
            {
                var metaData = ActiveMetadata;
                // Definitions come from the active device's definition file, unlike
                // ToolboxItemData, which uses a revision.
                return SLEDataMgr.GetSafetyFunctionDefs(metaData.FunctionBlockDefinitionFileName);
            }
        }
        private static IIOConfiguration IOConfig
        {
            get
            {
                return SLEModel.IOConfig;
            }
        }
        private static ISafetyLogicEditorModel SLEModel
        {
            get
            {
                return SLEDataMgr.ActiveModel as ISafetyLogicEditorModel;
            }
        }
        /// <summary>
        /// this api is used to hrlp other UI modules to chek if the given SMF Output is connected anywhere or not
        /// </summary>
        /// <param name="smfInstanceID"></param>
        /// <returns></returns>
        public static bool IsSMFOutputAssigned(byte smfInstanceID)
        {
            // An SMF counts as used if any LLA lists it as an input or, in the loop below, any of
            // the 16 LLB instances does.
            foreach (var item in SLEModel.AppConfigPart1.LLAConfigData)
            {
                if (item != null)
                {
                    List<byte> smfList = FWMatrixHelper.ConvertLLAParamsToSMFList(item.Type, item.Param0, item.Param1, item.Param2);
                    if (smfList.Contains(smfInstanceID))
                    {
                        return true;
                    }
                }
            }

            // LLB instances are scanned 0 to 15. An instance outside that range is never checked.
            for (byte instanceId = 0; instanceId < 16; instanceId++)
            {
                LLBParams llbParams = SLEModel.AppConfigPart2.GetLLBParams(instanceId);
                if (llbParams != null)
                {
                    List<byte> smfInstanceList;
                    List<byte> llaInstanceList;
                    // Only the SMF list is used here. The LLA list is an unused out value.
                    FWMatrixHelper.ConvertLLBParamsToInputsList(llbParams.Type, llbParams.Param0, llbParams.Param1, llbParams.Param2, llbParams.Param3, llbParams.Param4, out smfInstanceList, out llaInstanceList);
                    if (smfInstanceList.Contains(smfInstanceID))
                    {
                        return true;
                    }
                }
            }


            return false;
        }

        /// <summary>
        /// this api is used to check if the given LLA Output is connected anywhere or not
        /// like LLC or SOF blocks or not
        /// </summary>
        /// <param name="llaInstanceId"></param>
        /// <returns></returns>
        public static bool IsLLAOutputAssigned(byte llaInstanceId)
        {

            // check for LLC
            if (llaInstanceId + 1 < 16)
            {
                var llcInfo = SLEModel.ExtraData.GetLLAConnectionData(llaInstanceId + 1);
                if (llcInfo != null)
                {
                    // has to check the input is SMF/LLA/LLB or not
                    var llcFBLogic = FunctionDefs.GetLogicLLAStyleStruct(llcInfo.UniqueID);
                    // The output counts as used only when the next block's logic is nested.
                    if (llcFBLogic != null && llcFBLogic.IsNested)
                    {
                        return true;
                    }
                }
            }
            for (byte instanceId = 0; instanceId < 16; instanceId++)
            {
                LLBParams llbParams = SLEModel.AppConfigPart2.GetLLBParams(instanceId);
                if (llbParams != null)
                {
                    List<byte> smfInstanceList;
                    List<byte> llaInstanceList;
                    FWMatrixHelper.ConvertLLBParamsToInputsList(llbParams.Type, llbParams.Param0, llbParams.Param1, llbParams.Param2, llbParams.Param3, llbParams.Param4, out smfInstanceList, out llaInstanceList);
                    // Besides the nesting case, an LLA is used if any LLB lists it as an input.
                    if (llaInstanceList.Contains(llaInstanceId))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// this api is used to check if the given LLB Output is connected anywhere or not
        /// like LLC or SOF blocks or not
        /// </summary>
        /// <param name="llbInstanceId"></param>
        /// <returns></returns>
        public static bool IsLLBOutputAssigned(byte llbInstanceId)
        {
            // check for LLC
            if (llbInstanceId + 1 < 16)
            {
                var llcInfo = SLEModel.ExtraData.GetLLBConnectionData(llbInstanceId + 1);
                if (llcInfo != null)
                {
                    // has to check the input is SMF/LLA/LLB or not
                    var llcFBLogic = FunctionDefs.GetLogicLLBStyleStruct(llcInfo.UniqueID);
                    if (llcFBLogic != null && llcFBLogic.IsNested)
                    {
                        return true;
                    }
                }

            }
            // check SOF
            for (byte instanceId = 0; instanceId < 16; instanceId++)
            {
                SOFParams sofParams = SLEModel.AppConfigPart2.GetSOFParams(instanceId);
                if (sofParams != null)
                {
                    // Reset and directly wired SOFs do not take an LLB in Param0, so their Param0
                    // is not compared.
                    if (sofParams.Type != (byte)SafetyFuncFirmwareType_SOF.Reset_SOF && sofParams.Type != (byte)SafetyFuncFirmwareType_SOF.DirectlyWiredOutput && sofParams.Param0 == llbInstanceId)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// this api is used to check if the given SOF Output is connected anywhere or not
        /// cross terminals or modbus or any other outputs etc.
        /// </summary>
        /// <param name="sofInstanceID"></param>
        /// <returns></returns>
        public static bool IsSOFOutputAssigned(byte sofInstanceID)
        {
            // Used if any bit list from Param0 or Param1, or the terminal list from Param2 and
            // Param3, is non-empty.
            var outputConfigParams = SLEModel.AppConfigPart2.GetOutputConfigParams(sofInstanceID);
            var Param0List = FWMatrixHelper.ConvertParamToList(outputConfigParams.Param0);
            var Param1List = FWMatrixHelper.ConvertParamToList(outputConfigParams.Param1);
            var terminalsList = FWMatrixHelper.ConvertParamsToTermianlList(outputConfigParams.Param2, outputConfigParams.Param3);

            if (Param1List.Count + Param0List.Count + terminalsList.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// This api is used to check if the "smfResetParams" smf is used to reset any sof
        /// </summary>
        /// <param name="resetSMFParams"></param>
        /// <returns></returns>
        public static bool IsResetSMFUsed(SMFParams resetSMFParams)
        {
            // A reset SMF counts as used when its Param1 and Param2 name at least one SOF.
            List<byte> SOFInstancelist = FWMatrixHelper.ConvertResetParamsToSOFList(resetSMFParams.Param1, resetSMFParams.Param2);
            if (SOFInstancelist.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// This API is used to check which test pulse is selecte in a given SMF by using its params
        /// This info is useful to show test sources dependencies in other modules
        /// </summary>
        /// <param name="param0"></param>
        /// <param name="isTSAConfigured"></param>
        /// <param name="isTSBConfigured"></param>
        /// <param name="isTSCConfigured"></param>
        public static void GetTestSourcesConfiguredStatus(byte param0, out bool isTSAConfigured, out bool isTSBConfigured, out bool isTSCConfigured)
        {
            byte tsaNum = 0;
            byte tsbNum = 0;
            byte tscNum = 0;
            FWMatrixHelper.ConvertSMFParam0ToTestSources(param0, out tsaNum, out tsbNum, out tscNum);
            List<EmbededTerminalType> allTestSourcesList = new List<EmbededTerminalType>();
            // A test source number of 0 means the slot is unused, so it is not looked up as a
            // terminal.
            if (tsaNum != 0)
            {
                allTestSourcesList.Add(ValidationHelper.GetEmbededTerminalType(tsaNum));
            }
            if (tsbNum != 0)
            {
                allTestSourcesList.Add(ValidationHelper.GetEmbededTerminalType(tsbNum));
            }
            if (tscNum != 0)
            {
                allTestSourcesList.Add(ValidationHelper.GetEmbededTerminalType(tscNum));
            }
            // Each flag is true if any of the three slots resolves to that test output type. Slots
            // are not tied to letters, so tsbNum may set isTSAConfigured.
            isTSAConfigured = allTestSourcesList.Contains(EmbededTerminalType.TestOutputA);
            isTSBConfigured = allTestSourcesList.Contains(EmbededTerminalType.TestOutputB);
            isTSCConfigured = allTestSourcesList.Contains(EmbededTerminalType.TestOutputC);
        }

        /// <summary>
        /// This API is used to check if reset is defined 
        /// with a given SOF connection in smf block
        /// if so user unable to remove that connection from SOF
        /// This API to be used by other modules
        /// </summary>
        /// <param name="sofInstanceID"></param>
        /// <returns></returns>
        public static bool IsResetDefinedOnSOFBlock(byte sofInstanceID)
        {
            // Scans SMF instances 0 to 23. Only Reset-type SMFs are inspected.
            for (int index = 0; index < 24; index++)
            {
                SMFParams smfParams = SLEModel.AppConfigPart1.GetSMFParams(index);
                if (smfParams != null)
                {
                    if (smfParams.Type == (byte)SafetyFuncFirmwareType.Reset)
                    {
                        List<byte> SOFInstancelist = FWMatrixHelper.ConvertResetParamsToSOFList(smfParams.Param1, smfParams.Param2);
                        if (SOFInstancelist.Contains(sofInstanceID))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Judge whether the instance of this LF block is assigned as one of the three inputs of Restart block.
        /// </summary>
        /// <param name="lfType">Type of Logic Function Block. SMF or LLA or LLB.</param>
        /// <param name="instanceID">The instance identifier.</param>
        /// <returns><c>true</c> if is be assigned; otherwise, <c>false</c>.</returns>
        public static bool IsRestartDefinedOnLFBlock(byte lfType, byte instanceID)
        {
            for (int index = 0; index < 24; index++)
            {
                SMFParams smfParams = SLEModel.AppConfigPart1.GetSMFParams(index);
                // Param3 holds the logic function type and Param1 the instance id. Both must
                // match.
                if (smfParams != null && smfParams.Type == (byte)SafetyFuncFirmwareType.Restart
                    && smfParams.Param3 == lfType && smfParams.Param1 == instanceID)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// This API is used to get the embedded terminal type for the given terminalNumber on the device
        /// this could be used by other modules to get to know if the given termianl is test source or some thing else
        /// </summary>
        /// <param name="terminalNumber"></param>
        /// <returns></returns>
        public static EmbededTerminalType GetEmbededTerminalType(byte terminalNumber)
        {
            // The raw terminal type byte is cast without a range check, so an unknown value yields
            // an unnamed enum value.
            return (EmbededTerminalType)ValidationHelper.IOConfig.GetTerminalParam(terminalNumber).Type;
        }

        /// <summary>
        /// Counts each LLA and LLB that lists the SMF, one per consumer, even if a consumer lists
        /// it more than once. Covers the same sources as IsSMFOutputAssigned.
        /// </summary>
        public static int GetSMFOutputAssignedCount(byte smfInstanceID)
        {
            int count = 0;
            foreach (var item in SLEModel.AppConfigPart1.LLAConfigData)
            {
                if (item != null)
                {
                    List<byte> smfList = FWMatrixHelper.ConvertLLAParamsToSMFList(item.Type, item.Param0, item.Param1, item.Param2);
                    if (smfList.Contains(smfInstanceID))
                    {
                        count++;
                    }
                }
            }
            for (byte llbInstanceId = 0; llbInstanceId < 16; llbInstanceId++)
            {
                LLBParams llbParams = SLEModel.AppConfigPart2.GetLLBParams(llbInstanceId);
                if (llbParams != null)
                {
                    List<byte> smfInstanceList;
                    List<byte> llaInstanceList;
                    FWMatrixHelper.ConvertLLBParamsToInputsList(llbParams.Type, llbParams.Param0, llbParams.Param1, llbParams.Param2, llbParams.Param3, llbParams.Param4, out smfInstanceList, out llaInstanceList);
                    if (smfInstanceList.Contains(smfInstanceID))
                    {
                        count++;
                    }
                }
            }
            return count;
        }

    }


}
