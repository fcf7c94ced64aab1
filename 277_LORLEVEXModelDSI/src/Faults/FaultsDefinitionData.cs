/*
 * Definition record that holds the size of the fault buffer. The setter is blocked once the record
 * is frozen. Equals compares the size only when the Database record type is requested, and
 * CloneUnfrozenOverride copies the size into a new editable record.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using RecordInfo = LORLEVEX.Model.Core.RecordInfo;

namespace LORLEVEX.Model.DSI.Faults
{
    public class FaultsDefinitionData : RecordInfo
    {
        ushort m_sizeOfFaultBuffer = 0;
        public ushort SizeOfFaultBuffer
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_sizeOfFaultBuffer; }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                FailIfImmutable();
                m_sizeOfFaultBuffer = value;
            }
        }

        public override bool Equals(RecordInfo obj, RecordTypes recordType)
        {
            var temp = obj as FaultsDefinitionData;
            // A null argument or a record of another type is never equal.
            if (temp.RefEquals(null)) return false;

            bool rc = true;

            // Without the Database flag, no field is compared, so two FaultsDefinitionData with
            // sizes 4 and 8 still count as equal.
            if (recordType.HasFlag(RecordTypes.Database))
            {
                rc &= SizeOfFaultBuffer == temp.SizeOfFaultBuffer;
            }
            return rc;
        }

        public override int GetHashCode()
        {
            // The hash always includes the size, even though Equals compares it only for Database.
            return IntHashAlgorithm.GetHashCode(SizeOfFaultBuffer);
        }

        protected override RecordInfo CloneUnfrozenOverride()
        {
            return new FaultsDefinitionData()
            {
                SizeOfFaultBuffer = this.SizeOfFaultBuffer
            };
        }

        protected override void OnFrozen()
        {
            // Adds nothing to the base freezing behaviour.
            base.OnFrozen();
        }
    }
}
