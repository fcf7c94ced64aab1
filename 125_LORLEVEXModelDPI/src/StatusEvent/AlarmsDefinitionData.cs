/*
 * Holds an alarm count and a list of code and parameter-type pairs as a record that can be
 * compared, hashed, cloned and frozen. Values are filled in while unfrozen. The count setter calls
 * FailIfImmutable before storing, and freezing swaps the list for a read-only view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.StatusEvent
{
	/// <summary>
	/// Records everything contained in the alarm descriptors within the file drive.
	/// </summary>
	public class AlarmsDefinitionData : RecordInfo
	{
		private ushort m_numberOfAlarms;

		public IList<Tuple<ushort, DpiParameterType>> AlarmDataList { get; private set; }

		public ushort NumberOfAlarms
		{
			get { return m_numberOfAlarms; }
			set
			{
				FailIfImmutable();
				m_numberOfAlarms = value;
			}
		}

		public AlarmsDefinitionData()
		{
			AlarmDataList = new List<Tuple<ushort, DpiParameterType>>();
		}

		/// <summary>
		/// Returns false for null or for another record type. Without the Database flag no field is
		/// checked, so any two such records compare equal.
		/// </summary>
		public override bool Equals(RecordInfo obj, RecordTypes recordType)
		{
			AlarmsDefinitionData other = obj as AlarmsDefinitionData;
			if (RefEqualityExtensions.RefEquals(other, null)) return false;

			bool isTheSame = true;
			if (recordType.HasFlag(RecordTypes.Database))
			{
				isTheSame &= NumberOfAlarms == other.NumberOfAlarms;
				isTheSame = isTheSame && AlarmDataList.SequenceEqual(other.AlarmDataList);
			}

			return isTheSame;
		}

		public override int GetHashCode()
		{
			return IntHashAlgorithm.GetHashCode(NumberOfAlarms, IntHashAlgorithm.GetSequenceHash(AlarmDataList));
		}

		protected override RecordInfo CloneUnfrozenOverride()
		{
			// The clone gets its own list holding the same tuples, so it can be filled again
			// without touching this frozen instance.
			return new AlarmsDefinitionData
			{
				NumberOfAlarms = this.NumberOfAlarms,
				AlarmDataList = new List<Tuple<ushort, DpiParameterType>>(AlarmDataList),
			};
		}

		protected override void OnFrozen()
		{
			base.OnFrozen();
			AlarmDataList = AlarmDataList.AsReadOnly();
		}
	}
}
