using SELDALOR.Micro800.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface.ViewModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface.EmbeddedIO
{
    /// <summary>
    /// The Micro810 embedded analog input calibration: gain 50..150 (%), offset 0..100, or -100..100
    /// from firmware revision 7. Null when allowed.
    /// </summary>
    public static class EmbeddedIOValidators
    {
        public static string ValidateAnalogInputGain(byte multiplier)
        {
            return Check(multiplier, PPICDConstants.ANALOG_INPUT_CALIBRATION_MULTIPLIER_MIN, PPICDConstants.ANALOG_INPUT_CALIBRATION_MULTIPLIER_MAX,
                PresentationAndUIRes.EmbeddedIOInputCalibrationGainError, PresentationAndUIRes.EmbeddedIOGainCaption ?? "Gain");
        }

        public static string ValidateAnalogInputOffset(sbyte offset)
        {
            bool r7 = IsR7OrLater();
            return Check(offset, r7 ? PPICDConstants.ANALOG_INPUT_CALIBRATION_OFFSET_R7_MIN : PPICDConstants.ANALOG_INPUT_CALIBRATION_OFFSET_MIN,
                r7 ? PPICDConstants.ANALOG_INPUT_CALIBRATION_OFFSET_R7_MAX : PPICDConstants.ANALOG_INPUT_CALIBRATION_OFFSET_MAX,
                PresentationAndUIRes.EmbeddedIOInputCalibrationOffsetError, PresentationAndUIRes.EmbeddedIOOffsetCaption ?? "Offset");
        }

        internal static bool IsR7OrLater()
        {
            return SuperTDB.Instance.FWOSRevision != null && SuperTDB.Instance.FWOSRevision.MajorRev >= PPICDConstants.MICRO810_R7_MAJORVERSION;
        }

        internal static string Check(int value, int min, int max, string resourceText, string field)
        {
            return value >= min && value <= max ? null : Validators.RangeMessage(resourceText, Validators.GetFriendlyLabelName(field), min, max);
        }
    }

    /// <summary>The Micro820 analog calibration (inputs and outputs), with the Micro820 limits.</summary>
    public static class EmbeddedIOValidators820
    {
        public static string ValidateAnalogInputGain(byte multiplier)
        {
            return EmbeddedIOValidators.Check(multiplier, PPICDConstants.MICRO820_ANALOG_INPUT_CALIBRATION_MULTIPLIER_MIN, PPICDConstants.MICRO820_ANALOG_INPUT_CALIBRATION_MULTIPLIER_MAX,
                PresentationAndUIRes.EmbeddedIOInputCalibrationGainError, PresentationAndUIRes.EmbeddedIOGainCaption ?? "Gain");
        }

        public static string ValidateAnalogInputOffset(sbyte offset)
        {
            bool r7 = EmbeddedIOValidators.IsR7OrLater();
            return EmbeddedIOValidators.Check(offset, r7 ? PPICDConstants.MICRO820_ANALOG_INPUT_CALIBRATION_OFFSET_R7_MIN : PPICDConstants.MICRO820_ANALOG_INPUT_CALIBRATION_OFFSET_MIN,
                r7 ? PPICDConstants.MICRO820_ANALOG_INPUT_CALIBRATION_OFFSET_R7_MAX : PPICDConstants.MICRO820_ANALOG_INPUT_CALIBRATION_OFFSET_MAX,
                PresentationAndUIRes.EmbeddedIOInputCalibrationOffsetError, PresentationAndUIRes.EmbeddedIOOffsetCaption ?? "Offset");
        }
    }
}
