namespace ZalveLia.Workbench.DeviceView.Navigation.Sources
{
    using System;
    using System.Linq;
    using System.Windows.Controls;

    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.Core.Shell;

    using ZalveLia.Workbench.Aam.Core.Authoring;
    using ZalveLia.Workbench.DeviceView.Sources;

    /// <summary>
    /// A source which provides a section for the selected POU.
    /// </summary>
    public class PouSectionSource : BaseSectionSource
    {
        /// <summary>
        /// Gets original data object for a template
        /// </summary>
        /// <param name="section">Section object for which the method is called.</param>
        /// <returns>
        /// Original data object for template.
        /// </returns>
        public override object GetDataContext(IWbSection section)
        {
            IAcfPou pou = null;
            // An open composite editor on a POU is preferred; otherwise the first selected
            // element's thread is searched.
            IWbCompositeView cv = section.Elements.OfType<IWbCompositeView>().FirstOrDefault();
            if (cv != null)
            {
                pou = cv.Element as IAcfPou;
            }

            if (pou == null)
            {
                // Only the first selected element is tried here, unlike the item source, which
                // scans every selected element.
                IAcfElement pouElement = section.Elements.OfType<IAcfElement>().FirstOrDefault();
                if (pouElement != null)
                {
                    pou = pouElement.GetThreadElements<IAcfPou>().FirstOrDefault();
                }
            }

            if (pou != null)
            {
                IAcfSolution solution = (IAcfSolution)((IServiceProvider)AcfShell.Shell).GetService(typeof(IAcfSolution));
                IAcfTreeNode node = solution.FindTreeNode(pou);
                // A POU not present in the solution tree yields no link and the base data context
                // is used instead.
                if (node != null)
                {
                    DoubleClickLink link = new DoubleClickLink
                    {
                        Image = BaseTemplateSource.GetBitmapSource(pou), 
                        Node = node, 
                        DisplayText = node.Caption
                    };
                    // The section header becomes a double-click link to the POU's own tree node,
                    // captioned with the node's text.
                    return link;
                }
            }

            // Reached whenever no POU or no tree node could be resolved from the selection.
            return base.GetDataContext(section);
        }

        /// <summary>
        /// Gets the User Control that will be presented inside a <see cref="IWbSection"/>.
        /// </summary>
        /// <returns><see cref="Control"/> that will be presented in each section created from this source.</returns>
        public override Control GetUserControl()
        {
            return new DeviceViewLinkUC();
        }

        /// <summary>
        /// Gets identifier of a source that creates this one, or <see cref="Guid.Empty"/> (default value) if this one is created by the <see cref="IWbToolWindow"/>.
        /// </summary>
        public override Guid SourceId
        {
            get { return NavigationSectionIds.Pou; }
        }

        /// <summary>
        /// Gets identifier of a source that created this one, or <see cref="Guid.Empty"/> (default value) if this one was created by the <see cref="IWbToolWindow"/>.
        /// </summary>
        public override Guid ParentSourceId
        {
            get { return NavigationSectionIds.Navigation; }
        }

        /// <summary>
        /// Gets ordinal number for sorting 
        /// </summary>
        /// <param name="section">Section object for which method is executed.</param>
        /// <returns>
        /// Ordinal number for sorting - integer, 10-1000 where 10 is the lowest possible and 1000 highest.
        /// </returns>
        public override int GetPriority(IWbSection section)
        {
            // Fixed position among the navigation sections; sections are ordered ascending by this
            // value.
            return 500;
        }

        /// <summary>
        /// Gets display text of a <see cref="IWbSection"/>.
        /// </summary>
        /// <param name="section">Section object for which the method is called.</param>
        /// <returns>Display text of a <see cref="IWbSection"/>.</returns>
        public override string GetDisplayText(IWbSection section)
        {
            // Empty text because the header content comes from the link returned as data context.
            return string.Empty;
        }
    }
}
