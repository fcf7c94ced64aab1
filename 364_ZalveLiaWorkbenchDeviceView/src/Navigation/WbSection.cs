namespace ZalveLia.Workbench.DeviceView.Navigation
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Media;

    using ZalveLia.Acf;
    using ZalveLia.Workbench.Aam.Core.Authoring;

    /// <summary>
    /// Implementation of <see cref="IWbSection"/> interface.
    /// </summary>
    public class WbSection : ObservablePart, IWbSection, IWbSectionItemCollectionProvider
    {
        /// <summary>
        /// The source.
        /// </summary>
        private IWbSectionSource _source;

        /// <summary>
        /// The section collection.
        /// </summary>
        private IWbSectionCollectionProvider _sectionCollection;

        /// <summary>
        /// A collection of section items for the UI.
        /// </summary>
        private readonly ObservableCollection<IWbSectionItem> _sectionItems = new ObservableCollection<IWbSectionItem>();

        /// <summary>
        /// Private collection of sources.
        /// </summary>
        private readonly ObservableCollection<IWbSectionItemSource> _sources = new ObservableCollection<IWbSectionItemSource>();

        /// <summary>
        /// The elements.
        /// </summary>
        private object[] _elements;

        /// <summary>
        /// The has items
        /// </summary>
        private bool _hasItems;

        /// <summary>
        /// Initializes a new instance of the <see cref="WbSection"/> class.
        /// </summary>
        public WbSection()
        {
        }

        /// <summary>
        /// Occurs on selection changes.
        /// </summary>
        public event Action SelectionChanged;

        /// <summary>
        /// Creates a <see cref="IWbSectionItem" /> with a <see cref="IWbSectionCollectionProvider" /> as the parent collection.
        /// </summary>
        /// <returns>
        /// Newly created <see cref="IWbSectionItem" />.
        /// </returns>
        public IWbSectionItem CreateSectionItem()
        {
            return new WbSectionItem { Section = this };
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
            if (objectType == typeof(IWbSectionItem))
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
            if (objectType == typeof(IWbSectionItem))
            {
                return this.CreateSectionItem();
            }

            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets a UI-ready display text.
        /// </summary>
        /// <value>
        /// A display text.
        /// </value>
        public string DisplayText
        {
            // Delegates to the source, so reading this before Source is set throws.
            get { return this.Source.GetDisplayText(this); }
        }

        /// <summary>
        /// Gets a UI-ready <see cref="ImageSource" />.
        /// </summary>
        /// <value>
        /// A <see cref="ImageSource" />.
        /// </value>
        public ImageSource Image
        {
            get { return this.Source.GetImageSource(this); }
        }

        /// <summary>
        /// Gets the elements.
        /// </summary>
        public object[] Elements
        {
            get
            {
                return _elements;
            }

            set
            {
                // Compares by reference, so a new array with the same contents still raises a
                // change notification.
                if (_elements != value)
                {
                    _elements = value;
                    this.NotifyPropertyChanged(() => this.Elements);
                }
            }
        }

        /// <summary>
        /// Returns original data object for the template.
        /// </summary>
        /// <value>
        /// Original data object for template.
        /// </value>
        public object DataContext
        {
            // Computed on each read from the current Elements, so it reflects the latest selection
            // without being stored.
            get { return this.Source.GetDataContext(this); }
        }

        /// <summary>
        /// Gets ordinal number for sorting.
        /// </summary>
        /// <value>
        /// Ordinal number for sorting - integer, 10-1000 where 10 is the lowest possible and 1000 highest.
        /// </value>
        public int Priority
        {
            // Not cached; the value can change if the source's answer changes.
            get { return this.Source.GetPriority(this); }
        }

        /// <summary>
        /// Gets a source that created this object.
        /// </summary>
        public IWbSectionSource Source
        {
            get
            {
                return _source;
            }

            internal set
            {
                if (_source != value)
                {
                    _source = value;
                    this.NotifyPropertyChanged(() => this.Source);
                }
            }
        }

        /// <summary>
        /// Gets a reference to a <see cref="IWbSectionCollectionProvider"/> which created this object.
        /// </summary>
        public IWbSectionCollectionProvider SectionCollection
        {
            get
            {
                return _sectionCollection;
            }

            internal set
            {
                if (_sectionCollection != value)
                {
                    _sectionCollection = value;
                    this.NotifyPropertyChanged(() => this.SectionCollection);
                }
            }
        }

        /// <summary>
        /// Tells Caller there is / not items.
        /// </summary>
        public bool HasItems
        {
            get
            {
                return _hasItems;
            }

            set
            {
                if (_hasItems != value)
                {
                    _hasItems = value;
                    this.NotifyPropertyChanged(() => this.HasItems);
                }
            }
        }

        /// <summary>
        /// Gets a collection of sub-items.
        /// </summary>
        IEnumerable<IWbSectionItem> IWbSectionItemCollectionProvider.SectionItems
        {
            get { return _sectionItems; }
        }

        /// <summary>
        /// Gets the section item collection.
        /// </summary>
        /// <value>The section item collection.</value>
        public ObservableCollection<IWbSectionItem> SectionItems
        {
            get { return _sectionItems; }
        }

        /// <summary>
        /// Gets a collection of <see cref="IWbSectionItemSource"/>.
        /// </summary>
        public ObservableCollection<IWbSectionItemSource> Sources
        {
            get { return _sources; }
        }

        /// <summary>
        /// Called when the editor or project selection is changed.
        /// </summary>
        /// <param name="selection">The documents and windows that are activated or deactivated.</param>
        internal void OnSelectionChanged(object[] selection)
        {
            // Elements is set first because item sources and the data context read the selection
            // through this section.
            this.Elements = selection;

            // All new items will be saved here.
            List<IWbSectionItem> newItems = new List<IWbSectionItem>();

            foreach (IWbSectionItemSource source in this.Sources)
            {
                // Building up a source.
                List<IWbSectionItem> newSources = source.OnParentBuild(this, this.Elements).ToList();

                // Only items of this concrete type get their source assigned; any other item type
                // returned is dropped.
                foreach (WbSectionItem newItem in newSources.OfType<WbSectionItem>())
                {
                    // Source must be set before sorting, since Priority delegates to it and would
                    // otherwise throw.
                    newItem.Source = source;
                    newItems.Add(newItem);
                }
            }
            
            // Select is dependent, so we're gonna call it here.
            if (this.SelectionChanged != null)
            {
                // Raised before the item list is replaced, so handlers still see the previous
                // items.
                this.SelectionChanged();
            }

            // Update each window under this section.
            this.SectionItems.Clear();
            // Ascending order, so lower priorities appear first; equal priorities keep build order
            // because OrderBy is stable.
            foreach (IWbSectionItem item in newItems.OrderBy(s => s.Priority))
            {
                // Add each window.
                this.SectionItems.Add(item);
            }

            // Updated last so listeners see it change only once the item list is complete.
            this.HasItems = this.SectionItems.Count > 0;
        }
    }
}
