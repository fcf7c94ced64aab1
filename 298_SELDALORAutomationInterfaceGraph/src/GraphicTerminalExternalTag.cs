/*
 * Presents one external tag, picked by ID, as a graphic-terminal object whose property list is
 * built from the ExternalTag type. Writes turn the display name into its design-time name and pass
 * the value to the bridge's tag manager service. Reads fetch the whole tag by ID and take the
 * property off it by reflection. An unknown name, a missing service or a failed lookup gives false
 * or null.
 */
using System.Reflection;
using Newtonsoft.Json;
using SELDALOR.AutomationInterface.GraphicTerminal.Types;
using JALROTIX.PVcBridgePackage.Interfaces.PVcTagManager;
using JALROTIX.CommonLibrary.Runtime.TagManager;

namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    internal class GraphicTerminalExternalTag : GraphicTerminalTypeBase, IGraphicTerminalExternalTag
    {
        public GraphicTerminalExternalTag()
        {
            LoadInternalPropertyList(typeof (ExternalTag));
        }

        public override bool SetProperty(string propertyName, object value)
        {
            propertyName = GetDesigntimeNameByDisplayName(propertyName);
            if (propertyName == null) return false;

            IPVcTagManager tagManager = BridgeServicesProvider.GetBridgeService<IPVcTagManager>();
            if (tagManager == null) return false;

            return tagManager.SetExternalTagProperty(ID, propertyName, value);
        }

        public override object GetProperty(string propertyName)
        {
            IGraphicTerminalPropertyInfo propertyInfo = PropertyList.Find(x => x.Name == propertyName);
            if (propertyInfo == null)
                return null;

            propertyName = propertyInfo.DesigntimeName;
            IPVcTagManager tagManager = BridgeServicesProvider.GetBridgeService<IPVcTagManager>();
            if (tagManager == null) return null;

            ExternalTag tag;
            if (!tagManager.GetExternalTag(ID, out tag)) return null;

            // The lookup uses the design-time name because that is the name of the property on
            // ExternalTag; a name with no matching property returns null.
            PropertyInfo reflectionPropertyInfo = BridgeServicesProvider.GetDotnetTypeHelper().GetProperty<ExternalTag>(propertyName);
            if (reflectionPropertyInfo == null)
                return null;

            return reflectionPropertyInfo.GetValue(tag);
        }
    }
}
