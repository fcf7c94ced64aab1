/*
 * Describes one kind of tree node, identified by a guid, whose settings come from AcfTreeNodeType
 * entries keyed by CAM project type. Lookups take the runtime type of the current CAM project and
 * fall back to the entry keyed by IAcfCamProject. The style, menu, parent and priority properties
 * read only that fallback entry and return empty or zero without it. CallBuild and RefreshChild
 * resolve the entry the same way and pass it the parent node's factory for this guid. CallBuild
 * then adds a child for each evaluated MSBuild item whose name and element metadata match the
 * selected element, and command handlers are created on first request and kept per CommandID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using ZalveLia.Acf.Core.Authoring;
using Microsoft.Build.BuildEngine;
using ZalveLia.Acf.VsxBase.Hierarchy;

namespace ZalveLia.Acf.ProjectType.Concrete
{
    [System.Diagnostics.DebuggerDisplay ("{DefaultName}")]
    public class AcfTreeNodeBaseType : IAcfTreeNodeType
    {
        /// <summary>
        /// Identity of this node type, returned by Guid and used to fetch the matching factory from
        /// a parent node.
        /// </summary>
        private Guid _guid;

        public AcfTreeNodeBaseType(Guid guid)
        {
            _guid = guid;
        }

        internal Dictionary<Type, AcfTreeNodeType> CamNodeTypes
        {
            get { return _camNodeTypes; }
        }

        /// <summary>
        /// Keyed by the runtime type of a CAM project; the entry under typeof(IAcfCamProject) is
        /// the default when no exact type matches, and it is the only entry read by the style and
        /// menu properties.
        /// </summary>
        private Dictionary<Type, AcfTreeNodeType> _camNodeTypes = new Dictionary<Type, AcfTreeNodeType>();
        /// <summary>
        /// Child node types per CAM project type, resolved with the same IAcfCamProject fallback in
        /// GetChildNodeTypes.
        /// </summary>
        private Dictionary<Type, HashSet<AcfTreeNodeBaseType>> _childNodeTypes = new Dictionary<Type, HashSet<AcfTreeNodeBaseType>>();
        /// <summary>
        /// Editors keyed and ordered by guid; the interface view exposes the values in that order.
        /// </summary>
        private SortedList<Guid, IAcfTreeNodeTypeEditor> _editors = new SortedList<Guid, IAcfTreeNodeTypeEditor>();
        /// <summary>
        /// Lookups go through CommandIdComparer rather than CommandID equality.
        /// </summary>
        private SortedDictionary<CommandID, AcfTreeNodeCommand> _commandHandlers = new SortedDictionary<CommandID, AcfTreeNodeCommand>(new CommandIdComparer());
        /// <summary>
        /// Key of the fallback entry; properties with no project context read only this entry.
        /// </summary>
        private static readonly Type DEFAULT_TYPE = typeof(IAcfCamProject);

        public Guid ContextMenuGuid
        {
            get
            {
                AcfTreeNodeType camNodeType = null;
                // Reads only the default entry, giving Guid.Empty when nothing is registered under
                // IAcfCamProject; the other style, menu and priority properties follow the same
                // pattern.
                _camNodeTypes.TryGetValue(DEFAULT_TYPE, out camNodeType);

                if (camNodeType != null)
                {
                    return camNodeType.ContextMenuGuid;
                }

                return Guid.Empty;
            }
        }

        public int ContextMenuId
        {
            get
            {
                AcfTreeNodeType camNodeType = null;
                _camNodeTypes.TryGetValue(DEFAULT_TYPE, out camNodeType);

                if (camNodeType != null)
                {
                    return camNodeType.ContextMenuId;
                }

                return 0;
            }
        }

        public Guid[] Parents
        {
            get
            {
                AcfTreeNodeType camNodeType = null;
                _camNodeTypes.TryGetValue(DEFAULT_TYPE, out camNodeType);

                if (camNodeType != null)
                {
                    return camNodeType.Parents;
                }

                return new Guid[0];
            }
        }

        public string DefaultName
        {
            get
            {
                // Uses the class name of whichever entry the dictionary enumerates first, so with
                // several project types registered the result depends on that order.
                AcfTreeNodeType[] values = _camNodeTypes.Values.ToArray();

                if (values.Length > 0)
                {
                    return values[0].GetType().Name;
                }

                // With no entries, falls back to this type's guid as text.
                return Guid.ToString();
            }
        }

        public bool IsDoubleClickEvent
        {
            // True once any handler is subscribed; CallDoubleClickEvent depends on this being
            // checked first.
            get { return (OnDoubleClick != null); }
        }

        /// <summary>
        /// Appel le l'evenement de double click
        /// </summary>
        /// <param name="node"></param>
        public void CallDoubleClickEvent(IAcfTreeNode node)
        {
            // With no subscriber the event is null and this call throws NullReferenceException, so
            // test IsDoubleClickEvent first.
            OnDoubleClick(node);
        }

        public event TreeNodeCommandInvokeHandler OnDoubleClick;
        public event TreeNodeTypeBuildEventHandler OnParentBuild;

        /// <summary>
        /// Does nothing here; an overriding type can act on the MSBuild options and the selection.
        /// </summary>
        public virtual void OnMSBuildInvoke(IMSBuildOptions option, IAcfSelection node)
        {
        }

        #region IAcfTreeNodeType Members

        public Guid PackageGuid
        {
            get { return System.Guid.Empty; }
        }

        public Guid Guid
        {
            get { return _guid; }
        }

        public Guid StyleDefault
        {
            get
            {
                AcfTreeNodeType camNodeType = null;
                _camNodeTypes.TryGetValue(DEFAULT_TYPE, out camNodeType);

                if (camNodeType != null)
                {
                    return camNodeType.StyleDefault;
                }

                return Guid.Empty;
            }
        }

        public Guid StyleSelected
        {
            get
            {
                AcfTreeNodeType camNodeType = null;
                _camNodeTypes.TryGetValue(DEFAULT_TYPE, out camNodeType);

                if (camNodeType != null)
                {
                    return camNodeType.StyleSelected;
                }

                return Guid.Empty;
            }
        }

        public Guid StyleExpanded
        {
            get
            {
                AcfTreeNodeType camNodeType = null;
                _camNodeTypes.TryGetValue(DEFAULT_TYPE, out camNodeType);

                if (camNodeType != null)
                {
                    return camNodeType.StyleExpanded;
                }

                return Guid.Empty;
            }
        }

        public SortedList<Guid, IAcfTreeNodeTypeEditor> Editors
        {
            get { return _editors; }
        }

        internal Dictionary<Type, HashSet<AcfTreeNodeBaseType>> ChildNodeTypes
        {
            get { return _childNodeTypes; }
        }

        public IList<IAcfTreeNodeType> GetChildNodeTypes(IAcfCamProject camProject)
        {
            // Tries the exact runtime type first, then the IAcfCamProject entry, then returns an
            // empty list; a null project goes straight to the IAcfCamProject key, and a project
            // whose class has no entry receives the default children.
            Type type = typeof(IAcfCamProject);

            if (camProject != null)
            {
                type = camProject.GetType();
            }

            HashSet<AcfTreeNodeBaseType> childs = null;
            _childNodeTypes.TryGetValue(type, out childs);

            if (childs != null)
            {
                // Returns a copy, so callers cannot change the stored set.
                return childs.ToArray();
            }

            _childNodeTypes.TryGetValue(typeof(IAcfCamProject), out childs);

            if (childs != null)
            {
                return childs.ToArray();
            }

            return new List<IAcfTreeNodeType>();
        }

        IList<IAcfTreeNodeTypeEditor> IAcfTreeNodeType.Editors
        {
            get { return _editors.Values; }
        }

        public bool IsCommandHandler(CommandID commandId)
        {
            // Becomes true for an id once GetCommandHandler has been called with it, because that
            // call creates the handler.
            return _commandHandlers.ContainsKey(commandId);
        }

        public IAcfTreeNodeCommand GetCommandHandler(CommandID commandId)
        {
            // Creates and stores an empty AcfTreeNodeCommand on first request, so later calls with
            // an equal id get the same instance.
            if (!_commandHandlers.ContainsKey(commandId))
            {
                _commandHandlers[commandId] = new AcfTreeNodeCommand();
            }

            return _commandHandlers[commandId];
        }

        public int SortPriority
        {
            get
            {
                AcfTreeNodeType camNodeType = null;
                _camNodeTypes.TryGetValue(DEFAULT_TYPE, out camNodeType);

                if (camNodeType != null)
                {
                    return camNodeType.SortPriority;
                }

                return 0;
            }
        }

        #endregion

        internal void CallBuild(IAcfTreeNode parentNode, bool skipParent)
        {
            // Parent factories are reset before this type's factory is fetched and filled.
            parentNode.ResetFactories();

            // The cast throws InvalidCastException if the parent returns another factory class.
            AcfTreeNodeFactory factory = (AcfTreeNodeFactory)parentNode.GetFactory(Guid);
            factory.IsFistLevel = false;

            IAcfCamProject camProject = null;

            if (parentNode.Selection != null)
            {
                camProject = parentNode.Selection.CamProject;
            }

            Type type = typeof(IAcfCamProject);

            if (camProject != null)
            {
                type = camProject.GetType();
            }

            AcfTreeNodeType camNodeType = null;
            // Uses the same two-step resolution as GetTreeNodeType; with neither an exact nor a
            // default entry, no parent build runs.
            _camNodeTypes.TryGetValue(type, out camNodeType);

            if (camNodeType == null)
            {
                _camNodeTypes.TryGetValue(typeof(IAcfCamProject), out camNodeType);
            }

            if (camNodeType != null)
            {
                camNodeType.CallParentBuild(factory, parentNode, skipParent);
            }

            // Build items are added only when the resolved node type names an MSBuild item type;
            // null skips this step.
            if (GetBuildItemName(camProject) != null)
            {
                // The cast gives null for parents that are not AcfTreeNode, which CallBuildItem
                // treats as nothing to add.
                CallBuildItem(camProject, parentNode as AcfTreeNode, factory);
            }
        }

        internal void RefreshChild(IAcfTreeNode parentNode)
        {
            // Unlike CallBuild, leaves factories unreset and adds no build items; only the
            // resolved node type refreshes the children.
            AcfTreeNodeFactory factory = (AcfTreeNodeFactory)parentNode.GetFactory(Guid);

            IAcfCamProject camProject = null;

            if (parentNode.Selection != null)
            {
                camProject = parentNode.Selection.CamProject;
            }

            Type type = typeof(IAcfCamProject);

            if (camProject != null)
            {
                type = camProject.GetType();
            }

            AcfTreeNodeType camNodeType = null;
            _camNodeTypes.TryGetValue(type, out camNodeType);

            if (camNodeType == null)
            {
                _camNodeTypes.TryGetValue(typeof(IAcfCamProject), out camNodeType);
            }

            if (camNodeType != null)
            {
                camNodeType.CallParentRefreshChild(factory, parentNode);
            }
        }

        string GetBuildItemName(IAcfCamProject camProject)
        {
            // Null when no node type resolves for the project or the resolved one names no item
            // type.
            AcfTreeNodeType camNodeType = GetTreeNodeType(camProject);

            if (camNodeType != null)
            {
                return camNodeType.BuildItemName;
            }

            return null;
        }

        void CallBuildItem(IAcfCamProject camProject, AcfTreeNode parentNode, AcfTreeNodeFactory factory)
        {
            if (parentNode == null)
                return;

            string sourceData = null;

            // The serialized id of the selected element is matched against each item's element
            // metadata; with no element or id there is nothing to match.
            if (parentNode.Selection.Element != null && parentNode.Selection.Element.Id != null)
            {
                sourceData = parentNode.Selection.Element.Id.Serialize();
            }

            if (sourceData == null)
                return;

            // Scans every evaluated item of the parent's MSBuild project: if the element id
            // serializes to S, an item of the named type whose metadata equals S gets a child
            // node, and one with other metadata is skipped.
            foreach (BuildItem buildItem in ((ProjectManager)parentNode.ProjectMgr).BuildProject.EvaluatedItems)
            {
                if (buildItem.Name != GetBuildItemName(camProject))
                    continue;

                string optionSource = buildItem.GetMetadata(Const.ACF_ELEMENT);

                if (sourceData == optionSource)
                {
                    factory.AddChildNode (null, buildItem);
                }
            }
        }

        internal AcfTreeNodeType GetTreeNodeType(IAcfCamProject camProject)
        {
            // Tries the project's exact runtime type, then the IAcfCamProject entry, and returns
            // null when neither exists; a null project tries only the IAcfCamProject key.
            Type type = typeof(IAcfCamProject);

            if (camProject != null)
            {
                type = camProject.GetType();
            }

            AcfTreeNodeType camNodeType = null;
            _camNodeTypes.TryGetValue(type, out camNodeType);

            if (camNodeType == null)
            {
                _camNodeTypes.TryGetValue(typeof(IAcfCamProject), out camNodeType);
            }

            return camNodeType;
        }
    }
}
