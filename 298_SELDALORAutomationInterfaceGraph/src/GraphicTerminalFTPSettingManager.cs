/*
 * Exposes FTP settings as named properties by turning a display name into its design-time name and
 * passing reads and writes to the settings bridge service fetched on each call. An unknown name, a
 * missing bridge service or a failed bridge call yields null or false instead of an exception.
 */
namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    using PVcBridgePackage.Interfaces;
    using SELDALOR.AutomationInterface.GraphicTerminal.Types;
    using JALROTIX.CommonLibrary.Runtime.SettingsManager;

    internal class GraphicTerminalFTPSettingManager : GraphicTerminalTypeBase, IGraphicTerminalFTPSettingManager
    {
        public GraphicTerminalFTPSettingManager()
        {
            this.LoadInternalPropertyList(typeof(FTPSettings));
        }

        public override object GetProperty(string propertyName)
        {
            // The design-time name, not the display name, is what the bridge receives.
            propertyName = this.GetDesigntimeNameByDisplayName(propertyName);
            if (propertyName == null)
            {
                return null;
            }

            var bridge = BridgeServicesProvider.GetBridgeService<IPVcSettingsManager>();
            if (bridge == null)
            {
                return null;
            }

            // A failed read also returns null, so callers cannot tell it apart from a stored null
            // value.
            if (!bridge.GetFTPProperty(propertyName, out var value))
            {
                return null;
            }

            return value;
        }

        public override bool SetProperty(string propertyName, object value)
        {
            propertyName = this.GetDesigntimeNameByDisplayName(propertyName);
            if (propertyName == null)
            {
                return false;
            }

            var bridge = BridgeServicesProvider.GetBridgeService<IPVcSettingsManager>();
            if (bridge == null)
            {
                return false;
            }

            // The bridge's own success flag is returned unchanged.
            return bridge.SetFTPProperty(propertyName, value);
        }
    }
}
