/*
 * Checks the high and low output clamp settings of one channel in a raw configuration byte buffer
 * and turns any out-of-range value into an error text tagged with a page ID. Each channel owns a
 * 10-byte block, and every getter reads its field from the current buffer on each call, so
 * replacing the buffer through UpdateConfigData changes later results. Validate runs the
 * high-clamp check and then the low-clamp check. Each check compares the clamp against limit
 * tables indexed by the channel's output format and range. The limits are shown in user units
 * through CalcRawValueToUnit.
 */
using System;
using System.Collections.Generic;
using SELDALOR.Expansion.OF4;
namespace SELDALOR.Expansion.OF4 {
    public class OF4Validator {
        private int ChannelID;
        private int ConfigWordOffset {
            get {
                // Channel n's block starts at byte n*10, so channel 2 starts at byte 20.
                return ChannelID * 10;
            }
        }
        private int ChannelEnableOffset {
            get {
                return ConfigWordOffset + 1;
            }
        }
        // Channel Enable 1 bit,
        private const byte ChannelEanbleMask = 0b10000000;
        private bool ChannelEnable {
            get {
                return (ConfigData[ChannelEnableOffset] & ChannelEanbleMask) != 0;
            }
        }

        private int OutputUnitOffset {
            get {
                // The byte after the block start is shared by channel enable (bit 7), output unit
                // (bits 4-6), low-clamp enable (bit 3) and range (bits 0-2).
                return ConfigWordOffset + 1;
            }
        }
        private const byte OutputUnitMask = 0b01110000;
        private byte OutputUnitValue {
            get {
                return (byte)(ConfigData[OutputUnitOffset] & OutputUnitMask);
            }
        }

        private int MinMaxOutputValueOffset {
            get {
                return ConfigWordOffset + 1;
            }
        }
        private const byte MinMaxOutputValueMask = 0b00000111;
        private byte MinMaxOutputValue {
            get {
                return (byte)(ConfigData[MinMaxOutputValueOffset] & MinMaxOutputValueMask);
            }
        }

        private int EnableHighClampOffset {
            get {
                return ConfigWordOffset;
            }
        }
        private const byte EnableHighClampMask = 0b10000000;
        private bool EnableHighClampValue {
            get {
                return ((ConfigData[EnableHighClampOffset]) & EnableHighClampMask) != 0;
            }
        }
        private int HighClampOffset {
            get {
                return ConfigWordOffset + 8;
            }
        }
        private short HighClampValue {
            get {
                // The clamps are 16-bit signed raw values in the machine's byte order: the high
                // clamp is at block bytes 8-9 and the low clamp at bytes 6-7.
                return BitConverter.ToInt16(ConfigData, HighClampOffset);
            }
        }

        private int EnableLowClampOffset {
            get {
                return ConfigWordOffset + 1;
            }
        }
        private const byte EnableLowClampMask = 0b00001000;
        private bool EnableLowClampValue {
            get {
                return ((ConfigData[EnableLowClampOffset]) & EnableLowClampMask) != 0;
            }
        }
        private int LowClampOffset {
            get {
                return ConfigWordOffset + 6;
            }
        }
        private short LowClampValue {
            get {
                return BitConverter.ToInt16(ConfigData, LowClampOffset);
            }
        }

        private byte[] ConfigData;
        private string PageID;
        private const int ChannelNum = 4;
        private const int EngineerUnitFormatIndex = 1;
        private const int PercentUnitFormatIndex = 2;
        private const ushort EngineerIncreaseConvertUnit = 1000;
        private const double EngineerDecreaseConvertUnit = 1 / 1000.00;
        private const ushort PercentIncreaseConvertUnit = 100;
        private const double PercentDecreaseConvertUnit = 1 / 100.00;

        private byte OutputFormatIndex {
            get {
                // The unit bits are shifted down to 0-7, and code 3 is folded onto row 2 with code
                // 2; for example, byte 0x31 gives 0x30, then 3, then row 2.
                byte index = (byte)(OutputUnitValue >> 4);
                return index == 0x3 ? (byte)(index - 0x1) : index;
            }
        }
        private byte OutputRangeIndex {
            get {
                // Range bits 1-4 select table columns 0-3.
                return (byte)(MinMaxOutputValue - 1);
            }
        }

        /// <summary>
        /// Row 0 holds the full Int16 span, so a format index of 0 accepts any clamp. Rows 1 and 2
        /// hold the format-specific limits, which are raw integers in thousandths for format 1 and
        /// hundredths for format 2.
        /// </summary>
        private short[,] minLAValueRange = new short[,] { { Int16.MinValue, Int16.MinValue, Int16.MinValue, Int16.MinValue }, { 0, 3200, -10500, 0 }, { 0, -500, 0, 0 } };

