/*
 * Wraps one trend pen of a panel device on a screen, built from the TrendPen property list. The
 * pen is addressed by ScreenID, DeviceId and its own ID. Both the get and the set map the display
 * name to its designtime name before calling the IPVcPanelDevices bridge service.
 */
using SELDALOR.AutomationInterface.GraphicTerminal.Types;
using JALROTIX.PanelDeviceLibrary.MetaObjects;
using JALROTIX.PVcBridgePackage.Interfaces.PanelDevices;

namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    internal class GraphicTerminalTrendPen : GraphicTerminalTypeBase, IGraphicTerminalTrendPen
    {
        internal GraphicTerminalTrendPen()
        {
            LoadInternalPropertyList(typeof(TrendPen));
        }

        /// <summary>
        /// Together with DeviceId and ID, this locates the pen, so it must be set before any
        /// property call.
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

            return service.SetTrendPenProperty(ScreenID, DeviceId, ID, propertyName, value);
        }

        public override object GetProperty(string propertyName)
        {
            // Uses the same display-name mapping as SetProperty; an unknown name returns null.
            propertyName = GetDesigntimeNameByDisplayName(propertyName);

            if (propertyName == null)
            {
                return null;
            }

            var service = BridgeServicesProvider.GetBridgeService<IPVcPanelDevices>();

            if (service == null)
            {
                return null;
            }

            object value = null;
            // The result flag isn't checked; value starts as null and holds whatever the service
            // returns through out.
            service.GetTrendPenProperty(ScreenID, DeviceId, ID, propertyName, out value);
            
            return value;
        }
    }
}
