/*
 * Maps a connected node to an ordered list of (builder, source) pairs, and each builder's Create
 * method turns its source into a repository item. NodePresentationBuilder picks the DPI or DSI
 * list by node type. Each list always starts with the data-model and database-operation builders.
 * The revision, image, vendor, status, toolbar and other builders are added only when the node has
 * a primary module. Most pairs carry the node itself as their source, but some carry the whole
 * connection wrapper or a new tool list, so each builder receives the object type its Create
 * expects.
 */
namespace LORLEVEX.DefaultPresentationBuilders.PresentationBuilderList {
    using LORLEVEX.DefaultPresentationBuilders.DsiNode.DeviceStatus;
    using LORLEVEX.DefaultPresentationBuilders.DsiNode.StatusEvents;
    using LORLEVEX.DrivePresentationModels.PresentationModels;
    using LORLEVEX.Model.DPI.Node;
    using LORLEVEX.Model.DSI.Node;
    using LORLEVEX.PresentationModels.Repository;
    using LORLEVEX.Utilities;
    using LORLEVEX.Utilities.WPF;
    using System;
    using System.Collections.Generic;
    public static class PresentationBuilders
    {
        /// <summary>
        /// IDpiNode is tested before IDsiNode, so a node that implements both gets the DPI list. A
        /// null Node or a node of neither kind returns an empty list, not null, so callers can
        /// iterate the result directly. A null nodeWithConnection throws on the first property
        /// read.
        /// </summary>
        public static List<KeyValuePair<IRepositoryItemBuilder, object>> NodePresentationBuilder(NodeWithHostConnection nodeWithConnection)
        {
            if(nodeWithConnection.Node is IDpiNode) {
                return PresentationBuilders.ConstructDpiBuilders(nodeWithConnection);
            }
            else if (nodeWithConnection.Node is IDsiNode) {
                return PresentationBuilders.ConstructDsiBuilders(nodeWithConnection);
            }
            else {
                return new List<KeyValuePair<IRepositoryItemBuilder, object>>();
            }
        }

        private static List<KeyValuePair<IRepositoryItemBuilder, object>> ConstructDsiBuilders(NodeWithHostConnection nodeWithConnection) {
            // A new list is built on every call, so the caller owns it and the order of the Add
            // calls is the order the caller receives.
            List<KeyValuePair<IRepositoryItemBuilder, object>> gui2Elements = new List<KeyValuePair<IRepositoryItemBuilder, object>>();
            //All DSIs ******************
            gui2Elements.Add(new KeyValuePair<IRepositoryItemBuilder, object>(new DataModelNodeBuilder(), nodeWithConnection.Node));
            // These two entries are added even when PrimaryModule is null. In that case the method
            // returns a list with just these two pairs.
            gui2Elements.Add(new KeyValuePair<IRepositoryItemBuilder, object>(new CreateDatabaseOperationBuilder(), nodeWithConnection.Node));

            //Verified DSIs ******************
            if (nodeWithConnection.Node.PrimaryModule.IsNotNull())
            {
                // Every entry from here to the end of the branch is added only when the node has a
                // primary module.
                gui2Elements.Add(new KeyValuePair<IRepositoryItemBuilder, object>(new DsiPresentationBuilder_Revision(), nodeWithConnection.Node));
                gui2Elements.Add(new KeyValuePair<IRepositoryItemBuilder, object>(new DsiPresentationBuilder_DeviceImage(), nodeWithConnection.Node));
                gui2Elements.Add(new KeyValuePair<IRepositoryItemBuilder, object>(new DsiPresentationBuilder_Vendor(), nodeWithConnection.Node));
                gui2Elements.Add(new KeyValuePair<IRepositoryItemBuilder, object>(new DsiPresentationBuilder_DeviceType(), nodeWithConnection.Node));
                gui2Elements.Add(new KeyValuePair<IRepositoryItemBuilder, object>(new DsiDeviceStatusModel_Builder(),nodeWithConnection.Node));
                gui2Elements.Add(new KeyValuePair<IRepositoryItemBuilder, object>(new PresentationBuilder_DeviceInfo(), nodeWithConnection.Node));
                gui2Elements.Add(new KeyValuePair<IRepositoryItemBuilder, object>(new AddressPageModel_Builder(), nodeWithConnection.Node));

                // Standard elements
                gui2Elements.Add(new KeyValuePair<IRepositoryItemBuilder, object>(new PresentationBuilder_ToolBar(), PresentationBuilders.CreateToolsList(nodeWithConnection)));
                // The toolbar entry just above passes a tool list, not the node, as its source,
                // because PresentationBuilder_ToolBar.Create casts its source to IList<ITool>.
                gui2Elements.Add(new KeyValuePair<IRepositoryItemBuilder, object>(new WizardsBuilder(), nodeWithConnection.Node));
                gui2Elements.Add(new KeyValuePair<IRepositoryItemBuilder, object>(new StdDriveControlBarBuilder(), nodeWithConnection.Node));
                gui2Elements.Add(new KeyValuePair<IRepositoryItemBuilder, object>(new HelpDropDownBuilder(), nodeWithConnection.Node));
                
                // Node must be a concrete DsiNode here. For any other IDsiNode implementation the
                // as-cast gives null, and reading IsMultiDrive then throws NullReferenceException.
                if ((nodeWithConnection.Node as DsiNode).IsMultiDrive)
                {
                    // Exactly one device-status builder is added, and it is the multi-drive one or
                    // the single one depending on IsMultiDrive.
                    gui2Elements.Add(new KeyValuePair<IRepositoryItemBuilder, object>(new DsiMultiPresentationBuilder_DeviceStatus(), nodeWithConnection.Node));
                }
                else
                {
                    gui2Elements.Add(new KeyValuePair<IRepositoryItemBuilder, object>(new DsiPresentationBuilder_DeviceStatus(), nodeWithConnection.Node));
                }
            }
            return gui2Elements;
        }

