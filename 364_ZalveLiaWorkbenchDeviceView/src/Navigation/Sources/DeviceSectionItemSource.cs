/*
 * Builds one navigation link item for each top-level device view of the selected IEC
 * configuration, skipping resource views, and marks the link whose path matches the view now
 * shown. The configuration comes from the composite view in the selection or, failing that, from
 * the first selected element's thread. Items are produced lazily, so none are created until the
 * caller enumerates the result.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Iec61131;

using ZalveLia.Workbench.Aam.Core.Authoring;
using ZalveLia.Workbench.DeviceView.Model;

using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalveLia.Workbench.DeviceView.Navigation.Sources
{
    public class DeviceSectionItemSource : BaseSectionItemSource
    {

        public override IEnumerable<IWbSectionItem> OnParentBuild(IWbSectionItemCollectionProvider factory, IList<object> selection)
        {
            //find the context for the selection
            IAcfConfiguration config = null;
            IWbCompositeView view = selection.OfType<IWbCompositeView>().FirstOrDefault();
            //First, try to get the iec configuration from the view in the selection
            if (view != null)
            {
                // The view's root container element is cast directly to the configuration.
                config = (IAcfConfiguration)view.ParentContainer.Root.Element;

            }
            if (config == null)
            {
                //this should not be null but if it is, find the iec configuration from the selected objects
                var element = selection.OfType<IAcfElement>().FirstOrDefault();
                if (element != null)
                {
                    // Example: with no composite view but a selected element, the first
                    // configuration among that element's thread elements is used.
                    config = element.GetThreadElements<IAcfConfiguration>().FirstOrDefault();
                }
            }
            // When neither source yields a configuration, the result is empty.
            if (config != null)
            {
                var container = new DeviceViewContainer(config);

                foreach (var childView in container.Root.Children.Where(v => ((IWbSource)v.Source).SourceId != DeviceViewIds.Resource))
                {
                    var item = factory.CreateSectionItem();
                    var link = new DeviceViewLink();
                    link.Configuration = config;
                    link.Image = childView.Image;
                    link.Path = childView.Path;
                    link.DisplayText = childView.DisplayText;
                    link.Priority = childView.Priority;
                    // Without a composite view in the selection, no link is marked current.
                    link.IsCurrent = view != null && view.Path == childView.Path;
                    item.Element = link;

                    yield return item;
                }
            }
        }

        public override System.Windows.Controls.Control GetUserControl()
        {
            return new DeviceViewLinkUC();
        }

        public override Guid ParentSourceId
        {
            get { return NavigationSectionIds.Device; }
        }

        public override Guid SourceId
        {
            get { return NavigationSectionIds.DeviceItem; }
        }

        public override int GetPriority(IWbSectionItem sectionItem)
        {

            // The links built above are DeviceViewLinks, which derive from DocumentLink, so their
            // own Priority orders them; any other element falls back to int.MaxValue.
            var documentLink = sectionItem.Element as DocumentLink;

            if (documentLink != null)
            {
                return documentLink.Priority;
            }
            else
            {
                return base.GetPriority(sectionItem);
            }
        }
    }
}
