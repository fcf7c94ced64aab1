/*
 * Keeps a device's ADC configuration signature as a Guid paired with a validity flag, stored
 * through the shared changing-data base. For a virtual device on a dual port, Initialize links it
 * to the real device's signature so changes pass between the two sides, and the updater set
 * decides the direction. The manager supplies validation, write checks and connection state.
 * Support depends on extended support bits of this device or of the connected module, and callers
 * can flip the validity flag or replace an invalid signature with a newly generated Guid.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
	internal class DpiAdcConfigSignatureValue : BasicChangingData<AdcConfigSigValue, IStdDriveDeviceInfoClass>, IStdDriveAdcConfigSignatureValue
	{
		public const string PathName = "AdcConfigSignature";

		/// <summary>
		/// Link to the real device's signature; it stays null unless Initialize ran for a virtual
		/// device on a dual port, and while it is null SetData forwards nothing.
		/// </summary>
		private SingleSync m_updater;

		public DpiAdcConfigSignatureValue(IDpiDeviceInfoClass owner)
			: base(owner, PathName)
		{
		}

		public void Initialize()
		{
			IDpiDeviceInfoClass dpiDeviceInfoClass = (IDpiDeviceInfoClass)base.Manager;
			if (dpiDeviceInfoClass.IsVirtualDevice && dpiDeviceInfoClass.Port.IsDual)
			{
				IDpiDeviceInfoClass deviceInfo = dpiDeviceInfoClass.Port.Real.DeviceInfo;
				m_updater = SingleSync.Create(deviceInfo.AdcConfigSignature, RealSideChanged);
			}
		}

		private void RealSideChanged(Datum<AdcConfigSigValue> realData, UpdatedDataSet updater)
		{
			if (updater.HasBeenUpdatedLess(this, m_updater.SyncSource))
			{
				// Uses the base setter, not this class's override, so a value that came from the
				// real side is not sent back to it.
				base.SetData(realData, updater);
			}
		}

		public override bool SetData(Datum data, UpdatedDataSet updater)
		{
			Guard.ArgumentNotNull(((Datum<AdcConfigSigValue>)(object)data).Value, "((Datum<AdcConfigSigValue>)data).Value");
			lock (base.SyncRoot)
			{
				bool result = base.SetData(data, updater);
				// Forwards only when a link exists and the updater set shows the real side as
				// updated less than this value.
				if (m_updater != null && updater.HasBeenUpdatedLess(m_updater.SyncSource, this))
				{
					m_updater.SyncSource.SetData(data, updater);
				}
				return result;
			}
		}

		public override Datum<AdcConfigSigValue> GetData(AdcConfigSigValue value, DateTime utcTimeStamp)
		{
			return new Datum<AdcConfigSigValue>(value, value.Value.ToString(), utcTimeStamp);
		}

		public override string Description => Resources.Desc_AdcConfigSig;

		public override Datum<AdcConfigSigValue> Default
		{
			get
			{
				Guid empty = Guid.Empty;
				return new Datum<AdcConfigSigValue>(new AdcConfigSigValue(empty, false), empty.ToString(), DateTime.MinValue);
			}
		}

		public override bool IsSupported
		{
			get
			{
				IDpiDeviceInfoClass dpiModule = ((IDpiModule)((IStdDriveModuleData)base.Manager).Node.ConnectedModule)?.DeviceInfo;
				// When the connected module supports ADC and neither its upload nor its download
				// options turn off the signature proxy, or when offline, the base decides;
				// otherwise this device's own AdcConfigSignature bit must also be set.
				if (dpiModule != null && dpiModule.ExtendedSupportBits.ConstantOptions.HasFlag(DpiProductExtendedSupportOptions.SupportsADC) && !dpiModule.CatalogData.UploadOptions.HasFlag(DpiXmlLoadOptions.NoSignatureProxy) && !dpiModule.CatalogData.DownloadOptions.HasFlag(DpiXmlLoadOptions.NoSignatureProxy))
				{
					return base.IsSupported;
				}
				if (((IDataManager)base.Manager).Connection.IsOffline())
				{
					return base.IsSupported;
				}
				if (!((IDpiDeviceInfoClass)(object)base.Manager).ExtendedSupportBits.ConstantOptions.HasFlag(DpiProductExtendedSupportOptions.AdcConfigSignature))
				{
					return false;
				}
				return base.IsSupported;
			}
		}

		public void UpdateIsValid(bool isValid, DateTime utcTimeStamp, UpdatedDataSet updater)
		{
			// Manager lock first, then this value's lock, the same order that
			// UpdateSignatureIfInvalid uses.
			lock (base.Manager.SyncRoot)
			{
				lock (base.SyncRoot)
				{
					Datum<AdcConfigSigValue> data = Data;
					Datum<AdcConfigSigValue> data2 = GetData(new AdcConfigSigValue(data.Value.Value, isValid), utcTimeStamp);
					// Keeps the Guid and replaces only the flag; the datum is stored only when it
					// differs from the current one.
					if (data2 != data)
					{
						SetData(data2, updater);
					}
				}
			}
		}

		public AdcConfigSigValue UpdateSignatureIfInvalid(UpdatedDataSet updater)
		{
			lock (base.Manager.SyncRoot)
			{
				DateTime utcNow = DateTime.UtcNow;
				lock (base.SyncRoot)
				{
					AdcConfigSigValue val = base.Data.Value;
					// Example: an invalid stored signature is replaced by a Guid from
					// Math2.GetV1Guid, marked valid and time-stamped with the time read before the
					// inner lock; a valid one is returned unchanged with no write.
					if (!val.IsValid)
					{
						val = new AdcConfigSigValue(Math2.GetV1Guid(), true);
						this.SetData(val, utcNow, updater);
					}
					return val;
				}
			}
		}

		public ValidateResponse<AdcConfigSigValue> TryGetValue(string valueString)
		{
			Guid value;
			if (!Guid.TryParse(valueString, out value))
			{
				Result result = new Result("provided value isn't a GUID: " + valueString, Resources.UnableToParse, string.Format(Resources.UnableToParseGuid_Message, valueString));
				return new ValidateResponse<AdcConfigSigValue>(default(AdcConfigSigValue), result);
			}
			// Parsed text is always returned as not valid.
			return new ValidateResponse<AdcConfigSigValue>(new AdcConfigSigValue(value, false), Result.GetSuccessResult());
		}

		public IWritable<AdcConfigSigValue> WriteSource { get; set; }

		public ValidateResponse<AdcConfigSigValue> Validate(AdcConfigSigValue value)
		{
			return ((IDataManager)base.Manager).Validate(this, value);
		}

		public Result CanWrite
		{
			get
			{
				// Offline, the manager alone decides; online, either support here or ADC support
				// on the connected module passes the decision to the manager, else a not-supported
				// result is returned.
				if (((IDataManager)base.Manager).Connection.IsOffline())
				{
					return ((IDataManager)base.Manager).CanWrite(this);
				}
				if (IsSupported)
				{
					return ((IDataManager)base.Manager).CanWrite(this);
				}
				IDpiDeviceInfoClass dpiModule = ((IDpiModule)((IStdDriveModuleData)base.Manager).Node.ConnectedModule)?.DeviceInfo;
				if (dpiModule != null && dpiModule.ExtendedSupportBits.ConstantOptions.HasFlag(DpiProductExtendedSupportOptions.SupportsADC))
				{
					return ((IDataManager)base.Manager).CanWrite(this);
				}
				return new Result("device doesn't support ADC Config Signature", Resources.NotSupported_Header, Resources.AdcSigNotSupport_Msg);
			}
		}

		public bool CanRead
		{
			get
			{
				if (((IDataManager)base.Manager).Connection.IsOffline())
				{
					return false;
				}
				if (IsSupported)
				{
					return true;
				}
				return false;
			}
		}

		public DatumVariantType DataUsage => DatumVariantType.StringOnly;

		public Datum Minimum
		{
			get
			{
				Guid empty = Guid.Empty;
				return new Datum<AdcConfigSigValue>(new AdcConfigSigValue(empty, false), empty.ToString(), DateTime.MinValue);
			}
		}

		public Datum Maximum
		{
			get
			{
				// Every field is at its maximum, so this is the Guid with all bits set, the
				// counterpart of Minimum's empty Guid.
				Guid guid = new Guid(uint.MaxValue, ushort.MaxValue, ushort.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
				return new Datum<AdcConfigSigValue>(new AdcConfigSigValue(guid, false), guid.ToString(), DateTime.MinValue);
			}
		}

		public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
		{
			// String-only data has no trend conversion, so this always fails and leaves data null.
			data = null;
			return new Result("try get data doesn't work for string data types.", Resources.UnableToGetData_Header, string.Format(Resources.UnableToGetData_Message, Description));
		}
	}
}
