using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.PeripheralPorts
{
    /// <summary>
    /// Definition of one peripheral port: its instance and the drivers that can serve it.
    /// </summary>
    public class PeripheralPortsDefinitionItemData : FreezableBase, IEquatable<PeripheralPortsDefinitionItemData>
    {
        private ushort m_instance;
        private IList<DriverInfo> m_compatibleDrivers = new List<DriverInfo>();

        public ushort Instance
        {
            get { return m_instance; }
            set
            {
                FailIfImmutable();
                m_instance = value;
            }
        }

        /// <summary>
        /// Filled in place until the item is frozen.
        /// </summary>
        public IList<DriverInfo> CompatibleDrivers
        {
            get { return m_compatibleDrivers; }
        }

        public override IFreezable CloneUnfrozen()
        {
            var clone = new PeripheralPortsDefinitionItemData { Instance = Instance };
            clone.CompatibleDrivers.AddRange(CompatibleDrivers);
            return clone;
        }

        protected override void OnFrozen()
        {
            base.OnFrozen();
            m_compatibleDrivers = m_compatibleDrivers.AsReadOnly();
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as PeripheralPortsDefinitionItemData);
        }

        public bool Equals(PeripheralPortsDefinitionItemData other)
        {
            if (other.IsNull())
                return false;

            return Instance == other.Instance &&
                   CompatibleDrivers.Select(d => Tuple.Create(d.DriverCode, d.AdditionalSlots, d.QuantityLimit))
                                    .SequenceEqual(other.CompatibleDrivers.Select(d => Tuple.Create(d.DriverCode, d.AdditionalSlots, d.QuantityLimit)));
        }

        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(Instance, CompatibleDrivers.Count);
        }
    }
}
