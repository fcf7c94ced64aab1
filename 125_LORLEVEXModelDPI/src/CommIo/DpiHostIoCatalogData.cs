#region Using directives

using LORLEVEX.Utilities;

#endregion

namespace LORLEVEX.Model.DPI.CommIo
{
    /// <summary>
    /// Each setter calls FailIfImmutable, so values can only be assigned before the object is
    /// frozen; clone first to change them.
    /// </summary>
    public class DpiHostIoCatalogData : FreezableBase
    {
        private ushort m_firstToDriveDatalink;
        private ushort m_firstToNetworkDatalink;
        /// <summary>
        /// Stored as a 32-bit count, unlike the 16-bit byte size in ParameterLinkHostIoCatalogData.
        /// </summary>
        private uint m_byteSizeofDatalinks;

        /// <summary>
        /// The first to device datalink to read.
        /// </summary>
        public ushort FirstToDeviceDatalink
        {
            get { return m_firstToDriveDatalink; }
            set
            {
                FailIfImmutable();
                m_firstToDriveDatalink = value;
            }
        }

        /// <summary>
        /// The first to network datalink to read.
        /// </summary>
        public ushort FirstToNetworkDatalink
        {
            get { return m_firstToNetworkDatalink; }
            set
            {
                FailIfImmutable();
                m_firstToNetworkDatalink = value; 
            }
        }

        /// <summary>
        /// Byte size of both sets of datalinks (to and from device)
        /// </summary>
        public uint ByteSizeofDatalinks
        {
            get { return m_byteSizeofDatalinks; }
            set
            {
                FailIfImmutable();
                m_byteSizeofDatalinks = value;
            }
        }

        /// <summary>
        /// Assigns through the public setters, which is allowed because the new instance starts
        /// unfrozen.
        /// </summary>
        public override IFreezable CloneUnfrozen()
        {
            return new DpiHostIoCatalogData
            {
                FirstToDeviceDatalink = FirstToDeviceDatalink,
                FirstToNetworkDatalink = FirstToNetworkDatalink,
                ByteSizeofDatalinks = ByteSizeofDatalinks
            };
        }
    }
}
