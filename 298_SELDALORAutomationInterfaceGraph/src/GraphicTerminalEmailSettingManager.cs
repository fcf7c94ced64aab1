/*
 * Exposes the email settings as named properties. The constructor builds the property list from
 * EmailSettings. Each get or set maps the display name to its designtime name and forwards the
 * call to the IPVcSettingsManager bridge service. An unknown name, a missing service or a failed
 * read yields null or false.
 */
using SELDALOR.AutomationInterface.GraphicTerminal.Types;
using JALROTIX.CommonLibrary.Runtime.SettingsManager;
using PVcBridgePackage.Interfaces;

namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    internal class GraphicTerminalEmailSettingManager : GraphicTerminalTypeBase, IGraphicTerminalEmailSettingManager
    {
        public GraphicTerminalEmailSettingManager()
        {
            LoadInternalPropertyList(typeof(EmailSettings));
        }

        public override object GetProperty(string propertyName)
        {
            // An unknown display name returns null before the service is looked up.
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

            // A false result from the service yields null and discards the out value.
            if (!service.GetEmailProperty(propertyName, out value))
            {
                return null;
            }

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

            // The service's own success flag is returned unchanged.
            return service.SetEmailProperty(propertyName, value);
        }
    }
}
