namespace TORLELIX.Utility
{
    #region References
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    using TORLELIX.Vsx.Globalization;
    #endregion

    /// <summary>
    /// Defines the utility class to handle fault information.
    /// </summary>
    public class FaultInfoUtil
    {
        /// <summary>
        /// Defines the enum item used to describe the major fault type of 8-PIC diagnosis.
        /// </summary>
        public enum FaultType : byte
        {
            /// <summary>
            /// Fault related to Processor HW.
            /// </summary>
            ProcessorHWFault = 1,

            /// <summary>
            /// Fault related to Safety Input HW.
            /// </summary>
            SafetyInputHWFault,

            /// <summary>
            /// Fault related to Safety Output HW.
            /// </summary>
            SafetyOutputHWFault,

            /// <summary>
            /// Fault related to Power Source.
            /// </summary>
            PowerFault,

            /// <summary>
            /// Fault related to Internal Safety Channel Synchronization.
            /// </summary>
            InternalSafetySynchFault,

            /// <summary>
            /// Fault related to Task Configuration.
            /// </summary>
            ConfigurationFault,

            /// <summary>
            /// Fault related to Clock Control Timer.
            /// </summary>
            ClockMonitoringFault,

            /// <summary>
            /// Fault related to Plugin and the fault from another channel.
            /// </summary>
            PluginFault
        }

        /// <summary>
        /// Defines the structure used to store detailed fault information.
        /// </summary>
        public struct FaultLogDetailInfo
        {
            /// <summary>
            /// Gets or sets the major fault type.
            /// </summary>
            public FaultType Type { get; set; }

            /// <summary>
            /// Gets or sets the detailed fault code.
            /// </summary>
            public byte Code { get; set; }

            /// <summary>
            /// Gets or sets the value to find the right fault code.
            /// It will be used when the fault details need to be filter.
            /// For example, the value for safety input code from 1 to 18 are same, 17,0. they should be different.
            /// </summary>
            public byte Value { get; set; }

            /// <summary>
            /// Gets or sets the detailed fault parameter for special fault type.
            /// If the value for this property is null, there is no parameter which is needed to be displayed.
            /// Otherwise, the value should be displayed.
            /// </summary>
            public byte? DisplayData { get; set; }

            /// <summary>
            /// Gets or sets the resource key of detailed fault description.
            /// </summary>
            public string DescriptionKey { get; set; }
        }

        /// <summary>
        /// The format string for overall fault key in the resource.
        /// </summary>
        private const string OverallFaultFormatString = "OverallType{0:D2}";

        /// <summary>
        /// The format string for detail fault key (with code and without group) in the resource.
        /// </summary>
        private const string DetailFaultFormatStringWithCode = "DetailType{0:D2}Code{1:D2}";

        /// <summary>
        /// The format string for detail fault key (with group and without code) in the resource.
        /// </summary>
        private const string DetailFaultFormatStringWithGroup = "DetailType{0:D2}Group{1:D2}";

        /// <summary>
        /// The Fault Code Group-01.
        /// </summary>
        private const int FaultCodeGroup01 = 1;

        /// <summary>
        /// The Fault Code Group-02.
        /// </summary>
        private const int FaultCodeGroup02 = 2;

        /// <summary>
        /// Defines fault log details in the digital diagnostic spec.
        /// </summary>
        private static Dictionary<FaultType, List<FaultLogDetailInfo>> faultLogDetailDictionary_;

        /// <summary>
        /// Initializes static member of the FaultInfoUtil class.
        /// </summary>
        static FaultInfoUtil()
        {
            // The lookup table is built once, before first use, and is not changed afterward.
            faultLogDetailDictionary_ = new Dictionary<FaultType, List<FaultLogDetailInfo>>();

            InitializeProcessorHWFault();
            InitializeSafetyInputHWFault();
            InitializeSafetyOutputHWFault();
            InitializePowerFault();
            InitializeInternalSafetySynchFault();
            InitializeConfigurationFault();
            InitializeClockMonitoringFault();
            InitializePluginFault();
        }

        /// <summary>
        /// Initializes the processor HW fault details.
        /// </summary>
        private static void InitializeProcessorHWFault()
        {
            List<FaultLogDetailInfo> faultLogDetailList = new List<FaultLogDetailInfo>();

            // For code valued from 1 to 8.
            for (byte code = 1; code <= 8; code++)
            {
                // Processor faults use one description key per code, for example code 3 gives
                // "DetailType01Code03".
                FaultLogDetailInfo detailInfo = new FaultLogDetailInfo
                {
                    Type = FaultType.ProcessorHWFault,
                    Code = (byte)code,
                    Value = (byte)code,
                    DisplayData = null,
                    DescriptionKey = string.Format(DetailFaultFormatStringWithCode, FaultCodeGroup01, code)
                };

                faultLogDetailList.Add(detailInfo);
            }

            // For code valued from 17 to 22 (exception is 20).
            for (byte code = 17; code <= 22; code++)
            {
                if (code == 20)
                {
                    continue;
                }

                FaultLogDetailInfo detailInfo = new FaultLogDetailInfo
                {
                    Type = FaultType.ProcessorHWFault,
                    Code = (byte)code,
                    Value = (byte)code,
                    DisplayData = null,
                    DescriptionKey = string.Format(DetailFaultFormatStringWithCode, FaultCodeGroup01, code)
                };

                faultLogDetailList.Add(detailInfo);
            }

            faultLogDetailDictionary_.Add(FaultType.ProcessorHWFault, faultLogDetailList);
        }

