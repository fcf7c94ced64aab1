/*
 * Checks one channel's alarm thresholds inside a raw configuration byte buffer. The constructor
 * fixes the channel number, channel count, alarm block offset and page ID. UpdateConfigData can
 * later swap the buffer, and each property rereads it on every access, so results follow the
 * current bytes. Validate reads the channel's enable bit, input format and input range from its
 * two-byte config word and looks up limits in two tables. It runs the HH/H and LL/L pairing checks
 * before the four range checks. Failures are collected as resource messages joined to the page ID
 * with a pipe.
 */
namespace SELDALOR.Expansion.IFx
{
    using System;
    using System.Collections.Generic;

    public class IFxValidator
    {

        #region Constant Var and Mask

        /// <summary>
        /// Only these two format codes are scaled by CalcRawValueToUnit; any other format code is
        /// shown as the raw number.
        /// </summary>
        private const int EngineerUnitFormat = 1;

        private const int PercentUnitFormat = 3;

        #region Config Data Mask

        /// <summary>
        /// Range sits in the upper nibble of the first byte of the channel's config word; the
        /// second byte holds the format in its low three bits and the enable flag in bit 7.
        /// </summary>
        private const byte InputRangeMask = 0xF0;

        private const byte InputFormatMask = 0x07;

        private const ushort AlarmValueMask = 0xFFFF;

        private const byte ChannelEanbleMask = 0x80;
        #endregion

        #region Increase and Decrease Convert Unit
        /// <summary>
        /// Engineer values are stored in thousandths and percent values in hundredths;
        /// CalcRawValueToUnit splits raw values by these factors for display.
        /// </summary>
        private const ushort EngineerIncreaseConvertUnit = 1000;

        private const double EngineerDecreaseConvertUnit = 0.001;

        private const ushort PercentIncreaseConvertUnit = 100;

        private const double PercentDecreaseConvertUnit = 0.01;

        #endregion

        #endregion
        #region Private Member

        private int ChannelID;

        /// <summary>
        /// Byte position where the HH alarm block starts; each alarm block holds one two-byte value
        /// per channel.
        /// </summary>
        private byte OffsetOfAlarm;

        private byte[] ConfigData;

        private int channelCount;

        private string PageID;

        private int ChannelCount
        {
            get { return channelCount; }
        }

        #region Config Data Layout Description

        #region Value Range Offset

        /// <summary>
        /// Each channel owns two config bytes, so channel 3 starts at byte 6.
        /// </summary>
        private int ConfigWordOffset
        {
            get
            {
                return ChannelID * 2;
            }
        }

        private int InputRangeOffset
        {
            get
            {
                return ConfigWordOffset;
            }
        }

        private byte InputRange
        {
            get
            {
                // Example: a first byte of 0x25 gives range 2.
                return (byte)((ConfigData[InputRangeOffset] & InputRangeMask) >> 4);
            }
        }

        private int InputFormatOffset
        {
            get
            {
                return ConfigWordOffset + 1;
            }
        }

        private byte InputFormat
        {
            get
            {
                return (byte)(ConfigData[InputFormatOffset] & InputFormatMask);
            }
        }

        private int ChannelEnableOffset
        {
            get
            {
                // Same byte as the input format, read through a different bit.
                return ConfigWordOffset + 1;
            }
        }

        private bool ChannelEnable
        {
            get
            {
                return ((ConfigData[ChannelEnableOffset] & ChannelEanbleMask)) != 0;
            }
        }

        /// <summary>
        /// Alarm blocks follow in the order HH, H, LL, L, each 2 * ChannelCount bytes long; with
        /// ChannelID 1, OffsetOfAlarm 16 and 4 channels, HH is at 18, H at 26, LL at 34 and L at
        /// 42.
        /// </summary>
        private int HHAlarmOffset
        {
            get
            {
                return (ChannelID * 2) + OffsetOfAlarm;
            }
        }

        private short HHAlarm
        {
            get
            {
                // ToInt16 reads two bytes in the platform's byte order.
                return BitConverter.ToInt16(this.ConfigData, HHAlarmOffset);
            }
        }

        private int HAlarmOffset
        {
            get
            {
                return HHAlarmOffset + 2 * ChannelCount;
            }
        }

