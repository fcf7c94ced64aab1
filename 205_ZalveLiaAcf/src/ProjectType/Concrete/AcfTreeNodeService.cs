/*
 * Keeps the catalog of tree node types keyed by Guid and links them into parent and child sets for
 * each CAM project type. The first BuildNodeType call reads node type registrations from the
 * configuration registry. Each registration gives a type Guid, the packages that supply that type
 * mapped to project type names, and editor priorities. Each project type is built once: the
 * packages registered for it are loaded, node types are created from their attributes, child sets
 * are copied, filled and pruned by declared parents, and commands are initialized. GetNodeType
 * creates base types lazily from the registry data. Hierarchy selection changes are passed on as
 * IAcfTreeNode arrays, and GetSelectedNodes reads the current selection from DTE.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using EnvDTE;
using EnvDTE80;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.VsxBase.Hierarchy;
using Microsoft.VisualStudio; 
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;
using ZalveLia.Acf.ProjectType.Nodes;
using System.Xml.Linq;
using System.Windows.Forms;
using ZalveLia.Acf.ProjectType.TreeNodes;
using ZalveLia.Acf.Core.Authoring.Vsc;

namespace ZalveLia.Acf.ProjectType.Concrete
{
    public class AcfTreeNodeService : IAcfTreeNodeService
    {
        /// <summary>
        /// The constructor seeds this with the two project node types, and GetNodeType adds
        /// registry-backed types as they are asked for.
        /// </summary>
        private SortedList<Guid, AcfTreeNodeBaseType> _nodeTypes = new SortedList<Guid, AcfTreeNodeBaseType>();
        /// <summary>
        /// Null until the first BuildNodeType call; GetNodeType reads it for Guids not yet in
        /// _nodeTypes, so BuildNodeType has to run before such lookups.
        /// </summary>
        private SortedList<Guid, NodeTypeRegistry> _registryNodes;
        private HashSet<Guid> _packageInit = new HashSet<Guid>();
        /// <summary>
        /// Project types already built; a second BuildNodeType call for the same type returns at
        /// once.
        /// </summary>
        private HashSet<Type> _registeredCam = new HashSet<Type>();
        private AcfTreeNodeBaseType _projectNode;
        private SelectionNodeListener _listener;
        internal AcfTreeNodeBaseType ProjectNodeType { get { return _projectNode; } }
        private AcfTreeNodeBaseType _acfProjectNodeType;
        internal AcfTreeNodeBaseType AcfProjectNodeType { get { return _acfProjectNodeType; } }
        private SortedList<Guid, AcfTreeNodeBaseType> NodeTypes { get { return _nodeTypes; } }


        /// <summary>
        /// Raised with the IAcfTreeNode behind each selected hierarchy node that has one.
        /// </summary>
        public event Action<IAcfTreeNode[]> SelectionChanged;


        /// <summary>
        /// Both built-in project node types are registered for the generic IAcfCamProject, each
        /// under a base type keyed by its own Guid.
        /// </summary>
        public AcfTreeNodeService()
        {
            NodeTypeProject node = new NodeTypeProject();
            _projectNode = new AcfTreeNodeBaseType(node.Guid);
            node.BaseType = _projectNode;
            _projectNode.CamNodeTypes[typeof(IAcfCamProject)] = node;
            _nodeTypes[_projectNode.Guid] = _projectNode;

            NodeTypeAcfProject nodeAcf = new NodeTypeAcfProject();
            _acfProjectNodeType = new AcfTreeNodeBaseType(nodeAcf.Guid);
            nodeAcf.BaseType = _acfProjectNodeType;
            _acfProjectNodeType.CamNodeTypes[typeof(IAcfCamProject)] = nodeAcf;
            _nodeTypes[_acfProjectNodeType.Guid] = _acfProjectNodeType;
        }

        public void RegisterSelectionListener(SelectionNodeListener listener)
        {
            // Selections from this listener reach subscribers through Listener_SelectionChanged.
            _listener = listener;
            _listener.SelectionChanged += new Action<HierarchyNode[]>(Listener_SelectionChanged);
        }

        public void BuildNodeType()
        {
            BuildNodeType(typeof(IAcfCamProject));
        }

        #region IAcfTreeNodeService Members

        public void BuildNodeType(Type camProjectType)
        {
            AcfVsxPackage.logger.Debug(string.Format("BuildNodeType ENTER "));
            // The registry is read on the first call only; later calls reuse _registryNodes even
            // if it came out empty.
            if (_registryNodes == null)
            {
                CreateNodeTypes();
            }
            
            if (_registeredCam.Contains(camProjectType))
            {
                return;
            }
            else
            {
                _registeredCam.Add(camProjectType);
            }

            // Package Guids are collected when their registered project type name equals
            // camProjectType.FullName exactly. For example, a package registered with "X.MyCam" is
            // loaded only by BuildNodeType(typeof(X.MyCam)).
            HashSet<Guid> packagesToLoad = new HashSet<Guid>();
            /* Obtiene la lista de paquetes a cargar para poder crear los arboles */
            foreach (KeyValuePair<Guid, NodeTypeRegistry> nodeReg in _registryNodes)
            {
                foreach (KeyValuePair<Guid, string> package in nodeReg.Value.Packages)
                {
                    if (package.Value == camProjectType.FullName)
                    {
                        packagesToLoad.Add(package.Key);
                    }
                }
            }

            List<AcfTreeNodeType> nodeRegistered = new List<AcfTreeNodeType>();

            foreach (Guid guid in packagesToLoad)
            {
                AcfVsxPackage.logger.Debug(string.Format("packagesToLoad [{0}]", guid.ToString()));
                if (!_packageInit.Contains(guid))
                {
                    // LoadPackage returns the already loaded package or loads it; a package that
                    // is not a managed Package casts to null and is skipped.
                    Package package = LoadPackage(guid) as Package;
                    
                    if (package != null)
                    {
                        // Attributes are read from the package class without inheritance; each
                        // names a node class and may name a CAM project type, which defaults to
                        // IAcfCamProject.
                        AcfTreeNodeTypeAttribute[] attributes
                               = package.GetType().GetCustomAttributes(typeof(AcfTreeNodeTypeAttribute), false) as AcfTreeNodeTypeAttribute[];
 
                        foreach (AcfTreeNodeTypeAttribute attribute in attributes)
                        {
                            Type type = typeof(IAcfCamProject);
                            if (attribute.AcfCamProjectType != null)
                            {
                                type = attribute.AcfCamProjectType;
                            }
                            // An attribute whose node class does not derive from AcfTreeNodeType
                            // is skipped.
                            AcfTreeNodeType node = Activator.CreateInstance(attribute.AcfNodeType) as AcfTreeNodeType;
                            
                            if (node != null)
                            {
                                // The node is filed under the attribute's project type in its base
                                // type, while CamProjectType records the project type being built.
                                AcfTreeNodeBaseType typeBase = GetNodeType(node.Guid) as AcfTreeNodeBaseType;
                                typeBase.CamNodeTypes[type] = node;
                                node.BaseType = typeBase;
                                node.CamProjectType = camProjectType;
                                nodeRegistered.Add(node);
                            }
                        }
                    }
                }
            }

            // Every base type gets a generic child set if it has none. For a specific project
            // type, that set is copied, so derived project types start with the generic children:
            // if Folder's generic children are {File}, building MyCam gives Folder a separate
            // {File} set for MyCam.
            foreach (AcfTreeNodeBaseType nodeType in _nodeTypes.Values)
            {
                if (!nodeType.ChildNodeTypes.ContainsKey(typeof(IAcfCamProject)))
                {
                    nodeType.ChildNodeTypes[typeof(IAcfCamProject)] = new HashSet<AcfTreeNodeBaseType>();
                }

                if (camProjectType != typeof(IAcfCamProject))
                {
                    HashSet<AcfTreeNodeBaseType> childs = nodeType.ChildNodeTypes[typeof(IAcfCamProject)];
                    nodeType.ChildNodeTypes[camProjectType] = new HashSet<AcfTreeNodeBaseType>(childs) ;
                    childs = null;
                }
            }

            // Each newly created node becomes a child of every declared parent, for this project
            // type only; a parent Guid that is neither cached nor in the registry is ignored.
            foreach (AcfTreeNodeType node in nodeRegistered)
            {
                if (node.Parents != null)
                {
                    foreach (Guid parentGuid in node.Parents)
                    {
                        AcfTreeNodeBaseType nodeType = GetNodeType(parentGuid) as AcfTreeNodeBaseType;
                        if (nodeType != null)
                        {
                            // A parent created on lookup here has no child set for this project
                            // type yet, so one is made for it.
                            HashSet<AcfTreeNodeBaseType> childs = null;
                            // A parent created by the lookup above, after the copy step ran, has
                            // no set for this project type yet, which is why one may be made here.
                            if (!nodeType.ChildNodeTypes.TryGetValue(camProjectType, out childs) || childs == null)
                            {
                                childs = new HashSet<AcfTreeNodeBaseType>();
                                nodeType.ChildNodeTypes[camProjectType] = childs;
                            }
                            childs.Add(node.BaseType);
                        }
                    }
                }
            }

            //remove noded that are not part of the PM
            foreach (AcfTreeNodeBaseType baseType in _nodeTypes.Values)
            {
                HashSet<AcfTreeNodeBaseType> childs = null;
                baseType.ChildNodeTypes.TryGetValue(camProjectType, out childs);
                if (childs != null)
                {
                    foreach (AcfTreeNodeBaseType child in childs.ToArray())
                    {
                        AcfTreeNodeType node = null;
                        child.CamNodeTypes.TryGetValue(camProjectType, out node);
                        if (node != null)
                        {
                            Guid[] parents = node.Parents;
                            if (parents == null || !parents.Contains(baseType.Guid))
                            {
                                childs.Remove(child);
                            }
                        }
                    }
                }
            }

            foreach (AcfTreeNodeType nodeType in nodeRegistered)
            {
                // IsInit keeps InitCommands to one call per node type instance.
                if (!nodeType.IsInit)
                {
                    nodeType.IsInit = true;
                    nodeType.InitCommands();
                }
            }

            AcfVsxPackage.logger.Debug(string.Format("BuildNodeType END "));
        }

        public void RegisterCamNodeTypes(Core.Authoring.IAcfCamProject camProject)
        {
            // A null project is ignored, and the project's runtime type, not a declared interface,
            // selects which packages are loaded.
            if (camProject != null)
            {
                BuildNodeType(camProject.GetType());
            }
        }
        #endregion

        #region Private

        private void CreateNodeTypes()
        {
            _registryNodes = new SortedList<Guid, NodeTypeRegistry>();
            // A missing registry key leaves _registryNodes empty but non-null, so the registry is
            // not read again.
            using (RegistryKey root = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_Configuration))
            {
                using (RegistryKey nodeTypeKey = root.OpenSubKey(AcfTreeNodeTypeAttribute.RegKeyName, false))
                {
                    if (nodeTypeKey != null)
                    {
                        CreateNodeTypes(nodeTypeKey);
                    }
                }
            }
        }

        /// <summary>
        /// Each subkey name is a type Guid; each of its value names is a package Guid whose value
        /// is the project type name the package serves.
        /// </summary>
        private void CreateNodeTypes(RegistryKey nodeTypeKey)
        {
            String[] packagesAndTypes = nodeTypeKey.GetSubKeyNames();
            NodeTypeRegistry typeReg;
            string[] packagesList;
            Guid packageGuid;
            RegistryKey typeKey;
            foreach (String typeGuid in packagesAndTypes)
            {
                typeKey = nodeTypeKey.OpenSubKey(typeGuid);
                try
                {
                    typeReg = new NodeTypeRegistry();
                    packagesList = typeKey.GetValueNames();
                    foreach (String guid in packagesList)
                    {
                        packageGuid = Guid.Empty;

                        // Only names that match Const.RegGuid for both the package and the type
                        // are used; entries that throw one of the listed exceptions are skipped.
                        if (Const.RegGuid.IsMatch(guid) && Const.RegGuid.IsMatch(typeGuid))
                        {
                            try
                            {
                                typeReg.TypeGuid = new Guid(typeGuid);
                                packageGuid = new Guid(guid);
                                // A value that is not a string is stored as null, so it matches no
                                // project type name in BuildNodeType.
                                typeReg.Packages[packageGuid] = typeKey.GetValue(guid) as string;
                            }
                            catch (ArgumentNullException) { }
                            catch (FormatException) { }
                            catch (OverflowException) { }
                            catch (System.Security.SecurityException) { }
                            catch (ObjectDisposedException) { }
                            catch (System.IO.IOException) { }
                            catch (UnauthorizedAccessException) { }
                        }
                    }
                    FillEditors(typeKey, typeReg);
                    _registryNodes[typeReg.TypeGuid] = typeReg;
                }
                finally
                {
                    if (typeKey != null)
                        typeKey.Dispose();
                }
            }
        }

        /// <summary>
        /// Each subkey of a type key that parses as a Guid is an editor; its priority is read from
        /// the value named by PriorityString.
        /// </summary>
        private void FillEditors(RegistryKey typeKey, NodeTypeRegistry nodeType)
        {
            String[] editorsString = typeKey.GetSubKeyNames();
            Guid guid;
            RegistryKey editor;
            int priority;
            foreach (string editorString in editorsString)
            {
                guid = Guid.Empty;
                if (Const.RegGuid.IsMatch(editorString))
                {
                    try
                    {
                        guid = new Guid(editorString);
                    }
                    catch (ArgumentNullException) { continue; }
                    catch (FormatException) { continue; }
                    catch (OverflowException) { continue; }
                    editor = typeKey.OpenSubKey(editorString);
                    try
                    {
                        // An editor without a priority value gets 100.
                        priority = (int)editor.GetValue(AcfTreeNodeEditorAttribute.PriorityString, 100);
                        nodeType.Editors[guid] = priority;
                    }
                    finally
                    {
                        if (editor != null)
                            editor.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// An already loaded package is returned without loading it again.
        /// </summary>
        static IVsPackage LoadPackage(System.Guid guid)
        {
            IVsPackage package = null;
            try
            {
                IVsShell shell = TreeSingleton.Instance.ServiceProvider.GetService(typeof(IVsShell)) as IVsShell;
                shell.IsPackageLoaded(ref guid, out package);
                if (package == null)
                {
                    AcfVsxPackage.logger.Debug(string.Format("LoadPackage [{0}]", guid.ToString()));
                    shell.LoadPackage(ref guid, out package);
                    if (package != null)
                    {
                        AcfVsxPackage.logger.Debug(string.Format("Package loaded [{0}]", package.ToString()));
                    }
                }
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                // A COMException is shown and traced, and the method then returns null, so the
                // caller skips the package.
                MessageBox.Show(e.ToString(), "LoadPackage - COMException");
                Trace.TraceError("Package did not load {0} : {1}", guid, e.Message);

            }
            catch (Exception e)
            {
                // Any other exception is shown and traced, then thrown on to the caller.
                MessageBox.Show(e.ToString(), "LoadPackage - Exception");
                Trace.TraceError("Package did not load {0} : {1}", guid, e.Message);
                throw e;
            }

            return package;
        }

        #endregion

        #region IAcfTreeNodeService Members



        public void InitNodeType()
        {
        }

        #endregion

        IAcfTreeNodeType IAcfTreeNodeService.ProjectNodeType { get { return _projectNode; } }
        /// <summary>
        /// A cached base type is returned as is. Otherwise, a Guid found in the registry gets a new
        /// base type with one editor per registered editor, holding its Guid and priority but no
        /// name, and that base type is cached. Any other Guid gives null.
        /// </summary>
        public IAcfTreeNodeType GetNodeType(Guid guid)
        {
            AcfTreeNodeBaseType context = null;
            _nodeTypes.TryGetValue(guid, out context);

            if (context == null && _registryNodes.ContainsKey(guid))
            {
                context = new AcfTreeNodeBaseType(guid);
                NodeTypeRegistry reg = _registryNodes[guid];
                //History: editors were load here, but also in nodetype, so, at the moment of
                //the package loading nodetype editors are overwritten
                AcfTreeNodeTypeEditor editor;
                foreach (KeyValuePair<Guid, int> editorReg in reg.Editors)
                {
                    editor = new AcfTreeNodeTypeEditor();
                    editor.Guid = editorReg.Key;
                    editor.Priority = editorReg.Value;
                    context.Editors[editorReg.Key] = editor;
                }
                _nodeTypes[guid] = context;
            }
            return context;
        }

        /// <summary>
        /// The list is a snapshot, so node types added later do not appear in it.
        /// </summary>
        IList<IAcfTreeNodeType> IAcfTreeNodeService.GetNodeTypes()
        {
            List<IAcfTreeNodeType> ret = new List<IAcfTreeNodeType>();

            foreach (AcfTreeNodeBaseType node in _nodeTypes.Values)
            {
                ret.Add(node);
            }
            return ret;
        }


        public List<IAcfTreeNode> GetSelectedNodes()
        {
            DTE ide = TreeSingleton.Instance.Dte;
            
            List<IAcfTreeNode> lst = new List<IAcfTreeNode>();
            // A project item counts when its Object is an IAcfTreeNode; a whole project counts
            // when its Object is a HierarchyNodeWrapper, whose AcfNode is then added. Other
            // selected items are skipped.
            foreach (SelectedItem selItem in ide.SelectedItems)
            {
                Object selectedObject = null;
                if (selItem.ProjectItem != null)
                {
                    selectedObject = selItem.ProjectItem.Object;
                    if (selectedObject is IAcfTreeNode)
                    {
                        lst.Add(selectedObject as IAcfTreeNode);
                    }
                }
                else if (selItem.Project != null)
                {
                    selectedObject = selItem.Project.Object;
                    if (selectedObject is HierarchyNodeWrapper)
                    {
                        lst.Add((selectedObject as HierarchyNodeWrapper).AcfNode);
                    }
                }
            }
            return lst;
        }

        private void Listener_SelectionChanged(HierarchyNode[] hierarchyNodes)
        {
            // Nothing is built without subscribers; nodes that are not wrappers, or that have no
            // AcfNode, are dropped, so the array can be empty.
            if (SelectionChanged != null)
            {
                List<IAcfTreeNode> lst = new List<IAcfTreeNode>();
                foreach (HierarchyNode node in hierarchyNodes)
                {
                    HierarchyNodeWrapper wnode = node as HierarchyNodeWrapper;
                    if (wnode != null && wnode.AcfNode != null)
                        lst.Add(wnode.AcfNode);
                }
                SelectionChanged(lst.ToArray());
            }
        }

	}
}
