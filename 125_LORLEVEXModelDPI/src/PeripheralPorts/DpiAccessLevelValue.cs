/*
 * Holds a peripheral port's access level as a byte and keeps it mirrored with an optional
 * access-level parameter. When the parameter is present, a SingleSync callback copies the
 * parameter's changes into this value. That copy is skipped whenever the manager reports that the
 * password object is supported. Going the other way, SetData pushes each new value into the
 * parameter's internal value. Each direction copies only when the shared UpdatedDataSet's
 * HasBeenUpdatedLess check passes for that pair. Validate limits values to the number of
 * access-level selections the manager holds.
 */
namespace LORLEVEX.Model.DPI.PeripheralPorts
{
	using LORLEVEX.Model.Core;
	using LORLEVEX.Model.DPI.BasicParameters;
	using LORLEVEX.Model.DPI.Parameters;
	using LORLEVEX.Model.DPI.Properties;
	using LORLEVEX.Utilities;
	using System;
	using System.Diagnostics;
	using System.Globalization;

	/// <summary>
	/// This is also the changing data given to the parameter to allow it to read/write the Access Level value,
	/// which is done by properly adusting the data value and passing it through.
	/// </summary>
	/// <remarks>
	/// This will always act as if it's the non-virtual port, because it will never have to write to the drive.
	/// </remarks>
	class DpiAccessLevelValue : BasicChangingData<byte, IDpiPeripheralPortsClass>, IDpiAccessLevelValue
	{
		/// <summary>
		/// This short name is what DpiPeripheralPortItem.TryGetIChanging matches, and it is also
		/// the suffix of the full path ID.
		/// </summary>
		public const string PathName = "AccessLevel";

		private string m_description;

		private IDpiPeripheralPortItem m_owner;

		public IDpiPeripheralPortItem Owner
		{
			[DebuggerStepThrough] get { return m_owner; }
		}

		/// <summary>
		/// Created only when a parameter exists, so without one nothing feeds this value from the
		/// parameter.
		/// </summary>
		private SingleSync m_sync;

		private IDpiParameterItem m_accessLevelParameter;

		public DpiAccessLevelValue(DpiPeripheralPortItem owner, string pathID, string description, IDpiParameterItem accessLevelParameter)
			: base(owner.Manager, pathID)
		{
			m_owner = owner;
			m_description = description;
			m_accessLevelParameter = accessLevelParameter;
			if (this.m_accessLevelParameter.IsNotNull())
				m_sync = SingleSync.Create(m_accessLevelParameter.InternalValue, SyncUpdate);
			// The first value is the parameter's current value (or 0 without one) stamped with
			// DateTime.MinValue.
			this.Data = Default.ChangeTime(DateTime.MinValue);
		}

		private void SyncUpdate(Datum<DpiParameterData> data, UpdatedDataSet updater)
		{
			// While the password object is supported, parameter changes are not copied here.
			if (Manager.IsPasswordObjSupported)
				return;

			lock (SyncRoot)
			{
				if (updater.HasBeenUpdatedLess(this, m_accessLevelParameter.InternalValue))
				{
					byte accessLevel = (byte)data.Value.GetUIntToWrite();
					// base.SetData is called instead of the override, so this update is not
					// written straight back into the parameter.
					base.SetData(GetData(accessLevel, data.UtcTimeStamp), updater);
				}
			}
		}

		public override bool SetData(Datum data, UpdatedDataSet updater)
		{
			// The local value is stored first, and the returned flag reports only that store, not
			// whether the parameter changed.
			bool changed = base.SetData(data, updater);
			if (m_accessLevelParameter.IsNotNull())
			{
				lock (m_accessLevelParameter.InternalValue.SyncRoot)
				{
					if (updater.HasBeenUpdatedLess(m_accessLevelParameter.InternalValue, this))
					{
						// The datum is cast to Datum<byte>, so callers must pass byte data.
						var byteData = (Datum<byte>)data;
						var paramInternalValue = m_accessLevelParameter.InternalValue;
						// The byte is converted through the parameter's GetInternalValue and keeps
						// the incoming timestamp.
						paramInternalValue.SetData(paramInternalValue.GetData(m_accessLevelParameter.GetInternalValue(byteData.Value), data.UtcTimeStamp), updater);
					}
				}
			}
			return changed;
		}

		public override Datum<byte> GetData(byte value, DateTime utcTimeStamp)
		{
			// The byte serves as both the value and the third Datum argument, with its
			// current-culture text as the display string.
			return new Datum<byte>(value, value.ToString(CultureInfo.CurrentCulture), value, utcTimeStamp);
		}

		public override string Description
		{
			[DebuggerStepThrough] get { return m_description; }
		}

		/// <summary>
		/// Read fresh on each access, so the default follows the parameter's latest internal value
		/// and timestamp.
		/// </summary>
		public override Datum<byte> Default
		{
			get
			{
				if (m_accessLevelParameter.IsNotNull())
				{
					var paramData = m_accessLevelParameter.InternalValue.Data;
					return GetData((byte)paramData.Value.GetUIntToWrite(), paramData.UtcTimeStamp);
				}
				else
				{
					// available even when not supported
					return GetData(0, DateTime.MinValue);
				}
			}
		}

		/// <summary>
		/// Only strings that Byte.TryParse accepts succeed: "12" gives 12, while "300" or "abc"
		/// return 0 with a not-a-number result.
		/// </summary>
		public ValidateResponse<byte> TryGetValue(string valueString)
		{
			byte newAccessLevel;
			if (!Byte.TryParse(valueString, out newAccessLevel))
			{
				var result = CommonStrings.NotANumberError(valueString);
				result.AppendLog("Access level isn't a byte: " + valueString);
				return new ValidateResponse<byte>(0, result);
			}
			else
				return new ValidateResponse<byte>(newAccessLevel, Result.GetSuccessResult());
		}

		public IWritable<byte> WriteSource { get; set; }
		#region IValueWithChanging<Byte> Members

		/// <summary>
		/// The bound is the selection count, so with 4 selections 0–3 pass on to the manager's own
		/// check and 4 is rejected here.
		/// </summary>
		public ValidateResponse<byte> Validate(byte value)
		{
			if (value >= Manager.AccessLevelSelections.Count)
				return new ValidateResponse<byte>(value, new Result("Access Level value not valid", Resources.Access_Level_Value_Not_Valid));

			return base.Manager.Validate(this, value);
		}

		#endregion
		#region ITrendData Members

		public Result CanWrite
		{
			get { return Owner.Manager.CanWrite(this); }
		}

		/// <summary>
		/// Trend data carries the byte as a 64-bit unsigned variant, and TryGetData narrows it
		/// back.
		/// </summary>
		public DatumVariantType DataUsage
		{
			get { return DatumVariantType.UInt_64; }
		}

		public Datum Minimum
		{
			get { return GetData(Byte.MinValue, DateTime.MinValue); }
		}

		public Datum Maximum
		{
			get { return GetData(Byte.MaxValue, DateTime.MinValue); }
		}

		public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
		{
			// The unchecked cast keeps the low 8 bits, so 260 becomes 4.
			data = GetData((byte)trendValue.UInt_64, utcTimeStamp);
			return Result.GetSuccessResult();
		}

		#endregion
		public IDpiParameterItem AccessLevelParameter
		{
			get { return m_accessLevelParameter; }
		}
	}
}
