/*
 * Contract for a bindable, sortable table of Modbus server mappings that can be initialized,
 * pruned of empty maps, sorted and given VAs.
 */
using System;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    public interface IMBAddrMapTable
    {
        void InitializeMapping();

        SortableBindingList<ModbusServerMapping> MappingTable { get; }

        void RemoveEmptyMap();

        void SortMapEntries();

        void UpdateVA(ModbusServerMapping mappingItem, UInt32 vaAddress);
    }
}
