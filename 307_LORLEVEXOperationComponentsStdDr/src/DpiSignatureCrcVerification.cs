using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents.StdDrive
{
	/// <summary> Verification logic for DPI style devices
	/// </summary>
	public class DpiSignatureCrcVerification : ISignatureCrcVerification
	{
		/// <summary> Get the initialization status of the configuration.
		/// </summary> 
		public InitResult InitializeResult { get; private set; } =
			InitResult.GetUnstartedResult();

		/// <summary> Initializes the configuration with the workflowConfiguration information.
		/// </summary> 
		public virtual void Initialize(IWorkflowConfiguration workflowConfiguration)
		{
			this.InitializeResult = new InitResult(Result.GetSuccessResult());
		}

		/// <summary> See if the online device is the same as the offline device.
		/// </summary>
		/// <param name="token">The task token.</param>
		/// <param name="offlineModule">The offline module.</param>
		/// <param name="onlineModule">The online module.</param>
		/// <returns>A bool indicating whether the online device is the same as the offline device.</returns>
		public bool Match(TaskToken token, IModule offlineModule, IModule onlineModule)
		{
			// The signature path is taken only when both sides report signature support; otherwise
			// the comparison falls back to the NVS CRC.
			if (SignatureSupported(offlineModule, onlineModule))
			{
				return VerifySignatureMatch(token, offlineModule, onlineModule);
			}

			// A CRC result of false also covers the case where either side lacks CRC support, so
			// "no match" can mean "cannot compare".
			return VerifyCrcMatch(token, offlineModule, onlineModule);
		}

		/// <summary> Compare CRCs.
		/// </summary>
		/// <param name="token">The task token.</param>
		/// <param name="offlineDeviceInfo">The offline device information.</param>
		/// <param name="onlineDeviceInfo">The online device information.</param>
		/// <returns>A bool indicating whether the online and offline modules match.</returns>
		private static bool DpiVerifyNvsCrcMatch(TaskToken token, IDpiDeviceInfoClass offlineDeviceInfo,
			IDpiDeviceInfoClass onlineDeviceInfo)
		{
			if (offlineDeviceInfo.NvsCrc.IsSupported && onlineDeviceInfo.NvsCrc.IsSupported)
			{
				// these device data items do NOT have to be online to retrieve the crc
				offlineDeviceInfo.NvsCrc.ReadRetry(token, false);
				// Progress is reported as half done after the first read and full after the
				// second, so the bar moves in two equal steps.
				token.Progress.Report(.5d);
				onlineDeviceInfo.NvsCrc.ReadRetry(token, false);
				token.Progress.Report(1d);
				// Only the offline value's validity is checked; equal values still fail when the
				// offline CRC was not read successfully.
				if (offlineDeviceInfo.NvsCrc.Data.Value.Value != onlineDeviceInfo.NvsCrc.Data.Value.Value
					|| !offlineDeviceInfo.NvsCrc.Data.Value.IsValid)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
			else
			{
				// Progress is still completed on the unsupported path so the caller's bar reaches
				// its end.
				token.Progress.Report(1d);
				return false;
			}
		}

		/// <summary> Compare signatures.
		/// </summary>
		/// <param name="token">The task token.</param>
		/// <param name="offlineDeviceInfo">The offline device information.</param>
		/// <param name="onlineDeviceInfo">The online device information.</param>
		/// <returns>A bool indicating whether the online and offline modules match.</returns>
		private static bool DpiVerifySignatureMatch(TaskToken token, IDpiDeviceInfoClass offlineDeviceInfo,
			IDpiDeviceInfoClass onlineDeviceInfo)
		{
			// The guard tests the signature support flag of both the offline and the online
			// device.
			if (offlineDeviceInfo.AdcConfigSignature.IsSupported && onlineDeviceInfo.AdcConfigSignature.IsSupported)
			{
				// these device data items do NOT have to be online to retrieve the signature
				offlineDeviceInfo.AdcConfigSignature.ReadRetry(token, false);
				onlineDeviceInfo.AdcConfigSignature.ReadRetry(token, false);

				// Equal values alone are not enough: an empty Guid on either side, or an invalid
				// offline read, counts as no match.
				if (offlineDeviceInfo.AdcConfigSignature.Data.Value.Value ==
					onlineDeviceInfo.AdcConfigSignature.Data.Value.Value)
				{
					if (offlineDeviceInfo.AdcConfigSignature.Data.Value.Value != System.Guid.Empty &&
						onlineDeviceInfo.AdcConfigSignature.Data.Value.Value != System.Guid.Empty &&
						offlineDeviceInfo.AdcConfigSignature.Data.Value.IsValid)
					{
						return true;
					}
				}

				// Unlike the CRC path, no final progress report is made here once the reads
				// complete.
				return false;
			}
			else
			{
				token.Progress.Report(1d);
				return false;
			}
		}

		/// <summary> Gets the device information.
		/// </summary>
		/// <param name="module">The module.</param>
		/// <returns>The device information.</returns>
		private static IDpiDeviceInfoClass GetDpiDeviceInfo(IModule module)
		{
			return module.Data.GetValue<IDpiDeviceInfoClass>();
		}

		/// <summary> Determines whether both modules support signatures.
		/// </summary>
		/// <param name="offlineModule">The offline module.</param>
		/// <param name="onlineModule">The online module.</param>
		/// <returns>A bool indicating whether both modules support signatures.</returns>
		private static bool SignatureSupported(IModule offlineModule, IModule onlineModule)
		{
			// Each call fetches device info from the module data again; both modules must carry an
			// IDpiDeviceInfoClass value.
			return GetDpiDeviceInfo(offlineModule).AdcConfigSignature.IsSupported &&
				   GetDpiDeviceInfo(onlineModule).AdcConfigSignature.IsSupported;
		}

		/// <summary> Verify that the online image has the same CRC as the offline image.
		/// </summary>
		/// <param name="token">The task token.</param>
		/// <param name="offlineModule">The offline module.</param>
		/// <param name="onlineModule">The online module.</param>
		/// <returns>A bool indicating whether the crc values of both modules match.</returns>
		private static bool VerifyCrcMatch(TaskToken token, IModule offlineModule,
			 IModule onlineModule)
		{
			IDpiDeviceInfoClass offlineDeviceInfo = GetDpiDeviceInfo(offlineModule);
			IDpiDeviceInfoClass onlineDeviceInfo = GetDpiDeviceInfo(onlineModule);
			return DpiVerifyNvsCrcMatch(token, offlineDeviceInfo, onlineDeviceInfo);
		}

		/// <summary> Verify that the online signature is the same as the offline signature.
		/// </summary>
		/// <param name="token">The task token.</param>
		/// <param name="offlineModule">The offline module.</param>
		/// <param name="onlineModule">The online module.</param>
		/// <returns>A bool indicating whether the signatures match for the passed modules.</returns>
		private static bool VerifySignatureMatch(TaskToken token, IModule offlineModule,
			 IModule onlineModule)
		{
			IDpiDeviceInfoClass offlineDeviceInfo = GetDpiDeviceInfo(offlineModule);
			IDpiDeviceInfoClass onlineDeviceInfo = GetDpiDeviceInfo(onlineModule);
			return DpiVerifySignatureMatch(token, offlineDeviceInfo, onlineDeviceInfo);
		}
	}
}
