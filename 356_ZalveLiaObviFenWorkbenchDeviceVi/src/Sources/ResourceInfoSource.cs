/*
 * Declares a device-view source that registers under the parent id DeviceViewIds.Resource and
 * shows an info page through the ResourceInfoUC control. OnParentBuild produces the one child
 * view. The remaining overrides supply its name, localized caption, icon, Isa5Library project
 * type, parent and own identifiers, and a priority of 100.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Workbench.Model;
using ZalveLia.Workbench.Aam.Core.Authoring;
using ZalveLia.Workbench.Controls.Parameters;
using ZalveLia.Workbench.DeviceView;
using ZalveLia.Workbench.DeviceView.Sources;
using ZalveLia.Workbench.Wpf.Utility;

namespace ZalveLia.ObviFen.Workbench.DeviceView.Sources {
    public class ResourceInfoSource : BaseCompositeViewSource {
        public override IEnumerable<IWbCompositeView> OnParentBuild( IWbCompositeView parent, IWbCompositeViewContainer factory ) {
            // Exactly one child view is yielded per parent. It reuses the parent's element rather
            // than creating its own, so the info page describes the same object the parent node
            // represents.
            IWbCompositeView compositeView = factory.CreateCompositeView();
            compositeView.Element = parent.Element;
            yield return compositeView;
        }

        public override string GetName( IWbCompositeView compositeView ) => Isa5DeviceViewIds.ResourceInfoId;

        public override string GetDisplayText( IWbCompositeView compositeView ) => ZalveLia.ObviFen.Globalization.DeviceView.Info;

        public override ImageSource GetImageSource( IWbCompositeView compositeView ) => ImageHelper.CreateBitmapSourceFromBitmap( Properties.Resources.Info );

        public override Type CamProjectType => typeof( Isa5Library );

        public override System.Windows.Controls.Control GetUserControl() => new Themes.ResourceInfoUC();

        public override Guid ParentSourceId => DeviceViewIds.Resource;

        public override Guid SourceId => Isa5DeviceViewIds.ResourceInfo;

        public override int GetPriority( IWbCompositeView compositeView ) => 100;
    }
}
