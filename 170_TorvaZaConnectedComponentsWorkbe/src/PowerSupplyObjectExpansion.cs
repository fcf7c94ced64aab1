/*
 * Makes either constructor give the object a structure element of type ExpansionPowerSupply, built
 * on the object's own fixup table with 0 as the last argument, so serialization treats it as a
 * power supply.
 */
using System;
using System.Collections.Generic;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [Serializable()]
    public class PowerSupplyObjectExpansion : IOObjectExpansion
    {
        public PowerSupplyObjectExpansion() : base()
        {
            InitStructElement();
        }

        public PowerSupplyObjectExpansion(IDictionary<String, Object> configData)
            : base(configData)
        {
            InitStructElement();
        }

        private void InitStructElement()
        {
            this.StructElement = new IOObjectStructureElement(this.FixupTable, IOObjectStructureElement.eIOType.ExpansionPowerSupply, 0);
        }
    }
}
