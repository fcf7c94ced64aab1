/*
 * Holds a parameter item's text value (such as its name) as changing string data whose default is
 * a replaceable offline value. Construction seeds that offline value with an empty string;
 * ReInitLanguage swaps it in and resets the current data to it. Writes notify the owning item's
 * any-instance data, just as the internal value does. The class is also exposed through the
 * StdDrive text-value interface.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.BasicParameters
{
	/// <summary>
	/// Data for setting/getting a basic parameter (string).
	/// </summary>
	internal class DpiBasicParameterText : BasicChangingData<string, IDpiBasicParametersClass>,
		IDpiBasicParameterText
	{
		IDpiBasicParameterItem m_item;
		private string m_description;

		public DpiBasicParameterText(IDpiBasicParameterItem parItem, string pathID, string description)
			: base(parItem.Manager, pathID)
		{
			m_item=parItem;
			m_description = description;

			// OfflineValue must be set here because Default returns it; without it Default would
			// be null.
			OfflineValue = GetData(string.Empty, DateTime.MinValue);
		}

		public void ReInitLanguage(Datum<string> offlineValue)
		{
			OfflineValue = offlineValue;
			// Data is reset to the new default with a MinValue timestamp.
			Data=Default.ChangeTime(DateTime.MinValue);
		}

		public IDpiBasicParameterItem ParameterItem
		{
			[DebuggerStepThrough]
			get { return m_item; }
		}

		public Datum<string> OfflineValue
		{
			get;
			set;
		}

		public override Datum<string> GetData(string value, DateTime utcTimeStamp)
		{
			// The string is both the value and its display text.
			return new Datum<string>(value, value, utcTimeStamp);
		}

		public override string Description
		{
			get { return m_description; }
		}

		public override Datum<string> Default
		{
			get
			{
				return OfflineValue;
			}
		}

		public override bool SetData(Datum data, UpdatedDataSet updater)
		{
			bool changed = base.SetData(data, updater);
			// Called on every write, changed or not, with the changed flag passed on.
			ParameterItem.AnyInstanceData.InstanceValueUpdated(changed, data.UtcTimeStamp, updater);
			return changed;
		}

		#region IDpiBasicParameterText Members

		public DatumVariantType DataUsage
		{
			get { return DatumVariantType.StringOnly; }
		}

		public Datum Minimum
		{
			// Text has no range; Minimum and Maximum are fresh empty datums on every call.
			get { return new Datum<string>(String.Empty, String.Empty, DateTime.MinValue); }
		}

		public Datum Maximum
		{
			get { return new Datum<string>(String.Empty, String.Empty, DateTime.MinValue); }
		}

		public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
		{
			// String data has no trend representation, so this always fails and sets data to null.
			data=null;
			return new Result("try get data doesn't work for string data types.",
				Properties.Resources.UnableToGetData_Header,
				string.Format(CultureInfo.CurrentCulture, Properties.Resources.UnableToGetData_Message, Description));
		}

		#endregion

		#region IStdDriveParameterData Members

		IStdDriveParameterItem IStdDriveParameterTextValue.ParameterItem
		{
			[DebuggerStepThrough]
			get { return ParameterItem; }
		}

		IStdDriveParameterClass IStdDriveParameterTextValue.Manager
		{
			get { return this.Manager; }
		}

		#endregion

		public override string ToString()
		{
			// Shows the offline value, not the current Data.
			return OfflineValue.String;
		}
	}
}
