/*
 * Wraps one state of a panel device on a screen, built from the State property list. The state is
 * addressed by ScreenID, DeviceId and its own ID, which must all be set before property calls.
 * Reads and writes pass the field's designtime name to the IPVcPanelDevices bridge service.
 */
using SELDALOR.AutomationInterface.GraphicTerminal.Types;
using JALROTIX.PanelDeviceLibrary.MetaObjects;
using JALROTIX.PVcBridgePackage.Interfaces.PanelDevices;

namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    internal class GraphicTerminalState : GraphicTerminalTypeBase, IGraphicTerminalState
    {
        internal GraphicTerminalState()
        {
            LoadInternalPropertyList(typeof(State));
        }

        /// <summary>
        /// Together with DeviceId and ID, this locates the state in every service call.
        /// </summary>
        public int ScreenID { get; set; }

        public int DeviceId { get; set; }

        public override bool SetProperty(string propertyName, object value)
        {
            propertyName = GetDesigntimeNameByDisplayName(propertyName);

            if (propertyName == null)
            {
                return false;
            }

            var service = BridgeServicesProvider.GetBridgeService<IPVcPanelDevices>();

            if (service == null)
            {
                return false;
            }

            return service.SetStateProperty(ScreenID, DeviceId, ID, propertyName, value);
        }

        public override object GetProperty(string propertyName)
        {
            // Matches PropertyList entries by Name and uses that entry's DesigntimeName. An
            // unmatched name returns null before the service is looked up.
            var info = PropertyList.Find(x => x.Name == propertyName);

            if (info == null)
            {
                return null;
            }

            propertyName = info.DesigntimeName;

            var service = BridgeServicesProvider.GetBridgeService<IPVcPanelDevices>();

            if (service == null)
            {
                return null;
            }

            object value;

            // A false result yields null instead of the out value.
            if (!service.GetStateProperty(ScreenID, DeviceId, ID, propertyName, out value))
            {
                return null;
            }

            return value;   
        }
    }
}
