/*
 * Shared base for the per-controller embedded I/O data elements; it holds the owning embedded
 * object and optional controller data and declares the group operations each subclass implements.
 */
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using System;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [Serializable]
    public abstract class EmbeddedIODataElementBase : PacketElement
    {
        protected IMicro800Data ControllerData { get; set; }

        protected IOObjectEmbedded m_Embedded;
        /// <summary>
        /// EmbeddedIODataElement830 uses the filter and latch IDs, and the 810 and 820 elements use
        /// debounce and calibration. The pairs share the values 1 and 2, so an ID has meaning only
        /// for its own subclass.
        /// </summary>
        public const int CONFIG_GROUPS_ID_FILTER = 1;
        public const int CONFIG_GROUPS_ID_LATCH = 2;

        public const int CONFIG_GROUPS_ID_DEBOUNCE = 1;
        public const int CONFIG_GROUPS_ID_CALIBRATION = 2;

        public abstract void Initialize();

        public abstract bool ResetInputGroups(int configGroupsID, int newSize);
        
        public abstract ushort GetInputGroupsCount(int configGroupsID);

        public EmbeddedIODataElementBase() : base(null)
        {

        }

        /// <summary>
        /// Does not restore ControllerData, so after deserialization the ToPacket type checks rely
        /// on the shared DeviceInfo controller alone.
        /// </summary>
        public void PostXmlDeserialization(IOObjectEmbedded embedded)
        {
            fixup_ = embedded.FixupTable;
            m_Embedded = embedded;
        }
        public EmbeddedIODataElementBase(IOObjectEmbedded embedded, IMicro800Data controllerData) : base(embedded.FixupTable)
        {
            ControllerData = controllerData;
            m_Embedded = embedded;
        }
    }
}
