using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.Node
{
    /// <summary>
    /// Represents info about the node often changing on the node.
    /// </summary>
    public class NodeLiveData : NodeRecordInfo
    {
        #region Public Properties

        /// <summary>
        /// Gets the mapping of port to drive ID read from the node.
        /// Key is port and value is ID.
        /// </summary>
        public IDictionary<byte, int> Ports
        {
            get
            {
                return m_ports;
            }
        }

        /// <summary>
        /// Gets/sets (when unfrozen) the primary port.  This is an index into the Ports collection.
        /// </summary>
        public byte PrimaryPort
        {
            get
            {
                return m_primaryPort;
            }

            set
            {
                FailIfImmutable();

                m_primaryPort = value;
            }
        }

        /// <summary>
        /// Gets/sets (when unfrozen) the index of the module(port) that this node is physically connected to.  If unknown, set to null.
        /// </summary>
        public byte? ConnectedPort
        {
            get
            {
                return m_connectedPort;
            }

            set
            {
                FailIfImmutable();

                m_connectedPort = value;
            }
        }

        #endregion

        #region Protected Methods

        /// <inheritdoc />
        protected override bool EqualsOverride(NodeRecordInfo obj, RecordTypes recordType)
        {
            // Any other record type, or null, makes the comparison false.
            var nodeLiveData = obj as NodeLiveData;
            if (nodeLiveData.IsNull())
            {
                return false;
            }

            bool flag = true;

            // Only the Basic record type compares ports; other record types alone compare as
            // equal.
            if (recordType.HasFlag(RecordTypes.ConfigNvsData))
            {
                flag = flag && nodeLiveData.PrimaryPort == PrimaryPort && nodeLiveData.ConnectedPort == ConnectedPort && nodeLiveData.Ports.DictionaryEqual(Ports);
            }

            return flag;
        }

        /// <inheritdoc />
        protected override int GetHashCodeOverride()
        {
            // Ports are sorted by key so two dictionaries with the same entries give the same hash
            // whatever their insertion order, matching the order-free DictionaryEqual test.
            var portsList = new List<KeyValuePair<byte, int>>(m_ports);
            portsList.Sort((kvp1, kvp2) => kvp1.Key.CompareTo(kvp2.Key));

            return IntHashAlgorithm.GetHashCode(
                PrimaryPort,
                ConnectedPort,
                IntHashAlgorithm.GetSequenceHash(portsList));
        }

        /// <inheritdoc />
        protected override RecordInfo CloneUnfrozenOverride()
        {
            // The clone starts unfrozen, so the property setters accept these values.
            var clone = new NodeLiveData
            {
                PrimaryPort = PrimaryPort,
                ConnectedPort = ConnectedPort
            };

            // Entries are copied into the clone's own dictionary so later changes to one never
            // reach the other.
            clone.Ports.AddRange(Ports);

            return clone;
        }

        /// <inheritdoc />
        protected override void OnFrozen()
        {
            base.OnFrozen();

            // After freezing, the ports map is swapped for a read-only wrapper, so adding or
            // removing ports throws.
            m_ports = m_ports.AsReadOnly();
        }

        #endregion

        #region Private

        private IDictionary<byte, int> m_ports = new Dictionary<byte, int>();

        private byte m_primaryPort = 0;

        private byte? m_connectedPort = null;

        #endregion
    }
}
