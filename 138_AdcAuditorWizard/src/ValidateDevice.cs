/*
 * Compares the ports and peripherals in an offline project with those the connected online drive
 * reports, and works out likely causes when a write to the drive fails. UpdateToDownload builds a
 * PeripheralResult bit key for each port from its usage setting, a temporary-device test and an
 * offline/online comparison. It looks the key up in the static Results table and copies the
 * matching MismatchInfo into the port's AdcPortInfo, returning error text or an empty string.
 * Instances hold the device access object and wizard form given to the constructor.
 * GetFailureModes uses them to OR together FailureCases from parameter-existence, range,
 * product-revision and safety-card checks on a failed DpiMsg, and GetWriteDescription turns such a
 * message into display text.
 */
using System;
using System.Collections.Generic;

using ZenmeTro;
using PelreVo;
using DALMELIO.DrvAPI.Protocols.LanviNix;
using RADrvWizardControls;
using AdcAuditorWizard.Properties;


namespace AdcAuditorWizard
{
	/// <summary>
	/// Each instance holds only the two access fields; port validation and its lookup table are
	/// static, so UpdateToDownload needs no instance.
	/// </summary>
	class ValidateDevice
	{
		/// <summary>
		/// Returns an empty string on success, or the first error text it meets. On success, each
		/// offline port with a PortInfo entry gets new AttemptDownload and AdcConfigProblems
		/// values, entries not present offline are dropped, and each online-only port gets a fresh
		/// entry.
		/// </summary>
		public static string UpdateToDownload(AdcInfo info)
		{
			// Get original ports
			int[] ports;
			if (info.OfflineDA.GetPortsInUse(out ports) != structErrCode.ERR_SUCCESS)
				return Resources.Error_Proj;
			int connPort;
			if (info.OnlineDA.GetConnectedPortValue(out connPort) != structErrCode.ERR_SUCCESS)
				return Resources.Error_Drive;
			// A different connected port aborts before any PortInfo entry is touched.
			if (connPort != info.OfflineConnectedPort)
				return Resources.ConnPortMismatch;

			// The ports array is reused for the online query, so its offline contents are copied
			// out first.
			List<int> offlinePorts = new List<int>(ports);
			if (info.OnlineDA.GetPortsInUse(out ports) != structErrCode.ERR_SUCCESS)
				return Resources.Error_Drive;

            List<int> onlinePorts = new List<int>(ports);
			string onDesc = string.Empty;

			foreach (int port in offlinePorts)
			{
				MismatchInfo tempMC = null;
				// Starts at zero; the usage, temporary and D bits are ORed in below to form the
				// Results key.
				PeripheralResult testResult = PeripheralResult.A_AdcDisabled;
				AdcPortInfo portInfo;

#region test loop
				// Offline ports with no PortInfo entry are skipped entirely.
				if (info.PortInfo.TryGetValue(port, out portInfo))
				{
					// Get port offline info
					int vendor, family, config, product;
					bool multi;
					string desc, revision;
					// The offline vendor, family and config are used both to classify the device
					// and to compare it with the online one.
					if (info.OfflineDA.GetPortDeviceInfo(port, out vendor, out family, out config, out multi, out desc, out revision, out product, out revision) != structErrCode.ERR_SUCCESS)
						return Resources.Error_Proj;

					// Convert to helper
					bool isOnline = onlinePorts.Contains(port);
					bool isTemp = IsTemporaryDevice(vendor, family, config);
					portInfo.IsDlx = IsDlx(vendor, family, config);
					portInfo.IsSafetyCard = IsSafetyCard(vendor, family, config);

					// Setup the lookup key
					testResult |= (PeripheralResult) portInfo.Usage;
					// A temporary device on the connected port leaves C clear, so it is looked up
					// like a normal peripheral.
					if ((isTemp) && (port != info.OfflineConnectedPort))
						testResult |= PeripheralResult.C_TempPeriph;
					// For example, a usage whose value is 0x3 on a port absent online gives key
					// 0x3|0x8 = 0xB, the A|B|D_OfflineOnly entry that holds missError.
					if (!isOnline)
						testResult |= PeripheralResult.D_OfflineOnly;
					else
					{
						int onVendor, onFamily, onConfig;
						if (info.OnlineDA.GetPortDeviceInfo(port, out onVendor, out onFamily, out onConfig, out multi, out onDesc, out revision, out product, out revision) != structErrCode.ERR_SUCCESS)
							return Resources.Error_Drive;
						// Any difference in vendor, family or config counts as a mismatch; on port
						// 0 or the connected port it ends the method with an error, on other ports
						// it only sets D_Mismatch (0x18).
						if ((vendor != onVendor) || (family != onFamily) || (config != onConfig))
						{
							if (port == 0)
								return Resources.PortMismatch;
							else if (port == info.OfflineConnectedPort)
								return Resources.ConnPortMismatch;
							testResult |= PeripheralResult.D_Mismatch;
						}

						// Peripheral validation
						if (port == 0)
						{
							// Port 0 bypasses the Results table: with ADC enabled it downloads
							// with no problems, otherwise it skips the download and records a
							// warning whose option setting is A_AdcEnabled.
							if ((portInfo.Usage & AdcUsageSetting.A_AdcEnabled) != 0)
								tempMC = new MismatchInfo{ AttemptDownload = true };
							else
							{	// Setup to not change and warn
								tempMC = new MismatchInfo{ AttemptDownload = false};
								tempMC.TorvodexConfig.Add(new TorvodexConfigInfo
								{
									Description = Resources.AdcDisabledForDrive,
									FullText = Resources.AdcWarning_NoDriveAdc,
									OptionSetting = AdcUsageSetting.A_AdcEnabled,
									Owner = portInfo,
								});
							}
						}
					}
#endregion

					// Only port 0 with an online device sets tempMC earlier; every other port gets
					// a copy of the table template, formatted with its port number and its offline
					// and online descriptions.
					if (tempMC == null)
						tempMC = Results[testResult].CloneFormat(portInfo, port, desc, onDesc);

					portInfo.AttemptDownload = tempMC.AttemptDownload;
					// Clearing first removes problems left from an earlier run before the new list
					// is copied in.
					portInfo.AdcConfigProblems.Clear();
					portInfo.AdcConfigProblems.AddRange(tempMC.TorvodexConfig);
				}
			}

			// Find ports only offline
			for (int index = info.PortInfo.Count - 1; index >= 0; index--)
			{
				// Walking from the last index keeps the remaining indices valid while entries are
				// removed; this drops entries such as the online-only ones a previous call added
				// below, which are rebuilt next.
				if (!info.PortInfo.Values[index].ExistsOffline)
					info.PortInfo.RemoveAt(index);
			}

			// Find ports only online
			foreach (int port in onlinePorts)
			{
				// Only ports that the drive reports and the project lacks get here; their key is
				// 0x10, or 0x14 for a temporary device.
				if (!offlinePorts.Contains(port))
				{
					PeripheralResult testResult = PeripheralResult.D_OnlineOnly;

					// Get the online info
					int vendor, family, config, product;
					bool multi;
					string desc, revision;
					if (info.OnlineDA.GetPortDeviceInfo(port, out vendor, out family, out config, out multi, out desc, out revision, out product, out revision) != structErrCode.ERR_SUCCESS)
						return Resources.Error_Drive;

					if (IsTemporaryDevice(vendor, family, config))
						testResult |= PeripheralResult.C_TempPeriph;

					// There is no offline owner or description, so the owner is null and the
					// offline text is empty; the online description is trimmed before formatting.
					MismatchInfo tempMC = Results[testResult].CloneFormat(null, port, string.Empty, desc.Trim());

					// Build the port class
					AdcPortInfo portInfo = new AdcPortInfo(port)
					{
						ExistsOffline = false,
						AttemptDownload = tempMC.AttemptDownload,
					};
					portInfo.AdcConfigProblems.AddRange(tempMC.TorvodexConfig);
					// The indexer assignment adds the entry, or replaces one with the same port.
					info.PortInfo[port] = portInfo;
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// Bit layout of the lookup key: bit 0 is A, bit 1 is B, bit 2 is C and bits 3 and 4 are D;
		/// the zero-valued names only make keys readable. D_Mismatch equals D_OfflineOnly |
		/// D_OnlineOnly, so a key that names all three D values equals the D_Mismatch key.
		/// </summary>
		[Flags]
		enum PeripheralResult : uint
		{
			/// <summary>
			/// A - If ADC is Enabled
			/// </summary>
			A_AdcDisabled = 0x0,
			A_AdcEnabled = 0x1,

			/// <summary>
			/// B - If ADC Fail on Error
			/// </summary>
			B_AdcAllowFail = 0x0,
			B_AdcFailOnError = 0x2,

			/// <summary>
			/// C - If this is a Safety peripheral that doesn't belong there
			/// Offline Port == Online Port && Safety_port
			/// </summary>
			C_NormalPeriph = 0x0,
			C_TempPeriph = 0x4,

			/// <summary>
			/// D1 - If the ports conliced with each other
			///  Same Port, Different peripheral online
			/// D2 - Online peripheral exists in the offline
			/// D3 - Port is missing Online
			/// </summary>
			D_Matches = 0x0,
			D_OfflineOnly = 0x8,
			D_OnlineOnly = 0x10,
			D_Mismatch = 0x18,
		};

		/// <summary>
		/// Used by the failure checks: OfflineDA answers for the project and OnlineDA for the
		/// drive, matching the Error_Proj and Error_Drive returns above.
		/// </summary>
		private DeviceAccessAdcDt m_fullDA;
		/// <summary>
		/// TestParameterInRange casts this to RADrvAPIForm, so out-of-range checks need a form of
		/// that type.
		/// </summary>
		private TreeWizardForm m_apiForm;
		/// <summary>
		/// Templates keyed by the whole PeripheralResult value; CloneFormat uses each entry's
		/// FullText as a format string for a given port.
		/// </summary>
		private static Dictionary<PeripheralResult, MismatchInfo> Results = new Dictionary<PeripheralResult, MismatchInfo>();

		/// <summary>
		/// Builds every template once; keys that share a problem share the same TorvodexConfigInfo
		/// object, which CloneFormat copies rather than changes.
		/// </summary>
		static ValidateDevice()
		{
			TorvodexConfigInfo missError = new TorvodexConfigInfo{ Description = Resources.DeviceMissing, FullText = Resources.AdcError_Missing, IsError = true};
			TorvodexConfigInfo mismatchError = new TorvodexConfigInfo { Description = Resources.DeviceMismatch, FullText = Resources.AdcError_Mismatch, IsError = true};

			TorvodexConfigInfo adcUnChecked = new TorvodexConfigInfo{ Description = Resources.AdcUnchecked, FullText = Resources.AdcWarning_AdcUnchecked, OptionSetting = AdcUsageSetting.A_AdcEnabled};
			TorvodexConfigInfo failUnChecked = new TorvodexConfigInfo{ Description = Resources.FailIfErrorUnchecked, FullText = Resources.AdcWarning_FailIfErrUnchecked, OptionSetting = AdcUsageSetting.B_AdcFailOnError };
			TorvodexConfigInfo failChecked = new TorvodexConfigInfo { Description = Resources.FailIfErrorChecked, FullText = Resources.AdcWarning_FailIfErrorChecked, OptionSetting = AdcUsageSetting.B_AdcFailOnError };

			TorvodexConfigInfo mismatchDwnld = new TorvodexConfigInfo { Description = Resources.DeviceMismatch, FullText = Resources.AdcWarning_MismatchDwnld };
			TorvodexConfigInfo missingOffDwnld = new TorvodexConfigInfo { Description = Resources.DeviceMissing, FullText = Resources.AdcWarning_OfflineMissing };
			TorvodexConfigInfo missingOnDwnld = new TorvodexConfigInfo { Description = Resources.DeviceMissing, FullText = Resources.AdcWarning_OnlineMissingDwnld };

			TorvodexConfigInfo mismatchWarn = new TorvodexConfigInfo { Description = Resources.DeviceMismatch, FullText = Resources.AdcWarning_Mismatch };
			TorvodexConfigInfo missingOnWarn = new TorvodexConfigInfo { Description = Resources.DeviceMissing, FullText = Resources.AdcWarning_OnlineMissing };

			// Only keys with A enabled set AttemptDownload to true; A and B set with matching
			// devices (key 0x3) downloads with no problems.
			Results[PeripheralResult.A_AdcEnabled | PeripheralResult.B_AdcFailOnError | PeripheralResult.D_Matches] = new MismatchInfo{ AttemptDownload = true };
			Results[PeripheralResult.A_AdcEnabled | PeripheralResult.B_AdcAllowFail] = new MismatchInfo(failUnChecked){ AttemptDownload = true};
			Results[PeripheralResult.A_AdcDisabled | PeripheralResult.B_AdcFailOnError] = new MismatchInfo(adcUnChecked);
			Results[PeripheralResult.A_AdcDisabled | PeripheralResult.B_AdcAllowFail] = new MismatchInfo(adcUnChecked, failUnChecked);

			// Since D_Mismatch is 0x18, this key is 0x1B, the same as A|B|D_Mismatch: a mismatched
			// peripheral with ADC enabled and fail-on-error set is an error.
			Results[PeripheralResult.A_AdcEnabled | PeripheralResult.B_AdcFailOnError | PeripheralResult.D_Mismatch | PeripheralResult.D_OfflineOnly | PeripheralResult.D_OnlineOnly] = new MismatchInfo(mismatchError);
			Results[PeripheralResult.A_AdcEnabled | PeripheralResult.B_AdcAllowFail | PeripheralResult.D_Mismatch | PeripheralResult.D_OfflineOnly | PeripheralResult.D_OnlineOnly] = new MismatchInfo(failUnChecked, mismatchDwnld);
			Results[PeripheralResult.A_AdcDisabled | PeripheralResult.B_AdcFailOnError | PeripheralResult.D_Mismatch | PeripheralResult.D_OfflineOnly | PeripheralResult.D_OnlineOnly] = new MismatchInfo(mismatchError, adcUnChecked);
			// Key 0x18: with ADC disabled and fail-on-error clear, a mismatch gives only a
			// warning.
			Results[PeripheralResult.A_AdcDisabled | PeripheralResult.B_AdcAllowFail | PeripheralResult.D_Mismatch ] = new MismatchInfo(mismatchWarn);
			Results[PeripheralResult.A_AdcEnabled | PeripheralResult.B_AdcFailOnError | PeripheralResult.D_OfflineOnly] = new MismatchInfo(missError);
			Results[PeripheralResult.A_AdcEnabled | PeripheralResult.B_AdcAllowFail | PeripheralResult.D_OfflineOnly] = new MismatchInfo(failUnChecked, missingOnDwnld);
			Results[PeripheralResult.A_AdcDisabled | PeripheralResult.B_AdcFailOnError | PeripheralResult.D_OfflineOnly] = new MismatchInfo(missError);
			Results[PeripheralResult.A_AdcDisabled | PeripheralResult.B_AdcAllowFail | PeripheralResult.D_OfflineOnly] = new MismatchInfo(missingOnWarn);
			// Key 0x10 serves a plain online-only port; 0x14 at the end serves a temporary one.
			Results[PeripheralResult.A_AdcDisabled | PeripheralResult.B_AdcAllowFail | PeripheralResult.D_OnlineOnly] = new MismatchInfo(missingOffDwnld);

			// Temporary-peripheral keys carry bit 2 (0x4); for example, A|B|C|D_Matches is 0x7 and
			// warns that fail-on-error is checked while still downloading.
			Results[PeripheralResult.A_AdcEnabled | PeripheralResult.B_AdcFailOnError | PeripheralResult.C_TempPeriph | PeripheralResult.D_Matches] = new MismatchInfo(failChecked) {AttemptDownload = true};
			Results[PeripheralResult.A_AdcEnabled | PeripheralResult.C_TempPeriph | PeripheralResult.D_Matches] = new MismatchInfo() {AttemptDownload = true};

			Results[PeripheralResult.B_AdcFailOnError | PeripheralResult.C_TempPeriph | PeripheralResult.D_Matches] = new MismatchInfo(failChecked);
			// Key 0x4: a matching temporary device with ADC disabled and fail-on-error clear gives
			// no problems and no download.
			Results[PeripheralResult.C_TempPeriph | PeripheralResult.D_Matches] = new MismatchInfo();

			Results[PeripheralResult.A_AdcEnabled | PeripheralResult.B_AdcFailOnError | PeripheralResult.C_TempPeriph | PeripheralResult.D_OfflineOnly | PeripheralResult.D_OnlineOnly] = new MismatchInfo(failChecked, mismatchError);
			Results[PeripheralResult.A_AdcEnabled | PeripheralResult.C_TempPeriph | PeripheralResult.D_OfflineOnly | PeripheralResult.D_OnlineOnly] = new MismatchInfo(mismatchDwnld);
			Results[PeripheralResult.B_AdcFailOnError | PeripheralResult.C_TempPeriph | PeripheralResult.D_OfflineOnly | PeripheralResult.D_OnlineOnly] = new MismatchInfo(failChecked, mismatchError);
			Results[PeripheralResult.C_TempPeriph | PeripheralResult.D_OfflineOnly | PeripheralResult.D_OnlineOnly] = new MismatchInfo();
			Results[PeripheralResult.A_AdcEnabled | PeripheralResult.B_AdcFailOnError | PeripheralResult.C_TempPeriph | PeripheralResult.D_OfflineOnly] = new MismatchInfo(failChecked, missError);
			Results[PeripheralResult.A_AdcEnabled | PeripheralResult.C_TempPeriph | PeripheralResult.D_OfflineOnly] = new MismatchInfo(missingOnDwnld);
			Results[PeripheralResult.B_AdcFailOnError | PeripheralResult.C_TempPeriph | PeripheralResult.D_OfflineOnly] = new MismatchInfo(failChecked, missError);
			Results[PeripheralResult.C_TempPeriph | PeripheralResult.D_OfflineOnly] = new MismatchInfo();

			Results[PeripheralResult.C_TempPeriph | PeripheralResult.D_OnlineOnly] = new MismatchInfo();
		}

		/// <summary>
		/// Both arguments must be set for GetFailureModes, because the checks dereference them
		/// directly.
		/// </summary>
		public ValidateDevice(TreeWizardForm apiForm, DeviceAccessAdcDt fullDA)
		{
			m_apiForm = apiForm;
			m_fullDA = fullDA;
		}

		/// <summary>
		/// The result always contains DidYouRemember and TechSupportWizard, plus any flags from the
		/// parameter-write and safety-device tests.
		/// </summary>
		public FailureCases GetFailureModes(DpiMsg writeFailure)
		{
			return FailureCases.Success | 
				TestParameterWriteFailure(writeFailure) |
                TestPF755Failure(writeFailure) |
				FailureCases.DidYouRemember | FailureCases.TechSupportWizard;
		}

		/// <summary>
		/// Classifies the failing port by its offline family and variant. The pair IsDlx tests, on
		/// a virtual port, adds nothing; the pair IsSafetyCard tests, on a non-virtual port, runs
		/// the safety-card checks. The vendor is not compared here.
		/// </summary>
		private FailureCases TestPF755Failure(DpiMsg writeFailure)
		{
			// ------ Safety Device --------- //
			int vendor, family, variant, product, vfd_id;
			bool multi;
			string desc, revision, icon;
			m_fullDA.OfflineDA.GetPortDeviceInfo(writeFailure.PortNumber, out vendor, out family, out variant, out multi, out desc, out revision, out vfd_id, out icon);
			if ((family == 0xA0) && (variant == 0x81) && (writeFailure.VirtualPort))
				return FailureCases.Success;
			if ((family == 0xA0) && (variant == 0x41) && (!writeFailure.VirtualPort))
				return TestSafeSpeedMontrFailure(writeFailure);

			return FailureCases.Success;
		}

		/// <summary>
		/// Reads port parameters 5 and 6 from the drive; each read that succeeds with value 1 adds
		/// its flag, a failed read adds nothing, and both flags can be set together.
		/// </summary>
		private FailureCases TestSafeSpeedMontrFailure(DpiMsg writeFailure)
		{
			FailureCases testCases = FailureCases.Success;

			// ------ Safety Device --------- //
			int isLocked = -1;
			if ((m_fullDA.OnlineDA.GetParameterValue(new ParameterID(writeFailure.PortNumber, 5, ParameterType.RealParameter), out isLocked) == structErrCode.ERR_SUCCESS) &&
				(isLocked == 1))
					testCases |= FailureCases.UnlockSafetyCard;
			
			int isProg = -1;
			if ((m_fullDA.OnlineDA.GetParameterValue(new ParameterID(writeFailure.PortNumber, 6, ParameterType.RealParameter), out isProg) == structErrCode.ERR_SUCCESS) &&
				(isProg == 1))
					testCases |= FailureCases.SafetyCardToProgram;
			
			return testCases;
		}

		/// <summary>
		/// Parameter 53 of the failing port reading 0 online gives DisableDeviceLogix; a failed
		/// read or any other value gives Success.
		/// </summary>
		private FailureCases TestDeviceLogixFailure(DpiMsg writeFailure)
		{
			int safeRun = 5;
			if ((m_fullDA.OnlineDA.GetParameterValue(new ParameterID(writeFailure.PortNumber, 53, ParameterType.RealParameter), out safeRun) == structErrCode.ERR_SUCCESS) &&
				(safeRun == 0))
					return FailureCases.DisableDeviceLogix;
			return FailureCases.Success;
		}

		/// <summary>
		/// Handles only the message shape GetWriteDescription labels as a parameter write (class
		/// 0x03, non-zero instance, attribute 0x09); any other write gets Success.
		/// </summary>
		private FailureCases TestParameterWriteFailure(DpiMsg writeFailure)
		{
			if ((writeFailure.Class != 0x03) || (writeFailure.Instance == 0) || (writeFailure.Attribute != 0x09))
				return FailureCases.Success;

			// Lookup parameter
			FailureCases problems = FailureCases.Success;
			// exists starts true, so if the existence query fails the parameter is treated as
			// present and goes to the range test.
			bool exists = true;
			bool change = false;

			ParameterID parameter = new ParameterID(writeFailure.PortNumber, (int)writeFailure.Instance, false, writeFailure.VirtualPort);
			structFullParameterOfflineInfo offline, online;
			if ((m_fullDA.OnlineDA.GetDoesParameterExists(parameter, out exists) == structErrCode.ERR_SUCCESS) && exists &&
				(m_fullDA.OfflineDA.GetFullParameterOfflineDescription(parameter, out offline) == structErrCode.ERR_SUCCESS) &&
				(m_fullDA.OnlineDA.GetFullParameterOfflineDescription(parameter, out online) == structErrCode.ERR_SUCCESS))
			{
				// A change means the project treats the parameter as writable while the drive does
				// not; if any of the three reads fails, change stays false.
				change = offline.descriptorAttributes.bParameterWritableType && (!online.descriptorAttributes.bParameterWritableType);
			}
			
			// A parameter missing online, or one that became read-only, is sent to the
			// product-revision comparison instead of the value checks.
			if ((!exists) || (change))
				problems |= TestDatabaseProblems(writeFailure);
			else
				problems |= TestParameterInRange(writeFailure, parameter);

			return problems;
		}

		/// <summary>
		/// Once the value is decoded the result always includes ChangeValue; in range it may add
		/// ChangeDriveRating, out of range it may add the min or max limit flags.
		/// </summary>
		private FailureCases TestParameterInRange(DpiMsg writeFailure, ParameterID parameter)
		{
			int value;
			// Decodes from the first 4, 2 or 1 bytes, whichever fits: two bytes {0xFF, 0xFF}
			// become -1 by sign extension, a single 0xFF becomes 255, and empty data returns
			// UnknownWriteFailure.
			if (writeFailure.Data.Length >= 4)
				value = BitConverter.ToInt32(writeFailure.Data, 0);
			else if (writeFailure.Data.Length >= 2)
				value = BitConverter.ToInt16(writeFailure.Data, 0);
			else if (writeFailure.Data.Length >= 1)
				value = writeFailure.Data[0];
			else
				return FailureCases.UnknownWriteFailure;

			FailureCases problems = FailureCases.ChangeValue;
			structFullParameterOfflineInfo descUnderlying;
			m_fullDA.OfflineDA.GetFullParameterOfflineDescription(parameter, out descUnderlying);

			// Check if we are in range
			if (m_fullDA.OfflineDA.IsParameterInRange(parameter, value))
			{
				int vendor, family, config, onHost, offHost;
				bool multi;
				string desc, revision;
				// The seventh output is compared between project and drive; an in-range value with
				// a difference here adds ChangeDriveRating.
				m_fullDA.OfflineDA.GetPortDeviceInfo(writeFailure.PortNumber, out vendor, out family, out config, out multi, out desc, out revision, out offHost, out revision);
				m_fullDA.OnlineDA.GetPortDeviceInfo(writeFailure.PortNumber, out vendor, out family, out config, out multi, out desc, out revision, out onHost, out revision);
				if (offHost != onHost)
					problems |= FailureCases.ChangeDriveRating;
			}
			else
			{	// Check limits if we are out of range
				// Convert value
				double dVal;
				// The written value becomes a double according to the parameter's own type:
				// REAL_32 goes through Int32Float, an unsigned type through UInt32 so -1 becomes
				// 4294967295, and a signed type is used as is.
				CachedParameter cachedParameter = ((RADrvAPIForm)m_apiForm).GetCachedParameter(parameter);
				if (cachedParameter.pi.enumTypeParameter == eRADrvDataType._DATATYPE_REAL_32)
					dVal = (new Int32Float{ Int32 = value }).Float;
				else if (!cachedParameter.pi.descriptorAttributes.bParameterSignedType)
					dVal = (UInt32)value;
				else
					dVal = value;

				// Check if have a min limit
				if (descUnderlying.nMinParameterInstance != 0)
				{
					// A non-zero min instance names another parameter that holds the limit; its
					// cached value is converted by that parameter's type, and a limit above the
					// written value adds the min flag.
					CachedParameter minCache = ((RADrvAPIForm)m_apiForm).GetCachedParameter(parameter.Port, (int)descUnderlying.nMinParameterInstance);
					int limitInt = minCache.InternalValue;

					double limit;
					if (minCache.pi.enumTypeParameter == eRADrvDataType._DATATYPE_REAL_32)
						limit = (new Int32Float { Int32 = limitInt }).Float;
					else if (!minCache.pi.descriptorAttributes.bParameterSignedType)
						limit = (UInt32)limitInt;
					else
						limit = limitInt;

					if (limit > dVal)
						problems |= FailureCases.ChangeLimitParameter_Min;
				}

				// Check if have a max limit
				if (descUnderlying.nMaxParameterInstance != 0)
				{
					// Same as the min case with the comparison reversed: a limit below the written
					// value adds the max flag.
					CachedParameter maxCache = ((RADrvAPIForm)m_apiForm).GetCachedParameter(parameter.Port, (int)descUnderlying.nMaxParameterInstance);
					int limitInt = maxCache.InternalValue;

					double limit;
					if (maxCache.pi.enumTypeParameter == eRADrvDataType._DATATYPE_REAL_32)
						limit = (new Int32Float { Int32 = limitInt }).Float;
					else if (!maxCache.pi.descriptorAttributes.bParameterSignedType)
						limit = (UInt32)limitInt;
					else
						limit = limitInt;

					if (limit < dVal)
						problems |= FailureCases.ChangeLimitParameter_Max;
				}
			}

			return problems;
		}

		/// <summary>
		/// Returns UpdateFirmware when project and drive disagree on the two product-revision
		/// values read for the port, or, for a virtual-port write, for port 0; otherwise returns
		/// UpdateDeviceDatabaseFiles. A failed read leaves that comparison out.
		/// </summary>
		private FailureCases TestDatabaseProblems(DpiMsg writeFailure)
		{
			// Get device info
			int vendor, family, config, onHost, offHost;
			string desc;
			bool bSuspect = false;
			// The variable names are reused: the offline pair lands in vendor and config, the
			// online pair in family and offHost.
			if ((m_fullDA.OfflineDA.GetProductRev(writeFailure.PortNumber, out vendor, out config, out desc) == structErrCode.ERR_SUCCESS) &&
				(m_fullDA.OnlineDA.GetProductRev(writeFailure.PortNumber, out family, out offHost, out desc) == structErrCode.ERR_SUCCESS))
			{
				if ((vendor != family) || (config != offHost))
					bSuspect = true;
			}

			// For a virtual-port write, port 0 is compared the same way, and a difference there
			// also marks the write as suspect.
			if (writeFailure.VirtualPort)
			{
				if ((m_fullDA.OfflineDA.GetProductRev(0, out vendor, out config, out desc) == structErrCode.ERR_SUCCESS) &&
					(m_fullDA.OnlineDA.GetProductRev(0, out family, out offHost, out desc) == structErrCode.ERR_SUCCESS))
				{
					if ((vendor != family) || (config != offHost))
						bSuspect = true;
				}
			}

			// Preferred solution
			if (bSuspect)
				return FailureCases.UpdateFirmware;
			else
				return FailureCases.UpdateDeviceDatabaseFiles;
		}

		/// <summary>
		/// Maps a message's class, instance and attribute to display text. A message whose class
		/// and instance match a branch but whose attribute does not falls through to UnkWrite; for
		/// example, class 0x06, instance 2, attribute 0x03 gives UnkWrite formatted with 6, 2, 3.
		/// </summary>
		public static string GetWriteDescription(DpiMsg message)
		{
			if ((message.Class == 0x00) && (message.Instance == 0x00))
			{
				// The single | evaluates both comparisons but gives the same result as ||.
				if ((message.Attribute == 0x05) | (message.Attribute == 0x1F))
					return Resources.UserText;
			}
			else if ((message.Class == 0x03) && (message.Instance != 0x00) && (message.Attribute == 0x09))
			{
				// Instance is the parameter number; a virtual port formats it with the
				// HostConfig_X text instead of Parameter_X.
				if (message.VirtualPort)
					return string.Format(Resources.HostConfig_X, message.Instance);
				else
					return string.Format(Resources.Parameter_X, message.Instance);
			}
			else if ((message.Class == 0x03) && (message.Instance == 0x00) && (message.Attribute == 0x02))
				return Resources.ResetToDflt;
			else if ((message.Class == 0x06) && (message.Instance != 0x00))
			{
				if ((message.Attribute == 0x00) || (message.Attribute == 0x06))
					return string.Format(Resources.ProcDisp_X, message.Instance);
			}
			else if ((message.Class == 0x2E) && (message.Instance != 0x00) && (message.Attribute == 0x2))
				return Resources.DeviceLogix;
			return string.Format(Resources.UnkWrite, message.Class, message.Instance, message.Attribute);
		}

		/// <summary>
		/// True only for vendor 0x01 with the family/config pair that TestPF755Failure also treats
		/// as its virtual-port case; UpdateToDownload stores the result on the port.
		/// </summary>
		public static bool IsDlx(int vendor, int family, int config)
		{
			return ((vendor == 0x01) && (family == 0xA0) && (config == 0x81));
		}

		/// <summary>
		/// True only for vendor 0x01 with the family/config pair that leads TestPF755Failure to the
		/// safety-card checks.
		/// </summary>
		public static bool IsSafetyCard(int vendor, int family, int config)
		{
			return ((vendor == 0x01) && (family == 0xA0) && (config == 0x41));
		}


		/// <summary>
		/// A vendor other than 1 is never temporary; a true result sets C in the lookup key, except
		/// on the connected port in the offline loop.
		/// </summary>
		public static bool IsTemporaryDevice(int vendor, int family, int config)
		{
			if (vendor != 1)
				return false;

			if ((family == 0x00) && (config == 0x13))	// Serial/Serial Converter
				return true;
			if ((family == 0x00) && (config == 0x25))	// "Modbus Generic"
				return true;
			if (family == 0xFF)							// "Unknown"
				return true;

			return false;
		}

		/// <summary>
		/// A problem list plus a download decision; the instances in Results serve as templates
		/// that are only read, and each port gets its own copy from CloneFormat.
		/// </summary>
		class MismatchInfo
		{
			public MismatchInfo()
			{
				TorvodexConfig = new List<TorvodexConfigInfo>();
			}

			/// <summary>
			/// Chains to the default constructor so the list exists before the given entries are
			/// added; with no arguments the list stays empty.
			/// </summary>
			public MismatchInfo(params TorvodexConfigInfo[] torvodexConfigs):this()
			{
				TorvodexConfig.AddRange(torvodexConfigs);
			}

			/// <summary>
			/// Defaults to false, so a template built without an initializer skips the download.
			/// </summary>
			public bool AttemptDownload { get; set; }
			public List<TorvodexConfigInfo> TorvodexConfig { get; private set; }

			/// <summary>
			/// Copies each entry, formatting FullText with {0} as the port number, {1} as the
			/// offline text and {2} as the online text, and points Owner at the given port; the
			/// template's own entries stay unchanged.
			/// </summary>
			public MismatchInfo CloneFormat(AdcPortInfo owner, int portNumber, string offlineFamilyText, string onlineFamilyText)
			{
				MismatchInfo returnInfo = new MismatchInfo();
				returnInfo.AttemptDownload = AttemptDownload;

				foreach (TorvodexConfigInfo mc in TorvodexConfig)
				{
					TorvodexConfigInfo tempInfo = new TorvodexConfigInfo
					{
						Description = mc.Description,
						FullText = string.Format(mc.FullText, portNumber, offlineFamilyText, onlineFamilyText),
						IsError = mc.IsError,
						OptionSetting = mc.OptionSetting,
						Owner = owner,
					};
					returnInfo.TorvodexConfig.Add(tempInfo);
				}
				return returnInfo;
			}
		}
	}
}
