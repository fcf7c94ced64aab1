/*
 * Fills the resources section with links for one resource. The variables node and the data types
 * node from the solution tree are offered as double-click links. The resource's entry in a freshly
 * built device view adds one DeviceViewLink per child. The resource comes from the first composite
 * view in the selection, or failing that from the thread of the first model element. The tree
 * links carry priorities 300 and 400, while view links keep each child's own priority.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.ProjectType;
using ZalveLia.Workbench.Aam.Core.Authoring;
using ZalveLia.Workbench.DeviceView.Model;
using ZalveLia.Workbench.DeviceView.Sources;
using System.Windows.Controls;

namespace ZalveLia.Workbench.DeviceView.Navigation.Sources
{
    /// <summary>
    /// Provides filter information for Resources links.
    /// </summary>
    public class ResourceSectionItemSource : BaseSectionItemSource
    {
        #region Methods

        /// <inheritdoc/>
        public override IEnumerable<IWbSectionItem> OnParentBuild(IWbSectionItemCollectionProvider factory, IList<object> selection)
        {
            IAcfResource resource = null;
            
            // sel is kept beyond this lookup because it also decides which device view link is
            // marked current.
            var sel = selection.OfType<IWbCompositeView>().FirstOrDefault();

            if (sel != null)
            {
                resource = sel.Element as IAcfResource;
            }

            if (resource == null)
            {
                var sel2 = selection.OfType<IAcfElement>().FirstOrDefault();

                if (sel2 != null)
                {
                    resource = sel2.GetThreadElements<IAcfResource>().FirstOrDefault();
                }
            }

            var sln = (IAcfSolution)((IServiceProvider)AcfShell.Shell).GetService(typeof(IAcfSolution));
            
            if (resource != null)
            {
                var node = sln.FindTreeNode(resource);

                // Only the resource node's direct children are checked for the variables node,
                // while the data types node below may sit at any depth.
                var variablesNode = node == null ? null : (AcfTreeNode)node.Nodes.FirstOrDefault(n => n.NodeType.Guid == TreeNodeInfo.guidVariableNode);

                if (variablesNode != null)
                {
                    var item = factory.CreateSectionItem();
                    item.Element = new DoubleClickLink
                    {
                        Image = BaseTemplateSource.GetNodeBitmapSource(variablesNode),
                        Node = variablesNode,
                        DisplayText = variablesNode.Caption,
                        Priority = 300
                    };

                    yield return item;
                }

                var dataTypesNode = node == null ? null : (AcfTreeNode)FindTreeNode(node.Nodes, n => n.NodeType.Guid == NodeTypes.DataTypes);

                if (dataTypesNode != null)
                {
                    var item = factory.CreateSectionItem();
                    item.Element = new DoubleClickLink
                    {
                        Image = BaseTemplateSource.GetNodeBitmapSource(dataTypesNode),
                        Node = dataTypesNode,
                        DisplayText = dataTypesNode.Caption,
                        Priority = 400
                    };

                    yield return item;
                }      

                // View children are yielded after the two tree node links, and each one gets the
                // configuration found in the resource's thread.
                var view = GetView(resource);

                if (view != null)
                {
                    foreach (var v in view.Children)
                    {
                        {
                            var item = factory.CreateSectionItem();
                            // A link is marked current when the selected composite view has the
                            // same path as this child.
                            item.Element = new DeviceViewLink
                            {
                                Configuration = resource.GetThreadElements<IAcfConfiguration>().FirstOrDefault(),
                                Image = v.Image,
                                Path = v.Path,
                                DisplayText = v.DisplayText,
                                Priority = v.Priority,
                                IsCurrent = sel != null && sel.Path == v.Path
                            };

                            yield return item;
                        }
                    }
                }            
            }      
        }

        /// <summary>
        /// Return tree node which meet the conditions.
        /// </summary>
        /// <param name="nodes">Tree Nodes</param>
        /// <param name="condition">Function which meet the conditions</param>
        /// <returns>Tree node which meet the conditions</returns>
        public static IAcfTreeNode FindTreeNode(IEnumerable<IAcfTreeNode> nodes, Func<IAcfTreeNode, bool> condition)
        {
            // Tests every node in the list before entering any subtree, then searches each node's
            // subtree in order. For nodes A and B where B matches and A's child C also matches, B
            // is returned because the first loop finishes before any recursion. Returns null when
            // nothing matches, including for an empty list.
            foreach (var n in nodes)
            {
                if (condition(n))
                {
                    return n;
                }
            }

            foreach (var n in nodes)
            {
                var node = FindTreeNode(n.Nodes, condition);

                if (node != null)
                {
                    return node;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds a new DeviceViewContainer for the resource's configuration on every call. It
        /// walks to the root child named Resources, then to that node's child whose Element is the
        /// resource. Returns null when the resource has no configuration in its thread, the
        /// container has no Resources node, or no child refers to the resource.
        /// </summary>
        private IWbCompositeView GetView(IAcfResource resource)
        {
            var configuration = resource.GetThreadElements<IAcfConfiguration>().FirstOrDefault();

            if (configuration == null)
            {
                return null;
            }

            var container = new DeviceViewContainer(configuration);
            var node = container.Root.Children.FirstOrDefault(v => v.Name == "Resources");

            if (node == null)
            {
                return null;
            }            
            
            return node.Children.FirstOrDefault(v => v.Element == resource);            
        }

        /// <inheritdoc/>
        public override Control GetUserControl()
        {
            return new DeviceViewLinkUC();
        }

        #endregion

        #region Properties

        /// <inheritdoc/>
        public override Guid ParentSourceId
        {
            get { return NavigationSectionIds.Resources; }
        }

        /// <inheritdoc/>
        public override Guid SourceId
        {
            get { return NavigationSectionIds.ResourcesItem; }
        }

        /// <inheritdoc/>
        public override int GetPriority(IWbSectionItem sectionItem)
        {
            var link = sectionItem.Element as DocumentLink;

            if (link != null)
            {
                return link.Priority;
            }

            return base.GetPriority(sectionItem);
        }

        #endregion

    }
}
