/*
 * Holds a fault count and a list of code and descriptor pairs as a record that can be compared,
 * hashed, cloned and frozen. The count setter calls FailIfImmutable before storing, and freezing
 * swaps the list for a read-only view.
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
	/// Records everything contained in the fault descriptors within a file.
	/// </summary>
	public class FaultsDefinitionData : RecordInfo
	{
		private ushort m_numberOfFaults;

		public ushort NumberOfFaults
		{
			get { return m_numberOfFaults; }
			set
			{
				FailIfImmutable();
				m_numberOfFaults = value;
			}
		}

		public IList<Tuple<ushort, DpiParameterDescriptor>> FaultDataList { get; private set; }

		public FaultsDefinitionData()
		{
			FaultDataList = new List<Tuple<ushort, DpiParameterDescriptor>>();
		}

		public override bool Equals(RecordInfo obj, RecordTypes recordType)
		{
			FaultsDefinitionData other = obj as FaultsDefinitionData;
			if (RefEqualityExtensions.RefEquals(other, null)) return false;

			bool isTheSame = true;
			if (recordType.HasFlag(RecordTypes.Database))
			{
				// Fields are compared only under the Database flag; without it, any non-null
				// FaultsDefinitionData compares equal.
				isTheSame &= NumberOfFaults == other.NumberOfFaults && FaultDataList.SequenceEqual(other.FaultDataList);
			}

			return isTheSame;
		}

		public override int GetHashCode()
		{
			return IntHashAlgorithm.GetHashCode(NumberOfFaults, IntHashAlgorithm.GetSequenceHash(FaultDataList));
		}

		protected override RecordInfo CloneUnfrozenOverride()
		{
			// The clone gets its own list holding the same tuples, so edits to it leave this
			// record's list unchanged.
			return new FaultsDefinitionData
			{
				NumberOfFaults = this.NumberOfFaults,
				FaultDataList = new List<Tuple<ushort, DpiParameterDescriptor>>(FaultDataList),
			};
		}

		protected override void OnFrozen()
		{
			base.OnFrozen();
			FaultDataList = FaultDataList.AsReadOnly();
		}
	}
}
