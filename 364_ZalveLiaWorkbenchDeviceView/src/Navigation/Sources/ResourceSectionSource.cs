/*
 * Builds the header for the resources section. It finds the resource behind the section's
 * elements, pairs it with the configuration in its thread, and wraps both in a
 * DeviceViewElementLink shown by DeviceViewLinkUC. The resource comes from the first composite
 * view's element, or failing that from the thread of the first model element. The section sits
 * under the navigation section with priority 300 and supplies no display text or image of its own.
 */
using System;
using System.Linq;

using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Workbench.Aam.Core.Authoring;
using System.Windows.Media;
using ZalveLia.Workbench.DeviceView.Sources;
using System.Windows.Controls;

namespace ZalveLia.Workbench.DeviceView.Navigation.Sources
{
    /// <summary>
    /// Provides container for Resources.
    /// </summary>
    public class ResourceSectionSource : BaseSectionSource
    {
        #region Methods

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

        /// <inheritdoc/>
        public override object GetDataContext(IWbSection section)
        {
            IAcfResource resource = null;

            var current = (IWbCompositeView)section.Elements.OfType<IWbCompositeView>().FirstOrDefault();

            if (current != null)
            {
                resource = current.Element as IAcfResource;
            }

            if (resource == null)
            {                
                var element = (IAcfElement)section.Elements.OfType<IAcfElement>().FirstOrDefault();

                if (element != null)
                {
                    resource = element.GetThreadElements<IAcfResource>().FirstOrDefault();
                }
            }

            // A header needs both a resource and a configuration above it; missing either one
            // falls back to the base data context.
            if (resource != null)
            {
                var configuration = resource.GetThreadElements<IAcfConfiguration>().FirstOrDefault();

                if (configuration != null)
                {
                    // The path joins the two names with a backslash, so configuration C1 and
                    // resource R1 give C1\R1. IsCurrent compares this path with the current
                    // composite view's path.
                    var path = configuration.Name + @"\" + resource.Name;

                    var header = new DeviceViewElementLink
                    {
                        Configuration = configuration,
                        Element = resource,
                        Image = BaseTemplateSource.GetBitmapSource(resource),
                        Path = path,
                        IsCurrent = current != null && current.Path == path
                    };

                    return header;
                }
            }

            return base.GetDataContext(section);
        }

        /// <inheritdoc/>
        public override Control GetUserControl()
        {
            return new DeviceViewLinkUC();
        }

        #endregion

        #region Properties

        /// <inheritdoc/>
        public override Guid SourceId
        {
            get { return NavigationSectionIds.Resources; }
        }

        /// <inheritdoc/>
        public override Guid ParentSourceId
        {
            get { return NavigationSectionIds.Navigation; }
        }

        /// <inheritdoc/>
        public override int GetPriority(IWbSection section)
        {
            return 300;
        }

        #endregion


    }    
}
