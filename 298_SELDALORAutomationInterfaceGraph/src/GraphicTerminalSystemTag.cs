/*
 * Read-only view of one system tag whose properties come from SystemTag. GetProperty fetches the
 * whole tag by ID from the IPVcTagManager bridge service and reads the requested field by
 * reflection. Only reading is overridden in this class.
 */
using SELDALOR.AutomationInterface.GraphicTerminal.Types;
using JALROTIX.CommonLibrary.Runtime.TagManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcTagManager;

namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    internal class GraphicTerminalSystemTag : GraphicTerminalTypeBase, IGraphicTerminalSystemTag
    {
        public GraphicTerminalSystemTag()
        {
            LoadInternalPropertyList(typeof(SystemTag));
        }

        public override object GetProperty(string propertyName)
        {
            // Matches PropertyList by Name and uses that entry's DesigntimeName; unknown names
            // return null.
            var prop = PropertyList.Find(x => x.Name == propertyName);

            if (prop == null)
            {
                return null;
            }

            propertyName = prop.DesigntimeName;

            var bridge = BridgeServicesProvider.GetBridgeService<IPVcTagManager>();
            if (bridge == null)
            {
                return null;
            }

            SystemTag systemTag;

            // The full tag is fetched on every call and then one field is read from it. A failed
            // fetch returns null.
            if (!bridge.GetSystemTag(ID, out systemTag))
            {
                return null;
            }

            // A designtime name that isn't a SystemTag property returns null.
            var info = BridgeServicesProvider.GetDotnetTypeHelper().GetProperty<SystemTag>(propertyName);
            if (info == null)
            {
                return null;
            }

            return info.GetValue(systemTag);
        }
    }
}
