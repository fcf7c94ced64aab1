using System.Collections.Generic;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using SELDALOR.Micro800.Globalization;

namespace TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface.ViewModel
{
    /// <summary>
    /// The serial-port page's range rules (Modbus RTU, ASCII and DF1 drivers), with the limits of
    /// PPICDConstants. Each check is true when the value is allowed.
    /// </summary>
    public static class SerialPortValidator
    {
        /// <summary>A master sends no unit address; a slave or hybrid port needs one in 1..247.</summary>
        public static bool VerifyUnitAddress(ModbusSerialLinkObject.eModbusRole role, byte unitAddress)
        {
            return role == ModbusSerialLinkObject.eModbusRole.Modbus_Master
                || InRange(unitAddress, PPICDConstants.MBChanelConfigUnitAddressMin, PPICDConstants.MBChanelConfigUnitAddressMax);
        }

        public static bool ValidateResponseTime(uint value) { return InUDINT(value); }
        public static bool ValidateBroadcastPause(uint value) { return InUDINT(value); }
        public static bool ValidateInterCharTimeout(uint value) { return InUDINT(value); }
        public static bool ValidateRTSPreDelay(uint value) { return InUDINT(value); }
        public static bool ValidateRTSPostDelay(uint value) { return InUDINT(value); }
        public static bool ValidateInterFrameDelay(uint value) { return InUDINT(value); }

        /// <summary>Number of terminating or appended ASCII characters: 0..2.</summary>
        public static bool ValidateCharNum(ushort count)
        {
            return InRange(count, PPICDConstants.ASCIICharsNumMinValue, PPICDConstants.ASCIICharsNumMaxValue);
        }

        public static bool ValidateTermCharConfiguration(byte[] chars, int maxNum, ushort instance, string errHeader, out List<string> errors)
        {
            return ValidateChars(chars, maxNum, instance, errHeader, DataAndMetadataRes.ASCIITermCharFiledInvalidInputErrorInfo, out errors);
        }

        public static bool ValidateAppendCharConfiguration(byte[] chars, int maxNum, ushort instance, string errHeader, out List<string> errors)
        {
            return ValidateChars(chars, maxNum, instance, errHeader, DataAndMetadataRes.ASCIIAppendCharFiledInvalidInputErrorInfo, out errors);
        }

        public static bool ValidateRTSOffDelay(ushort value) { return InRange(value, PPICDConstants.RtsOffBounds[0], PPICDConstants.RtsOffBounds[1]); }
        public static bool ValidateRTSSendDelay(ushort value) { return InRange(value, PPICDConstants.RtsSendDelayBounds[0], PPICDConstants.RtsSendDelayBounds[1]); }
        public static bool ValidateStationAddress(ushort value) { return InRange(value, PPICDConstants.DF1StationAddrBounds[0], PPICDConstants.DF1StationAddrBounds[1]); }
        public static bool ValidateACKTimeout(uint value) { return InRange(value, PPICDConstants.DF1AckTimeoutBounds[0], PPICDConstants.DF1AckTimeoutBounds[1]); }
        public static bool ValidateNAKRetries(byte value) { return InRange(value, PPICDConstants.DF1NakRetriesBounds[0], PPICDConstants.DF1NakRetriesBounds[1]); }
        public static bool ValidateENQRetries(byte value) { return InRange(value, PPICDConstants.DF1EnqRetriesBounds[0], PPICDConstants.DF1EnqRetriesBounds[1]); }
        public static bool ValidateTransRetries(byte value) { return InRange(value, PPICDConstants.DF1XmitRetriesBounds[0], PPICDConstants.DF1XmitRetriesBounds[1]); }

        /// <summary>
        /// The character array holds at most maxNum characters, each in ASCIICharsMinValue..MaxValue.
        /// Each fault gives one "header + message|instance" entry, the form the build task parses.
        /// </summary>
        private static bool ValidateChars(byte[] chars, int maxNum, ushort instance, string errHeader, string message, out List<string> errors)
        {
            errors = new List<string>();
            if (chars == null)
            {
                return true;
            }
            for (int i = 0; i < chars.Length; i++)
            {
                if (i >= maxNum || !InRange(chars[i], PPICDConstants.ASCIICharsMinValue, PPICDConstants.ASCIICharsMaxValue))
                {
                    errors.Add(string.Format("{0}{1}|{2}", errHeader, message, instance));
                }
            }
            return errors.Count == 0;
        }

        private static bool InUDINT(uint value)
        {
            return InRange(value, PPICDConstants.MBUDINTBounds[0], PPICDConstants.MBUDINTBounds[1]);
        }

        internal static bool InRange(long value, long min, long max)
        {
            return value >= min && value <= max;
        }
    }

    /// <summary>The high-speed-counter instruction page's range rule.</summary>
    public static class HSCValidator
    {
        public static bool ValidateDataRange(uint lowLimit, uint upperLimit, uint value)
        {
            return value >= lowLimit && value <= upperLimit;
        }
    }

    /// <summary>The counters of the HSC-instruction plug-ins, as nodes of the device tree.</summary>
    public class HscInstructionsCounterPresenter
    {
        public static HscInstructionsCounterPresenter Instance { get; } = new HscInstructionsCounterPresenter();

        /// <summary>
        /// The tree path of counter counterId of the plug-in in the 0-based slot, in the same
        /// "Slot&lt;n&gt;" form that the serial-port errors use ("\Counter&lt;id&gt;" is the plainest
        /// name for the counter node; no file gives it).
        /// </summary>
        public string GetCounterNodePath(int slotIndex, int counterId)
        {
            return string.Format("Slot{0}\\Counter{1}", slotIndex + 1, counterId);
        }
    }

    /// <summary>Helpers shared by the pages' validators.</summary>
    public static class Validators
    {
        /// <summary>A label caption as it reads in a message: no access-key '&amp;' and no trailing ':'.</summary>
        public static string GetFriendlyLabelName(string labelCaption)
        {
            return (labelCaption ?? string.Empty).Replace("&", string.Empty).Trim().TrimEnd(':').Trim();
        }

        /// <summary>
        /// The range message of a field: the page's own resource text when it has one, else the
        /// shared range text, else plain "{field} must be between {min} and {max}."
        /// </summary>
        internal static string RangeMessage(string resourceText, string field, object min, object max)
        {
            string format = resourceText ?? PresentationAndUIRes.ValidatorInvalidRangeMessage;
            return format != null ? string.Format(format, field, min, max)
                : string.Format("{0} must be between {1} and {2}.", field, min, max);
        }
    }
}
