/*
 * Presents one memory tag, picked by ID, as a graphic-terminal object whose property list is built
 * from the MemoryTag type. A write maps the display name to its design-time name and hands the
 * value to the bridge's tag manager service. A read fetches the full tag by ID and takes the named
 * property from it by reflection. An unknown name, an absent service or a tag the service cannot
 * find gives false or null.
 */
using System.Reflection;
using Newtonsoft.Json;
using SELDALOR.AutomationInterface.GraphicTerminal.Types;
using JALROTIX.PVcBridgePackage.Interfaces.PVcTagManager;
using JALROTIX.CommonLibrary.Runtime.TagManager;

namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    internal class GraphicTerminalMemoryTag : GraphicTerminalTypeBase, IGraphicTerminalMemoryTag
    {
        public GraphicTerminalMemoryTag()
        {
            LoadInternalPropertyList(typeof (MemoryTag));
        }

        public override bool SetProperty(string propertyName, object value)
        {
            propertyName = GetDesigntimeNameByDisplayName(propertyName);
            if (propertyName == null) return false;

            IPVcTagManager tagManager = BridgeServicesProvider.GetBridgeService<IPVcTagManager>();
            if (tagManager == null) return false;

            return tagManager.SetMemoryTagProperty(ID, propertyName, value);
        }

        public override object GetProperty(string propertyName)
        {
            IGraphicTerminalPropertyInfo propertyInfo = PropertyList.Find(x => x.Name == propertyName);
            if (propertyInfo == null)
                return null;

            propertyName = propertyInfo.DesigntimeName;
            IPVcTagManager tagManager = BridgeServicesProvider.GetBridgeService<IPVcTagManager>();
            if (tagManager == null) return null;

            MemoryTag tag;
            if (!tagManager.GetMemoryTag(ID, out tag)) return null;

            // Reflection goes by the design-time name, which is the MemoryTag property name; if no
            // such property exists, the read returns null.
            PropertyInfo reflectionPropertyInfo = BridgeServicesProvider.GetDotnetTypeHelper().GetProperty<MemoryTag>(propertyName);
            if (reflectionPropertyInfo == null)
                return null;

            return reflectionPropertyInfo.GetValue(tag);
        }
    }
}
