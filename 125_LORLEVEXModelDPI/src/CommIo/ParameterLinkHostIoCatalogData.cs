#region Using directives

using LORLEVEX.Utilities;

#endregion

namespace LORLEVEX.Model.DPI.CommIo
{
    /// <summary>
    /// Splits datalinks into integer and real sets for each direction, with a data type for input
    /// and output.
    /// </summary>
    public class ParameterLinkHostIoCatalogData : FreezableBase
    {
        private ushort m_dataTypeIn;
        private ushort m_dataTypeOut;
        /// <summary>
        /// Sixteen bits here, so a size above 65535 cannot be held, unlike the 32-bit field in
        /// DpiHostIoCatalogData.
        /// </summary>
        private ushort m_byteSizeofDatalinks;
        private ushort m_firstToDeviceDatalinkInt;
        private ushort m_firstToDeviceDatalinkReal;
        private ushort m_firstToNetworkDatalinkInt;
        private ushort m_firstToNetworkDatalinkReal;

        /// <summary>
        /// Data type of the datalink input
        /// </summary>
        public ushort InDataType
        {
            get { return m_dataTypeIn; }
            set
            {
                FailIfImmutable();
                m_dataTypeIn = value;
            }
        }

        /// <summary>
        /// Data type of the datalink output
        /// </summary>
        public ushort OutDataType
        {
            get { return m_dataTypeOut; }
            set
            {
                FailIfImmutable();
                m_dataTypeOut = value;
            }
        }

        /// <summary>
        /// Byte size of both sets of datalinks (to and from device)
        /// </summary>
        public ushort ByteSizeofDatalinks
        {
            get { return m_byteSizeofDatalinks; }
            set
            {
                FailIfImmutable();
                m_byteSizeofDatalinks = value; 
            }
        }

        /// <summary>
        /// The first to device datalink to read.
        /// </summary>
        public ushort FirstToDeviceDatalinkInt
        {
            get { return m_firstToDeviceDatalinkInt; }
            set
            {
                FailIfImmutable();
                m_firstToDeviceDatalinkInt = value;
            }
        }

        /// <summary>
        /// The first to device real datalink
        /// </summary>
        public ushort FirstToDeviceDatalinkReal
        {
            get { return m_firstToDeviceDatalinkReal; }
            set
            {
                FailIfImmutable();
                m_firstToDeviceDatalinkReal = value;
            }
        }

        /// <summary>
        /// The first to network datalink to read.
        /// </summary>
        public ushort FirstToNetworkDatalinkInt
        {
            get { return m_firstToNetworkDatalinkInt; }
            set
            {
                FailIfImmutable();
                m_firstToNetworkDatalinkInt = value;
            }
        }

        /// <summary>
        /// The first to network real datalink to read.
        /// </summary>
        public ushort FirstToNetworkDatalinkReal
        {
            get { return m_firstToNetworkDatalinkReal; }
            set
            {
                FailIfImmutable();
                m_firstToNetworkDatalinkReal = value;
            }
        }

        /// <summary>
        /// Every one of the seven values must be listed here; an omitted one comes back as zero in
        /// the clone.
        /// </summary>
        public override IFreezable CloneUnfrozen()
        {
            return new ParameterLinkHostIoCatalogData
                       {
                           ByteSizeofDatalinks = ByteSizeofDatalinks,
                           FirstToDeviceDatalinkInt = FirstToDeviceDatalinkInt,
                           FirstToDeviceDatalinkReal = FirstToDeviceDatalinkReal,
                           FirstToNetworkDatalinkInt = FirstToNetworkDatalinkInt,
                           FirstToNetworkDatalinkReal = FirstToNetworkDatalinkReal,
                           InDataType = InDataType,
                           OutDataType = OutDataType
                       };
        }
    }
}
