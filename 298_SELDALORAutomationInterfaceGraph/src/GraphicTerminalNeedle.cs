/*
 * Wraps one needle of a panel device on a screen, built from the Needle property list. The needle
 * is addressed by ScreenID, DeviceId and its own ID, so all three must be set before any property
 * call. Reads and writes pass the field's designtime name to the IPVcPanelDevices bridge service.
 */
using SELDALOR.AutomationInterface.GraphicTerminal.Types;
using JALROTIX.PanelDeviceLibrary.MetaObjects;
using JALROTIX.PVcBridgePackage.Interfaces.PanelDevices;

namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    internal class GraphicTerminalNeedle : GraphicTerminalTypeBase, IGraphicTerminalNeedle
    {
        internal GraphicTerminalNeedle()
        {
            LoadInternalPropertyList(typeof(Needle));
        }

        /// <summary>
        /// Together with DeviceId and ID, this locates the needle in every service call.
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

            return service.SetNeedleProperty(ScreenID, DeviceId, ID, propertyName, value);
        }

        public override object GetProperty(string propertyName)
        {
            // Matches PropertyList entries by Name and then uses that entry's DesigntimeName,
            // unlike SetProperty. An unmatched name returns null.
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

            object value = null;
            // The result flag isn't checked, so value is whatever the service returns through out.
            service.GetNeedleProperty(ScreenID, DeviceId, ID, propertyName, out value);

            return value;
        }
    }
}