        /// <summary>
        /// Initializes the safety input HW fault details.
        /// </summary>
        private static void InitializeSafetyInputHWFault()
        {
            List<FaultLogDetailInfo> faultLogDetailList = new List<FaultLogDetailInfo>();

            // For code valued from 1 to 18.
            for (byte code = 1; code <= 18; code++)
            {
                // Codes 1 to 18 share one description; DisplayData shows the input number, so code
                // 1 shows 0 and code 18 shows 17.
                FaultLogDetailInfo detailInfo = new FaultLogDetailInfo
                {
                    Type = FaultType.SafetyInputHWFault,
                    Code = (byte)code,
                    Value = (byte)code,
                    DisplayData = (byte)(code - 1),
                    DescriptionKey = string.Format(DetailFaultFormatStringWithGroup, FaultCodeGroup02, 1)
                };

                faultLogDetailList.Add(detailInfo);
            }

            // For code valued from 19 to 21.
            for (byte code = 19; code <= 21; code++)
            {
                FaultLogDetailInfo detailInfo = new FaultLogDetailInfo
                {
                    Type = FaultType.SafetyInputHWFault,
                    Code = (byte)code,
                    Value = (byte)code,
                    DisplayData = null,
                    DescriptionKey = string.Format(DetailFaultFormatStringWithCode, FaultCodeGroup02, code)
                };

                faultLogDetailList.Add(detailInfo);
            }

            faultLogDetailDictionary_.Add(FaultType.SafetyInputHWFault, faultLogDetailList);
        }

        /// <summary>
        /// Initializes the safety Output HW fault details.
        /// </summary>
        private static void InitializeSafetyOutputHWFault()
        {
            List<FaultLogDetailInfo> faultLogDetailList = new List<FaultLogDetailInfo>();

            // One struct is reused, which works because each Add stores a copy of the value.
            FaultLogDetailInfo detailInfo = new FaultLogDetailInfo();

            // For code valued from 1 to 20.
            for (byte code = 1; code <= 20; code++)
            {
                detailInfo.Type = FaultType.SafetyOutputHWFault;
                detailInfo.Code = (byte)code;
                detailInfo.Value = (byte)code;

                // Codes 1 to 10 display 12 to 21, codes 11 to 20 display 12 to 21 under the second
                // group key.
                if (code <= 10)
                {
                    // The DisplayData will be used for displaying "j" in the description string.
                    detailInfo.DisplayData = (byte)(detailInfo.Code + 11);
                    detailInfo.DescriptionKey = string.Format(DetailFaultFormatStringWithGroup, 3, 1);
                }
                else if (code > 10)
                {
                    // The DisplayData will be used for displaying "j" in the description string.
                    detailInfo.DisplayData = (byte)(detailInfo.Code + 1);
                    detailInfo.DescriptionKey = string.Format(DetailFaultFormatStringWithGroup, 3, 2);
                }

                faultLogDetailList.Add(detailInfo);
            }

            // For code valued 21.
            detailInfo = new FaultLogDetailInfo
            {
                Type = FaultType.SafetyOutputHWFault,
                Code = 21,
                Value = 21,
                DescriptionKey = string.Format(DetailFaultFormatStringWithCode, 3, 21)
            };

            faultLogDetailList.Add(detailInfo);
            faultLogDetailDictionary_.Add(FaultType.SafetyOutputHWFault, faultLogDetailList);
        }

        /// <summary>
        /// Initializes the power fault details.
        /// </summary>
        private static void InitializePowerFault()
        {
            List<FaultLogDetailInfo> faultLogDetailList = new List<FaultLogDetailInfo>();

            // For code valued from 1 to 2.
            for (byte code = 1; code <= 2; code++)
            {
                FaultLogDetailInfo detailInfo = new FaultLogDetailInfo
                {
                    Type = FaultType.PowerFault,
                    Code = (byte)code,
                    Value = (byte)code,
                    DisplayData = null,
                    DescriptionKey = string.Format(DetailFaultFormatStringWithCode, 4, code)
                };

                faultLogDetailList.Add(detailInfo);
            }

            faultLogDetailDictionary_.Add(FaultType.PowerFault, faultLogDetailList);
        }

