using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;

using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.DPI.Properties;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
	/// <summary>
	/// DPI device upload port.
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "This massive little coupling monster can not be tamed with our current architecture.")]
	internal class DpiUploadPort : IDpiUploadPort
	{
		private IDpiDeviceInfoClass m_owner;
		private ISet<IUploadAdapter> m_uploadSet = new BlockingSet<IUploadAdapter>();
		/// <summary>
		/// Keyed by module data Guid; the piecemeal overload of Read with a Guid looks its adapter
		/// up here, so an unknown Guid throws from the indexer before any upload starts.
		/// </summary>
		private IConcurrentOrderedDictionary<Guid, IUploadAdapter> m_uploadAllSet = new BlockingOrderedDictionary<Guid, IUploadAdapter>();

		public DpiUploadPort(IDpiDeviceInfoClass owner)
		{
			m_owner = owner;
		}

		#region Properties

		/// <summary>
		/// Indicates the device info class manager.
		/// </summary>
		public IDpiDeviceInfoClass Manager
		{
			[DebuggerStepThrough]
			get { return m_owner; }
		}
		IStdDriveDeviceInfoClass IStdDriveUploadPort.Manager
		{
			[DebuggerStepThrough]
			get { return m_owner; }
		}

		/// <summary>
		/// Gets the upload adapters for this device.  This is only valid if the project contains the correct
		/// adapters.
		/// </summary>
		public ISet<IUploadAdapter> UploadAdapters
		{
			[DebuggerStepThrough]
			get { return m_uploadSet; }
		}

		/// <summary>
		/// Gets the upload adapters for this device and all the contained peripherals.  This is only valid
		/// if the project contains the correct adapters.
		/// </summary>
		public IConcurrentOrderedDictionary<Guid, IUploadAdapter> AllUploadAdapters
		{
			[DebuggerStepThrough]
			get { return m_uploadAllSet; }
		}

		#endregion

		#region Upload

		/// <summary>
		/// Loads the <see cref="Node"/>s corresponding to the requested <see cref="RecordTypes"/>s
		/// and the module it belongs to into the node store.
		/// </summary>
		/// <param name="token">
		/// Cancellation and progress reporting token.
		/// May not be <see langword="null"/>.  Hosting OperationContext is always overwritten with a
		/// OperationContext specific to this read operation.
		/// </param>
		/// <param name="moduleDataToUpload">Module data to load.</param>
		/// <param name="recordTypes">Record types to load.</param>
		/// <exception cref="InvalidDataException">Module does not support piecemeal upload and the full upload failed.</exception>
		/// <exception cref="UnsupportedActionException">The specified <see cref="RecordType"/> is not supported on this module or Module data is not supported.</exception>
		/// <exception cref="CommunicationException">Communication with the device has failed or timed out.</exception>
		/// <exception cref="OperationCanceledException"><paramref name="token"/><see cref="TaskToken.IsCancellationRequested"/> is <see langword="true"/>.</exception>
		public void Read(TaskToken token, Guid moduleDataToUpload, RecordTypes recordTypes)
		{
			// Create a bogus parsed set with one parsed block that has a matching module data Guid.
			DpiConfigParsedData dataToParse;
			// Header blocks for module index 0 with an empty name give a parsed block with no data
			// pieces, so the adapter uploads on its own instead of from a full catalog image.
			DpiConfigHeaderBlockOne headerOne;
			DpiConfigHeaderBlockTwo headerTwo;
			(((IDpiModuleData)m_owner).Owner.Config).ConfigHelper.GetHeaderBlocksForModule(0, "", out headerOne, out headerTwo);
			dataToParse = new DpiConfigParsedData(headerOne, headerTwo, new List<DpiConfigDataPiece>());
			// The updater is disposed when the single adapter finishes. The CRC and ADC are not
			// checked here, so this path never marks stored data valid.
			using (var updater = new UpdatedDataSet(((IDpiModuleData)Manager).Node))
				AllUploadAdapters[moduleDataToUpload].Upload(token, recordTypes, dataToParse, DateTime.UtcNow, updater);
		}

		/// <summary>
		/// Loads the <see cref="LORLEVEX.Model.Core.Node"/>s corresponding to the specified <see cref="RecordTypes" />,
		/// and the device this port is parented to in to the node store.
		/// </summary>
		/// <param name="token">Cancellation and progress reporting token.  Operation context is always overwritten with a
		/// OperationContext specific to this read operation.</param>
		/// <param name="piecemeal">Indicates that the upload must be performed using piecemeal requests.</param>
		/// <param name="recordType">Desired record types.</param>
		public void Read(TaskToken token, bool piecemeal, RecordTypes recordType)
		{
			UploadData uploadData = new UploadData { Token = token, RecordTypes = recordType, Piecemeal = piecemeal };
			PerformUpload(uploadData);
		}

		/// <summary>
		/// Loads the configuration and DPI device information.
		/// </summary>
		/// <param name="token">Cancellation and progress reporting token.  Operation context is always overwritten with a
		/// OperationContext specific to this read operation.</param>
		/// <param name="updater">The updated data set for the stub nodes to add.</param>
		public void Read(TaskToken token, UpdatedDataSet updater)
		{
			// The updater argument is not used; PerformUpload builds its own data set. Only
			// non-adapter records are requested and the read is never piecemeal.
			UploadData uploadData = new UploadData { Token = token, RecordTypes = RecordTypes.AllLiveData };
			PerformUpload(uploadData);
		}

		/// <summary>
		/// Estimates the ratio of uploading a full configuration from the device to the processing of this
		/// upload on the client.
		/// </summary>
		public uint MessageRatio
		{
			// Fixed estimate; it does not depend on device size or on the adapters installed.
			get { return 100; }
		}

		/// <summary>
		/// Initiates the asynchronous upload configuration information from this DPI device.
		/// </summary>
		/// <param name="updater">Module with which the uploaded information will be stored.</param>
		/// <param name="userToken">User state passed to <paramref name="callback"/>.</param>
		/// <param name="callback">Callback invoked when the upload operation completes.</param>
		/// <exception cref="ArgumentNullException"><paramref name="callback" /> is <see langword="null"/>.</exception>
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "2", Justification = "User token term is used ubiquitously throughout canopen layers.")]
		public async void BeginRead(UpdatedDataSet updater, object userToken, Action<Response<UpdatedDataSet>> callback)
		{
			// Checked before the task starts, so a missing callback throws synchronously instead
			// of being lost inside the async void body.
			if (callback.IsNull())
				throw new ArgumentNullException(nameof(callback));

			using (var token = new TaskToken())
			{
				// The Read error goes into the result instead of being thrown, so the callback
				// still runs after a failure; the token is disposed only after the callback
				// returns.
				var result = await LongTask.AsResultTask(LongTask.StartAction(Read, token, updater)).ConfigureAwait(false);
				callback(new Response<UpdatedDataSet>(userToken, result, updater));
			}
		}

		private class UploadData
		{
			public TaskToken Token;
			public RecordTypes RecordTypes;
			public bool Piecemeal;
		}

		/// <summary>
		/// Performs the actual upload operation for the given upload data.
		/// </summary>
		/// <param name="uploadData">Upload data needed to determine how to upload items.</param>
		private void PerformUpload(UploadData uploadData)
		{
			uint? startingDeviceCrc = null;
			uint? endingDeviceCrc = null;
			Guid? startingAdc = null;
			Guid? endingAdc = null;

			// Progress text is reported before the trend pause, so it appears even if the pause or
			// the first read blocks.
			uploadData.Token.Progress.Report(string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.UploadDeviceInfo, Manager.DeviceDescription));
			// Trending is paused for the whole read, including both checksum reads, so trend
			// traffic cannot share the connection during the upload.
			using (TrendManager.GetTrendPause(m_owner.Connection))
			{
				// First, get the CRC of the device so that we can verify we are reading the right thing.
				// The write of this parameter is not protected by the NVS transaction (if it even exists) and it is
				// guaranteed to change anytime anything else changes.
				// Futhermore, it is required by the read complete transaction so it can not be protected by the transaction.
				UploadCrcAdc(uploadData, out startingDeviceCrc, out startingAdc);

				// Prepare for a possible configuration load
				IDpiConfigClass config = ((IDpiModuleData)m_owner).Owner.Config;

				// Determine if we are uploading the full catalog configuration
				bool uploadFullCatalog = false;
				// All three conditions must hold for a full catalog read; a catalog ForcePiecemeal
				// flag or a piecemeal request always leads to the per-adapter path.
				if (config.IsSupported &&
					!Manager.DeviceInfo.CatalogData.UploadOptions.HasFlag(DpiXmlLoadOptions.ForcePiecemeal) &&
					!uploadData.Piecemeal)
				{
					uploadFullCatalog = true;
				}

				// Query each adapter for its load and process ratio
				IList<IUploadAdapter> adapters = UploadAdapters.ToList();
				// Added to the block count so the full read's progress share covers the three
				// extra messages around the blocks; for example, 20 blocks give a ratio of 23.
				const int NumberOfMessagesPerFullCatalogRead = 3;

				uint ratioTotal = 0;
				uint processRatioTotal = 0;
				List<Tuple<uint, IUploadAdapter>> adapterProgressRatios = new List<Tuple<uint, IUploadAdapter>>();

				if (uploadFullCatalog)
				{
					// Asks the device for its block count; on failure the user is offered retry or
					// cancel instead of the whole upload failing at once.
					ratioTotal = uploadData.Token.TryResponse(() => ConfigBlockDpiAdapter.ReadNumberOfBlocks(Manager.Connection, Manager.PortNumber, Manager.IsVirtualDevice, 1), MessageInputButtonData.GetRetryCancel());
					ratioTotal += NumberOfMessagesPerFullCatalogRead;
				}

				// Adapters only estimate their load here, so they get a zero-weight child token
				// that takes no share of progress.
				TaskToken adapterProgressToken = uploadData.Token.GetZeroChild();
				foreach (var adapter in adapters)
				{
					uint processRatio = adapter.GetUploadLoadRatio(adapterProgressToken, uploadData.RecordTypes, uploadFullCatalog);
					adapterProgressRatios.Add(new Tuple<uint, IUploadAdapter>(processRatio, adapter));
					processRatioTotal += processRatio; // This is in client process value
				}

				// Progress splits between device reads and client processing by weight; for
				// example, 23 and 77 give the catalog read 23% and the adapters 77%. Without a
				// full catalog read the first weight is 0.
				IList<TaskToken> taskTokens = uploadData.Token.Split(new[] { ratioTotal, processRatioTotal });

				DpiConfigParsedData dataToParse;
				DateTime uploadTimeStamp = DateTime.UtcNow;
				if (uploadFullCatalog)
				{
					TaskToken configLoadToken = taskTokens[0];
					Datum<DpiConfigBlockData> fullBinaryConfig = config.Items[0].ConfigLoad.ReadRetry(configLoadToken, true, MessageInputButtonData.GetRetryCancel());
					// Only the first data store of the parsed set is used; a parse that is not
					// valid fails through the load token.
					dataToParse = DpiConfigParsedSet.TryParse(fullBinaryConfig.Value, false).GetIfValid(configLoadToken).DataStores[0];
					// The device timestamp replaces the local one so adapters stamp data with the
					// time the configuration was read.
					uploadTimeStamp = fullBinaryConfig.UtcTimeStamp;
				}
				else
				{
					// Create a bogus parsed set with one parsed block that has a matching module data Guid.
					DpiConfigHeaderBlockOne headerOne;
					DpiConfigHeaderBlockTwo headerTwo;
					config.ConfigHelper.GetHeaderBlocksForModule(0, "", out headerOne, out headerTwo);
					dataToParse = new DpiConfigParsedData(headerOne, headerTwo, new List<DpiConfigDataPiece>());
				}

				using (var updater = new UpdatedDataSet(((IDpiModuleData)Manager).Node))
				{
					// Each adapter gets the progress weight it reported, in the same order as
					// adapterProgressRatios, so index i matches token i.
					IList<TaskToken> adapterTasks = taskTokens[1].Split(adapterProgressRatios.Select(a => a.Item1));

					for (int i = 0; i < adapterProgressRatios.Count; i++)
					{
						adapterProgressRatios[i].Item2.Upload(adapterTasks[i], uploadData.RecordTypes, dataToParse, uploadTimeStamp, updater);
						// Marks the adapter's share complete even if it reported less, so total
						// progress still reaches its end.
						adapterTasks[i].Progress.Report(1.0);
					}
				}

				// Check to see if anything changed during the upload
				UploadCrcAdc(uploadData, out endingDeviceCrc, out endingAdc);

				// The NVS CRC must match the starting and ending CRC
				// The ADC must match the starting and ending ADC
				// Can't upload if we're just upload adapters!
				if (startingDeviceCrc == endingDeviceCrc &&
					startingAdc == endingAdc &&
					!uploadData.Token.WasErrorIgnored && // Ignored Errors result in incorrect device state!
					uploadData.RecordTypes.HasFlag(RecordTypes.AllLiveData)) // They should have been set AS their data was written/setup!
				{
					// Validity flags go into a separate data set that is committed only when the
					// before and after checksums match.
					using (var newDataSet = new UpdatedDataSet(((IDpiModuleData)Manager).Node))
					{
						// Update state.
						DateTime notUsed = DateTime.UtcNow;
						// A 16-bit or unsupported CRC leaves both values null, so they compare
						// equal but the CRC is not marked valid.
						if (startingDeviceCrc.HasValue)
							m_owner.NvsCrc.UpdateIsValid(true, notUsed, newDataSet);

						// An empty ADC Guid counts as having no signature, so it is never marked
						// valid.
						if (startingAdc.HasValue && startingAdc != Guid.Empty)
							Manager.AdcConfigSignature.UpdateIsValid(true, notUsed, newDataSet);
					}
				}
			}
		}

		/// <summary>
		/// Uploads the NVS CRC and/or ADC values from the device that UDC is connected to.
		/// </summary>
		/// <param name="uploadData">The <see cref="UploadData"/> for the upload operation.</param>
		/// <param name="crc">On return contains the uploaded CRC value; or <see langword="null"/> if the device does not support downloading the CRC.</param>
		/// <param name="adc">On return contains the uploaded ADC value; or <see langword="null"/> if the device does not support downloading the ADC value.</param>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "adc", Justification = "ADC: Fancy name for DPI Device constant.")]
		[SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "2#", Justification = "Can't have tuples!")]
		[SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#", Justification = "Can't have tuples!")]
		private void UploadCrcAdc(UploadData uploadData, out uint? crc, out Guid? adc)
		{
			// Both outputs start null, so an unsupported CRC or an unreadable ADC compares as null
			// on both sides of the before and after check.
			crc = null;
			adc = null;

			// Crc can come down as a value of null; this occurs when the CRC is a 16 bit value
			IDpiNvsCrcValue crcValue = m_owner.NvsCrc;
			// Only a supported 32-bit CRC is read; a 16-bit CRC comes back as null and is skipped.
			if (crcValue.IsSupported && crcValue.Is32Bit)
				crc = crcValue.ReadRetry(uploadData.Token, false, MessageInputButtonData.GetRetryCancel()).Value.Value;

			if (m_owner.AdcConfigSignature.CanRead)
				adc = m_owner.AdcConfigSignature.ReadRetry(uploadData.Token, false, MessageInputButtonData.GetRetryCancel()).Value.Value;
		}

		#endregion
	}
}