        private short HAlarm
        {
            get
            {
                return BitConverter.ToInt16(this.ConfigData, HAlarmOffset);
            }
        }

        /// <summary>
        /// L is placed after LL in the buffer, so its offset builds on LLAlarmOffset rather than
        /// the reverse.
        /// </summary>
        private int LAlarmOffset
        {
            get
            {
                return LLAlarmOffset + 2 * ChannelCount;
            }
        }

        private short LAlarm
        {
            get
            {
                return BitConverter.ToInt16(this.ConfigData, LAlarmOffset);
            }
        }

        private int LLAlarmOffset
        {
            get
            {
                return HAlarmOffset + 2 * ChannelCount;
            }
        }

        private short LLAlarm
        {
            get
            {
                return BitConverter.ToInt16(this.ConfigData, LLAlarmOffset);
            }
        }

        /// <summary>
        /// An alarm set exactly to the table maximum (HH, H) or minimum (L, LL) for its format and
        /// range counts as switched off, so that value can never serve as an enabled threshold.
        /// </summary>
        private Boolean IsHHAlarmDisabled
        {
            get
            {
                return (HHAlarm == maxHHAValueRange[InputFormatIndex, InputRangeIndex]);
            }
        }

        private Boolean IsHAlarmDisabled
        {
            get
            {
                return (HAlarm == maxHHAValueRange[InputFormatIndex, InputRangeIndex]);
            }
        }

        private Boolean IsLAlarmDisabled
        {
            get
            {
                return (LAlarm == minLLAValueRange[InputFormatIndex, InputRangeIndex]);
            }
        }

        private Boolean IsLLAlarmDisabled
        {
            get
            {
                return (LLAlarm == minLLAValueRange[InputFormatIndex, InputRangeIndex]);
            }
        }

        #endregion

        /// <summary>
        /// Format 3 maps to row 2, the same row as format 2; formats 0 and 1 use their own rows.
        /// </summary>
        private byte InputFormatIndex
        {
            get
            {
                if (InputFormat == PercentUnitFormat)
                {
                    return (byte)(InputFormat - 1);
                }
                return InputFormat;
            }
        }

        /// <summary>
        /// Ranges 1 to 4 map to columns 0 to 3.
        /// </summary>
        private byte InputRangeIndex
        {
            get
            {
                return (byte)(InputRange - 1);
            }
        }

        #endregion

        #region Static Array

        /// <summary>
        /// Rows follow InputFormatIndex and columns InputRangeIndex; each cell is the lowest raw
        /// value L and LL may take and also their off marker.
        /// </summary>
        private short[,] minLLAValueRange =
                        {
                            {-32768, -32768, -32768, -32768},
                            {0, 3200,  -10500, -500},
                            {0, -500, 0, -500}
                        };

        /// <summary>
        /// Highest raw value HH and H may take, and their off marker.
        /// </summary>
        private short[,] maxHHAValueRange =
                        {
                            {32767, 32767, 32767, 32767},
                            {21000, 21000, 10500, 10500},
                            {10500,10625,  0, 10500}
                        };

        #endregion
        #endregion

        /// <summary>
        /// The buffer reference is stored as passed, not copied.
        /// </summary>
        public IFxValidator(byte[] configData, int channelNum, int channelCount, byte offsetOfAlarm, String pageID)
        {
            ChannelID = channelNum;
            this.channelCount = channelCount;
            PageID = pageID;
            if (configData != null)
            {
                ConfigData = configData;
            }
            else
            {
                throw new ArgumentNullException("Configuration Data is null!");
            }

            OffsetOfAlarm = offsetOfAlarm;
        }

