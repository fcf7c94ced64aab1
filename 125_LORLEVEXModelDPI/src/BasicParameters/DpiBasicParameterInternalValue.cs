/*
 * Wraps one DPI parameter's internal (unscaled) value as changing data, and adds extension methods
 * that read bit fields from parameter descriptors. Reads, defaults, limits and parsing are passed
 * to the owning parameter item. Writes take the owner's lock, store the value, push a converted
 * copy into the owner's scaled value when the updater calls for it, then notify the item's
 * any-instance data. Validation and write permission check the owner first and the manager second.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.BasicParameters
{
	/// <summary>
	/// Data for setting/getting a basic parameter internal value data.
	/// </summary>
	internal class DpiBasicParameterInternalValue : BasicChangingData<DpiParameterData, IDpiBasicParametersClass>,
		IDpiBasicParameterInternalValue
	{
		/// <summary>
		/// Owning parameter item; it supplies conversion, limits, defaults, validation and the lock
		/// used by SetData.
		/// </summary>
		IDpiBasicParameterItem m_owner;

		public DpiBasicParameterInternalValue(IDpiBasicParameterItem owner, string pathID)
			: base(owner.Manager, pathID)
		{
			m_owner = owner;
		}

		public override Datum<DpiParameterData> GetData(DpiParameterData value, DateTime utcTimeStamp)
		{
			// The owner builds the full datum (value, display string, variant) for the Value kind;
			// this class adds no formatting of its own.
			return m_owner.GetFullInternalData(value, MMDVType.Value, utcTimeStamp);
		}

		public override string Description
		{
			get { return string.Format(CultureInfo.CurrentCulture, Properties.Resources.Desc_ParInternalVal, m_owner.Instance); }
		}

		public override Datum<DpiParameterData> Default
		{
			get { return m_owner.DefaultInternalData.Data; }
		}

		#region IDpiBasicParameterInternalValue Members

		/// <summary>
		/// The owner item
		/// </summary>
		public IDpiBasicParameterItem ParameterItem
		{
			get { return m_owner; }
		}


		/// <summary>
		/// The whole update runs under the owner's ItemSyncRoot, so no other caller holding that
		/// lock sees the internal and scaled values out of step.
		/// </summary>
		public override bool SetData(Datum data, UpdatedDataSet updater)
		{
			lock (m_owner.ItemSyncRoot)
			{
				bool changed = base.SetData(data, updater);

				// The shared updater decides whether ScaledValue still needs a push from this
				// item, and the same updater is passed on. A data argument that isn't a
				// Datum<DpiParameterData> makes the cast below throw InvalidCastException.
				if (updater.HasBeenUpdatedLess(ParameterItem.ScaledValue, this))
				{
					Datum<DpiParameterData> scaledInt = m_owner.ConvertInternalToScaled((Datum<DpiParameterData>)data, MMDVType.Value);
					m_owner.ScaledValue.SetData(scaledInt, updater);
				}

				// Runs whether or not the value changed; the changed flag is passed so the
				// listener can tell.
				ParameterItem.AnyInstanceData.InstanceValueUpdated(changed, data.UtcTimeStamp, updater);

				return changed;
			}
		}

		#endregion

		#region ValidationBasic Members

		public ValidateResponse<DpiParameterData> TryGetValue(string valueString)
		{
			Result r;
			Datum<DpiParameterData> data;

			// Parsing is only a check, so the datum gets DateTime.MinValue as its timestamp; when
			// parsing yields no datum, data?.Value passes null with the failing result.
			r = m_owner.TryParseInternal(valueString, DateTime.MinValue, out data);

			return new ValidateResponse<DpiParameterData>(data?.Value, r);
		}

		/// <summary>
		/// Save the source that asked to write this value.
		/// </summary>
		public IWritable<DpiParameterData> WriteSource { get; set; }

		public ValidateResponse<DpiParameterData> Validate(DpiParameterData value)
		{
			// The owner's instance rules run first; the manager is asked only when they pass, so
			// the first failure is the one returned.
			ValidateResponse<DpiParameterData> r = m_owner.InstanceValidateInternal(value);

			if (!r.Result.IsSuccess())
				return r;

			return Manager.Validate<DpiParameterData>(this, value);
		}

		public Result CanWrite
		{
			get
			{
				// Same order as Validate: the owner's instance-level write permission, then the
				// manager's.
				Result r = m_owner.InstanceValueCanWrite;

				if (!r.IsSuccess())
					return r;

				return m_owner.Manager.CanWrite(this);
			}
		}

		#endregion


		#region IDpiBasicParameterData Members

		public DatumVariantType DataUsage
		{
			// Depends on Default, so the owner's default internal data must already hold a value.
			get { return Default.Value.DataUsage; }
		}

		public Datum Minimum
		{
			get { return m_owner.MinimumInternalData.Data; }
		}

		public Datum Maximum
		{
			get { return m_owner.MaximumInternalData.Data; }
		}

		public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
		{
			// The trend variant's 64-bit value is cast to uint, keeping only its low 32 bits; the
			// result is always success.
			DpiParameterData d = DpiParameterData.Create((uint)trendValue.UInt_64, this.m_owner.Descriptor);
			data=this.GetData(d, utcTimeStamp);
			return Result.GetSuccessResult();                        
		}

		#endregion

		public override string ToString()
		{
			return base.PathId + " - " + Data.String;
		}
	}

	public static class DpiParameterExtensions
	{
		[DebuggerStepThrough]
		public static byte GetAccessLevel(this DpiParameterDescriptor descriptor)
		{
			// Mask 0x1c00000 keeps bits 22–24, and the shift moves them down, giving 0–7.
			return (byte)(((uint)descriptor & 0x1c00000) >> 22);
		}
        
		[DebuggerStepThrough]
		public static byte GetDecimalPlaces(this DpiParameterDescriptor descriptor)
		{
			// Bits 12–15 shifted down, giving 0–15.
			return (byte)(((uint)descriptor & 0xf000) >> 12);
		}
        
		[DebuggerStepThrough]
		public static byte GetFPMaxDecimals(this DpiParameterExtendedDescriptor descriptor)
		{
			// Bits 16–19 of the extended descriptor, giving 0–15.
			return (byte)(((uint)descriptor & 0xf0000) >> 16);
		}

		#region IsIndirect

		public static bool IsIndirect(this DpiParameterExtendedDescriptor descriptor)
		{
			// True when at least one of the listed Indirect flags is set.
			return (descriptor & (DpiParameterExtendedDescriptor.Indirect00_AnalogInput |
				DpiParameterExtendedDescriptor.Indirect01_DigitalInput |
				DpiParameterExtendedDescriptor.Indirect02_Feedback |
				DpiParameterExtendedDescriptor.Indirect03_AnalogOutput |
				DpiParameterExtendedDescriptor.Indirect04_DigitalOutput |
				DpiParameterExtendedDescriptor.Indirect05 |
				DpiParameterExtendedDescriptor.Indirect06 |
				DpiParameterExtendedDescriptor.Indirect07 |
				DpiParameterExtendedDescriptor.Indirect08 |
				DpiParameterExtendedDescriptor.Indirect09 |
				DpiParameterExtendedDescriptor.Indirect10 |
				DpiParameterExtendedDescriptor.Indirect11 |
				DpiParameterExtendedDescriptor.Indirect12 |
				DpiParameterExtendedDescriptor.Indirect13 |
				DpiParameterExtendedDescriptor.Indirect14_ParamSpecific)) != 0;
		}
		#endregion
        
		#region ParameterType

		public static DpiParameterType ParameterType(this DpiParameterDescriptor descriptor)
		{
			byte value;

			// A 5-bit type code: descriptor bits 0–2 are the low bits, and bits 16–17 shifted
			// right by 13 become bits 3–4. Example: low bits 7 with bit 16 set gives 7 | 8 = 15,
			// which maps to Bool_32.
			value = (byte)((uint)descriptor & 0x0007);
			value |= (byte)(((uint)descriptor & 0x30000) >> 13);

			switch (value)
			{
				case (0):
					return DpiParameterType.Bool_8;
				case (1):
					return DpiParameterType.Bool_16;
				case (2):
					return DpiParameterType.Byte;
				case (3):
					return DpiParameterType.Int16;
				case (4):
					return DpiParameterType.Int32;
				case (5):
					return DpiParameterType.Char;
				case (6):
					return DpiParameterType.Single;
				case (15):
					return DpiParameterType.Bool_32;

				// Codes 7–14 and 16–31 fall through to Invalid.
				default:
					return DpiParameterType.Invalid;
			}
		}

		#endregion

		#region GetDataSize

		public static byte GetDataSize(this DpiParameterDescriptor descriptor)
		{
			byte value;

			// Same 5-bit code as ParameterType, turned into a byte width; code 15 gives 4, and any
			// code ParameterType calls Invalid gives 0.
			value = (byte)((uint)descriptor & 0x0007);
			value |= (byte)(((uint)descriptor & 0x30000) >> 13);

			switch (value)
			{
				case (0):
				case (2):
				case (5):
					return 1;
				case (1):
				case (3):
					return 2;
				case (4):
				case (6):
				case (15):
					return 4;

				default:
					return 0;
			}
		}
        
		#endregion

		#region GetSign

		public static string GetSign(this DpiParameterDescriptor descriptor)
		{
			if (descriptor.HasFlag(DpiParameterDescriptor.SignType))
				return Resources.SignedValueDisplayName;
		    
			return Resources.UnsignedValueDisplayName;
		}
		#endregion

		#region IsSelfDefault

		public static bool IsSelfDefault(this IDpiBasicParameterItem parameterItem)
		{
			// The extended flag wins outright. Otherwise the item counts as its own default when
			// its default data is on/off info naming this item's number; with any other default
			// data the comparison uses null.
			if(parameterItem.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.CurrentValueIsDefault))
				return true;
			
			int? defaultParameterNumber = (parameterItem.DefaultInternalData as IDpiParameterOnOffInternalInfo<DpiParameterData>)?.RefParameterInstance;
			return defaultParameterNumber == parameterItem.Number;
		}
		#endregion
    
	}
}