        /// <summary>
        /// Initializes the internal safety synch fault details.
        /// </summary>
        private static void InitializeInternalSafetySynchFault()
        {
            List<FaultLogDetailInfo> faultLogDetailList = new List<FaultLogDetailInfo>();

            // For code valued from 1 to 3 (exception is 2).
            for (byte code = 1; code <= 3; code++)
            {
                if (code == 2)
                {
                    continue;
                }

                FaultLogDetailInfo detailInfo = new FaultLogDetailInfo
                {
                    Type = FaultType.InternalSafetySynchFault,
                    Code = (byte)code,
                    Value = (byte)code,
                    DisplayData = null,
                    DescriptionKey = string.Format(DetailFaultFormatStringWithCode, 5, code)
                };

                faultLogDetailList.Add(detailInfo);
            }

            // For code valued from 17 to 20 (exception is 19).
            for (byte code = 17; code <= 20; code++)
            {
                if (code == 19)
                {
                    continue;
                }

                FaultLogDetailInfo detailInfo = new FaultLogDetailInfo
                {
                    Type = FaultType.InternalSafetySynchFault,
                    Code = (byte)code,
                    Value = (byte)code,
                    DisplayData = null,
                    DescriptionKey = string.Format(DetailFaultFormatStringWithCode, 5, code)
                };

                faultLogDetailList.Add(detailInfo);
            }

            faultLogDetailDictionary_.Add(FaultType.InternalSafetySynchFault, faultLogDetailList);
        }

        /// <summary>
        /// Initializes the configuration fault details.
        /// </summary>
        private static void InitializeConfigurationFault()
        {
            List<FaultLogDetailInfo> faultLogDetailList = new List<FaultLogDetailInfo>();
            FaultLogDetailInfo detailInfo;

            for (byte code = 1; code <= 57; code++)
            {
                // Codes 33 to 54 are left out of this loop and added below with a shared key.
                if ((code >= 1 && code <= 7) || (code >= 20 && code <= 22) || (code >= 55 && code <= 57))
                {
                    detailInfo = new FaultLogDetailInfo
                    {
                        Type = FaultType.ConfigurationFault,
                        Code = (byte)code,
                        Value = (byte)code,
                        DisplayData = null,
                        DescriptionKey = string.Format(DetailFaultFormatStringWithCode, 6, code)
                    };

                    faultLogDetailList.Add(detailInfo);
                }
            }

            for (byte code = 33; code <= 54; code++)
            {
                // Codes 33 to 54 share one description and display 0 to 21.
                detailInfo = new FaultLogDetailInfo
                {
                    Type = FaultType.ConfigurationFault,
                    Code = (byte)code,
                    Value = (byte)code,
                    DisplayData = (byte)(code - 33),
                    DescriptionKey = string.Format(DetailFaultFormatStringWithGroup, 6, 1)
                };

                faultLogDetailList.Add(detailInfo);
            }

            faultLogDetailDictionary_.Add(FaultType.ConfigurationFault, faultLogDetailList);
        }

        /// <summary>
        /// Initializes the clock monitoring fault details.
        /// </summary>
        private static void InitializeClockMonitoringFault()
        {
            List<FaultLogDetailInfo> faultLogDetailList = new List<FaultLogDetailInfo>();

            // For code valued from 2.
            for (byte code = 2; code <= 2; code++)
            {
                FaultLogDetailInfo detailInfo = new FaultLogDetailInfo
                {
                    Type = FaultType.ClockMonitoringFault,
                    Code = (byte)code,
                    Value = (byte)code,
                    DisplayData = null,
                    DescriptionKey = string.Format(DetailFaultFormatStringWithCode, 7, code)
                };

                faultLogDetailList.Add(detailInfo);
            }

            faultLogDetailDictionary_.Add(FaultType.ClockMonitoringFault, faultLogDetailList);
        }

