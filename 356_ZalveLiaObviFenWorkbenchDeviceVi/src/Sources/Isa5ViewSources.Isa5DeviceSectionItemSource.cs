/*
 * Offers a Bindings command link in the device navigation section whenever the current selection
 * leads to an IIsa5Configuration. The configuration is looked up first from the root element of
 * the first composite view's container. Failing that, it is taken from the thread elements of the
 * first IAcfElement in the selection. With neither, no section item is produced. GetPriority
 * returns the Priority of any element that is a DocumentLink and otherwise defers to the base
 * class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using ZalveLia.Acf;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.Workbench.Model;
using ZalveLia.Workbench.Aam.Core.Authoring;
using ZalveLia.Workbench.DeviceView;
using ZalveLia.Workbench.DeviceView.Navigation;
using ZalveLia.Workbench.DeviceView.Navigation.Sources;
using ZalveLia.Workbench.Wpf.Utility;

namespace ZalveLia.ObviFen.Workbench.DeviceView.Sources
{
    public class Isa5DeviceSectionItemSource : BaseSectionItemSource {
        public override IEnumerable<IWbSectionItem> OnParentBuild(IWbSectionItemCollectionProvider factory,
            IList<object> selection) {
            //Get config
            IIsa5Configuration value = null;
            // Only the first composite view in the selection is consulted; any others are ignored.
            var compositeView = selection.OfType<IWbCompositeView>().FirstOrDefault();
            if (compositeView != null) {
                // The root of the view's container is used, not the view's own element, so a view
                // anywhere below a configuration still finds it; the as-cast gives null for any
                // other root type.
                value = compositeView.ParentContainer.Root.Element as IIsa5Configuration;
            }
            if(value==null) {
                var acfElement = selection.OfType<IAcfElement>().FirstOrDefault();
                if(acfElement!=null) {
                    // When several configurations are found, only the first is used.
                    value = acfElement.GetThreadElements<IIsa5Configuration>().FirstOrDefault();
                }
            }
            if (value != null) {
                var sectionItem = factory.CreateSectionItem();
                // The link carries its own image, localized text, command name and a priority of
                // 300; GetPriority reads that priority back.
                sectionItem.Element = new NamedCommandLink {
                    Image = ImageHelper.CreateBitmapSourceFromBitmap(Properties.Resources.Binding),
                    DisplayText = ZalveLia.ObviFen.Globalization.DeviceView.Bindings,
                    CommandName = "BindingAddin.Connect.Binding",
                    Priority = 300
                };
                yield return sectionItem;
            }
        }
        public override System.Windows.Controls.Control GetUserControl() {
            return new DeviceViewLinkUC();
        }
        public override Guid ParentSourceId {
            get { return (NavigationSectionIds.Device); }
        }
        public override Guid SourceId {
            get { return (Isa5DeviceViewIds.DeviceSectionItem); }
        }
        /// <summary>
        /// An element that is not a DocumentLink, for example from another source, gets the base
        /// class priority.
        /// </summary>
        public override int GetPriority(IWbSectionItem sectionItem) {
            var link = sectionItem.Element as DocumentLink;
            if (link != null) {
                return link.Priority;
            }
            return base.GetPriority(sectionItem);
        }
    }
}
