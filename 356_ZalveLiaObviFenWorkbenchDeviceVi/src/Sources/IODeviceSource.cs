/*
 * Supplies the I/O devices entry under the device view root for Isa5Library projects. Each time a
 * parent view is built, it yields exactly one child view that shares the parent's element. It also
 * provides that view's fixed name, localized display text, icon, user control and a constant
 * priority.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.Workbench.Aam.Core.Authoring;
using ZalveLia.Workbench.DeviceView;
using ZalveLia.Workbench.DeviceView.Sources;

namespace ZalveLia.ObviFen.Workbench.DeviceView.Sources
{
    public class IODeviceSource : BaseCompositeViewSource {
        public override IEnumerable<IWbCompositeView> OnParentBuild(IWbCompositeView parent,
            IWbCompositeViewContainer factory) {
            // The child reuses the parent's element rather than a new model object, so the I/O
            // device control works on the same element as its parent.
            var iodeviceView = factory.CreateCompositeView();
            iodeviceView.Element = parent.Element;
            yield return iodeviceView;
        }
        public override string GetName(IWbCompositeView compositeView) {
            return Isa5DeviceViewIds.IODevicesId;
        }
        public override string GetDisplayText(IWbCompositeView compositeView) {
            return ZalveLia.ObviFen.Globalization.DeviceView.TargetIODevices;
        }
        public override ImageSource GetImageSource(IWbCompositeView compositeView) {
            // A new BitmapImage is created on every call from a URI pointing into the assembly's
            // embedded resources.
            return new BitmapImage(new Uri(@"/ZalveLia.ObviFen.Workbench.DeviceView;component/Resources/IODevice.png", UriKind.RelativeOrAbsolute)); 
        }
        public override Type CamProjectType {
            get { return (typeof(Isa5Library)); }
        }
        public override System.Windows.Controls.Control GetUserControl() {
            return new Themes.IODeviceUC();
        }
        public override Guid ParentSourceId {
            get { return (DeviceViewIds.DeviceViewRoot); }
        }
        public override Guid SourceId {
            get { return (Isa5DeviceViewIds.IODevices); }
        }
        /// <summary>
        /// The constant 300 places this view among its siblings; it matches the Priority given to
        /// the section links in the other sources.
        /// </summary>
        public override Int32 GetPriority(IWbCompositeView compositeView) {
            return 300;
        }
    }
}