        /// <summary>
        /// Initializes the plugin fault details.
        /// </summary>
        private static void InitializePluginFault()
        {
            List<FaultLogDetailInfo> faultLogDetailList = new List<FaultLogDetailInfo>();

            // For code valued from 1 to 21.
            for (byte code = 1; code <= 21; code++)
            {
                FaultLogDetailInfo detailInfo = new FaultLogDetailInfo
                {
                    Type = FaultType.PluginFault,
                    Code = (byte)code,
                    Value = (byte)code,
                    DisplayData = (byte)code,
                    DescriptionKey = string.Format(DetailFaultFormatStringWithGroup, 8, 1)
                };

                faultLogDetailList.Add(detailInfo);
            }

            for (byte code = 22; code <= 27; code++)
            {
                // For codes 22 to 27 the device value differs from the code, so Value is set per
                // code below.
                FaultLogDetailInfo detailInfo = new FaultLogDetailInfo
                {
                    Type = FaultType.PluginFault,
                    Code = (byte)code,
                    DisplayData = null,
                    DescriptionKey = string.Format(DetailFaultFormatStringWithCode, 8, code)
                };

                switch (code)
                {
                    case 22:
                        detailInfo.Value = (byte)'A';
                        break;
                    case 23:
                        detailInfo.Value = (byte)'B';
                        break;
                    case 24:
                        detailInfo.Value = (byte)'C';
                        break;
                    case 25:
                        detailInfo.Value = 129;
                        break;
                    case 26:
                        detailInfo.Value = 130;
                        break;
                    case 27:
                        detailInfo.Value = 131;
                        break;
                }

                faultLogDetailList.Add(detailInfo);
            }

            // For code valued from 32.
            for (byte code = 32; code <= 33; code++)
            {
                FaultLogDetailInfo detailInfo = new FaultLogDetailInfo
                {
                    Type = FaultType.PluginFault,
                    Code = (byte)code,
                    Value = (byte)code,
                    DisplayData = null,
                    DescriptionKey = string.Format(DetailFaultFormatStringWithCode, 8, code)
                };

                faultLogDetailList.Add(detailInfo);
            }

            faultLogDetailDictionary_.Add(FaultType.PluginFault, faultLogDetailList);
        }

        /// <summary>
        /// This function is used to get position of  the fault bit.
        /// </summary>
        /// <param name="overallError">Target value including bit of fault.</param>
        /// <returns>First bit position of fault. </returns>
        public static byte GetMajorFaultType(byte overallError)
        {
            // BitArray indexes from the least significant bit, so the result is the lowest set bit
            // plus one, for example 0x06 gives 2 and 0 gives 0.
            BitArray bitsInfo = new BitArray(new byte[] { overallError });

            for (byte i = 0; i < bitsInfo.Length; i++)
            {
                if (bitsInfo[i])
                {
                    return (byte)(i + 1);
                }
            }

            return 0;
        }

        /// <summary>
        /// This function is used to get detailed fault code by type and value of 8-PIC.
        /// </summary>
        /// <param name="type">Fault type of 8-PIC.</param>
        /// <param name="value">Fault value of 8-PIC.</param>
        /// <returns>The detailed fault code of 8-PIC.</returns>
        public static byte GetFaultCodeByTypeAndValue(byte type, byte value)
        {
            byte code = 0;
            if (Enum.IsDefined(typeof(FaultType), type))
            {
                FaultType faultType = (FaultType)type;
                if (faultLogDetailDictionary_.ContainsKey(faultType))
                {
                    List<FaultLogDetailInfo> detailInfoList = faultLogDetailDictionary_[(FaultType)type];
                    // With no matching value, FirstOrDefault yields a default struct whose Code is
                    // 0, which callers read as no fault.
                    FaultLogDetailInfo faultLogDetailInfo = detailInfoList.Where(e => e.Value == value && (byte)(e.Type) == type).FirstOrDefault();
                    code = faultLogDetailInfo.Code;
                }
            }

            return code;
        }

        /// <summary>
        /// This function is used to get overall fault description of 8-PIC.
        /// </summary>
        /// <param name="type">Fault type of 8-PIC.</param>
        /// <returns>The overall fault description of 8-PIC.</returns>
        public static string GetOverallFaultDescription(byte type)
        {
            return FaultLogRes.ResourceManager.GetString(string.Format(OverallFaultFormatString, type));
        }

        /// <summary>
        /// This function is used to get detailed fault description of 8-PIC.
        /// </summary>
        /// <param name="type">Fault type of 8-PIC.</param>
        /// <param name="code">Fault code of 8-PIC.</param>
        /// <returns>The detailed fault description of 8-PIC.</returns>
        public static string GetDetailFaultDescription(byte type, byte code)
        {
            string description = string.Empty;

            // Code 0 means no detail fault and yields an empty description.
            if (code == 0)
            {
                return description;
            }

            try
            {
                List<FaultLogDetailInfo> detailInfoList = faultLogDetailDictionary_[(FaultType)type];
                // First throws when no entry matches, and an unknown type throws on the dictionary
                // lookup; both end in the catch below as an empty string.
                FaultLogDetailInfo detailInfo = detailInfoList.Where(e => e.Code == code && (byte)(e.Type) == type).First();

                if (detailInfo.DisplayData.HasValue)
                {
                    // The description text holds a {0} placeholder filled with DisplayData.
                    description = string.Format(FaultLogRes.ResourceManager.GetString(detailInfo.DescriptionKey), detailInfo.DisplayData);
                }
                else
                {
                    description = FaultLogRes.ResourceManager.GetString(detailInfo.DescriptionKey);
                }
            }
            catch
            {
                return string.Empty;
            }

            return description;
        }
    }
}
