/*
 * Describes a host I/O module's catalog as four lists of ushort parameter numbers, split by
 * direction (to drive, to network) and by drive versus option source, plus a byte size. The lists
 * stay mutable until freezing replaces them with read-only views, and the byte size refuses writes
 * once the object is immutable.
 */
using System.Collections.Generic;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.CommIo
{
    public class HsDsiHostIoCatalogData : FreezableBase
    {
        public IList<ushort> ToDriveDrvDatalinks { get; private set; }

        public IList<ushort> ToNetworkDrvDatalinks { get; private set; }

        public IList<ushort> ToDriveOptDatalinks { get; private set; }

        public IList<ushort> ToNetworkOptDatalinks { get; private set; }

        public uint ByteSizeofDatalinks
        {
            get { return m_byteSizeofDatalinks; }
            set
            {
                FailIfImmutable();
                m_byteSizeofDatalinks = value;
            }
        }
        uint m_byteSizeofDatalinks = 0;

        public HsDsiHostIoCatalogData()
        {
            ToDriveDrvDatalinks = new List<ushort>();
            ToNetworkDrvDatalinks = new List<ushort>();
            ToDriveOptDatalinks = new List<ushort>();
            ToNetworkOptDatalinks = new List<ushort>();
        }

        /// <summary>
        /// The list setters are private, so this is the only place the lists are swapped for
        /// read-only views.
        /// </summary>
        protected override void OnFrozen()
        {
            base.OnFrozen();
            ToDriveDrvDatalinks = ToDriveDrvDatalinks.AsReadOnly();
            ToNetworkDrvDatalinks = ToNetworkDrvDatalinks.AsReadOnly();
            ToDriveOptDatalinks = ToDriveOptDatalinks.AsReadOnly();
            ToNetworkOptDatalinks = ToNetworkOptDatalinks.AsReadOnly();
        }

        /// <summary>
        /// Starts from a fresh instance so its lists and byte size are still writable, then copies
        /// entries in order; the clone shares no list with the source.
        /// </summary>
        public override IFreezable CloneUnfrozen()
        {
            HsDsiHostIoCatalogData clone = new HsDsiHostIoCatalogData();
            clone.ToDriveDrvDatalinks.AddRange(ToDriveDrvDatalinks);
            clone.ToNetworkDrvDatalinks.AddRange(ToNetworkDrvDatalinks);
            clone.ToDriveOptDatalinks.AddRange(ToDriveOptDatalinks);
            clone.ToNetworkOptDatalinks.AddRange(ToNetworkOptDatalinks);
            clone.ByteSizeofDatalinks = ByteSizeofDatalinks;
            return clone;
        }
    }
}
