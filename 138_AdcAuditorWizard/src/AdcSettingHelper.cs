/*
 * Defines the ADC usage setting values and a bit-flag set of write-failure causes, each cause a
 * power of two so several can be combined in one ulong.
 */
using System;
using ZenmeTro;
using PelreVo;

namespace AdcAuditorWizard {
    public enum AdcUsageSetting {
		A_AdcEnabled = 1,
		/// <summary>
		/// Disabled and allow-fail both equal zero, so a zero setting matches either name.
		/// </summary>
		A_AdcDisabled = 0,
		B_AdcFailOnError = 2,
		B_AdcAllowFail = 0,
	}
	[Flags]
	public enum FailureCases : ulong
	{
		/// <summary>
		/// Success is zero, meaning no flag is set; HasFlag(Success) is always true.
		/// </summary>
		Success = 0x0UL,
		ChangeValue = 0x1UL,
		ChangeLimitParameter_Min = 0x2UL,
		ChangeDriveRating = 0x4UL,
		UnknownWriteFailure = 0x8UL,
		UpdateDeviceDatabaseFiles = 0x10UL,
		UpdateFirmware = 0x20UL,
		UnlockSafetyCard = 0x40UL,
		SafetyCardToProgram = 0x80UL,
		DisableDeviceLogix = 0x200UL,
		TechSupportWizard = 0x400UL,
		ChangeLimitParameter_Max = 0x800UL,
		DidYouRemember = 0x1000UL,
		AdcSettingWarning = 0x2000UL,
		AdcSettingError = 0x4000UL
	}
}
