namespace ZalveLia.Workbench.DeviceView.Navigation
{
    using ZalveLia.Acf;
    using ZalveLia.Workbench.Aam.Core.Authoring;

    /// <summary>
    /// Implementation of <see cref="IWbSectionItem"/> interface.
    /// </summary>
    public class WbSectionItem : ObservablePart, IWbSectionItem
    {
        /// <summary>
        /// The section.
        /// </summary>
        private IWbSection _section;

        /// <summary>
        /// The element.
        /// </summary>
        private object _element;

        /// <summary>
        /// The source.
        /// </summary>
        private IWbSectionItemSource _source;

        /// <summary>
        /// Initializes a new instance of the <see cref="WbSectionItem"/> class.
        /// </summary>
        public WbSectionItem()
        {
        }

        /// <summary>
        /// Gets or sets the element by which this item was generated.
        /// </summary>
        public object Element
        {
            get
            {
                return _element;
            }

            set
            {
                // Reference comparison: replacing the element with an equal but distinct object
                // still notifies.
                if (_element != value)
                {
                    _element = value;
                    this.NotifyPropertyChanged(() => this.Element);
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
            // Requires Source to be set; items created without a source throw here.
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
            // Read during sorting in WbSection, which assigns Source just before.
            get { return this.Source.GetPriority(this); }
        }

        /// <summary>
        /// Gets a source that created this object.
        /// </summary>
        public IWbSectionItemSource Source
        {
            get
            {
                return _source;
            }

            // Only assemblies in this library can set the source, which WbSection does after a
            // source builds the item.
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
        /// Gets a reference to a <see cref="IWbSection"/> which created this object.
        /// </summary>
        public IWbSection Section
        {
            get
            {
                return _section;
            }

            // Set once by the section that creates the item, so the item can refer back to it.
            internal set
            {
                if (_section != value)
                {
                    _section = value;
                    this.NotifyPropertyChanged(() => this.Section);
                }
            }
        }
    }
}
