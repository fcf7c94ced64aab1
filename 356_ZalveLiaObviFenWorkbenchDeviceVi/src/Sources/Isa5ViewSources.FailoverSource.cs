/*
 * Adds a failover view under the device view root, but only when the parent element is an
 * IIsa5Configuration whose Failover reports IsSupportingFailover. The view keeps the parent's
 * element. GetDataContext later casts that element back to IIsa5Configuration and wraps it in an
 * Isa5FailoverInfo for FailoverUC. The type check during building is what keeps that cast valid.
 * The source also supplies a help keyword, a name, localized text and an icon converted from a
 * bitmap resource.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.Workbench.Model;
using ZalveLia.Workbench.Aam.Core.Authoring;
using ZalveLia.Workbench.DeviceView;
using ZalveLia.Workbench.DeviceView.Sources;
using ZalveLia.Workbench.Wpf.Utility;

namespace ZalveLia.ObviFen.Workbench.DeviceView.Sources
{
    public class FailoverSource : BaseCompositeViewSource {
        public override IEnumerable<IWbCompositeView> OnParentBuild(IWbCompositeView parent,
            IWbCompositeViewContainer factory) {
            // If the element is not a configuration, or failover is unsupported, nothing is
            // yielded and the parent gets no failover child.
            if (parent.Element is IIsa5Configuration &&
                ((IIsa5Configuration) parent.Element).Failover.IsSupportingFailover) {
                var failoverView = factory.CreateCompositeView();
                failoverView.Element = parent.Element;
                yield return failoverView;
            }
        }
        public override object GetDataContext(IWbCompositeView compositeView) {
            // This is a direct cast, so it throws InvalidCastException for a view whose element is
            // not a configuration; only views built above are guaranteed to pass.
            var config = (IIsa5Configuration) compositeView.Element;
            // A fresh wrapper is built on every request, so each data context reflects the
            // configuration at that moment.
            var result = new Isa5FailoverInfo(config);
            return result;
        }
        public override string GetHelpKeyword(IWbCompositeView compositeView) {
            return "Coll_QuateRex_acf.fvr_QuateRex.configuring_a_failover_mechanism";
        }
        public override System.Windows.Controls.Control GetUserControl() {
            return new Themes.FailoverUC();
        }
        public override Guid ParentSourceId {
            get { return (DeviceViewIds.DeviceViewRoot); }
        }
        public override Guid SourceId {
            get { return (Isa5DeviceViewIds.Failover); }
        }
        public override string GetName(IWbCompositeView compositeView) {
            return Isa5DeviceViewIds.FailoverId;
        }
        public override string GetDisplayText(IWbCompositeView compositeView) {
            return ZalveLia.ObviFen.Globalization.DeviceView.Failover;
        }
        public override ImageSource GetImageSource(IWbCompositeView compositeView) {
            // The embedded bitmap is converted into a WPF image source on every call.
            return ImageHelper.CreateBitmapSourceFromBitmap(Properties.Resources.Failover);
        }
    }
}
