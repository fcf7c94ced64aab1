/*
 * Definition record for a config object, holding the class descriptor, the instance-1 descriptor
 * and the order-dependent block data. Each setter fails once the record is frozen. Equality takes
 * a record-type mask and compares content only when ConfigNvsData is in it.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Config
{
    public class ConfigDefinitionData : RecordInfo
    {

        private DpiConfigClassDescriptor m_descriptor;
        private DpiConfigInstanceDescriptor m_instance1Descriptor;
        private DpiConfigBlockData m_orderDependentInfo;

        public DpiConfigClassDescriptor Descriptor
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_descriptor; }
            set
            {
                this.FailIfImmutable();
                m_descriptor = value;
            }
        }

        public DpiConfigInstanceDescriptor Instance1Descriptor
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_instance1Descriptor; }
            set
            {
                this.FailIfImmutable();
                m_instance1Descriptor = value;
            }
        }

        public DpiConfigBlockData OrderDependentInfo
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_orderDependentInfo; }
            set
            {
                this.FailIfImmutable();
                m_orderDependentInfo = value;
            }
        }

        public override bool Equals(RecordInfo obj, RecordTypes recordType)
        {
            ConfigDefinitionData data = obj as ConfigDefinitionData;

            // A null argument, or a RecordInfo of another type, is never equal.
            if (data.IsNull())
            {
                return false;
            }

            bool result = true;
            // Without the ConfigNvsData flag, no field is compared, so any two
            // ConfigDefinitionData instances count as equal.
            if (recordType.HasFlag(RecordTypes.ConfigNvsData))
            {
                result &= m_descriptor == data.m_descriptor
                    && m_instance1Descriptor == data.m_instance1Descriptor
                    && object.Equals(m_orderDependentInfo, data.m_orderDependentInfo);
            }
            return result;
        }

        /// <summary>
        /// The hash uses all three fields whatever mask Equals was given. Records that are equal
        /// under ConfigNvsData therefore hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(
                m_descriptor,
                m_instance1Descriptor,
                m_orderDependentInfo);
        }

        /// <summary>
        /// Assigns the same three field values to the new, unfrozen record without cloning the
        /// block data.
        /// </summary>
        protected override RecordInfo CloneUnfrozenOverride()
        {
            return new ConfigDefinitionData
            {
                m_descriptor = m_descriptor,
                m_instance1Descriptor = m_instance1Descriptor,
                m_orderDependentInfo = m_orderDependentInfo,
            };
        }
    }
}
