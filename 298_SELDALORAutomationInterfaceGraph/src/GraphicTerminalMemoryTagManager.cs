/*
 * Mirrors the memory tags held by the bridge's tag manager service as a list of child objects.
 * LoadChildren empties the list and adds one child per tag the service returns. CreateMemoryTag
 * first registers a default MemoryTag with the service and wraps only the ID it hands back.
 * DeleteMemoryTag first asks the service to delete the tag and removes the child only on a success
 * flag. Every child reuses this manager's BridgeServicesProvider.
 */
using System.Collections.Generic;
using System.ComponentModel;
using SELDALOR.AutomationInterface.GraphicTerminal.Types;
using JALROTIX.PVcBridgePackage.Interfaces.PVcTagManager;
using JALROTIX.CommonLibrary.Runtime.TagManager;

namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    internal class GraphicTerminalMemoryTagManager : GraphicTerminalTypeBase, IGraphicTerminalMemoryTagManager
    {
        [Description("CreateChild")]
        public IGraphicTerminalMemoryTag CreateMemoryTag()
        {
            IPVcTagManager tagManager = BridgeServicesProvider.GetBridgeService<IPVcTagManager>();
            if (tagManager == null) return null;

            MemoryTag tag = new MemoryTag();
            int id;
            // The child needs the ID assigned by the service, so nothing is wrapped or added to
            // Children unless the add succeeds.
            if (!tagManager.AddMemoryTag(tag, out id)) return null;

            var child = new GraphicTerminalMemoryTag { ID = id, BridgeServicesProvider = this.BridgeServicesProvider };
            child.LoadChildren();
            Children.Add(child);
            return child;
        }

        public bool DeleteMemoryTag(IGraphicTerminalMemoryTag iTag)
        {
            var tagObject = iTag as GraphicTerminalMemoryTag;
            if (tagObject == null) return false;

            IPVcTagManager tagManager = BridgeServicesProvider.GetBridgeService<IPVcTagManager>();
            if (tagManager == null) return false;

            // The service deletes a list of IDs and returns one flag per ID, so a one-item list is
            // sent and only its first flag is checked.
            var idList = new List<int>() { tagObject.ID };
            List<bool> returnList;
            tagManager.DeleteMemoryTags(idList, out returnList);

            if (returnList.Count >= 1 && returnList[0])
            {
                Children.Remove(tagObject);
                return true;
            }

            return false;
        }

        public override bool LoadChildren()
        {
            Children.Clear();
            IPVcTagManager tagManager = BridgeServicesProvider.GetBridgeService<IPVcTagManager>();
            if (tagManager == null) return false;

            List<MemoryTag> tagList;
            if (!tagManager.GetMemoryTags(out tagList))
                return false;

            foreach (MemoryTag tag in tagList)
            {
                var child = new GraphicTerminalMemoryTag { ID = tag.Id, BridgeServicesProvider = this.BridgeServicesProvider };
                child.LoadChildren();
                Children.Add(child);
            }

            return true;
        }
    }
}
