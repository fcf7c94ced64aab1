using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SELDALOR.Micro800.Motion;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsFeaturePages;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800PageCreator
{
    /// <summary>
    /// Creates the feature page of a controller-tree node: the working configuration objects of
    /// its category (or the module in its slot, or its axis), edited on a page.
    /// </summary>
    public class Micro800PageCreatorFactory
    {
        private static readonly Dictionary<Guid, Guid[]> CategoryObjects = new Dictionary<Guid, Guid[]>
        {
            { SuperTDBConstants.CAT_General, new[] { SuperTDBConstants.GUID_Identify } },
            { SuperTDBConstants.CAT_Memory, new[] { SuperTDBConstants.GUID_MemoryModule } },
            { SuperTDBConstants.CAT_StartupFaults, new[] { SuperTDBConstants.GUID_StatusFile } },
            { SuperTDBConstants.CAT_Serial, new[] { SuperTDBConstants.GUID_SerialPort, SuperTDBConstants.GUID_DF1, SuperTDBConstants.GUID_Modbus, SuperTDBConstants.GUID_ASCII } },
            { SuperTDBConstants.CAT_USB, new[] { SuperTDBConstants.GUID_USB } },
            { SuperTDBConstants.CAT_Ethernet, new[] { SuperTDBConstants.GUID_TCPIP } },
            { SuperTDBConstants.CAT_DateTime, new[] { SuperTDBConstants.GUID_RTCFile } },
            { SuperTDBConstants.CAT_AddressMapping, new[] { SuperTDBConstants.GUID_MODBUSMAP } },
            { SuperTDBConstants.CAT_EmbeddedIO, new[] { SuperTDBConstants.GUID_IOConfig } },
            { SuperTDBConstants.CAT_UP, new[] { SuperTDBConstants.GUID_UPConfig } },
            { SuperTDBConstants.CAT_ExpansionIO, new[] { SuperTDBConstants.GUID_ExpansionIOConfig } },
            { SuperTDBConstants.CAT_Motion, new[] { SuperTDBConstants.GUID_CIPMotion } },
        };

        /// <summary>The page of the node's tag; null when the working configuration has nothing for it.</summary>
        public UserControl CreateCtrlEditor(DeviceInfoTreeTag tag)
        {
            IDeviceInfo device = DeviceInfo.Instance;
            if (tag == null || device == null)
            {
                return null;
            }
            List<object> objects = new List<object>();
            if (tag is DeviceInfoTreeTagUP)
            {
                UniversalPortConfig config = device.FindObject<UniversalPortConfig>(SuperTDBConstants.GUID_UPConfig);
                int slot = ((DeviceInfoTreeTagUP)tag).Slot;
                if (config != null && config.Modules != null && slot < config.Modules.Length)
                {
                    objects.Add(config.Modules[slot]);
                }
            }
            else if (tag is DeviceInfoTreeTagNEO || tag is DeviceInfoTreeTagNEOPage)
            {
                int index = tag is DeviceInfoTreeTagNEO ? ((DeviceInfoTreeTagNEO)tag).Index : ((DeviceInfoTreeTagNEOPage)tag).Index;
                ExpansionIOConfig config = device.FindObject<ExpansionIOConfig>(SuperTDBConstants.GUID_ExpansionIOConfig);
                object module = config == null ? null : config.FindModule((uint)index + 1);
                if (module != null)
                {
                    objects.Add(module);
                }
            }
            else if (tag is DeviceInfoTreeTagAxis || tag is DeviceInfoTreeTagAxisConfig)
            {
                DeviceInfoTreeTagAxis axisTag = tag as DeviceInfoTreeTagAxis ?? ((DeviceInfoTreeTagAxisConfig)tag).Parent;
                CIPMotion motion = device.FindObject<CIPMotion>(SuperTDBConstants.GUID_CIPMotion);
                CIPMotion.Axis axis = motion == null ? null : motion.GetConfiguredAxis(axisTag.AxisLogicalId);
                if (axis != null)
                {
                    objects.Add(axis.Pto);
                }
            }
            else
            {
                Guid[] classIDs;
                if (CategoryObjects.TryGetValue(tag.Category, out classIDs))
                {
                    objects.AddRange(classIDs.SelectMany(id => device.FindObjects(id) ?? new List<ICIPConfigObject>()).Cast<object>());
                }
            }
            if (objects.Count == 0)
            {
                return null;
            }
            return new FeatureConfigPage(objects) { Tag = tag };
        }
    }
}
