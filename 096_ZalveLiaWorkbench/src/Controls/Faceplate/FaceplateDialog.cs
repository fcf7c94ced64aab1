using System.Collections.ObjectModel;
using System.Linq;

using ZalveLia.DotNet.Util;
using ZalveLia.Workbench.Internal.Faceplate;

namespace ZalveLia.Workbench.Controls.Faceplate
{
    /// <summary>
    /// Control the Faceplate Dialog logic
    /// </summary>
    public class FaceplateDialog : ObservableBase, IWbFaceplateDialog
    {
        private readonly ObservableCollection<IWbFaceplateTab> _tabs = new ObservableCollection<IWbFaceplateTab>();

        private readonly IWbFaceplateDialogOptions _options;       
        private readonly IWbFaceplateService _service;

        /// <summary>
        /// Constructor
        /// </summary>
        public FaceplateDialog(
            IWbFaceplateDialogOptions options,
            IWbFaceplateService service
            )
        {
            _options = options;
            _service = service;

            // Build the collection of tabs, ordered by tab priority
            var sources = Service.GetTabProviders(Options).ToList();
            var tabs = new System.Collections.Generic.List<WbFaceplateTab>();
            foreach (IWbFaceplateTabSource source in sources)
            {
                // Sources that decline these options add no tabs.
                if (!source.CanCreateTab(Options))
                {
                    continue;
                }
                // Only WbFaceplateTab instances are kept, since they carry Priority; other tab
                // types are dropped.
                foreach (WbFaceplateTab tab in source.CreateTabs(Options).OfType<WbFaceplateTab>())
                {
                    // Priorities of sources of tabs can be different than tab priorities.
                    tabs.Add(tab);
                }
            }
            // Sorted only after all sources are gathered, so tab order does not follow source
            // order. OrderBy is stable, so tabs with equal priority keep the order they were
            // collected in.
            foreach(var tab in tabs.OrderBy(t => t.Priority))
            {
                Tabs.Add(tab);
            }
        }
        
        /// <summary>
        /// Show dialog and return DialogResult.
        /// </summary>
        /// <returns>The <see cref="System.Nullable{bool}"/></returns>
        public System.Nullable<bool> ShowDialog()
        {
            FaceplateDialogWindow window = new FaceplateDialogWindow();
            // The window binds to this object, including Tabs.
            window.DataContext = this;
            return window.ShowDialog();
        }

        /// <summary>
        /// Faceplate Service
        /// </summary>
        public IWbFaceplateService Service
        {
            get
            {
                return _service;
            }
        }

        /// <summary>
        /// Options for dialog
        /// </summary>
        public IWbFaceplateDialogOptions Options
        {
            get
            {
                return _options;
            }
        }

        /// <summary>
        /// All Tabs of the dialog
        /// </summary>
        public ObservableCollection<IWbFaceplateTab> Tabs
        {
            get
            {
                return _tabs;
            }
        }
    }    
}
