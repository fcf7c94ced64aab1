/*
 * Offers an I/O device command link in the resources navigation section whenever the selection
 * leads to an IIsa5Resource. The resource is taken from the first composite view's own element.
 * Failing that, it is taken from the thread elements of the first IAcfElement. If neither yields
 * one, nothing is produced. The link's priority is returned by GetPriority for DocumentLink
 * elements; all other elements get the base value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using ZalveLia.Acf;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.Workbench.Aam.Core.Authoring;
using ZalveLia.Workbench.DeviceView;
using ZalveLia.Workbench.DeviceView.Navigation;
using ZalveLia.Workbench.DeviceView.Navigation.Sources;
using ZalveLia.Workbench.Wpf.Utility;

namespace ZalveLia.ObviFen.Workbench.DeviceView.Sources
{
    public class Isa5ResourceSectionItemSource : BaseSectionItemSource {
        public override IEnumerable<IWbSectionItem> OnParentBuild(IWbSectionItemCollectionProvider factory,
            IList<object> selection) {
            //Get resource
            IIsa5Resource value = null;
            var compositeView = selection.OfType<IWbCompositeView>().FirstOrDefault();
            if (compositeView != null) {
                // Unlike the device section source, this reads the view's own element rather than
                // its container root, so only a view built on a resource matches here.
                value = compositeView.Element as IIsa5Resource;
            }
            if (value == null) {
                var acfElement = selection.OfType<IAcfElement>().FirstOrDefault();
                if (acfElement != null) {
                    // When the thread holds several resources, the first one found is used.
                    value = acfElement.GetThreadElements<IIsa5Resource>().FirstOrDefault();
                }
            }
            if (value != null) {
                var sectionItem = factory.CreateSectionItem();
                // Image, localized text and command name identify the I/O device tool; the
                // priority of 300 is what GetPriority later reports.
                sectionItem.Element = new NamedCommandLink {
                    Image = ImageHelper.CreateBitmapSourceFromBitmap(Properties.Resources.IODevice),
                    DisplayText = IODevice.deIODevice,
                    CommandName = "ZalveLia.Workbench.View.IODeviceTool.Addin.Connect.IODeviceTool_Addin",
                    Priority = 300
                };
                yield return sectionItem;
            }
        }
        public override System.Windows.Controls.Control GetUserControl() {
            return new DeviceViewLinkUC();
        }
        public override Guid ParentSourceId {
            get { return (NavigationSectionIds.Resources); }
        }
        public override Guid SourceId {
            get { return (Isa5DeviceViewIds.ResourceSectionItem); }
        }
        /// <summary>
        /// This falls back to the base priority when the element is not a DocumentLink.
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
