/*
 * Keeps the list of external-tag objects in step with the external tags held by the bridge's tag
 * manager service. LoadChildren clears the list and rebuilds one child per tag the service
 * returns. Creating adds a default ExternalTag to the service first and wraps only the ID it
 * assigns. Deleting asks the service first and drops the child only when the service reports
 * success. Every child shares this manager's BridgeServicesProvider.
 */
using System.Collections.Generic;
using System.ComponentModel;
using SELDALOR.AutomationInterface.GraphicTerminal.Types;
using JALROTIX.PVcBridgePackage.Interfaces.PVcTagManager;
using JALROTIX.CommonLibrary.Runtime.TagManager;

namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    internal class GraphicTerminalExternalTagManager : GraphicTerminalTypeBase, IGraphicTerminalExternalTagManager
    {
        [Description("CreateChild")]
        public IGraphicTerminalExternalTag CreateExternalTag()
        {
            IPVcTagManager tagManager = BridgeServicesProvider.GetBridgeService<IPVcTagManager>();
            if (tagManager == null) return null;

            ExternalTag tag = new ExternalTag();
            int id;
            // The ID comes from the service, so the child is built only after the add succeeds; on
            // failure Children stays as it was and null is returned.
            if (!tagManager.AddExternalTag(tag, out id)) return null;

            var child = new GraphicTerminalExternalTag { ID = id, BridgeServicesProvider = this.BridgeServicesProvider };
            child.LoadChildren();
            Children.Add(child);
            return child;
        }

        public bool DeleteExternalTag(IGraphicTerminalExternalTag iTag)
        {
            var tagObject = iTag as GraphicTerminalExternalTag;
            if (tagObject == null) return false;

            IPVcTagManager tagManager = BridgeServicesProvider.GetBridgeService<IPVcTagManager>();
            if (tagManager == null) return false;

            // The service deletes in batches, so the single ID goes into a one-item list, and only
            // the first result flag decides whether the child is removed.
            var idList = new List<int>() { tagObject.ID };
            List<bool> returnList;
            tagManager.DeleteExternalTags(idList, out returnList);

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

            List<ExternalTag> tagList;
            if (!tagManager.GetExternalTags(out tagList))
                return false;

            foreach (ExternalTag tag in tagList)
            {
                var child = new GraphicTerminalExternalTag { ID = tag.Id, BridgeServicesProvider = this.BridgeServicesProvider };
                child.LoadChildren();
                Children.Add(child);
            }

            return true;
        }
    }
}