        /// <summary>
        /// Unlike the DSI method, this one is public and does not check the node type itself, so a
        /// caller that skips NodePresentationBuilder must pass a DPI node.
        /// </summary>
        public static List<KeyValuePair<IRepositoryItemBuilder, object>> ConstructDpiBuilders(NodeWithHostConnection nodeWithConnection)
        {
            List<KeyValuePair<IRepositoryItemBuilder, object>> gui2Elements = new List<KeyValuePair<IRepositoryItemBuilder, object>>();
            //All DPIs ******************
            gui2Elements.Add(new KeyValuePair<IRepositoryItemBuilder, object>(new DataModelNodeBuilder(), nodeWithConnection.Node));
            gui2Elements.Add(new KeyValuePair<IRepositoryItemBuilder, object>(new CreateDatabaseOperationBuilder(), nodeWithConnection.Node));
            //Verified DPIs ******************
            if (nodeWithConnection.Node.PrimaryModule.IsNotNull())
            {
                gui2Elements.Add(new KeyValuePair<IRepositoryItemBuilder, object>(new DpiPresentationBuilder_Revision(), nodeWithConnection.Node));
                gui2Elements.Add(new KeyValuePair<IRepositoryItemBuilder, object>(new DpiPresentationBuilder_DeviceImage(), nodeWithConnection.Node));
                gui2Elements.Add(new KeyValuePair<IRepositoryItemBuilder, object>(new DpiPresentationBuilder_Vendor(), nodeWithConnection.Node));
                gui2Elements.Add(new KeyValuePair<IRepositoryItemBuilder, object>(new DpiPresentationBuilder_DeviceType(), nodeWithConnection.Node));
                // These two builders receive the NodeWithHostConnection wrapper rather than the
                // node, so their Create methods get the connection as well.
                gui2Elements.Add(new KeyValuePair<IRepositoryItemBuilder, object>(new DpiPresentationBuilder_ProductType(), nodeWithConnection));
                gui2Elements.Add(new KeyValuePair<IRepositoryItemBuilder, object>(new DpiPresentationBuilder_DynamicPeripheral(), nodeWithConnection));
                gui2Elements.Add(new KeyValuePair<IRepositoryItemBuilder, object>(new DpiDeviceStatusModel_Builder(), nodeWithConnection.Node));
                gui2Elements.Add(new KeyValuePair<IRepositoryItemBuilder, object>(new DpiDateTimeModel_Builder(), nodeWithConnection.Node));
                // DPI nodes always get this single device-status builder. There is no multi-drive
                // branch as in the DSI list.
                gui2Elements.Add(new KeyValuePair<IRepositoryItemBuilder, object>(new DpiPresentationBuilder_DeviceStatus(), nodeWithConnection.Node));
                gui2Elements.Add(new KeyValuePair<IRepositoryItemBuilder, object>(new PresentationBuilder_DeviceInfo(), nodeWithConnection.Node));
                gui2Elements.Add(new KeyValuePair<IRepositoryItemBuilder, object>(new AddressPageModel_Builder(), nodeWithConnection.Node));

                // Standard DPI elements
                gui2Elements.Add(new KeyValuePair<IRepositoryItemBuilder, object>(new PresentationBuilder_ToolBar(), PresentationBuilders.CreateToolsList(nodeWithConnection)));
                gui2Elements.Add(new KeyValuePair<IRepositoryItemBuilder, object>(new WizardsBuilder(), nodeWithConnection.Node));
                gui2Elements.Add(new KeyValuePair<IRepositoryItemBuilder, object>(new StdDriveControlBarBuilder(), nodeWithConnection.Node));
                // The DeviceLogix presentation and operation builders appear only in the DPI list.
                gui2Elements.Add(new KeyValuePair<IRepositoryItemBuilder, object>(new DpiPresentationBuilder_DeviceLogix(), nodeWithConnection.Node));
                gui2Elements.Add(new KeyValuePair<IRepositoryItemBuilder, object>(new DeviceLogixOperationBuilder(), nodeWithConnection.Node));
                gui2Elements.Add(new KeyValuePair<IRepositoryItemBuilder, object>(new HelpDropDownBuilder(), nodeWithConnection.Node));
            }
            return gui2Elements;
        }

        /// <summary>
        /// Returns null when the node has no diagrams, and CreateToolsList stores that null in the
        /// tool list unfiltered.
        /// </summary>
        static ITool MakeDiagramWizard(NodeWithHostConnection nodeWithConnection)
        {
            if (SingleToolDiagramWizard.HasDiagrams(nodeWithConnection.Node)) {
                return new SingleToolDiagramWizard(nodeWithConnection.Node);
            }
            return null;
        }

        /// <summary>
        /// Builds the toolbar's source as a List&lt;ITool&gt; with exactly three entries, in order
        /// compare, data logging and diagram wizard, and the third entry may be null. The return
        /// type is object because the pair's value is object. The toolbar builder casts it back to
        /// IList&lt;ITool&gt;.
        /// </summary>
        static Object CreateToolsList(NodeWithHostConnection nodeWithConnection)
        {
            // Each call creates new tool instances, including a new CompareOperationManager bound
            // to this node, so separate lists share no tool objects.
            List<ITool> tools = new List<ITool>() {
                new MultiToolCompare(new CompareOperationManager(nodeWithConnection.Node)),
                new SingleToolDataLogging(nodeWithConnection.Node),
                PresentationBuilders.MakeDiagramWizard(nodeWithConnection),
            };
            return tools;
        }
    }
}
