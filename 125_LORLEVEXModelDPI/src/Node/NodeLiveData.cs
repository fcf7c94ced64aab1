/*
 * Live port information recorded for a node: a port map, the primary and connected ports, the
 * ports in boot mode, and whether the connected port is real. Setters fail once the record is
 * frozen, and freezing turns both collections read-only. Equality compares these fields only when
 * the requested record types include configuration data, while the hash covers all five fields in
 * every case.
 */
using Ra = LORLEVEX.Model.Core;
using System;
using System.Collections.Generic;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Node
{
    public class NodeLiveData : Ra.NodeRecordInfo
    {
        private IDictionary<int, Tuple<Int32, Int32>> m_ports =
            new Dictionary<Int32, Tuple<Int32, Int32>>();
        private int m_primaryPort;
        /// <summary>
        /// Starts at -1, unlike the primary port, which starts at 0.
        /// </summary>
        private int m_connectedPort = -1;
        private ISet<Int32> m_bootModePorts = new HashSet<Int32>();
        private bool m_connectedPortIsReal;

        public IDictionary<Int32, Tuple<Int32, Int32>> Ports => this.m_ports;

        public Int32 PrimaryPort
        {
            get => this.m_primaryPort;
            set
            {
                base.FailIfImmutable();
                this.m_primaryPort = value;
            }
        }

        public Int32 ConnectedPort
        {
            get => this.m_connectedPort;
            set
            {
                base.FailIfImmutable();
                this.m_connectedPort = value;
            }
        }

        public ISet<Int32> BootModePorts => this.m_bootModePorts;

        public Boolean ConnectedPortIsReal
        {
            get => this.m_connectedPortIsReal;
            set
            {
                base.FailIfImmutable();
                this.m_connectedPortIsReal = value;
            }
        }

        protected override bool EqualsOverride(Ra.NodeRecordInfo obj, Ra.RecordTypes recordTypes)
        {
            var other = obj as NodeLiveData;
            if (other.IsNull())
            {
                return false;
            }

            var answer = true;
            // Without the configuration flag, none of the fields are compared, so any two
            // NodeLiveData records count as equal.
            if (recordTypes.HasFlag(Ra.RecordTypes.ConfigNvsData))
            {
                answer &= other.PrimaryPort == this.PrimaryPort;
                answer &= other.ConnectedPort == this.ConnectedPort;
                // Ports compare as dictionaries and boot-mode ports as sets, so insertion order
                // does not affect the result.
                answer &= other.Ports.DictionaryEqual(this.Ports);
                answer &= other.BootModePorts.SetEquals(this.BootModePorts);
                answer &= other.ConnectedPortIsReal == this.ConnectedPortIsReal;
            }

            return answer;
        }

        protected override int GetHashCodeOverride()
        {
            return IntHashAlgorithm.GetHashCode(
                IntHashAlgorithm.GetSequenceHash(this.m_ports),
                this.m_primaryPort,
                this.m_connectedPort,
                IntHashAlgorithm.GetSequenceHash(this.m_bootModePorts),
                this.m_connectedPortIsReal);
        }

        protected override Ra.RecordInfo CloneUnfrozenOverride()
        {
            var answer = new NodeLiveData
            {
                PrimaryPort = this.PrimaryPort,
                ConnectedPort = this.ConnectedPort,

                ConnectedPortIsReal = this.ConnectedPortIsReal
            };
            // The collections are filled after construction because they are exposed only through
            // getters; the tuple values are shared and, being immutable, cannot diverge between
            // the two records.
            answer.Ports.AddRange(this.Ports);
            answer.BootModePorts.AddRange(this.BootModePorts);
            return answer;
        }

        protected override void OnFrozen()
        {
            base.OnFrozen();
            // After this, callers of Ports and BootModePorts get the read-only wrappers instead of
            // the writable collections.
            this.m_ports = this.m_ports.AsReadOnly();
            this.m_bootModePorts = this.m_bootModePorts.AsReadOnly();
        }
    }
}
