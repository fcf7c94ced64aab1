/*
 * Builds the header for the device section of the navigation tree by finding the configuration
 * behind the section's elements and wrapping it in a DeviceViewElementLink that
 * DeviceSectionHeaderUC displays. The configuration comes first from the root of the first
 * composite view's container. Only when that yields nothing is it taken from the thread of the
 * first plain model element. Without a configuration the base data context is used. The section
 * sits under the navigation section with a fixed priority of 200.
 */
using System;
using System.Linq;

using ZalveLia.Acf;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Workbench.Aam.Core.Authoring;
using System.Windows.Media;
using ZalveLia.Workbench.DeviceView.Sources;
using System.Windows.Controls;

namespace ZalveLia.Workbench.DeviceView.Navigation.Sources
{
    /// <summary>
    /// Provides container for Device.
    /// </summary>
    public class DeviceSectionSource : BaseSectionSource
    {
        #region Methods

        /// <inheritdoc/>
        public override object GetDataContext(IWbSection section)
        {
            // Stays null unless one of the two lookups below finds a configuration, and that alone
            // decides whether a header is built.
            IAcfConfiguration configuration = null;

            var current = (IWbCompositeView)section.Elements.OfType<IWbCompositeView>().FirstOrDefault();

            if (current != null)
            {
                configuration = (IAcfConfiguration)current.ParentContainer.Root.Element;
            }

            // Fallback for sections that hold model elements rather than composite views; the
            // first configuration in the element's thread is taken.
            if (configuration == null)
            {                
                var element = (IAcfElement)section.Elements.OfType<IAcfElement>().FirstOrDefault();

                if (element != null)
                {
                    configuration = element.GetThreadElements<IAcfConfiguration>().FirstOrDefault();
                }
            }

            if (configuration != null)
            {
                // Element and Configuration hold the same object, and IsCurrent is true only when
                // the composite view is itself the root of its container.
                var header = new DeviceViewElementLink
                {
                    Configuration = configuration,
                    Element = configuration,
                    Image = BaseTemplateSource.GetBitmapSource(configuration),                    
                    Path = configuration.Name,     
                    Priority = 0,
                    IsCurrent = current != null && current.ParentContainer.Root == current
                };

                return header;
            }

            return base.GetDataContext(section);
        }

        /// <inheritdoc/>
        public override Control GetUserControl()
        {
            return new DeviceSectionHeaderUC();
        }

        /// <inheritdoc/>
        public override string GetDisplayText(IWbSection section)
        {
            return string.Empty;
        }

        /// <inheritdoc/>
        public override ImageSource GetImageSource(IWbSection section)
        {
            return null;
        }

        #endregion

        #region Properties

        /// <inheritdoc/>
        public override Guid SourceId
        {
            get { return NavigationSectionIds.Device; }
        }

        /// <inheritdoc/>
        public override Guid ParentSourceId
        {
            get { return NavigationSectionIds.Navigation; }
        }

        /// <inheritdoc/>
        public override int GetPriority(IWbSection section)
        {
            return 200;
        }

        #endregion


    }    
}