        public Boolean Validate(out List<string> errorList)
        {
            errorList = new List<string>();
            // A disabled channel returns true with an empty list without reading any alarm values.
            if (!ChannelEnable)
            {
                // if Channel is disabled, do not need to Validate.
                return true;
            }
            // errorMsg is shared across calls; each validator clears it first, so one message
            // never leaks into the next entry.
            String errorMsg = string.Empty;
            Boolean hhaEnEn = this.ValidateHAlarmEnableSetting(ref errorMsg);
            if (!hhaEnEn)
            {
                errorList.Add(GenerateNavigatePath(errorMsg));
            }
            Boolean llaEnEn = true;
            llaEnEn = this.ValidateLAlarmEnableSetting(ref errorMsg);
            if (!llaEnEn)
            {
                errorList.Add(GenerateNavigatePath(errorMsg));
            }
            // HH's range is checked only when its pairing check passed; LL below follows the same
            // rule.
            if (hhaEnEn)
            {
                if (!this.ValidateHHAlarmRange(ref errorMsg))
                {
                    errorList.Add(GenerateNavigatePath(errorMsg));
                }
            }
            if (!this.ValidateHAlarmRange(ref errorMsg))
            {
                errorList.Add(GenerateNavigatePath(errorMsg));
            }
            if (!this.ValidateLAlarmRange(ref errorMsg))
            {
                errorList.Add(GenerateNavigatePath(errorMsg));
            }
            if (llaEnEn)
            {
                if (!this.ValidateLLAlarmRange(ref errorMsg))
                {
                    errorList.Add(GenerateNavigatePath(errorMsg));
                }
            }

            // True only when no check added an entry.
            return errorList.Count == 0;
        }

        public Boolean ValidateHHAlarmRange(ref string errDes)
        {
            errDes = String.Empty;
            // The off check comes first, so a value equal to the maximum returns true before the
            // bounds test; an enabled HH therefore lies from min up to but not including max.
            // Example: format 1, range 1: HH 21000 is off, while 21001 fails with the limit shown
            // as 21.
            if (this.IsHHAlarmDisabled)
            {
                return true;
            }
            if (HHAlarm > maxHHAValueRange[InputFormatIndex, InputRangeIndex])
            {
                errDes = String.Format(IFxResources.IFxHHAlarmOutMaxRangeMessage, CalcRawValueToUnit(maxHHAValueRange[InputFormatIndex, InputRangeIndex]));
                return false;
            }
            if (HHAlarm < minLLAValueRange[InputFormatIndex, InputRangeIndex])
            {
                errDes = String.Format(IFxResources.IFxHHAlarmOutMinRangeMessage, CalcRawValueToUnit(minLLAValueRange[InputFormatIndex, InputRangeIndex]));
                return false;
            }

            // Equal HH and H pass; together with the other three range methods, the enabled alarms
            // must keep LL ≤ L ≤ H ≤ HH.
            if (this.HHAlarm < this.HAlarm && !this.IsHAlarmDisabled)
            {
                errDes = IFxResources.IFxHHAarmUnderHAlarm;
                return false;
            }

            return true;
        }

        public Boolean ValidateHAlarmRange(ref string errDes)
        {
            errDes = String.Empty;
            if (this.IsHAlarmDisabled)
            {
                return true;
            }
            if (HAlarm > maxHHAValueRange[InputFormatIndex, InputRangeIndex])
            {
                errDes = String.Format(IFxResources.IFxHAlarmOutMaxRangeMessage, CalcRawValueToUnit(maxHHAValueRange[InputFormatIndex, InputRangeIndex]));
                return false;
            }
            if (HAlarm < minLLAValueRange[InputFormatIndex, InputRangeIndex])
            {
                errDes = String.Format(IFxResources.IFxHAlarmOutMinRangeMessage, CalcRawValueToUnit(minLLAValueRange[InputFormatIndex, InputRangeIndex]));
                return false;
            }

            // Each ordering test is skipped when the neighbouring alarm is off, since its raw
            // value is then only the off marker.
            if (!this.IsHHAlarmDisabled)
            {
                if (HAlarm > HHAlarm)
                {
                    errDes = IFxResources.IFxHAlarmOverHHAlarm;
                    return false;
                }
            }
            if (!this.IsLAlarmDisabled)
            {
                if (HAlarm < LAlarm)
                {
                    errDes = IFxResources.IFxHAlarmUnderLAlarm;
                    return false;
                }
            }
            return true;
        }

