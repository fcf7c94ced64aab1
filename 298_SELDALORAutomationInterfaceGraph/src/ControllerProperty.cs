/*
 * Lists the controller fields that GraphicTerminalController loads as its property list. Each
 * property name is the key passed to the comm setting manager, and each Description attribute
 * holds the name shown for that field.
 */
using System;
using SELDALOR.AutomationInterface.GraphicTerminal.Types;

namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    struct ControllerProperty
    {
        [System.ComponentModel.Description("Name")]
        public System.Collections.Generic.List<string> Device_Name { get; set; }

        [System.ComponentModel.Description("Controller Type")]
        public System.Collections.Generic.List<string> Device_ModelInfo_Model { get; set; }

        [System.ComponentModel.Description("Address")]
        public System.Collections.Generic.List<string> Device_ID { get; set; }

        [System.ComponentModel.Description("Description")]
        public System.Collections.Generic.List<string> Device_CHMIDeviceDesc_value { get; set; }
    }
}
