using System;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using System.Collections.Generic;
using System.ComponentModel.Design;

namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfTreeNodeType
    {
        event TreeNodeCommandInvokeHandler OnDoubleClick;

        /// <summary>
        /// Runs the build target in the options (build, clean or rebuild) for the given selection.
        /// </summary>
        void OnMSBuildInvoke(IMSBuildOptions option, IAcfSelection node);

        /// <summary>
        /// Gets the guid of the provider which defines this type.
        /// </summary>
        Guid PackageGuid { get; }

        /// <summary>
        /// Unique identifier for this tree node type.
        /// </summary>
        Guid Guid { get; }

        /// <summary>
        /// Retrieves the guid used to identify the context menu.
        /// </summary>
        Guid ContextMenuGuid { get; }

        /// <summary>
        /// Command id of the context menu within the ContextMenuGuid group.
        /// </summary>
        int ContextMenuId { get; }

        /// <summary>
        /// Guid used to select default icon used by this node type. 
        /// </summary>
        Guid StyleDefault { get; }

        /// <summary>
        /// Guid used to select icon used by this node type when it is selected. 
        /// </summary>      
        Guid StyleSelected { get; }

        /// <summary>
        /// Guid used to select icon used by this node type when it is expanded.
        /// </summary>
        Guid StyleExpanded { get; }

        /// <summary>
        /// Guids of the node types this type may appear under.
        /// </summary>
        Guid[] Parents { get; }

        /// <summary>
        /// Child types can depend on the CAM project, so the result may differ for each project.
        /// </summary>
        IList<IAcfTreeNodeType> GetChildNodeTypes(IAcfCamProject camProject);
        IList<IAcfTreeNodeTypeEditor> Editors { get; }

        IAcfTreeNodeCommand GetCommandHandler(CommandID commandId);

        bool IsCommandHandler(CommandID commandId);

        /// <summary>
        /// Orders sibling nodes of different types.
        /// </summary>
        int SortPriority { get; }
    }
}
