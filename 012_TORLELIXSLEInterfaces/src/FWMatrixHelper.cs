using System;
using System.Collections.Generic;
using System.Linq;

namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// Define the common functions using in FW matrix. 
    /// </summary>
    public static class FWMatrixHelper
    {
        /// <summary>
        /// Convert SMF list into LLA type's params, the params type is byte.
        /// refer to the 'Convert Table for FWCustomTarget.doc'.
        /// </summary>
        /// <param name="smfInstanceIndexes">input the instance of SMF to convert.</param>
        /// <param name="param0">ouput the param0 of converted data.</param>
        /// <param name="param1">ouput the param1 of converted data.</param>
        /// <param name="param2">ouput the param2 of converted data.</param>
        public static void ConvertSMFListToLLAParams(List<byte> smfInstanceIndexes,
                                                     out byte param0, out byte param1, out byte param2)
        {
            // Sorts the caller's list in place, which is a visible side effect; bit order does not
            // depend on it.
            smfInstanceIndexes.Sort();

            // Packs instances 0-23 into three bitmask bytes. For example, {0, 3, 9, 17} gives
            // param0 = 0x09, param1 = 0x02, param2 = 0x02. Values 24 and above are dropped, and
            // duplicates collapse into a single bit.
            byte result = 0;
            // Convert param0 
            //
            foreach (byte instance in smfInstanceIndexes.Where(e => e >= 0 && e <= 7))
                result = (byte)(result | (1 << instance));
            param0 = result;

            // Convert param1
            //
            result = 0;
            // Instance 8 maps to bit 0 of param1.
            foreach (byte instance in smfInstanceIndexes.Where(e => e >= 8 && e <= 15))
                result = (byte)(result | (1 << (instance - 8)));
            param1 = result;

            // Convert param2
            //
            result = 0;
            // Instance 16 maps to bit 0 of param2.
            foreach (byte instance in smfInstanceIndexes.Where(e => e >= 16 && e <= 23))
                result = (byte)(result | (1 << (instance - 16)));
            param2 = result;
        }

        /// <summary>
        /// Convert the SOF reset param to smf instance list.
        /// </summary>
        /// <param name="param1"> The param1.</param>
        /// <param name="param2"> The param2 value.</param>
        /// <returns> The converted value.</returns>
        public static List<byte> ConvertResetParamsToSOFList(byte param1, byte param2)
        {
            // The reset parameter bytes become the low two masks, covering SOF numbers 0-15; a
            // third byte of 0 adds nothing.
            return ConvertLLAParamsToSMFList(param1, param2, 0);
        }

        /// <summary>
        /// Convert SMF params into SMF list.
        /// </summary>
        /// <param name="type">The function block's type.</param>
        /// <param name="param0">The parameter0.</param>
        /// <param name="param1">The parameter1.</param>
        /// <param name="param2">The parameter2.</param>
        /// <returns>The smf list value.</returns>
        public static List<byte> ConvertLLAParamsToSMFList(byte type, byte param0, byte param1, byte param2)
        {
            switch (type)
            {
                // RS Flip Flop stores plain instance numbers in param1 and param2 rather than
                // bitmasks, so it needs its own decoder and param0 is ignored.
                case ConstDefines.RSFlipFlopTypeId:
                    return ConvertLLARSFlipFlopParamsToSMFList(param1, param2);
                default:
                    return ConvertLLAParamsToSMFList(param0, param1, param2);
            }
        }
        /// <summary>
        /// Convert the RS Flip Flop function block's parameters into SMF list.
        /// As RS Flip Flop function block type has only parameter 1 and parameter 2.
        /// </summary>
        /// <param name="param1">The parameter 1.</param>
        /// <param name="param2">The parameter 2.</param>
        /// <returns>The SMF list;</returns>
        public static List<byte> ConvertLLARSFlipFlopParamsToSMFList(byte param1, byte param2)
        {
            List<byte> results = new List<byte>();
            // A value of 0xFE means the slot is not connected and is skipped.
            if (param2 != ConstDefines.NonConnectionFlag)
                results.Add(param2);

            if (param1 != ConstDefines.NonConnectionFlag)
                results.Add(param1);

            // Sorting gives the same order as the bitmask decoder, which returns ascending values;
            // if both slots are equal the value appears twice.
            results.Sort();
            return results;
        }

        /// <summary>
        /// Convert LLA core params to SMF list.
        /// </summary>
        /// <param name="param0">The param0 of LLA core.</param>
        /// <param name="param1">The param1 of LLA core.</param>
        /// <param name="param2">The param2 of LLA core.</param>
        /// <returns>The converted list.</returns>
        public static List<byte> ConvertLLAParamsToSMFList(byte param0, byte param1, byte param2)
        {
            // The inverse of ConvertSMFListToLLAParams. The result is always ascending and free of
            // duplicates, for example 0x09, 0x02, 0x02 gives {0, 3, 9, 17}.
            List<byte> results = new List<byte>();

            //Convert param0
            //
            for (byte index = 0; index < 8; index++)
            {
                byte result = (byte)(param0 & 0x01);
                if (result == 1) results.Add(index);

                // Shifting the local copy is fine because the parameter is passed by value.
                param0 = (byte)(param0 >> 1);
            }

            //Convert param1
            for (byte index = 0; index < 8; index++)
            {
                byte result = (byte)(param1 & 0x01);
                if (result == 1) results.Add((byte)(index + 8));

                param1 = (byte)(param1 >> 1);
            }

            //Convert param2
            for (byte index = 0; index < 8; index++)
            {
                byte result = (byte)(param2 & 0x01);
                if (result == 1) results.Add((byte)(index + 16));

                param2 = (byte)(param2 >> 1);
            }

            return results;
        }

        /// <summary>
        /// Convert terminal list to params.
        /// </summary>
        /// <param name="outputs"> The terminals.</param>
        /// <param name="param2"> The param2.</param>
        /// <param name="param3">The param3.</param>
        public static void ConvertTerminalListToParams(List<byte> outputs,
                                                       out byte param2, out byte param3)
        {
            // The third mask is thrown away, so terminals 16 and above are silently lost; param2
            // holds terminals 0-7 and param3 holds 8-15.
            byte tempParam1 = 0x00;
            ConvertSMFListToLLAParams(outputs, out param2, out param3, out tempParam1);
        }

        /// <summary>
        /// Convert params to terminal list.
        /// </summary>
        /// <param name="param2"> The param2.</param>
        /// <param name="param3">The param3.</param>
        /// <returns> The terminals list.</returns>
        public static List<byte> ConvertParamsToTermianlList(byte param2, byte param3)
        {
            // Decodes terminals 0-15 from the two masks.
            return ConvertLLAParamsToSMFList(param2, param3, 0x00);
        }

        /// <summary>
        /// Convert instance list into params.
        /// </summary>
        /// <param name="list">The instance list.</param>
        /// <param name="listStartedIndex">The list started index value.</param>
        /// <param name="parameter">The target param.</param>
        public static void ConvertListToParam(List<byte> list, int listStartedIndex, out byte parameter)
        {
            // Sorts the caller's list in place. Each entry must satisfy listStartedIndex <= entry
            // < listStartedIndex + 8, otherwise the shift count falls outside the byte; for
            // example, 9 with start 8 sets bit 1.
            list.Sort();
            byte result = 0;

            foreach (byte instance in list)
            {
                // Subtraction binds tighter than the shift, so this computes 1 << (instance -
                // listStartedIndex). In C# the shift count for an int is taken modulo 32, and bits
                // above 7 are lost when cast to byte.
                result = (byte)(result | (1 << instance - listStartedIndex));
            }
            parameter = result;
        }

        /// <summary>
        /// Convert the list to be parameter.
        /// </summary>
        /// <param name="list">The list needs to convert.</param>
        /// <param name="parameter">The target parameter.</param>
        public static void ConvertListToParam(List<byte> list, out byte parameter)
        {
            ConvertListToParam(list, 0, out parameter);
        }

        /// <summary>
        /// Convert param to instance list.
        /// </summary>
        /// <param name="param">the param to converte.</param>
        /// <returns>The converted result.</returns>
        public static List<byte> ConvertParamToList(byte param)
        {
            // Returns the set bit positions 0-7 in ascending order; 0 gives an empty list.
            List<byte> results = new List<byte>();
            //Convert param0
            //
            for (byte index = 0; index < 8; index++)
            {
                byte result = (byte)(param & 0x01);
                if (result == 1) results.Add(index);

                param = (byte)(param >> 1);
            }

            return results;
        }
        #region Muting Params converting

        /// <summary>
        /// Convert test sources to SMF param0.
        /// </summary>
        /// <param name="tsA"> The test source a.</param>
        /// <param name="tsB"> The test source b.</param>
        /// <param name="tsC">The test source c.</param>
        /// <returns> Test soure to param0.</returns>
        public static byte ConvertTestSourcesToSMFParam0(byte tsA, byte tsB, byte tsC)
        {
            // Each test source value from 12 to 17 maps to one flag; any other value, such as 0
            // for unused, contributes None and adds no bit.
            TestSourceTerminal ts1 = GetTestSourcesByValue(tsA);
            TestSourceTerminal ts2 = GetTestSourcesByValue(tsB);
            TestSourceTerminal ts3 = GetTestSourcesByValue(tsC);

            // Equal inputs collapse into one bit, so decoding may return fewer sources than were
            // encoded.
            return (byte)(ts1 | ts2 | ts3);
        }

        /// <summary>
        /// Convert param0 to test sources.
        /// </summary>
        /// <param name="param0"> The param0 of SMF.</param>
        /// <param name="ts1">The test soruce1</param>
        /// <param name="ts2">The test source2</param>
        /// <param name="ts3">The test source3</param>
        public static void ConvertSMFParam0ToTestSources(byte param0, out byte ts1, out byte ts2, out byte ts3)
        {
            // Terminals are collected in ascending order 12 to 17, and each masked value is
            // compared with the flag value that it matches.
            TestSourceTerminal resultTsTerminal = (TestSourceTerminal)param0;
            List<byte> testSources = new List<byte>();
            if ((byte)(resultTsTerminal & TestSourceTerminal.Term12) == 1)
                testSources.Add(12);
            if ((byte)(resultTsTerminal & TestSourceTerminal.Term13) == 2)
                testSources.Add(13);
            if ((byte)(resultTsTerminal & TestSourceTerminal.Term14) == 4)
                testSources.Add(14);
            if ((byte)(resultTsTerminal & TestSourceTerminal.Term15) == 8)
                testSources.Add(15);
            if ((byte)(resultTsTerminal & TestSourceTerminal.Term16) == 16)
                testSources.Add(16);
            if ((byte)(resultTsTerminal & TestSourceTerminal.Term17) == 32)
                testSources.Add(17);

            ts1 = 0;
            ts2 = 0;
            ts3 = 0;
            // Only the first three sources are kept, and unused outputs stay 0. With more than
            // three bits set, no case matches, so all three outputs remain 0.
            switch (testSources.Count())
            {
                case 0: break;
                case 1:
                    ts1 = testSources[0]; break;
                case 2:
                    ts1 = testSources[0]; ts2 = testSources[1]; break;
                case 3:
                    ts1 = testSources[0]; ts2 = testSources[1]; ts3 = testSources[2]; break;
            }
        }

        /// <summary>
        /// Convert parameter0 to specified test source type value.
        /// </summary>
        /// <param name="param0">The parameter0.</param>
        /// <param name="testSourceA">Out parameter: TestOutputA's value..</param>
        /// <param name="testSourceB">Out parameter: TestOutputB's value..</param>
        /// <param name="testSourceC">Out parameter: TestOutputC's value..</param>
        public static void ConvertSMFParam0ToTestSourcesByKind(byte param0, out byte testSourceA,
                                                     out byte testSourceB, out byte testSourceC)
        {
            testSourceA = GetTestSourceValueByParam0(EmbededTerminalType.TestOutputA, param0);
            testSourceB = GetTestSourceValueByParam0(EmbededTerminalType.TestOutputB, param0);
            testSourceC = GetTestSourceValueByParam0(EmbededTerminalType.TestOutputC, param0);
        }

        /// <summary>
        /// Get the test source value from parameter0.
        /// </summary>
        /// <param name="testSourceType">The test source type.</param>
        /// <param name="param0">The parameter0.</param>
        /// <returns>Specified test source value </returns>
        private static byte GetTestSourceValueByParam0(EmbededTerminalType testSourceType, byte param0)
        {
            // The sources are decoded in ascending terminal order and then matched by kind, so a
            // source may appear under a different output than the order in which it was passed in.
            if (testSourceType == EmbededTerminalType.TestOutputA ||
                 testSourceType == EmbededTerminalType.TestOutputB ||
                 testSourceType == EmbededTerminalType.TestOutputC)
            {
                byte ts1 = 0, ts2 = 0, ts3 = 0;
                ConvertSMFParam0ToTestSources(param0, out ts1, out ts2, out ts3);

                EmbededTerminalType ts1Type = ValidationHelper.GetEmbededTerminalType(ts1);
                if (ts1Type == testSourceType) return ts1;

                EmbededTerminalType ts2Type = ValidationHelper.GetEmbededTerminalType(ts2);
                if (ts2Type == testSourceType) return ts2;

                EmbededTerminalType ts3Type = ValidationHelper.GetEmbededTerminalType(ts3);
                if (ts3Type == testSourceType) return ts3;

                // 0 means no source of that kind was present in param0.
                return 0;
            }

            // Any other terminal type is a caller error.
            throw new ArgumentException("The passed in test source type must be " +
                        "TestOutputA, TestOutputB or TestOutputC.");
        }

        /// <summary>
        /// Get te test source via passed in value.
        /// </summary>
        /// <param name="tsValue"> The value.</param>
        /// <returns> The test soure.</returns>
        private static TestSourceTerminal GetTestSourcesByValue(byte tsValue)
        {
            switch (tsValue)
            {
                case 12:
                    return TestSourceTerminal.Term12;
                case 13:
                    return TestSourceTerminal.Term13;
                case 14:
                    return TestSourceTerminal.Term14;
                case 15:
                    return TestSourceTerminal.Term15;
                case 16:
                    return TestSourceTerminal.Term16;
                case 17:
                    return TestSourceTerminal.Term17;
                default:
                    return TestSourceTerminal.None;
            }
        }


        #endregion

        #region LLB params converting

        /// <summary>
        /// Convert input list into LLB params;
        /// </summary>
        /// <param name="smfInstanceList">The smf instance list.</param>
        /// <param name="llaInstanceList">The lla instance list.</param>
        /// <param name="param0">out parameter.</param>
        /// <param name="param1">out parameter.</param>
        /// <param name="param2">out parameter.</param>
        /// <param name="param3">out parameter.</param>
        /// <param name="param4">out parameter.</param>
        public static void ConvertInputsListToLLBParams(List<byte> smfInstanceList,
                                                        List<byte> llaInstanceList,
                                                        out byte param0, out byte param1,
                                                        out byte param2, out byte param3,
                                                        out byte param4)
        {
            // Convert params 0-2
            ConvertSMFListToLLAParams(smfInstanceList, out param0, out param1, out param2);
            // Convert param3
            byte temp = 0x00;
            // LLA instances 0-15 go into param3 and param4, and anything from 16 upward is dropped
            // into a discarded byte; the caller's lists are sorted in place.
            ConvertSMFListToLLAParams(llaInstanceList, out param3, out param4, out temp);
        }

        /// <summary>
        /// Convert LLB parameters into smf and lla lists.
        /// </summary>
        /// <param name="type"> The type of the functiob blcok.</param>
        /// <param name="param0">The parameter0.</param>
        /// <param name="param1">The parameter1.</param>
        /// <param name="param2">The parameter2.</param>
        /// <param name="param3">The parameter3.</param>
        /// <param name="param4">The parameter4.</param>
        /// <param name="smfInstanceList"> out parameter: The smf instance list.</param>
        /// <param name="llaInstanceList"> out parameter: The lla instance list..</param>
        public static void ConvertLLBParamsToInputsList(byte type, byte param0, byte param1,
                                                        byte param2, byte param3,
                                                        byte param4,
                                                        out List<byte> smfInstanceList,
                                                        out List<byte> llaInstanceList)
        {
            switch (type)
            {
                case ConstDefines.RSFlipFlopTypeId:
                    // RS Flip Flop stores direct numbers rather than masks; see
                    // ConvertLLBRSFlipFlopParamsToInputsList.
                    ConvertLLBRSFlipFlopParamsToInputsList(type, param1, param2, out smfInstanceList,
                                                           out llaInstanceList);
                    break;

                default:
                    smfInstanceList = ConvertLLAParamsToSMFList(param0, param1, param2);
                    // Decodes LLA instances 0-15 from param3 and param4.
                    llaInstanceList = ConvertLLAParamsToSMFList(param3, param4, 0x00);
                    break;
            }
        }

        /// <summary>
        /// Convert RS Flip Flop parameters into input lists.
        /// </summary>
        /// <param name="param1">The param1.</param>
        /// <param name="param2">The param2.</param>
        /// <param name="smfInstanceList">The converted smf instance list.</param>
        /// <param name="llaInstanceList">The converted lla instance list.</param>
        public static void ConvertLLBRSFlipFlopParamsToInputsList(byte type, byte param1, byte param2,
                                             out List<byte> smfInstanceList, out List<byte> llaInstanceList)
        {
            // Values from 24 (SMFTargetsCount) upward are LLA instances shifted by 24, so for
            // example 26 becomes LLA 2. 0xFE is skipped. The type argument is not read.
            smfInstanceList = new List<byte>();
            llaInstanceList = new List<byte>();
            if (param1 != ConstDefines.NonConnectionFlag)
            {
                if (param1 >= ConstDefines.SMFTargetsCount)
                    llaInstanceList.Add((byte)(param1 - ConstDefines.SMFTargetsCount));
                else
                    smfInstanceList.Add(param1);
            }

            if (param2 != ConstDefines.NonConnectionFlag)
            {
                if (param2 >= ConstDefines.SMFTargetsCount)
                    llaInstanceList.Add((byte)(param2 - ConstDefines.SMFTargetsCount));
                else
                    smfInstanceList.Add(param2);
            }
        }
        #endregion

        #region Status In params converting
        /// <summary>
        /// Convert input list into Status In params;
        /// </summary>
        /// <param name="smfInstanceList">The smf instance list.</param>
        /// <param name="sofInstanceList">The sof instance list.</param>
        /// <param name="param0">out parameter.</param>
        /// <param name="param1">out parameter.</param>
        /// <param name="param2">out parameter.</param>
        /// <param name="param3">out parameter.</param>
        /// <param name="param4">out parameter.</param>
        public static void ConvertInputsListToStatusInParams(
            List<byte> smfInstanceList, List<byte> sofInstanceList,
            out byte param0, out byte param1, out byte param2, out byte param3, out byte param4)
        {
            // Convert params 0-2
            ConvertSMFListToLLAParams(smfInstanceList, out param0, out param1, out param2);

            // Convert param3
            byte temp = 0x00;
            // SOF instances 0-15 go into param3 and param4; the caller must have removed the 24
            // offset beforehand.
            ConvertSMFListToLLAParams(sofInstanceList, out param3, out param4, out temp);
        }

        /// <summary>
        /// Convert Status In parameters into smf and sof lists.
        /// </summary>
        /// <param name="param0">The parameter0.</param>
        /// <param name="param1">The parameter1.</param>
        /// <param name="param2">The parameter2.</param>
        /// <param name="param3">The parameter3.</param>
        /// <param name="param4">The parameter4.</param>
        /// <param name="smfInstanceList"> out parameter: The smf instance list.</param>
        /// <param name="sofInstanceList"> out parameter: The sof instance list..</param>
        public static void ConvertStatusInParamsToInputsList(
            byte param0, byte param1, byte param2, byte param3, byte param4,
            out List<byte> smfInstanceList, out List<byte> sofInstanceList)
        {
            // The inverse of ConvertInputsListToStatusInParams; the SOF numbers come back without
            // the 24 offset.
            smfInstanceList = ConvertLLAParamsToSMFList(param0, param1, param2);
            sofInstanceList = ConvertLLAParamsToSMFList(param3, param4, 0x00);
        }
        #endregion

        /// <summary>
        /// Convert Standard Feedback params into reuse Feedback params.
        /// </summary>
        /// <param name="srcParam0">The src param.</param>
        /// <param name="dstParam0">The dst param.</param>
        /// <param name="dstParam1">the second dst param.</param>
        public static void ConvertStandardFeedbackParamsToReuseFeedbackParams(byte srcParam0,
                                                                        out byte dstParam0,
                                                                        out byte dstParam1)
        {
            // A single terminal number becomes a one-bit mask across two bytes; for example, 10
            // gives dstParam0 = 0 and dstParam1 = 0x04. Values of 16 and above produce two zero
            // bytes.
            List<byte> outputList = new List<byte>(){srcParam0};
            ConvertTerminalListToParams(outputList, out dstParam0, out dstParam1);
        }

        /// <summary>
        /// Convert feedback reused params into standard type.
        /// </summary>
        /// <param name="srcParam0">The src param 0.</param>
        /// <param name="srcParam1">The src param 1.</param>
        /// <returns>the param0 value which rule is same as Feedback function block.</returns>
        public static byte ConvertReuseFeedbackParamsToStandardFeedbackParams(byte srcParam0,
                                                        byte srcParam1)
        {
            // Exactly one bit may be set. More than one throws, and none makes First() throw
            // InvalidOperationException.
            List<byte> results = ConvertLLAParamsToSMFList(srcParam0, srcParam1, 0x00);
            if (results.Count > 1)
                throw new ArgumentException("The parameter should not contain multi bits are 1");
            return results.First();
        }
    }
}
