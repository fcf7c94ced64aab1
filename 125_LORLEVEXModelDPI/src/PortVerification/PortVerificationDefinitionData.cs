/*
 * Definition record for the port verification class; its only stored value is the number of
 * instances the device reports.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.PortVerification
{
	public class PortVerificationDefinitionData : RecordInfo
	{
		#region Variables

		private ushort m_maxInstanceNumber;

		#endregion

		public ushort MaxInstanceNumber
		{
			get
			{
				return m_maxInstanceNumber;
			}
			set
			{
				// The value is stored only after FailIfImmutable has been called.
				FailIfImmutable();
				m_maxInstanceNumber = value;
			}
		}

		public override bool Equals(RecordInfo obj, RecordTypes recordType)
		{
			var data = obj as PortVerificationDefinitionData;
			// Null, or a record of another type, is never equal.
			if (RefEqualityExtensions.RefEquals(data, null))
				return false;

			var super = true;

			// Only the Database record type compares MaxInstanceNumber; for other types, any two
			// of these records count as equal.
			if (recordType.HasFlag(RecordTypes.Database))
			{
				super &= MaxInstanceNumber == data.MaxInstanceNumber;
			}
			return super;
		}

		public override int GetHashCode()
		{
			return IntHashAlgorithm.GetHashCode(MaxInstanceNumber);
		}

		protected override RecordInfo CloneUnfrozenOverride()
		{
			// The clone copies the single field, so it matches this record under every record
			// type.
			return new PortVerificationDefinitionData()
				{
					MaxInstanceNumber = MaxInstanceNumber,
				};
		}
	}
}