        private short[,] maxHAValueRange = new short[,] { { Int16.MaxValue, Int16.MaxValue, Int16.MaxValue, Int16.MaxValue }, { 21000, 21000, 10500, 10500 }, { 10500, 10625, 0, 10500 } };

        public OF4Validator(byte[] configData, int channelNum, string pageID) {
            ChannelID = channelNum;
            PageID = pageID;
            if (configData != null)
                ConfigData = configData;
            else
                throw new ArgumentNullException("Configuration Data is null!");
        }

        public bool Validate(out List<string> errorList) {
            // A disabled channel yields true with an empty list.
            errorList = new List<string>();

            // dont validate if channel is Off
            if (!ChannelEnable)
                return true;

            // One buffer is shared by both checks, and each check clears it before use. Every
            // error is stored as "message|PageID".
            string errDes = string.Empty;
            if (!ValidateHClampRange(ref errDes))
                errorList.Add(GenerateNavigatePath(errDes));
            if (!ValidateLClampRange(ref errDes))
                errorList.Add(GenerateNavigatePath(errDes));
            return (errorList.Count == 0);
        }

        public bool ValidateHClampRange(ref string errDes) {
            errDes = string.Empty;
            if (!EnableHighClampValue)
                return true;

            // validate HA
            if (HighClampValue > maxHAValueRange[OutputFormatIndex, OutputRangeIndex]) {
                errDes = string.Format(OF4Resources.OF4HClampOutMaxRangeMessage, CalcRawValueToUnit(maxHAValueRange[OutputFormatIndex, OutputRangeIndex]));
                return false;
            }
            else if (HighClampValue < minLAValueRange[OutputFormatIndex, OutputRangeIndex]) {
                errDes = string.Format(OF4Resources.OF4HClampUnderMinRangeMessage, CalcRawValueToUnit(minLAValueRange[OutputFormatIndex, OutputRangeIndex]));
                return false;
            }

            // validate HA against LA
            if (EnableLowClampValue && (HighClampValue < LowClampValue)) {
                errDes = OF4Resources.OF4HClampUnderLClampMessage;
                return false;
            }

            return true;
        }

        public bool ValidateLClampRange(ref string errDes) {
            errDes = string.Empty;
            if (!EnableLowClampValue)
                return true;

            // These checks mirror ValidateHClampRange, applying the same table cell to the low
            // clamp.
            if (LowClampValue > maxHAValueRange[OutputFormatIndex, OutputRangeIndex]) {
                errDes = string.Format(OF4Resources.OF4LClampOutMaxRangeMessage, CalcRawValueToUnit(maxHAValueRange[OutputFormatIndex, OutputRangeIndex]));
                return false;
            }
            else if (LowClampValue < minLAValueRange[OutputFormatIndex, OutputRangeIndex]) {
                errDes = string.Format(OF4Resources.OF4LClampUnderMinRangeMessage, CalcRawValueToUnit(minLAValueRange[OutputFormatIndex, OutputRangeIndex]));
                return false;
            }

            // validate HA against LA
            if (EnableHighClampValue && (LowClampValue > HighClampValue)) {
                errDes = OF4Resources.OF4LClampOverHClampMessage;
                return false;
            }

            return true;
        }

        public void UpdateConfigData(byte[] configData) {
            if (configData != null)
                ConfigData = configData;
            else
                throw new ArgumentNullException("Configuration Data is null!");
        }

        private string GenerateNavigatePath(string errorMsg) {
            // The page ID follows a '|' after the message.
            return string.Format("{0}|{1}", errorMsg, PageID);
        }

        private decimal CalcRawValueToUnit(int inputValue) {
            // Format index 0 or any other unmatched index returns the raw value unchanged.
            decimal ret = inputValue;
            if (OutputFormatIndex == EngineerUnitFormatIndex) {
                int upper = inputValue / EngineerIncreaseConvertUnit;
                int lower = inputValue % EngineerIncreaseConvertUnit;
                // The value is split into whole and fractional parts: 21000 gives 21 + 0 = 21, and
                // -500 gives 0 + (-500)*0.001 = -0.5.
                ret = (decimal)(upper + lower * EngineerDecreaseConvertUnit);
            }
            else if (OutputFormatIndex == PercentUnitFormatIndex) {
                int upper = inputValue / PercentIncreaseConvertUnit;
                int lower = inputValue % PercentIncreaseConvertUnit;
                // Here the split is by 100, so 10625 gives 106 + 25*0.01 = 106.25.
                ret = (decimal)(upper + lower * PercentDecreaseConvertUnit);
            }
            return ret;
        }
    }
}
