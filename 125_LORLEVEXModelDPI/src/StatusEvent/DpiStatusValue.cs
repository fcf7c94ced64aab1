/*
 * Pairs a ushort status code with display text and exposes it as a live value of a status-event
 * item. The text comes from the owner's StatusText list, falling back to the code in decimal. It
 * is rebuilt under the value's lock when the language changes.
 */
using System;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.StatusEvent
{
	public struct StatusInfo : IEquatable<StatusInfo>
	{
		private ushort m_code;
		private string m_text;

		public ushort Code
		{
			get { return m_code; }
		}
		public string Text
		{
			get
			{
				// A default-constructed struct has null text, which is reported as an empty
				// string.
				var result = m_text;
				if (result.IsNull()) result = string.Empty;
				return result;
			}
		}

		public StatusInfo(ushort code, string text)
		{
			Guard.ArgumentNotNull(text, "text");
			m_code = code;
			m_text = text;
		}
		public override string ToString()
		{
			return Text;
		}

		public static bool operator==(StatusInfo first, StatusInfo second) { return first.Equals(second);}
		public static bool operator!=(StatusInfo first, StatusInfo second) { return !first.Equals(second);}
		public override bool Equals(object obj)
		{
			if (obj.IsNull()) return false;
			return Equals((StatusInfo) obj);
		}

		public override int GetHashCode()
		{
			return Code;
		}

		/// <summary>
		/// Equality and hashing use only Code, so two values with the same code but different text
		/// count as equal.
		/// </summary>
		public bool Equals(StatusInfo other)
		{
			return Code == other.Code;
		}
	}

	internal class DpiStatusValue : BasicChangingData<StatusInfo, IDpiStatusEventClass>, IDpiStatusValue
	{
		public DpiStatusValue(IDpiStatusEventItem owner, string pathID)
			: base(owner.Manager, pathID)
		{
			Owner = owner;
		}

		public DatumVariantType DataUsage
		{
			get { return DatumVariantType.UInt_64; }
		}
		public override Datum<StatusInfo> Default
		{
			get { return GetData(GetInfo(0), DateTime.MinValue); }
		}

		public override string Description
		{
			get { return Resources.Desc_StatusText; }
		}

		public Datum Maximum
		{
			get { return GetData(GetInfo(UInt16.MaxValue), DateTime.MinValue); }
		}

		public Datum Minimum
		{
			get { return GetData(GetInfo(0), DateTime.MinValue); }
		}

		public IDpiStatusEventItem Owner { get; private set; }

		public override Datum<StatusInfo> GetData(StatusInfo value, DateTime utcTimeStamp)
		{
			return new Datum<StatusInfo>(value, value.Text, value.Code, utcTimeStamp);
		}

		public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
		{
			data = GetData(GetInfo((ushort)trendValue.UInt_64), utcTimeStamp);
			return Result.GetSuccessResult();
		}

		public StatusInfo GetInfo(ushort code)
		{
			string translated;
			// For code 2 with three status texts, the third text is used; for code 7 with three
			// texts, the result is "7".
			if (!Owner.StatusText.TryGetAtReadOnly(code, out translated))
			{
				translated = code.ToString(CultureInfo.CurrentCulture);
			}
			return new StatusInfo(code, translated);
		}

		public void SetLanguageData()
		{
			lock (SyncRoot)
			{
				// Keeps the current code and timestamp and re-derives only the text, so that just
				// the wording follows the new language.
				var oldData = Data.Value;
				Data = GetData(GetInfo(oldData.Code), Data.UtcTimeStamp);
			}
		}

		public override bool IsSupported
		{
			get
			{
				// With version 0, only instance 1 has a status; with any other version, an item
				// needs at least one status text. In both cases the base check must also pass.
				if (Manager.DefinitionData.Version != Math2.Version0)
				{
					if (Owner.StatusText.Count == 0) return false;
				}
				else
				// this is version 0
				{
					if (Owner.Instance != 1) return false;
				}

				return base.IsSupported;
			}
		}
	}
}
