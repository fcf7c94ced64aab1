namespace ZalveLia.Workbench.DeviceView.Navigation.Sources
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Controls;

    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Control.Iec61131;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.Core.Shell;
    using ZalveLia.Acf.ProjectType;
    using ZalveLia.Workbench.Aam.Core.Authoring;
    using ZalveLia.Workbench.DeviceView.Properties;
    using ZalveLia.Workbench.DeviceView.Sources;
    using ZalveLia.Workbench.Wpf.Utility;
    using ZalveLia.Workbench.Globalization;

    /// <summary>
    /// Provides section items for the POU section.
    /// </summary>
    public class PouSectionItemSource : BaseSectionItemSource
    {
        /// <summary>
        /// Creates a collection of IWbSectionItems for a parent source specified in <see cref="BaseSectionItemSource{T}.ParentSourceId"/>.
        /// </summary>
        /// <param name="factory">Section collection that provides methods for section item creation and existing section items.</param>
        /// <param name="selection">Collection of currently selected objects.</param>
        /// <returns>Collection of IWbSectionItem. Section items that should not be shown, should not be added to this collection.</returns>
        public override IEnumerable<IWbSectionItem> OnParentBuild(IWbSectionItemCollectionProvider factory, IList<object> selection)
        {
            // A POU selected directly wins over one reached through another selected element's
            // thread, so an open POU editor takes precedence.
            IAcfPou pou = selection.OfType<IAcfPou>().FirstOrDefault();
            if (pou == null)
            {
                // Falls back to the first selected element whose thread contains a POU; selection
                // order decides which one when several do.
                foreach (IAcfElement element in selection.OfType<IAcfElement>())
                {
                    pou = element.GetThreadElements<IAcfPou>().FirstOrDefault();
                    if (pou != null)
                    {
                        break;
                    }
                }
            }

            // With no POU in the selection this source contributes no items, and the section then
            // reports no items.
            if (pou == null)
            {
                yield break;
            }

            // The solution is fetched on every rebuild rather than cached, so the tree node always
            // comes from the currently loaded solution.
            IAcfSolution solution = (IAcfSolution)((IServiceProvider)AcfShell.Shell).GetService(typeof(IAcfSolution));
            IAcfTreeNode pouNode = solution.FindTreeNode(pou);
            // A POU with no owning resource in its thread gets no links at all, not even the data
            // type or variable links below.
            IAcfResource owningResource = pou.GetThreadElements<IAcfResource>().FirstOrDefault();
            if (owningResource == null)
            {
                yield break;
            }

            // The result of this lookup is discarded, so removing it changes no output.
            owningResource.GetThreadElements<IAcfConfiguration>().FirstOrDefault();

            // At the moment VPS parametrisation is allowed only on local resource.
            // The local resource is not currently accessible via our API. However, the following
            // check will be sufficient for now.
            if ((pou is IAcfFunction) || (pou is IAcfFunctionBlock))
            {
                // Only functions and function blocks get the parameter link; programs and other
                // POU kinds skip straight to the child-node links.
                IWbSectionItem sectionItem = factory.CreateSectionItem();
                sectionItem.Element = new MenuCommandLink
                {
                    Image = ImageHelper.CreateBitmapSourceFromBitmap(Resources.BS_ICON),
                    Node = pouNode,
                    DisplayText = ResDevice.Parameters,
                    MenuGuid = new Guid("4bbfb532-26e3-4f5e-8b24-379c8d7623e9"),
                    MenuCommandId = 2,
                    Priority = 100 // Just to enable sorting
                };

                // Items are yielded lazily; nothing is created until the caller enumerates, and
                // the caller materialises the list before sorting.
                yield return sectionItem;
            }

            // The cast assumes the child nodes are concrete tree nodes; a different node
            // implementation would throw here rather than be skipped.
            AcfTreeNode node = (AcfTreeNode)pouNode.Nodes.FirstOrDefault(n => n.NodeType.Guid == NodeTypes.DataTypes);
            if (node != null)
            {
                IWbSectionItem sectionItem = factory.CreateSectionItem();
                sectionItem.Element = new DoubleClickLink
                {
                    Image = BaseTemplateSource.GetNodeBitmapSource(node), 
                    Node = node, 
                    DisplayText = node.Caption, 
                    Priority = 400 // Just to enable sorting
                };

                yield return sectionItem;
            }

            // The variable link is added only when the POU node has a variable child node; its
            // absence just omits the link.
            node = (AcfTreeNode)pouNode.Nodes.FirstOrDefault(n => n.NodeType.Guid == TreeNodeInfo.guidVariableNode);
            if (node != null)
            {
                IWbSectionItem sectionItem = factory.CreateSectionItem();
                sectionItem.Element = new DoubleClickLink
                {
                    Image = BaseTemplateSource.GetNodeBitmapSource(node), 
                    Node = node, 
                    DisplayText = node.Caption,
                    Priority = 300 // Just to enable sorting
                };

                yield return sectionItem;
            }
        }

        /// <summary>
        /// Returns <see cref="Control"/> that will be presented for each <see cref="IWbSectionItem"/> returned 
        /// from <see cref="OnParentBuild"/>.
        /// </summary>
        /// <returns><see cref="Control"/> that will be presented for each unique section item.</returns>
        public override Control GetUserControl()
        {
            return new DeviceViewLinkUC();
        }

        /// <summary>
        /// Gets identifier of a source that created this one, or <see cref="Guid.Empty"/> (default value) if this one was created by the <see cref="IWbToolWindow"/>.
        /// </summary>
        public override Guid ParentSourceId
        {
            get { return NavigationSectionIds.Pou; }
        }

        /// <summary>
        /// Gets identifier of a source that creates this one, or <see cref="Guid.Empty"/> (default value) if this one is created by the <see cref="IWbToolWindow"/>.
        /// </summary>
        public override Guid SourceId
        {
            get { return NavigationSectionIds.VariablesSectionItem; }
        }

        /// <summary>
        /// Returns priority that is used for sorting (10 - lowest, 1000 - highest)
        /// </summary>
        /// <param name="sectionItem">Section item for which method is called.</param>
        /// <returns>Priority used for sorting.</returns>
        public override int GetPriority(IWbSectionItem sectionItem)
        {
            // Items whose element is not a document link fall back to the base priority, so the
            // 100/300/400 values only order the links built above.
            DocumentLink link = sectionItem.Element as DocumentLink;
            if (link == null)
            {
                return base.GetPriority(sectionItem);
            }

            // Sorting is ascending, so the parameter link (100) comes first, then variables (300),
            // then data types (400).
            return link.Priority;
        }
    }
}
