namespace ZalveLia.Workbench.DeviceView.Navigation
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    using ZalveLia.Acf;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.Core.Shell;
    using ZalveLia.Acf.VsxBase.Shell;
    using ZalveLia.Workbench.Aam.Core.Authoring;

    /// <summary>
    /// Implementation of <see cref="IWbNavigationToolWindow"/> interface.
    /// </summary>
    public class WbNavigationToolWindow : ObservablePart, IWbNavigationToolWindow
    {
        /// <summary>
        /// Private collection of sections.
        /// </summary>
        private ObservableCollection<IWbSection> _sections;

        /// <summary>
        /// Initializes a new instance of the <see cref="WbNavigationToolWindow"/> class.
        /// </summary>
        public WbNavigationToolWindow()
        {
        }

        /// <summary>
        /// Gets the identifier of this source.
        /// </summary>
        public Guid SourceId
        {
            get { return NavigationSectionIds.Navigation; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has section items.
        /// </summary>
        public bool HasSectionItems
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a collection of sections.
        /// </summary>
        IEnumerable<IWbSection> IWbSectionCollectionProvider.Sections
        {
            get { return this.Sections; }
        }

        /// <summary>
        /// Gets a collection of sections.
        /// </summary>
        public ObservableCollection<IWbSection> Sections
        {
            get
            {
                // Sections are built lazily on first access, so section sources must already be
                // registered with the template manager by then.
                if (_sections == null)
                {
                    this.CreateSections();
                }

                return _sections;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is allow create part.
        /// </summary>
        /// <param name="objectType">Type of the object.</param>
        /// <returns>
        ///   <c>true</c> if this instance is allow create part; otherwise, <c>false</c>.
        /// </returns>
        public bool IsAllowCreatePart(Type objectType)
        {
            if (objectType == typeof(IWbSection))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Creates the part.
        /// </summary>
        /// <param name="objectType">Type of the object.</param>
        /// <returns>New instance.</returns>
        /// <exception cref="System.NotSupportedException">Type requested by <paramref name="objectType"/> is not supported by the factory.</exception>
        public IAcfPart CreatePart(Type objectType)
        {
            if (objectType == typeof(IWbSection))
            {
                return this.CreateSection();
            }

            throw new NotSupportedException();
        }

        /// <summary>
        /// Creates a <see cref="IWbSection"/> with this instance as the parent collection.
        /// </summary>
        /// <returns>Newly created <see cref="IWbSection"/>.</returns>
        public IWbSection CreateSection()
        {
            return new WbSection { SectionCollection = this };
        }

        /// <summary>
        /// Called when the editor or project selection is changed.
        /// </summary>
        /// <param name="selection">The documents and windows that are activated or deactivated.</param>
        /// <param name="treeNode">The tree node which was selected by the user.</param>
        public void OnSelectionChanged(AcfMultiSelection selection, IAcfTreeNode treeNode)
        {
            // Copied into a new list so the tree element can be appended without changing the
            // caller's selection.
            List<object> list = new List<object>(selection.NewSelection);

            if (treeNode != null)
            {
                object element = treeNode.Selection.Element;

                // Walks up to the nearest ancestor that carries a selectable element; stops at the
                // root with no element added if none has one.
                while (element == null && treeNode.Parent != null)
                {
                    treeNode = treeNode.Parent;
                    element = treeNode.Selection.Element;
                }

                if (element != null)
                {
                    // Skips the tree element if the editor selection already contains it, so
                    // sources never see it twice.
                    if (!list.Contains(element))
                    {
                        list.Add(element);
                    }
                }
            }
            
            // Each section receives its own array copy of the combined selection.
            foreach (WbSection section in Sections.OfType<WbSection>())
            {
                section.OnSelectionChanged(list.ToArray());
            }
        }

        /// <summary>
        /// Creates sections for this instance.
        /// </summary>
        private void CreateSections()
        {
            // Assigned before the first use of the Sections property below, which would otherwise
            // re-enter CreateSections through the lazy getter.
            _sections = new ObservableCollection<IWbSection>();
            IWbMainDataTemplateManager manager = (IWbMainDataTemplateManager)((IServiceProvider)AcfShell.Shell).GetService(typeof(IWbMainDataTemplateManager));

            // Create sections.
            List<WbSection> prioritySections = new List<WbSection>();
            foreach (IWbSectionSource source in manager.GetSources<IWbSectionSource>(s => s.ParentSourceId == NavigationSectionIds.Navigation))
            {
                // Create sections based on providers.
                WbSection section = new WbSection();
                section.Source = source;
                prioritySections.Add(section);
            }

            // Add sections in right order.
            Sections.Clear();
            // Sections are added in ascending priority; Priority reads the source, so Source must
            // be set before ordering.
            foreach (WbSection section in prioritySections.OrderBy(s => s.Priority))
            {
                Sections.Add(section);

                IWbSectionSource source = section.Source;
                // Item sources are matched to a section by their parent id equalling the section
                // source's id, e.g. the POU section gathers sources whose parent is the POU id.
                foreach (IWbSectionItemSource sectionSource in manager.GetSources<IWbSectionItemSource>(s => s.ParentSourceId == source.SourceId))
                {
                    section.Sources.Add(sectionSource);
                }
            }
        }
    }
}
