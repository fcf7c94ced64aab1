/*
 * Wraps one controller entry from a JSON device description, identified by its name, and routes
 * property reads and writes through the shared GraphicTerminalCommSettingManager. The name is the
 * key for every manager call. A successful write to Device_Name therefore also updates Name, so
 * later calls reach the renamed controller.
 */
using Newtonsoft.Json.Linq;
using SELDALOR.AutomationInterface.GraphicTerminal.Types;
using JALROTIX.CommonLibrary.Runtime.SecurityManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcSecurityManager;

namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    internal class GraphicTerminalController : GraphicTerminalTypeBase, IGraphicTerminalController
    {
        public string Name { get; set; }

        private GraphicTerminalCommSettingManager Manager { get; set; }

        /// <summary>
        /// A missing dev, Device or Device.Name node leaves Name empty instead of throwing.
        /// </summary>
        internal GraphicTerminalController(JToken dev, GraphicTerminalCommSettingManager manager)
        {
            if (dev == null || dev["Device"] == null || dev["Device"]["Name"] == null)
            {
                Name = "";
            }
            else
            {
                Name = dev["Device"]["Name"].ToString();
            }

            Manager = manager;

            // Clearing first means the list holds only the fields loaded from ControllerProperty.
            InternalPropertyList.Clear();
            LoadInternalPropertyList(typeof(ControllerProperty));
        }

        public override object GetProperty(string propertyName)
        {
            propertyName = GetDesigntimeNameByDisplayName(propertyName);
            
            if (propertyName == null)
            {
                return null;
            }

            string value;

            // The manager's result isn't checked; the returned string is whatever it places in
            // value.
            Manager.GetControllerProperty(Name, propertyName, out value);

            return value;
        }

        public override bool SetProperty(string propertyName, object value)
        {
            propertyName = GetDesigntimeNameByDisplayName(propertyName);

            if (propertyName == null)
            {
                return false;
            }

            // value is turned into text, so a null value throws here.
            if (!Manager.SetControllerProperty(Name, propertyName, value.ToString()))
            {
                return false;
            }

            // Name changes only after the manager accepted the write. For example, setting
            // Device_Name to PLC2 makes later calls use PLC2, which keeps Name matching the stored
            // entry.
            if (propertyName == "Device_Name")
            {
                Name = value.ToString();
            }

            return true;
        }
    }
}
