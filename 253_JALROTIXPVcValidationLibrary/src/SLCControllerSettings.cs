/*
 * Holds a controller address together with its per-slot input and output word counts.
 */
using System.Collections.Generic;


namespace JALROTIX.PVcValidationLibrary
{
    public class SLCControllerSettings
    {
        public List<SLCSlotConfigData> listSLCConfigData;
        public string                  controllerAddress;
    }
}
