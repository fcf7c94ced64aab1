/*
 * Fills the system tag subtree with one GraphicTerminalSystemTag node per tag the tag manager
 * service returns, and each tag node loads its own children.
 */
using System.Collections.Generic;
using SELDALOR.AutomationInterface.GraphicTerminal.Catalog;
using SELDALOR.AutomationInterface.GraphicTerminal.Types;
using JALROTIX.CommonLibrary.Runtime.TagManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcTagManager;

namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    internal class GraphicTerminalSystemTagManager : GraphicTerminalTypeBase, IGraphicTerminalSystemTagManager
    {
        /// <summary>
        /// Set by the parent tag manager. When it is null, tags are requested with the colour flag
        /// set to false.
        /// </summary>
        public GraphicTerminalData Data;
        public override bool LoadChildren()
        {
            Children.Clear();
            IPVcTagManager tagService = BridgeServicesProvider.GetBridgeService<IPVcTagManager>();
            if (tagService == null) return false;
            List<SystemTag> tagList;
            var isColor = false;
            if (Data != null)
            {
                // The flag is true only for the Series_2711R series; every other series requests
                // tags with false.
                isColor = Data.Series == Types.DeviceInfo.GraphicTerminalSeries.Series_2711R;
            }
            if (!tagService.GetSystemTags(isColor, out tagList)) return false;

            foreach (SystemTag tag in tagList)
            {
                var newTag = new GraphicTerminalSystemTag
                {
                    ID = tag.Id,
                    BridgeServicesProvider = BridgeServicesProvider
                };

                newTag.LoadChildren();
                Children.Add(newTag);
            }

            return true;
        }
    }
}
