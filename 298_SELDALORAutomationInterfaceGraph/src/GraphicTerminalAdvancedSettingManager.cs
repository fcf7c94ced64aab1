/*
 * Exposes the runtime application settings as named properties. The constructor builds the
 * property list from ApplicationConfigService. GetProperty and SetProperty first map the caller's
 * display name to its designtime name, then forward the read or write to the IPVcSettingsManager
 * bridge service. Both methods return null or false when the name is unknown or the service is
 * unavailable.
 */
using SELDALOR.AutomationInterface.GraphicTerminal.Types;
using JALROTIX.CommonLibrary.Runtime.SettingsManager;
using PVcBridgePackage.Interfaces;

namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    internal class GraphicTerminalAdvancedSettingManager : GraphicTerminalTypeBase, IGraphicTerminalAdvancedSettingManager
    {
        public GraphicTerminalAdvancedSettingManager()
        {
            LoadInternalPropertyList(typeof(ApplicationConfigService));
        }

        public override object GetProperty(string propertyName)
        {
            // An unknown display name maps to null and ends the call before the service is looked
            // up.
            propertyName = GetDesigntimeNameByDisplayName(propertyName);

            if (propertyName == null)
            {
                return null;
            }

            var service = BridgeServicesProvider.GetBridgeService<IPVcSettingsManager>();

            if (service == null)
            {
                return null;
            }

            object value;

            // The service's success flag isn't checked, so the result is whatever the service
            // places in value.
            service.GetRuntimeProperty(propertyName, out value);

            return value;
        }

        public override bool SetProperty(string propertyName, object value)
        {
            propertyName = GetDesigntimeNameByDisplayName(propertyName);

            if (propertyName == null)
            {
                return false;
            }

            var service = BridgeServicesProvider.GetBridgeService<IPVcSettingsManager>();

            if (service == null)
            {
                return false;
            }

            return service.SetRuntimeProperty(propertyName, value);
        }
    }
}
