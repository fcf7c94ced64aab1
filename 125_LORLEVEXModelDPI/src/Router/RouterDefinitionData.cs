/*
 * Describes a router definition record: instance count, network text, node-address size, a network
 * descriptor, and minimum and maximum addresses held as byte lists. Scalar setters check
 * FailIfImmutable before writing, freezing replaces both lists with their AsReadOnly results, and
 * cloning builds new lists so the copy can be edited.
 */
using System.Collections.Generic;
using System.Diagnostics;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
namespace LORLEVEX.Model.DPI.Router
{
    public class RouterDefinitionData : RecordInfo
    {
        ushort m_numberOfInstances;
        public ushort NumberOfInstances { [DebuggerStepThrough] get { return m_numberOfInstances; } set { FailIfImmutable(); m_numberOfInstances = value; } }
        string m_networkText = string.Empty;
        public string NetworkText { [DebuggerStepThrough] get { return m_networkText; } set { FailIfImmutable(); m_networkText = value; } }
        IList<byte> m_minAddress = new List<byte>();
        public IList<byte> MinAddress { [DebuggerStepThrough] get { return m_minAddress; } }
        IList<byte> m_maxAddress = new List<byte>();
        public IList<byte> MaxAddress { [DebuggerStepThrough] get { return m_maxAddress; } }
        byte m_sizeOfNetworkNodeAddress;
        public byte SizeOfNetworkNodeAddress { [DebuggerStepThrough] get { return m_sizeOfNetworkNodeAddress; } set { FailIfImmutable(); m_sizeOfNetworkNodeAddress = value; } }
        DpiNetworkDescriptorOptions m_networkDescriptor;
        public DpiNetworkDescriptorOptions NetworkDescriptor { [DebuggerStepThrough] get { return m_networkDescriptor; } set { FailIfImmutable(); m_networkDescriptor = value; } }
        /// <summary>
        /// A null obj, or one of another record type, makes the as-cast yield null and the method
        /// returns false; fields are compared only when recordType includes Database, so without
        /// that flag any two RouterDefinitionData instances compare equal.
        /// </summary>
        public override bool Equals(RecordInfo obj, RecordTypes recordType)
        {
            var otherData = obj as RouterDefinitionData;
            if(otherData.IsNull())
            {
                return false;
            }
            var retVal = true;
            if (recordType.HasFlag(RecordTypes.Database))
            {
                // The address lists are compared with SequenceEqual2, and the remaining scalar
                // fields with ==.
                retVal &= MaxAddress.SequenceEqual2(otherData.MaxAddress);
                retVal &= MinAddress.SequenceEqual2(otherData.MinAddress);
                retVal &= NetworkDescriptor == otherData.NetworkDescriptor;
                retVal &= NetworkText == otherData.NetworkText;
                retVal &= NumberOfInstances == otherData.NumberOfInstances;
                retVal &= SizeOfNetworkNodeAddress == otherData.SizeOfNetworkNodeAddress;
            }
            return retVal;
        }

        public override int GetHashCode()
        {
            // Hashes all six fields whatever record type a later Equals call uses.
            return IntHashAlgorithm.GetHashCode(MaxAddress, MinAddress, NetworkDescriptor, NetworkText, NumberOfInstances, SizeOfNetworkNodeAddress);
        }

        protected override RecordInfo CloneUnfrozenOverride()
        {
            // New List<byte> copies give the clone its own lists even when the source's lists were
            // already replaced by AsReadOnly results in OnFrozen; the string can be shared because
            // strings are immutable.
            return new RouterDefinitionData()
            {
                m_maxAddress = new List<byte>(MaxAddress),
                m_minAddress = new List<byte>(MinAddress),
                NetworkDescriptor = NetworkDescriptor,
                NetworkText = NetworkText,
                NumberOfInstances = NumberOfInstances,
                SizeOfNetworkNodeAddress = SizeOfNetworkNodeAddress
            };
        }
        protected override void OnFrozen()
        {
            // The lists are replaced before base.OnFrozen runs, so the fields already hold the
            // read-only results when the base freezing logic executes.
            m_maxAddress = m_maxAddress.AsReadOnly();
            m_minAddress = m_minAddress.AsReadOnly();
            base.OnFrozen();
        }
    }
}