        public Boolean ValidateLAlarmRange(ref string errDes)
        {
            errDes = String.Empty;
            // Since its off marker is the table minimum, an enabled L lies above min and up to max
            // inclusive.
            if (this.IsLAlarmDisabled)
            {
                return true;
            }
            if (LAlarm > maxHHAValueRange[InputFormatIndex, InputRangeIndex])
            {
                errDes = String.Format(IFxResources.IFxLAlarmOutMaxRangeMessage, CalcRawValueToUnit(maxHHAValueRange[InputFormatIndex, InputRangeIndex]));
                return false;
            }
            if (LAlarm < minLLAValueRange[InputFormatIndex, InputRangeIndex])
            {
                errDes = String.Format(IFxResources.IFxLAlarmOutMinRangeMessage, CalcRawValueToUnit(minLLAValueRange[InputFormatIndex, InputRangeIndex]));
                return false;
            }


            if (!this.IsHAlarmDisabled && LAlarm > HAlarm)
            {
                errDes = IFxResources.IFxLAlarmOverHAlarm;
                return false;
            }


            if (!this.IsLLAlarmDisabled && LAlarm < LLAlarm)
            {
                errDes = IFxResources.IFxLAlarmUnderLLAlarm;
                return false;
            }

            return true;
        }

        public Boolean ValidateLLAlarmRange(ref string errDes)
        {
            errDes = String.Empty;
            // An enabled LL, like L, lies above min and up to max inclusive.
            if (this.IsLLAlarmDisabled)
            {
                return true;
            }
            if (LLAlarm > maxHHAValueRange[InputFormatIndex, InputRangeIndex])
            {
                errDes = String.Format(IFxResources.IFxLLAlarmOutMaxRangeMessage, CalcRawValueToUnit(maxHHAValueRange[InputFormatIndex, InputRangeIndex]));
                return false;
            }
            if (LLAlarm < minLLAValueRange[InputFormatIndex, InputRangeIndex])
            {
                errDes = String.Format(IFxResources.IFxLLAlarmOutMinRangeMessage, CalcRawValueToUnit(minLLAValueRange[InputFormatIndex, InputRangeIndex]));
                return false;
            }


            if (LLAlarm > this.LAlarm && !IsLAlarmDisabled)
            {
                errDes = IFxResources.IFxLLAlarmOverLAlarm;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only the buffer changes; channel number, count, alarm offset and page ID stay as the
        /// constructor set them.
        /// </summary>
        public void UpdateConfigData(byte[] configData)
        {
            if (configData != null)
            {
                ConfigData = configData;
            }
            else
            {
                throw new ArgumentNullException("Configuration Data is null!");
            }
        }

        /// <summary>
        /// Entries take the form message|PageID.
        /// </summary>
        private string GenerateNavigatePath(string errorMsg)
        {
            return string.Format("{0}|{1}", errorMsg, this.PageID);
        }

        /// <summary>
        /// An active HH with H switched off fails, while an HH that is off passes whatever H holds;
        /// the message is filled with the channel number.
        /// </summary>
        public bool ValidateHAlarmEnableSetting(ref string errDes)
        {
            errDes = string.Empty;
            if (!IsHHAlarmDisabled)
            {
                if (this.IsHAlarmDisabled)
                {
                    errDes = string.Format(IFxResources.IFxHHAEnableMessage, ChannelID);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same rule for LL: an active LL needs L switched on.
        /// </summary>
        public bool ValidateLAlarmEnableSetting(ref string errDes)
        {
            errDes = string.Empty;
            if (!this.IsLLAlarmDisabled)
            {
                if (this.IsLAlarmDisabled)
                {
                    errDes = string.Format(IFxResources.IFxLLAEnableMessage, ChannelID);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Formats other than 1 and 3 return the raw value unchanged. Integer division and
        /// remainder both truncate toward zero, so -10500 in engineer format gives -10 + -500 *
        /// 0.001 = -10.5, and 10625 in percent format gives 106 + 25 * 0.01 = 106.25.
        /// </summary>
        private decimal CalcRawValueToUnit(int inputValue)
        {
            decimal numResult = inputValue;
            if (InputFormat == EngineerUnitFormat)
            {
                int integerValue = inputValue / EngineerIncreaseConvertUnit;
                int decimalValue = inputValue % EngineerIncreaseConvertUnit;
                // The sum is computed as a double and then converted to decimal.
                numResult = Convert.ToDecimal(integerValue + decimalValue * EngineerDecreaseConvertUnit);
            }
            else if (InputFormat == PercentUnitFormat)
            {
                int integerValue = inputValue / PercentIncreaseConvertUnit;
                int decimalValue = inputValue % PercentIncreaseConvertUnit;
                numResult = Convert.ToDecimal(integerValue + decimalValue * PercentDecreaseConvertUnit);
            }
            return numResult;
        }
    }
}
