/*
 * Builds the tag subtree from four fixed sub-managers: external, memory, system and global
 * connection. Each gets ID 0 and this node's BridgeServicesProvider.
 */
using SELDALOR.AutomationInterface.GraphicTerminal.Catalog;
using SELDALOR.AutomationInterface.GraphicTerminal.Types;
using JALROTIX.CommonLibrary.Runtime.TagManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcTagManager;

namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    internal class GraphicTerminalTagManager : GraphicTerminalTypeBase, IGraphicTerminalTagManager
    {
        /// <summary>
        /// Passed on only to the system tag manager, which uses it to choose which system tags to
        /// request.
        /// </summary>
        public GraphicTerminalData Data { get; set; }
        public override bool LoadChildren()
        {
            // Clearing first means a repeated call rebuilds the four nodes rather than adding more
            // of them.
            Children.Clear();
            Children.Add(new GraphicTerminalExternalTagManager()
            {
                BridgeServicesProvider = BridgeServicesProvider,
                ID = 0
            });

            Children.Add(new GraphicTerminalMemoryTagManager()
            {
                BridgeServicesProvider = BridgeServicesProvider,
                ID = 0
            });

            Children.Add(new GraphicTerminalSystemTagManager()
            {
                BridgeServicesProvider = BridgeServicesProvider,
                ID = 0,
                Data = Data
            });

            Children.Add(new GraphicTerminalGlobalConnectionManager()
            {
                BridgeServicesProvider = BridgeServicesProvider,
                ID = 0
            });

            var returnVal = true;
            // Every child is loaded even after one fails, and the result is false if any child
            // returned false.
            foreach (GraphicTerminalTypeBase childType in Children)
            {
                if (!childType.LoadChildren())
                {
                    returnVal = false;
                }
            }
            return returnVal;
        }

    }

    

}
