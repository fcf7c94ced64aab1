using System;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.PeripheralPorts
{
    /// <summary>
    /// Live data of one peripheral port; a null AccessLevel means it is not known.
    /// </summary>
    public class PeripheralPortLiveItemData : FreezableBase, IEquatable<PeripheralPortLiveItemData>
    {
        private ushort m_instance;
        private byte? m_accessLevel;

        public ushort Instance
        {
            get { return m_instance; }
            set
            {
                FailIfImmutable();
                m_instance = value;
            }
        }

        public byte? AccessLevel
        {
            get { return m_accessLevel; }
            set
            {
                FailIfImmutable();
                m_accessLevel = value;
            }
        }

        public override IFreezable CloneUnfrozen()
        {
            return new PeripheralPortLiveItemData
            {
                Instance = Instance,
                AccessLevel = AccessLevel
            };
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as PeripheralPortLiveItemData);
        }

        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(Instance, AccessLevel);
        }

        public bool Equals(PeripheralPortLiveItemData other)
        {
            if (other.IsNull())
                return false;

            return Instance == other.Instance && AccessLevel == other.AccessLevel;
        }
    }
}
