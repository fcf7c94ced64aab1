/*
 * Answers capability questions about interconnect Tx, Rx and cascading plugin types. Three static
 * dictionaries map each plugin type to a PluginFeature bit set, and switch statements give pin
 * counts and the DIP-switch bit positions that some Rx types use. Each Is...Active check first
 * gates on the feature set from GetFeature, then reads the DipswitchSettings string from the
 * system info, parses it to an int and extracts bits with GetBitsValue. CalculatedResolution
 * combines the teach-blanking and reduced-resolution results and passes them to
 * BlankingReducedResolutionUtilities. GetDipSwitchSettingDefinitions builds per-plugin switch
 * tables from an embedded XML resource.
 */
namespace NORSAREX.Plugin
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using NORSAREX.Base;
    using NORSAREX.Device.Interfaces;
    using NORSAREX.Device.Interfaces.CIPDef;
    using CIPFullName = NORSAREX.Device.Interfaces.CIPFullName;
    using NORSAREX.Enums;
    using NORSAREX.Utilities;

    /// <summary>
    /// plugin機能フラグ
    /// </summary>
    [System.Flags]
    public enum PluginFeature
    {
        /// <summary>Diagnostic</summary>
        Diagnostic = 1 << 0,

        /// <summary>スタートモード</summary>
        StartMode = 1 << 1,

        /// <summary>EDM</summary>
        EDM = 1 << 2,

        /// <summary>ミューティング</summary>
        Muting = 1 << 3,

        /// <summary>バイパス</summary>
        Bypass = 1 << 4,

        /// <summary>ブランキング</summary>
        Blanking = 1 << 5,

        /// <summary>GPIO Pin</summary>
        GPIO = 1 << 6,

        /// <summary>Test入力</summary>
        Test = 1 << 7,

        /// <summary>ビームコーディング</summary>
        BeamCodeing = 1 << 8,

        /// <summary>光軸間距離</summary>
        Range = 1 << 9
    }

    /// <summary>
    /// プラグイン情報アクセスクラス
    /// </summary>
    public static class Plugins
    {
        #region メンバ変数

        /// <summary>
        /// plugin機能(Tx用)のディクショナリ
        /// </summary>
        private static readonly Dictionary<ConnectionPluginTxType, PluginFeature>
            ConnectionPluginTxDictionary = new Dictionary<ConnectionPluginTxType, PluginFeature>
            {
                { ConnectionPluginTxType.LA_9Z_EX_Set_Start_PassThrough_Tx, PluginFeature.Diagnostic },
                { ConnectionPluginTxType.LA_9Z_EX_Set_Start_Fixed_Tx, PluginFeature.Diagnostic },
                {
                    ConnectionPluginTxType.LA_9Z_EX_Start_EDM_Bypass_GPIO_Tx,
                    PluginFeature.StartMode |
                    PluginFeature.EDM |
                    PluginFeature.Bypass |
                    PluginFeature.GPIO |
                    PluginFeature.Diagnostic |
                    PluginFeature.Test |
                    PluginFeature.BeamCodeing |
                    PluginFeature.Range
                }
            };

        /// <summary>
        /// plugin機能(Rx用)のディクショナリ
        /// </summary>
        private static readonly Dictionary<ConnectionPluginRxType, PluginFeature>
            ConnectionPluginRxDictionary = new Dictionary<ConnectionPluginRxType, PluginFeature>
            {
                {
                    ConnectionPluginRxType.LA_9Z_EX_Set_Start_Dynamic_Rx,
                    PluginFeature.Diagnostic |
                    PluginFeature.Test |
                    PluginFeature.BeamCodeing |
                    PluginFeature.Range
                },
                {
                    ConnectionPluginRxType.LA_9Z_EX_Start_EDM_Blanking_Rx,
                    PluginFeature.Diagnostic |
                    PluginFeature.StartMode |
                    PluginFeature.EDM |
                    PluginFeature.Blanking |
                    PluginFeature.Test |
                    PluginFeature.BeamCodeing |
                    PluginFeature.Range
                },
                {
                    ConnectionPluginRxType.LA_9Z_EX_Start_EDM_Blanking_T3_Rx,
                    PluginFeature.Diagnostic |
                    PluginFeature.StartMode |
                    PluginFeature.EDM |
                    PluginFeature.Blanking |
                    PluginFeature.Test |
                    PluginFeature.BeamCodeing |
                    PluginFeature.Range
                },
                {
                    ConnectionPluginRxType.LA_9Z_EX_Start_EDM_Bypass_Muting_Blanking_GPIO_Rx,
                    PluginFeature.Diagnostic |
                    PluginFeature.StartMode |
                    PluginFeature.EDM |
                    PluginFeature.Muting |
                    PluginFeature.Bypass |
                    PluginFeature.Blanking |
                    PluginFeature.GPIO |
                    PluginFeature.Test |
                    PluginFeature.BeamCodeing |
                    PluginFeature.Range
                },
                {
                    ConnectionPluginRxType.LA_9Z_EX_Start_EDM_Bypass_GPIO_Rx,
                    PluginFeature.Diagnostic |
                    PluginFeature.StartMode |
                    PluginFeature.EDM |
                    PluginFeature.Bypass |
                    PluginFeature.GPIO |
                    PluginFeature.Test |
                    PluginFeature.BeamCodeing |
                    PluginFeature.Range
                }
            };

        /// <summary>
        /// plugin機能(Cascading用)のディクショナリ
        /// </summary>
        private static readonly Dictionary<CascadingPluginType, PluginFeature>
            CascadingPluginDictionary = new Dictionary<CascadingPluginType, PluginFeature>
            {
                {
                    CascadingPluginType.LA_9Z_EX_Cascading_Dynamic,
                    PluginFeature.Diagnostic |
                    PluginFeature.Range
                }
            };

        #endregion

        /// <summary>
        /// Get PluginFeature TxType only
        /// </summary>
        /// <param name="type">PluginType</param>
        /// <returns>Support PluginFeature</returns>
        public static PluginFeature GetFeature(ConnectionPluginTxType type)
        {
            // Only the three Tx types in the table succeed; any other value, including an
            // undefined integer cast to the enum, falls through to the exception.
            if (ConnectionPluginTxDictionary.ContainsKey(type))
            {
                return ConnectionPluginTxDictionary[type];
            }

            string msg = string.Format("Cannot find key'{0}' in connectionPluginTxDictionary_", type);
            throw new LcException(typeof(Plugins).ToString(), msg);
        }

        /// <summary>
        /// Get PluginFeature RxType only
        /// </summary>
        /// <param name="type">PluginType</param>
        /// <returns>Support PluginFeature</returns>
        public static PluginFeature GetFeature(ConnectionPluginRxType type)
        {
            if (ConnectionPluginRxDictionary.ContainsKey(type))
            {
                return ConnectionPluginRxDictionary[type];
            }

            // An Rx type missing from the table throws rather than returning an empty feature set.
            // The Is...Active checks call GetFeature first, so they pass this exception on instead
            // of answering false.
            string msg = string.Format("Cannot find key'{0}' in connectionPluginRxDictionary_", type);
            throw new LcException(typeof(Plugins).ToString(), msg);
        }

        /// <summary>
        /// Get PluginFeature CascadingType only
        /// </summary>
        /// <param name="type">PluginType</param>
        /// <returns>Support PluginFeature</returns>
        public static PluginFeature GetFeature(CascadingPluginType type)
        {
            // The cascading table holds only LA_9Z_EX_Cascading_Dynamic, so
            // LA_9Z_EX_Cascading_None throws here even though GetPinCount accepts it and returns
            // 0.
            if (CascadingPluginDictionary.ContainsKey(type))
            {
                return CascadingPluginDictionary[type];
            }

            string msg = string.Format("Cannot find key'{0}' in cascadingPluginDictionary_", type);
            throw new LcException(typeof(Plugins).ToString(), msg);
        }

        /// <summary>
        /// Get Plugin PinCount only connection Rx
        /// </summary>
        /// <param name="type">PluginType</param>
        /// <returns>ピン数</returns>
        public static ushort GetPinCount(ConnectionPluginRxType type)
        {
            // The Dynamic and T3 receivers have 5 pins and the other three listed receivers have
            // 8; any other value throws LcException.
            switch (type)
            {
                case ConnectionPluginRxType.LA_9Z_EX_Set_Start_Dynamic_Rx:
                case ConnectionPluginRxType.LA_9Z_EX_Start_EDM_Blanking_T3_Rx:
                    {
                        return 5;
                    }

                case ConnectionPluginRxType.LA_9Z_EX_Start_EDM_Blanking_Rx:
                case ConnectionPluginRxType.LA_9Z_EX_Start_EDM_Bypass_Muting_Blanking_GPIO_Rx:
                case ConnectionPluginRxType.LA_9Z_EX_Start_EDM_Bypass_GPIO_Rx:
                    {
                        return 8;
                    }

                default:
                    {
                        string msg = string.Format("Invalid Rx Type: {0}", type);
                        throw new LcException(typeof(Plugins).ToString(), msg);
                    }
            }
        }

        /// <summary>
        ///  Get Plugin PinCount only connection Tx
        /// </summary>
        /// <param name="type">PluginType</param>
        /// <returns>ピン数</returns>
        public static ushort GetPinCount(ConnectionPluginTxType type)
        {
            // PassThrough has 5 pins, while Fixed and the EDM/Bypass/GPIO transmitter have 8.
            switch (type)
            {
                case ConnectionPluginTxType.LA_9Z_EX_Set_Start_PassThrough_Tx:
                    {
                        return 5;
                    }

                case ConnectionPluginTxType.LA_9Z_EX_Set_Start_Fixed_Tx:
                case ConnectionPluginTxType.LA_9Z_EX_Start_EDM_Bypass_GPIO_Tx:
                    {
                        return 8;
                    }

                default:
                    {
                        string msg = string.Format("Invalid Tx Type: {0}", type);
                        throw new LcException(typeof(Plugins).ToString(), msg);
                    }
            }
        }

        /// <summary>
        ///  Get Plugin PinCount only cascading
        /// </summary>
        /// <param name="type">PluginType</param>
        /// <returns>ピン数</returns>
        public static ushort GetPinCount(CascadingPluginType type)
        {
            // None is accepted here and yields 0 pins, and Dynamic yields 8.
            switch (type)
            {
                case CascadingPluginType.LA_9Z_EX_Cascading_None:
                    {
                        return 0;
                    }

                case CascadingPluginType.LA_9Z_EX_Cascading_Dynamic:
                    {
                        return 8;
                    }

                default:
                    {
                        string msg = string.Format("Invalid Cascading Type: {0}", type);
                        throw new LcException(typeof(Plugins).ToString(), msg);
                    }
            }
        }

        /// <summary>
        /// MutingBlanking用の有効ピン
        /// </summary>
        /// <param name="type">プラグインの種類</param>
        /// <returns>有効ピン</returns>
        private static ushort? GetMutingBlankingActivePin(ConnectionPluginRxType type)
        {
            // Only the muting/blanking receiver has a DIP bit (bit 7) that selects between muting
            // and blanking. Every other type gets null, which makes
            // GetMutingPluginMutingBlankingPinValue return null.
            if (type == ConnectionPluginRxType.LA_9Z_EX_Start_EDM_Bypass_Muting_Blanking_GPIO_Rx)
            {
                return 7;
            }

            return null;
        }

        /// <summary>
        /// ブランキング有効判定
        /// </summary>
        /// <param name="type">設定対象のプラグイン種類</param>
        /// <param name="systemInfo">システムCIPDataからブランキング情報を取得</param>
        /// <returns>有効:true, 無効:false</returns>
        public static bool IsBlankingActive(ConnectionPluginRxType type, ICIPFile systemInfo)
        {
            // GetFeature throws LcException for an unlisted Rx type, so an unknown type does not
            // simply produce false here.
            PluginFeature feature = GetFeature(type);
            // Types without the Blanking flag, LA_9Z_EX_Set_Start_Dynamic_Rx and
            // LA_9Z_EX_Start_EDM_Bypass_GPIO_Rx, are never blanking-active.
            if ((feature & PluginFeature.Blanking) != PluginFeature.Blanking)
            {
                return false;
            }

            // For the other blanking-capable types blanking is on without reading any DIP bit;
            // only the muting/blanking receiver has a switch that chooses between the two modes.
            if (!type.Equals(ConnectionPluginRxType.LA_9Z_EX_Start_EDM_Bypass_Muting_Blanking_GPIO_Rx))
            {
                return true;
            }

            // A set bit 7 gives Muting and a clear bit gives Blanking; an empty DipswitchSettings
            // value gives null, which counts as inactive. Example: value 128 → (128 >> 7) & 1 = 1
            // → Muting → false here.
            PluginFeature? result = GetMutingPluginMutingBlankingPinValue(type, systemInfo);

            return result != null && result.Value.Equals(PluginFeature.Blanking);
        }

        /// <summary>
        /// ミューティング判定
        /// </summary>
        /// <param name="type">設定対象のプラグイン種類</param>
        /// <param name="systemInfo">システム情報</param>
        /// <returns>有効:true, 無効:false</returns>
        public static bool IsMutingActive(ConnectionPluginRxType type, ICIPFile systemInfo)
        {
            PluginFeature feature = GetFeature(type);
            // Only LA_9Z_EX_Start_EDM_Bypass_Muting_Blanking_GPIO_Rx carries the Muting flag, so
            // every other listed type returns false.
            if ((feature & PluginFeature.Muting) != PluginFeature.Muting)
            {
                return false;
            }

            PluginFeature? result = GetMutingPluginMutingBlankingPinValue(type, systemInfo);

            // On that receiver muting and blanking exclude each other: the bit value that makes
            // IsBlankingActive true makes this check false.
            return result != null && result.Value.Equals(PluginFeature.Muting);
        }

        /// <summary>
        /// ブランキングTeaching判定
        /// </summary>
        /// <param name="type">設定対象のプラグイン種類</param>
        /// <param name="systemInfo">システム情報</param>
        /// <returns>有効:true, 無効:false</returns>
        public static bool IsTeachBlankingActive(ConnectionPluginRxType type, ICIPFile systemInfo)
        {
            PluginFeature feature = GetFeature(type);
            // LA_9Z_EX_Start_EDM_Blanking_Rx passes this gate but has no teach pin, so it still
            // ends up false.
            if ((feature & PluginFeature.Blanking) != PluginFeature.Blanking)
            {
                return false;
            }

            // The nullable result is compared with true so that a missing DIP value or missing pin
            // (null) counts as inactive.
            return GetTeachBlankingPinValue(type, systemInfo) == true;
        }

        /// <summary>
        /// ブランキングTeaching/Sweepの値取得
        /// </summary>
        /// <param name="type">設定対象のプラグイン種類</param>
        /// <param name="systemInfo">システム情報</param>
        /// <returns>有効:true, 無効:false</returns>
        private static bool? GetTeachBlankingPinValue(ConnectionPluginRxType type, IConfigObject systemInfo)
        {
            // DipswitchSettings is read as text; a null, empty or whitespace value means no switch
            // state is known and yields null.
            string pluginDipValue = systemInfo.GetValue(CIPFullName.SystemInfoFullNames.DipswitchSettings);
            if (string.IsNullOrWhiteSpace(pluginDipValue))
            {
                return null;
            }

            // The teach bit is bit 8 for the muting/blanking receiver and bit 4 for the T3
            // receiver; all other types get null.
            ushort? index = GetTeachBlankingActivePin(type);

            if (index == null)
            {
                return null;
            }

            int intpluginDipValue;

            ConvertUtil.StringToNumber(pluginDipValue, out intpluginDipValue);

            // Reads one bit. Example: value 256 with index 8 → (256 >> 8) & 1 = 1, so teach
            // blanking is on.
            int result = GetBitsValue(intpluginDipValue, index.Value, 1);

            return result == 1;
        }

        /// <summary>
        /// ブランキングTeaching/Sweepの有効ピンを取得
        /// </summary>
        /// <param name="type">設定対象のプラグイン種類</param>
        /// <returns>有効ピン</returns>
        private static ushort? GetTeachBlankingActivePin(ConnectionPluginRxType type)
        {
            switch (type)
            {
                case ConnectionPluginRxType.LA_9Z_EX_Start_EDM_Bypass_Muting_Blanking_GPIO_Rx:
                    {
                        return 8;
                    }

                case ConnectionPluginRxType.LA_9Z_EX_Start_EDM_Blanking_T3_Rx:
                    {
                        return 4;
                    }

                default:
                    {
                        return null;
                    }
            }
        }

        /// <summary>
        /// 分解能低減有効判定
        /// </summary>
        /// <param name="type">設定対象のプラグイン種類</param>
        /// <param name="systemInfo">システムCIPDataから分解能低減情報を取得</param>
        /// <returns>有効:true, 無効:false</returns>
        public static bool IsReducedResolutionActivate(ConnectionPluginRxType type, ICIPFile systemInfo)
        {
            int blankingWidth;
            // This overload discards the switch code that the other overload returns through its
            // out parameter.
            return IsReducedResolutionActivate(type, systemInfo, out blankingWidth);
        }

        /// <summary>
        /// 分解能低減有効判定
        /// </summary>
        /// <param name="type">設定対象のプラグイン種類</param>
        /// <param name="systemInfo">システムCIPDataから分解能低減情報を取得</param>
        /// <param name="blankingWidth">ブランキング幅.<br/><br/>
        /// type が<see cref="ConnectionPluginRxType.LA_9Z_EX_Start_EDM_Blanking_T3_Rx"/> の場合 1ｍｍ;<br/>
        /// type が<see cref="ConnectionPluginRxType.LA_9Z_EX_Start_EDM_Bypass_Muting_Blanking_GPIO_Rx"/>の場合 14mm, 30mm</param>
        /// <returns>有効:true, 無効:false</returns>
        public static bool IsReducedResolutionActivate(
            ConnectionPluginRxType type,
            ICIPFile systemInfo,
            out int blankingWidth)
        {
            // The out parameter has to be assigned before the early return; 0 means no reduced
            // resolution.
            blankingWidth = 0;
            var feature = GetFeature(type);
            // Types without blanking never have reduced resolution. Only the T3 and
            // muting/blanking receivers have a start pin, so the remaining blanking type gets null
            // from the pin reader and returns false.
            if ((feature & PluginFeature.Blanking) != PluginFeature.Blanking)
            {
                return false;
            }

            // blankingWidth receives the raw two-bit field even when the result is false; a code
            // of 3, for example, comes back with false.
            bool? result = GetReducedResolutionPinValue(type, systemInfo, out blankingWidth);

            return result != null && result.Value;
        }

        /// <summary>
        /// 分解能低減の値取得
        /// </summary>
        /// <param name="type">設定対象のプラグイン種類</param>
        /// <param name="systemInfo">システム情報</param>
        /// <param name="blankingWidth">ブランキング幅.<br/><br/>
        /// type が<see cref="ConnectionPluginRxType.LA_9Z_EX_Start_EDM_Blanking_T3_Rx"/> の場合 1ｍｍ;<br/>
        /// type が<see cref="ConnectionPluginRxType.LA_9Z_EX_Start_EDM_Bypass_Muting_Blanking_GPIO_Rx"/>の場合 14mm, 30mm</param>
        /// <returns>有効:true, 無効:false </returns>
        private static bool? GetReducedResolutionPinValue(ConnectionPluginRxType type, IConfigObject systemInfo, out int blankingWidth)
        {
            // Cleared first so that each early null return leaves the out value at 0.
            blankingWidth = 0;
            string pluginDipValue = systemInfo.GetValue(CIPFullName.SystemInfoFullNames.DipswitchSettings);
            if (string.IsNullOrWhiteSpace(pluginDipValue))
            {
                return null;
            }

            int intpluginDipValue;

            ConvertUtil.StringToNumber(pluginDipValue, out intpluginDipValue);

            ushort? startIndex = GetReducedResolutionActiveStartPin(type);

            if (startIndex == null)
            {
                return null;
            }

            // Mask 3 takes the two bits starting at startIndex, giving the raw switch code 0–3.
            // Example: value 1024 with startIndex 9 → (1024 >> 9) & 3 = 2.
            blankingWidth = GetBitsValue(intpluginDipValue, startIndex.Value, 3);

            // Codes 0 and 3 both mean off; only 1 and 2 turn reduced resolution on.
            return blankingWidth != 3 && blankingWidth != 0;
        }

        /// <summary>
        /// 分解能低減の有効開始ピン
        /// </summary>
        /// <param name="type">設定対象のプラグイン種類</param>
        /// <returns>有効ピン</returns>
        public static ushort? GetReducedResolutionActiveStartPin(ConnectionPluginRxType type)
        {
            // Gives the start bit of the two-bit reduced-resolution field: bits 9–10 for the
            // muting/blanking receiver and bits 5–6 for the T3 receiver.
            switch (type)
            {
                case ConnectionPluginRxType.LA_9Z_EX_Start_EDM_Bypass_Muting_Blanking_GPIO_Rx:
                    {
                        return 9;
                    }

                case ConnectionPluginRxType.LA_9Z_EX_Start_EDM_Blanking_T3_Rx:
                    {
                        return 5;
                    }

                default:
                    {
                        return null;
                    }
            }
        }

        /// <summary>
        /// ミューティング/ブランキング判定
        /// </summary>
        /// <param name="type">インターコネクトプラグイン受光 種類</param>
        /// <param name="systemInfo">システム情報</param>
        /// <returns>pinの値</returns>
        private static PluginFeature? GetMutingPluginMutingBlankingPinValue(
            ConnectionPluginRxType type,
            IConfigObject systemInfo)
        {
            // Uses the same empty-string guard as the other DIP readers; a null result becomes
            // false in both IsBlankingActive and IsMutingActive.
            string pluginDipValue = systemInfo.GetValue(CIPFullName.SystemInfoFullNames.DipswitchSettings);
            if (string.IsNullOrWhiteSpace(pluginDipValue))
            {
                return null;
            }

            ushort? index = GetMutingBlankingActivePin(type);

            if (index == null)
            {
                return null;
            }

            int intpluginDipValue;

            ConvertUtil.StringToNumber(pluginDipValue, out intpluginDipValue);

            // A set bit maps to Muting and a clear bit to Blanking, so the result is always
            // exactly one of those two flags, never a combination.
            var result = (PluginFeature)(GetBitsValue(intpluginDipValue, index.Value, 1) == 1
                                            ? PluginFeature.Muting
                                            : PluginFeature.Blanking);

            return result;
        }

        /// <summary>
        /// ビット演算をして値を返却
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="bitPos">bitPos</param>
        /// <param name="bitsMask">
        /// bitsMask, value have to greater than bitsMask
        /// </param>
        /// <returns>value >> bit position & mask</returns>
        private static int GetBitsValue(int value, int bitPos, int bitsMask)
        {
            // bitsMask is applied as a mask, not as a bit count: 1 isolates one bit and 3 two
            // adjacent bits. Example: value 2560, bitPos 9, mask 3 → 2560 >> 9 = 5, then 5 & 3 =
            // 1.
            return (value >> bitPos) & bitsMask;
        }

        /// <summary>
        /// すべてのDipSwitch情報の取得
        /// </summary>
        /// <returns>すべてのDIPSwitch定義情報</returns>
        public static Dictionary<string, DipSwitchSettingDefinition> GetDipSwitchSettingDefinitions()
        {
            // The definitions come from an XML string resource, which is deserialized on every
            // call.
            string content = PluginRes.DIPSwitchSettingDefinition;

            List<DipSwitchSettingDefinition> items =
                XMLUtil.DeserializeXmlContent<List<DipSwitchSettingDefinition>>(content);

            var dict = new Dictionary<string, DipSwitchSettingDefinition>();
            foreach (var item in items)
            {
                // Appends one DipInfo per pin, numbered 1 to MaxPinCount and all set off, to
                // whatever DipSwitchNo list the XML supplied; a MaxPinCount of 0 or less adds
                // none.
                for (int i = 1; i <= item.MaxPinCount; i++)
                {
                    var pos = i;
                    var dip = new DipSwitchSettingDefinition.DipInfo
                    {
                        DipSwitchNo = pos,
                        DipSwitchSetting = false
                    };
                    item.DipSwitchNo.Add(dip);
                }

                // Dictionary.Add throws ArgumentException if two entries in the resource share a
                // PluginType.
                dict.Add(item.PluginType, item);
            }

            return dict;
        }
        
        /// <summary>
        /// 計算結果出力
        /// </summary>
        /// <param name="connectionPluginRx"> inter connection 受光設</param>
        /// <param name="systemInfo">System情報</param>
        /// <param name="resolution">HW分解能対象の</param>
        /// <param name="firstLensNo">対象のレンズNo</param>
        /// <param name="lastLensNo">対象のレンズNo</param>
        /// <param name="blankingZoneInfos">ブランキング情報</param>
        /// <returns>計算出力結果</returns>
        public static decimal CalculatedResolution(
            ConnectionPluginRxType connectionPluginRx,
            ICIPFile systemInfo,
            HwResolution resolution,
            int firstLensNo = 0,
            int lastLensNo = 0,
            params BlankingZoneInfo[] blankingZoneInfos)
        {
            // Teach blanking and the two reduced-resolution flags drive the calculation; when none
            // of them is set the result is 0.
            bool hasTeachBlanking = IsTeachBlankingActive(connectionPluginRx, systemInfo);
            bool hasRrmo21;
            bool hasRrmo22;
            HasReducedResolution(connectionPluginRx, systemInfo, out hasRrmo21, out hasRrmo22);

            decimal result = 0m;

            // Ceiling of 0 is 0, so without teach blanking or reduced resolution the result is 0
            // whatever the resolution or zones.
            if (!hasTeachBlanking && !hasRrmo21 && !hasRrmo22)
            {
                return System.Math.Ceiling(result);
            }

            // Zones of type None do not count when choosing the overload, and with no active zone
            // the lens numbers and zones are not passed at all. An explicitly passed null array
            // makes Count throw ArgumentNullException.
            var count = blankingZoneInfos.Count(b => b.BlankingType != BlankingEnum.None);
            if (count > 0)
            {
                // Every zone is passed here, including any of type None; ToArray hands the utility
                // its own copy of the array.
                result = BlankingReducedResolutionUtilities.CalculationResultingResolution(
                    resolution,
                    hasTeachBlanking,
                    hasRrmo21,
                    hasRrmo22,
                    firstLensNo, lastLensNo,
                    blankingZoneInfos.ToArray());
            }
            else
            {
                result = BlankingReducedResolutionUtilities.CalculationResultingResolution(
                    resolution,
                    hasTeachBlanking,
                    hasRrmo21,
                    hasRrmo22);
            }

            // Rounds up to the next whole number: 14.2 becomes 15, and 15 stays 15.
            return System.Math.Ceiling(result);
        }

        /// <summary>
        /// 分解加低減の判定
        /// </summary>
        /// <param name="connectionPluginRx">inter connection 受光設</param>
        /// <param name="systemInfo">system情報</param>
        /// <param name="hasRrmo21">real lens 2</param>
        /// <param name="hasRrmo22">virtual lens 2</param>
        private static void HasReducedResolution(
            ConnectionPluginRxType connectionPluginRx,
            ICIPFile systemInfo,
            out bool hasRrmo21,
            out bool hasRrmo22)
        {
            // Both flags start false so the early return leaves them off.
            hasRrmo21 = false;
            hasRrmo22 = false;

            int blankingWidth;
            // Inactive covers codes 0 and 3, types without a reduced-resolution field, and empty
            // DIP settings.
            if (!IsReducedResolutionActivate(connectionPluginRx, systemInfo, out blankingWidth))
            {
                return;
            }

            // Convert.ToInt32(false) is 0, so each flag is true when its bit of the
            // ReverseIntegerByBit result is non-zero: hasRrmo21 takes the upper of the two bits
            // and hasRrmo22 the lower.
            hasRrmo21 = !((ConvertUtil.ReverseIntegerByBit(blankingWidth, 2) >> 1)
                          == Convert.ToInt32(false));
            hasRrmo22 = !((ConvertUtil.ReverseIntegerByBit(blankingWidth, 2) & 1)
                          == Convert.ToInt32(false));
        }
    }
}
