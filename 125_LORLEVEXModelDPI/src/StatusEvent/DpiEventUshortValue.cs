/*
 * Base for ushort values that belong to a status-event item. It builds each Datum from the number
 * and its current-culture text, and reports a 0 to 65535 range for trending. The owner can replace
 * the description when the language changes.
 */
using System;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.StatusEvent
{
	internal abstract class DpiEventUshortValue : BasicChangingData<ushort, IDpiStatusEventClass>
	{
		private IDpiStatusEventItem m_owner;
		private string m_description;

		public DpiEventUshortValue(IDpiStatusEventItem owner, string pathID, string description)
			: base(owner.Manager, pathID)
		{
			m_owner = owner;
			m_description = description;
		}

		/// <summary>
		/// The owning item calls this after its language data changes, so the description picks up
		/// the new function name.
		/// </summary>
		public void SetLanguageData(string description)
		{
			m_description = description;
		}

		public override Datum<ushort> GetData(ushort value, DateTime utcTimeStamp)
		{
			return new Datum<ushort>(value, value.ToString(CultureInfo.CurrentCulture), value, utcTimeStamp);
		}

		public override string Description
		{
			get { return m_description; }
		}

		public IDpiStatusEventItem Owner
		{
			get { return m_owner; }
		}

		#region ITrendData Members

		public override Datum<ushort> Default
		{
			get { return GetData(0, DateTime.MinValue); }
		}

		public DatumVariantType DataUsage
		{
			get { return DatumVariantType.UInt_64; }
		}

		public Datum Minimum
		{
			get { return GetData(0, DateTime.MinValue); }
		}

		public Datum Maximum
		{
			get { return GetData(65535, DateTime.MinValue); }
		}

		public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
		{
			// The trend value is a 64-bit unsigned integer and the cast keeps only its low 16
			// bits, so 65536 would come back as 0.
			data = GetData((ushort)trendValue.UInt_64, utcTimeStamp);
			return Result.GetSuccessResult();
		}

		#endregion
	}
}
